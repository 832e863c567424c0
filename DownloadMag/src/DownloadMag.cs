/*
 * Keeps a set of download tasks, saves them as XML, and passes their events on to its own
 * subscribers. Each DTask is paired with a DTaskData entry: m_TaskList holds the live tasks, and
 * m_TaskDataList holds the data that is saved to TaskListFile. LoadTaskList reads that file,
 * rebuilds one task per entry through Add, and then refills the TaskListControl. Handlers attached
 * in TaskInit keep byte counters up to date, save the list file and each task's own config file,
 * drop aborted tasks, and re-raise the events. The parameterless LoadTaskList and SaveTaskList do
 * nothing until a list file name has been set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO ;
using DownloadMag.Core;
using System.Windows.Forms;
namespace DownloadMag
{
    public enum WorkThreadState
    {
        Stopped,
        Started,
        Completed,
        Failed
    }
    public enum DTaskState
    {
        Stopped,
        Started,
        Waiting,
        Completed,
        Failed,
        Aborted
    }
    public enum MsgBoxButtons
    {
        OK,
        OKCANCEL,
        YESNO
    }
    public class DTaskMag
    {
        #region "progpertys"

        /// <summary>
        /// Static, so its value is shared by every DTaskMag in the process. It defaults to 9, and
        /// the setter does not check the range.
        /// </summary>
        private static int s_MaxErrorCount=9;
        public static int MaxErrorCount
        {
            get
            {
                return s_MaxErrorCount;
            }
            set
            {
                s_MaxErrorCount = value;
            }
        }
        /// <summary>
        /// Static and shared like MaxErrorCount: 1024 * 100 = 102,400 bytes.
        /// </summary>
        private static int s_MinSize = 1024 * 100; //100kb
        public static int MinSize
        {
            get
            {
                return s_MinSize;
            }
            set
            {
                s_MinSize = value;
            }
        }
        /// <summary>
        /// This flag is only stored and returned in this class; nothing here reads it to change
        /// behaviour.
        /// </summary>
        private bool m_holding;
        /// <summary>
        /// MemoryCount goes up when a task buffers bytes in memory and down when it flushes them to
        /// file. TotalCount only goes up in the handlers, and CurCount also has a public setter so
        /// callers can reset it.
        /// </summary>
        private Int64 m_MemoryCount;
        private Int64 m_TotalCount;
        private Int64 m_CurCount;
        /// <summary>
        /// There are two separate locks, so saving the list file and saving a task's config file do
        /// not wait on each other. Only the save methods take these locks.
        /// </summary>
        private readonly object m_taskListFileLock = new object() ;
        private readonly object m_taskFileLock = new object() ;
        private string m_TaskListFile;
        /// <summary>
        /// This list runs in parallel with m_TaskDataList: Add puts a task into both, and
        /// onTaskAborted removes it from both.
        /// </summary>
        private System.Collections.Generic.List<DTask> m_TaskList;
        private DTaskDataList m_TaskDataList;
        private TaskListControl m_TaskListControl;
        private EventProxy m_EventProxy;
        internal EventProxy EventProxy
        {
            get { return m_EventProxy; }
        }
        public System.Collections.Generic.List<DTask> TaskList
        {
            get { return m_TaskList; }
        }
        /// <summary>
        /// The constructors always create the control, so this getter normally returns the same
        /// instance that the event handlers update.
        /// </summary>
        public TaskListControl TaskListControl
        {
            get
            {
                if (m_TaskListControl == null)
                {
                    m_TaskListControl = new TaskListControl();
                }
                return m_TaskListControl;
            }
        }
        public bool Holding
        {
            get
            {
                return m_holding;
            }
            set
            {
                m_holding = value;
            }
        }
        /// <summary>
        /// 缓存在内存中的数据
        /// </summary>
        public Int64 MemoryCount
        {
            get
            {
                return m_MemoryCount;
            }
        }
        /// <summary>
        /// 下载时的总字节数
        /// </summary>
        public Int64 TotalCount
        {
            get
            {
                return m_TotalCount;
            }
        }
        /// <summary>
        /// 下载时的当前字节数
        /// </summary>
        public Int64 CurCount
        {
            get
            {
                return m_CurCount;
            }
            set { m_CurCount = value; }
        }
        public string TaskListFile
        {
            get
            {
                return m_TaskListFile;
            }
        }
        #endregion
        #region "mathods"
        /// <summary>
        /// TaskListFile stays null here, so LoadTaskList() and SaveTaskList() do nothing until one
        /// of the overloads that take a file name is called.
        /// </summary>
        public DTaskMag()
        {
            m_TaskList = new System.Collections.Generic.List<DTask>() ;
            m_TaskDataList = new DTaskDataList();
            m_TaskListControl = new TaskListControl() ;
            m_EventProxy = new EventProxy();
            
        }
        /// <summary>
        /// 创建一个DTaskMag
        /// </summary>
        /// <param name="taskListFileName">任务列表文件名</param>
        public DTaskMag(string taskListFileName)
        {
            // Only the name is stored; nothing is read until LoadTaskList is called.
            m_TaskListFile = taskListFileName;
            m_TaskList = new System.Collections.Generic.List<DTask>();
            m_TaskDataList = new DTaskDataList();
            m_TaskListControl = new TaskListControl();
            m_EventProxy = new EventProxy();
        }
        /// <summary>
        /// 打开TaskListFile保存的任务列表
        /// </summary>
        public void LoadTaskList(string taskListFileName)
        {
            // The stored name is replaced before loading, so a later SaveTaskList() writes back to
            // the same file.
            m_TaskListFile = taskListFileName;
            LoadTaskList();
        }
        /// <summary>
        /// 打开TaskListFile保存的任务列表
        /// </summary>

        public void LoadTaskList()
        {
            // A null or empty name is skipped silently: nothing is read and the control is not
            // cleared.
            if (m_TaskListFile != null)
            {
                if (m_TaskListFile.Length > 0)
                {
                    doLoadTaskList(m_TaskListFile);
                    TaskListInit();
                }
            }
        }
        /// <summary>
        /// Clears the control and adds every task again. The repeated TaskInit call does not attach
        /// handlers twice, because Add has already set IsInitialized on each task.
        /// </summary>
        private void TaskListInit()
        {
            this.TaskListControl.Clear();
            foreach (DTask task in m_TaskList)
            {
                TaskInit(task);
                this.TaskListControl.AutoAdd(task);
            }
        }
        /// <summary>
        /// 将任务列表保存TaskListFile
        /// </summary>
        public void SaveTaskList()
        {
            // The same null or empty guard as in LoadTaskList, so saving without a file name does
            // nothing.
            if (m_TaskListFile != null)
            {
                if (m_TaskListFile.Length > 0)
                {
                    doSaveTaskList(m_TaskListFile);
                } 
            }
        }
        /// <summary>
        /// 将任务列表保存为指定文件
        /// </summary>
        /// <param name="taskListFileName"></param>
        public void SaveTaskList(string taskListFileName)
        {
            m_TaskListFile = taskListFileName;
            SaveTaskList();
        }
        /// <summary>
        /// 将任务列表保存
        /// </summary>
        /// <param name="fileName">文件名</param>
        protected internal void doSaveTaskList(string fileName)
        {
            // FileMode.Create truncates any existing file. Only m_TaskDataList is serialized, so
            // only the data entries are kept, not the DTask objects.
            XmlSerializer xs = new XmlSerializer(typeof(DTaskDataList));
            lock (m_taskListFileLock)
            {
                FileStream fstream = new FileStream(fileName, FileMode.Create);
                xs.Serialize(fstream, m_TaskDataList);
                fstream.Close();
            }
        }

        /// <summary>
        /// If Deserialize throws, m_TaskDataList and m_TaskList stay as they were. The control is
        /// not touched here; LoadTaskList calls TaskListInit afterwards.
        /// </summary>
        protected internal void doLoadTaskList(string fileName)
        {
            XmlSerializer xs = new XmlSerializer(typeof(DTaskDataList));
            using (FileStream fstream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Loading replaces the data list and the task list, then Add rebuilds a DTask for
                // each entry.
                m_TaskDataList = (DTaskDataList)xs.Deserialize(fstream);
            }
            // Add appends, so without this Clear the old DTask objects would stay next to the
            // rebuilt ones. Add's Contains check finds each entry already in the new data list, so
            // no data entry is added twice.
            m_TaskList.Clear();
            foreach (DTaskData td in m_TaskDataList.TaskDataList)
            {
                Add(td);
            }
        }
        /// <summary>
        /// 保存任务
        /// </summary>
        /// <param name="task"></param>
        public void SaveTask(DTask task)
        {
            // Writes one task's DTaskData to that task's ConfigFileName, which is separate from
            // the list file. Each call overwrites the file.
            XmlSerializer xs = new XmlSerializer(typeof(DTaskData));
            lock (m_taskFileLock)
            {
                FileStream fstream = new FileStream(task.ConfigFileName, FileMode.Create);
                xs.Serialize(fstream, task.TaskData);
                fstream.Close();
            }
        }
        /// <summary>
        /// 打开任务
        /// </summary>
        /// <param name="filename"></param>
        public DTask LoadTask(string filename)
        {
            // The returned task is bound to this manager but is not passed to Add. It is therefore
            // not in TaskList, its events are not hooked, and the control does not show it.
            XmlSerializer xs = new XmlSerializer(typeof(DTaskData) );
            DTask task;
            using (FileStream fstream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                task = new DTask(this, (DTaskData)xs.Deserialize(fstream));
            }

            return task;
        }
        /// <summary>
        /// 将所有工作线程收集的数据，写入数据文件
        /// </summary>
        public void WriteToFiles()
        {
            // The try surrounds the whole loop, so an exception from one task's WriteToFile ends
            // the loop for the tasks after it, and the exception is discarded.
            try
            {
                foreach (DTask task in m_TaskList)
                {
                    task.WriteToFile();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// A new DTask is created on every call, even for data that is already in the list. Adding
        /// the same DTaskData twice gives two tasks but only one saved entry.
        /// </summary>
        public void Add(DTaskData taskData)
        {
            DTask task = new DTask(this, taskData);
            TaskInit(task) ;
            if (!m_TaskDataList.TaskDataList.Contains(taskData))
            {
                m_TaskDataList.TaskDataList.Add(taskData);
            }
            m_TaskList.Add(task);
            m_TaskListControl.AutoAdd(task);
        }

        /// <summary>
        /// Handlers are attached only for a task owned by this manager that has not yet been
        /// initialized. Setting IsInitialized afterwards stops a second call from attaching every
        /// handler again. A task owned by another manager is left unhooked.
        /// </summary>
        private void TaskInit(DTask task)
        {
            if (task.TaskMag.Equals(this) && !task.IsInitialized)
            {
                task.TaskCompleted += new EventHandler<DTaskEventArgs>(onTaskCompleted);
                task.TaskFailed += new EventHandler<DTaskEventArgs>(onTaskFailed);
                task.TaskStopped += new EventHandler<DTaskEventArgs>(onTaskStopped);
                task.TaskStarted += new EventHandler<DTaskEventArgs>(onTaskStarted);
                task.TaskAborted += new EventHandler<DTaskEventArgs>(onTaskAborted);

                task.TaskWriteToMemoryStream  += new EventHandler<WriteToStreamEventArgs>(onTaskWriteToMemoryStream);
                task.TaskWriteToFileStream += new EventHandler<WriteToStreamEventArgs>(onTaskWriteToFileStream);

                task.TaskError += new EventHandler<TaskErrorEventArgs>(onTaskError);
                task.TaskStateChanged += new EventHandler<TaskStateChangedEventArgs>(onTaskStateChanged);
                task.TaskThreadInitialized += new EventHandler<TaskInitializedEventArgs>(onTaskThreadInitialized);

                task.IsInitialized = true ;
            }
        }
        #endregion
        #region "My event" .....................................................................................
        /// <summary>
        /// Each public event only forwards add and remove to its private backing event. The
        /// handlers below raise the backing events only when they are not null.
        /// </summary>
        private event System.EventHandler<DTaskEventArgs> e_TaskProgressValueChanged;
        public event System.EventHandler<DTaskEventArgs> TaskProgressValueChanged
        {
            add
            {
                e_TaskProgressValueChanged += value;
            }
            remove
            {
                e_TaskProgressValueChanged -= value;
            }
        }
        private event System.EventHandler<DTaskEventArgs> e_TaskCompleted;
        public event System.EventHandler<DTaskEventArgs> TaskCompleted
        {
            add
            {
                e_TaskCompleted += value;
            }
            remove
            {
                e_TaskCompleted -= value;
            }
        }
        private event System.EventHandler<DTaskEventArgs> e_TaskFailed;
        public event System.EventHandler<DTaskEventArgs> TaskFailed
        {
            add
            {
                e_TaskFailed += value;
            }
            remove
            {
                e_TaskFailed -= value;
            }
        }
        private event System.EventHandler<DTaskEventArgs> e_TaskStarted;
        public event System.EventHandler<DTaskEventArgs> TaskStarted
        {
            add
            {
                e_TaskStarted += value;
            }
            remove
            {
                e_TaskStarted -= value;
            }
        }
        private event System.EventHandler<DTaskEventArgs> e_TaskStopped;
        public event System.EventHandler<DTaskEventArgs> TaskStopped
        {
            add
            {
                e_TaskStopped += value;
            }
            remove
            {
                e_TaskStopped -= value;
            }
        }
        private event System.EventHandler<DTaskEventArgs> e_TaskAborted;
        public event System.EventHandler<DTaskEventArgs> TaskAborted
        {
            add
            {
                e_TaskAborted += value;
            }
            remove
            {
                e_TaskAborted -= value;
            }
        }
        private event System.EventHandler<TaskErrorEventArgs> e_TaskError;
        public event System.EventHandler<TaskErrorEventArgs> TaskError
        {
            add
            {
                e_TaskError += value;
            }
            remove
            {
                e_TaskError -= value;
            }
        }
        private event System.EventHandler<TaskStateChangedEventArgs> e_TaskStateChanged;
        public event System.EventHandler<TaskStateChangedEventArgs> TaskStateChanged
        {
            add
            {
                e_TaskStateChanged += value;
            }
            remove
            {
                e_TaskStateChanged -= value;
            }
        }
        private event System.EventHandler<TaskInitializedEventArgs> e_TaskInitialized;
        public event System.EventHandler<TaskInitializedEventArgs> TaskInitialized
        {
            add
            {
                e_TaskInitialized += value;
            }
            remove
            {
                e_TaskInitialized -= value;
            }
        }
        #endregion
        #region "My eventhandler" ......................................................................
        /// <summary>
        /// Called when a task flushes buffered bytes to disk. MemoryCount drops by the flushed
        /// length, and then both the list file and the task's config file are rewritten. Every
        /// flush therefore costs two XML writes.
        /// </summary>
        private void onTaskWriteToFileStream(object sender, WriteToStreamEventArgs e)
        {
            m_MemoryCount -= e.Length;
            SaveTaskList();//同时保存任务列表
            SaveTask((DTask)sender);
        }
        /// <summary>
        /// TaskProgressValueChanged is raised here with null event args, so subscribers must not
        /// read the args.
        /// </summary>
        private void onTaskWriteToMemoryStream(object sender, WriteToStreamEventArgs e)
        {
            
            // Buffered bytes raise three counters at once: CurCount and TotalCount only grow here,
            // while MemoryCount is later reduced by onTaskWriteToFileStream. Example: buffering
            // 4096 bytes then flushing them leaves MemoryCount unchanged overall but TotalCount
            // 4096 higher.
            m_CurCount += e.Length;
            m_MemoryCount += e.Length;
            m_TotalCount += e.Length;
            if (e_TaskProgressValueChanged != null)
                e_TaskProgressValueChanged(sender, null);
        }
        private void onTaskCompleted(object sender, DTaskEventArgs e)
        {
            // Cancel only stops the outward event; the control still marks the task finished.
            if (e_TaskCompleted != null && !e.Cancel)
                e_TaskCompleted(sender, e);
            m_TaskListControl.FinishTask((DTask)sender);
        }
        private void onTaskFailed(object sender, DTaskEventArgs e)
        {
            if (e_TaskFailed  != null  && !e.Cancel)
                e_TaskFailed(sender, e);
        }
        /// <summary>
        /// The failing thread is handed to the control's waiting queue before subscribers hear
        /// about it, and this happens even when there are no subscribers.
        /// </summary>
        internal void onTaskError(object sender, TaskErrorEventArgs e)
        {
            m_TaskListControl.AddWaitingWorkThread(e.ErrorThread);
            if (e_TaskError != null)
            {
                e_TaskError(sender, e);
            }
            
        }

        private void onTaskStarted(object sender, DTaskEventArgs e)
        { 
            if (e_TaskStarted != null && !e.Cancel)
                e_TaskStarted(sender, e);
        }
        private void onTaskStopped(object sender, DTaskEventArgs e)
        {
            if (e_TaskStopped != null && !e.Cancel)
                e_TaskStopped(sender, e);
        }
        /// <summary>
        /// The task is removed from both lists before subscribers are notified, so they already see
        /// it gone. It is not removed from the control here, and the list file is not saved.
        /// </summary>
        private void onTaskAborted(object sender, DTaskEventArgs e)
        {
            DTask task = (DTask)sender;
            m_TaskList.Remove(task);
            m_TaskDataList.TaskDataList.Remove(task.TaskData);
            if (e_TaskAborted != null && !e.Cancel)
                e_TaskAborted(sender, e);
        }
        /// <summary>
        /// 因为tasklistcontrol更新时需要删除和加入
        /// 为方便追加更受到其他影响，这里再追加事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onTaskStateChanged(object sender, TaskStateChangedEventArgs e)
        {
            // Subscribers are notified first, and then AutoAdd puts the task back into the
            // control. As elsewhere, Cancel stops only the outward event.
            if (e_TaskStateChanged != null && !e.Cancel)
                e_TaskStateChanged(sender, e);
            m_TaskListControl.AutoAdd((DTask)sender);
        }
        /// <summary>
        /// Once a task's thread has been initialized, both the list file and the task's config file
        /// are saved, so the setup is on disk before any data arrives.
        /// </summary>
        private void onTaskThreadInitialized(object sender, TaskInitializedEventArgs e)
        { 
            if (e_TaskInitialized != null)
                e_TaskInitialized (sender, e);

            SaveTaskList();
            SaveTask((DTask)sender);
        }
        #endregion
    }

}
