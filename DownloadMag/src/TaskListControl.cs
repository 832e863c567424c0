/*
 * Tracks tasks grouped by their current state, plus workers waiting to be restarted after errors.
 * AutoAdd removes a task from every group and files it under its present state, so it is called
 * again after each state change. FinishTask also drops the task's waiting workers.
 * StartWaitingWorkThreads restarts waiting workers whose thread has ended and whose task is in the
 * Started group, and it drops those whose task is not. One lock guards both collections.
 */
using System.Collections.Generic;

namespace DownloadMag
{
    /// <summary>
    /// 按状态分类的任务列表,以及出错后等待重新开始的工作线程
    /// </summary>
    public class TaskListControl
    {
        private readonly object m_Lock = new object();
        private readonly Dictionary<DTaskState, List<DTask>> m_Lists = new Dictionary<DTaskState, List<DTask>>();
        private readonly List<DTaskConfig> m_WaitingWorkThreads = new List<DTaskConfig>();

        public void Clear()
        {
            lock (m_Lock)
            {
                m_Lists.Clear();
                m_WaitingWorkThreads.Clear();
            }
        }

        /// <summary>
        /// 按任务当前状态放入对应的列表
        /// </summary>
        public void AutoAdd(DTask task)
        {
            lock (m_Lock)
            {
                // Removing first keeps a task in at most one group after a state change.
                Remove(task);
                List<DTask> list;
                // A group is created the first time its state is seen.
                if (!m_Lists.TryGetValue(task.TaskState, out list))
                {
                    list = new List<DTask>();
                    m_Lists.Add(task.TaskState, list);
                }
                list.Add(task);
            }
        }

        /// <summary>
        /// 任务完成:放入完成列表,不再重新开始它的工作线程
        /// </summary>
        public void FinishTask(DTask task)
        {
            lock (m_Lock)
            {
                // The lock is re-entrant, so the nested AutoAdd and Remove take it again on the
                // same thread.
                AutoAdd(task);
                m_WaitingWorkThreads.RemoveAll(dtc => task.TaskConfigs.Contains(dtc));
            }
        }

        public void AddWaitingWorkThread(DTaskConfig dtc)
        {
            lock (m_Lock)
            {
                // A worker is queued once, however often it fails before the next restart pass.
                if (!m_WaitingWorkThreads.Contains(dtc))
                    m_WaitingWorkThreads.Add(dtc);
            }
        }

        internal void Remove(DTask task)
        {
            lock (m_Lock)
            {
                foreach (List<DTask> list in m_Lists.Values)
                    list.Remove(task);
            }
        }

        /// <summary>
        /// 重新开始已结束的出错线程;所属任务不在下载中的线程不再开始
        /// </summary>
        internal void StartWaitingWorkThreads()
        {
            lock (m_Lock)
            {
                List<DTask> started;
                if (!m_Lists.TryGetValue(DTaskState.Started, out started))
                    started = new List<DTask>();
                foreach (DTaskConfig dtc in m_WaitingWorkThreads.ToArray())
                {
                    // A worker whose thread is still alive stays queued and is checked again on
                    // the next call.
                    if (!started.Exists(task => task.TaskConfigs.Contains(dtc)))
                    {
                        m_WaitingWorkThreads.Remove(dtc);
                    }
                    else if (!dtc.IsThreadAlive)
                    {
                        m_WaitingWorkThreads.Remove(dtc);
                        dtc.Start();
                    }
                }
            }
        }
    }
}
