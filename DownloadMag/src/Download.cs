/*
 * Wraps a task manager for callers. It adds, starts, removes and clears tasks, and it raises
 * Completed when every listed task has completed. The one-second timer does no work on its own
 * thread. Each tick queues a job on the manager's EventProxy that writes buffered data to files
 * and restarts workers waiting after errors, so these steps run in order with the other queued
 * events. Dispose stops the timer and the running tasks, then drains the queue.
 */
using System;
using System.Threading;
using DownloadMag.Core;

namespace DownloadMag
{
    /// <summary>
    /// 下载管理:包装DTaskMag,每秒把缓存的数据写入文件并重新开始出错的线程,
    /// 所有任务完成时触发Completed
    /// </summary>
    public class Download : IDisposable
    {
        private DTaskMag m_TaskMag;
        private Timer m_Timer;

        public Download()
        {
            m_TaskMag = new DTaskMag();
            // Completed and aborted tasks share one handler, which raises Completed only when all
            // tasks are in the Completed state, so an abort alone never does.
            m_TaskMag.TaskCompleted += new EventHandler<DTaskEventArgs>(onTaskEnded);
            m_TaskMag.TaskAborted += new EventHandler<DTaskEventArgs>(onTaskEnded);
            // First tick after one second, then every second.
            m_Timer = new Timer(onTimer, null, 1000, 1000);
        }

        public DTaskMag TaskMag
        {
            get { return m_TaskMag; }
        }

        /// <summary>
        /// 所有任务都完成时触发
        /// </summary>
        public event EventHandler<DTaskEventArgs> Completed;

        public void AddDownloadTask(DTaskData taskData)
        {
            m_TaskMag.Add(taskData);
        }

        /// <summary>
        /// 开始所有未开始的任务
        /// </summary>
        public void Start()
        {
            // Iterates a snapshot array so the task list may change during the loop.
            foreach (DTask task in m_TaskMag.TaskList.ToArray())
            {
                if (task.TaskState == DTaskState.Stopped || task.TaskState == DTaskState.Waiting)
                    task.Start();
            }
        }

        /// <summary>
        /// 移除任务。type 1:删除临时文件和配置文件;2:同时删除已下载的文件。
        /// 未完成的任务先终止并移出任务列表;已收完数据的任务等它的完成事件处理完后再清理。
        /// </summary>
        public void Remove(DTask task, int type)
        {
            if (task.IsCompleted)
            {
                // Queued behind pending events, so the cleanup runs after the task's own
                // completion handling on the EventProxy thread.
                m_TaskMag.EventProxy.AddEvent(() => task.Remove(type));
            }
            else
            {
                task.Abort();
                m_TaskMag.TaskListControl.Remove(task);
                task.Remove(type);
            }
        }

        public void Remove(string code, int type)
        {
            // Matches on Name; the first match wins, and an unknown name does nothing.
            DTask task = Array.Find(m_TaskMag.TaskList.ToArray(), t => t.Name == code);
            if (task != null)
                Remove(task, type);
        }

        /// <summary>
        /// 从任务列表中去掉已完成的任务
        /// </summary>
        public void ClearCompletedTasks()
        {
            foreach (DTask task in m_TaskMag.TaskList.ToArray())
            {
                if (task.TaskState == DTaskState.Completed)
                {
                    m_TaskMag.TaskList.Remove(task);
                    m_TaskMag.TaskListControl.Remove(task);
                }
            }
        }

        /// <summary>
        /// 停止计时器和所有任务,执行完队列中的事件(写入缓存的数据)后结束事件线程
        /// </summary>
        public void Dispose()
        {
            // The timer goes first so no new write job is queued while tasks stop. Close then runs
            // the jobs already queued, including final writes, before returning.
            m_Timer.Dispose();
            foreach (DTask task in m_TaskMag.TaskList.ToArray())
            {
                if (task.TaskState == DTaskState.Started)
                    task.Stop();
            }
            m_TaskMag.EventProxy.Close();
        }

        private void onTimer(object state)
        {
            m_TaskMag.EventProxy.AddEvent(() =>
            {
                m_TaskMag.WriteToFiles();
                m_TaskMag.TaskListControl.StartWaitingWorkThreads();
            });
        }

        private void onTaskEnded(object sender, DTaskEventArgs e)
        {
            DTask[] tasks = m_TaskMag.TaskList.ToArray();
            // An empty task list never counts as all completed.
            if (tasks.Length > 0 && Array.TrueForAll(tasks, task => task.TaskState == DTaskState.Completed))
            {
                if (Completed != null)
                    Completed(this, new DTaskEventArgs(false));
            }
        }
    }
}
