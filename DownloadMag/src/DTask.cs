/*
 * Represents one download job and coordinates its worker segments (DTaskConfig). The constructor
 * and Start build workers either from saved segment data, to resume, or as a single fresh worker.
 * When the first worker reports the remote file, TaskWorkThreadInit creates the temp file and may
 * split the file into byte ranges handled by extra workers. Worker events feed back into the task:
 * received bytes update the counters, repeated errors can fail the task, and the final completion
 * moves the temp file to the output name. Changes to State close the temp stream and raise the
 * matching events, some through the manager's EventProxy.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.IO;
using DownloadMag.Core;
using System.Xml.Serialization;

namespace DownloadMag
{
    public class DTask
    {
       
        /// <summary>
        /// Guards only the lazy opening of the temp file in TaskFileStream; writing, closing and
        /// deleting use m_fstreamLock instead.
        /// </summary>
        private readonly object m_fileLock = new object();

        #region   消息触发机制        
        private readonly object m_eventLock = new object();//触发事件锁放在这里

        /// <summary>
        /// Hands the action to the owning manager's EventProxy instead of running it here; a null
        /// action is ignored.
        /// </summary>
        void EventInvoke(Action action)
        {
            if (action != null)
            {
                m_TaskMag.EventProxy.AddEvent(action);
            }
        }
        #endregion

        #region 事件定义
        private event EventHandler<DTaskEventArgs> e_TaskProgressValueChanged;
        /// <summary>
        /// Each event below uses custom accessors so that subscribing and unsubscribing are
        /// serialized on m_eventLock; the code that raises the events reads the backing field
        /// without that lock.
        /// </summary>
        internal event EventHandler<DTaskEventArgs> TaskProgressValueChanged
        {
            add
            {
                lock (m_eventLock)
                    e_TaskProgressValueChanged += value;
            }
            remove
            {
                lock (m_eventLock)
                    e_TaskProgressValueChanged -= value;
            }
        }

        private event EventHandler<DTaskEventArgs> e_TaskCompleted;
        internal event EventHandler<DTaskEventArgs> TaskCompleted
        {
            add
            {
                lock (m_eventLock)
                    e_TaskCompleted += value;
            }
            remove
            {
                lock (m_eventLock)
                    e_TaskCompleted -= value;
            }
        }

        private event EventHandler<DTaskEventArgs> e_TaskFailed;
        internal event EventHandler<DTaskEventArgs> TaskFailed
        {
            add
            {
                lock (m_eventLock)
                    e_TaskFailed += value;
            }
            remove
            {
                lock (m_eventLock)
                    e_TaskFailed -= value;
            }
        }

        private event EventHandler<DTaskEventArgs> e_TaskStarted;
        internal event EventHandler<DTaskEventArgs> TaskStarted
        {
            add
            {
                lock (m_eventLock)
                    e_TaskStarted += value;
            }
            remove
            {
                lock (m_eventLock)
                    e_TaskStarted -= value;
            }
        }

        private event EventHandler<DTaskEventArgs> e_TaskStopped;
        internal event EventHandler<DTaskEventArgs> TaskStopped
        {
            add
            {
                lock (m_eventLock)
                    e_TaskStopped += value;
            }
            remove
            {
                lock (m_eventLock)
                    e_TaskStopped -= value;
            }
        }

        private event EventHandler<DTaskEventArgs> e_TaskAborted;
        internal event EventHandler<DTaskEventArgs> TaskAborted
        {
            add
            {
                lock (m_eventLock)
                    e_TaskAborted += value;
            }
            remove
            {
                lock (m_eventLock)
                    e_TaskAborted -= value;
            }
        }

        /// <summary>
        /// Forwarded from workers each time they buffer received bytes, alongside a progress
        /// notification.
        /// </summary>
        private event EventHandler<WriteToStreamEventArgs> e_TaskWriteToMemoryStream;
        internal event EventHandler<WriteToStreamEventArgs> TaskWriteToMemoryStream
        {
            add
            {
                lock (m_eventLock)
                    e_TaskWriteToMemoryStream += value;
            }
            remove
            {
                lock (m_eventLock)
                    e_TaskWriteToMemoryStream -= value;
            }
        }

        private event EventHandler<WriteToStreamEventArgs> e_TaskWriteToFileStream;
        internal event EventHandler<WriteToStreamEventArgs> TaskWriteToFileStream
        {
            add
            {
                lock (m_eventLock)
                    e_TaskWriteToFileStream += value;
            }
            remove
            {
                lock (m_eventLock)
                    e_TaskWriteToFileStream -= value;
            }
        }


        private event EventHandler<TaskErrorEventArgs> e_TaskError;
        internal event EventHandler<TaskErrorEventArgs> TaskError
        {
            add
            {
                lock (m_eventLock)
                    e_TaskError += value;
            }
            remove
            {
                lock (m_eventLock)
                    e_TaskError -= value;
            }
        }

        /// <summary>
        /// Raised synchronously before the state-specific event; a handler that sets Cancel makes
        /// that flag travel in the later DTaskEventArgs.
        /// </summary>
        private event EventHandler<TaskStateChangedEventArgs> e_TaskStateChanged;
        internal event EventHandler<TaskStateChangedEventArgs> TaskStateChanged
        {
            add
            {
                lock (m_eventLock)
                    e_TaskStateChanged += value;
            }
            remove
            {
                lock (m_eventLock)
                    e_TaskStateChanged -= value;
            }
        }

        /// <summary>
        /// Forwarded through EventProxy once the first worker has learned the remote file and the
        /// segments are laid out.
        /// </summary>
        private event EventHandler<TaskInitializedEventArgs> e_TaskThreadInitialized;
        internal event EventHandler<TaskInitializedEventArgs> TaskThreadInitialized
        {
            add
            {
                lock (m_eventLock)
                    e_TaskThreadInitialized += value;
            }
            remove
            {
                lock (m_eventLock)
                    e_TaskThreadInitialized -= value;
            }
        }
        #endregion
        /// <summary>
        /// 文件下载大小
        /// </summary>
        private long m_DownloadSize;            

        private DTaskData m_TaskData;   //保存该任务的数据
        private UserInfo m_UserInfo;

        /// <summary>
        /// Backing field for State; TaskInit writes it directly when the data is already complete,
        /// which bypasses the state events.
        /// </summary>
        private DTaskState m_State;
        /// <summary>
        /// The active workers, one per byte range; TaskWorkThreadInit can append to this list from
        /// a worker's callback, which is why WriteToFile enumerates a snapshot.
        /// </summary>
        private List<DTaskConfig> m_TaskConfigs = new List<DTaskConfig>();

        private bool m_IsDataInitialized;       //用于构造该任务的数据初始化状态
        private bool m_IsInitialized;           //该任务的初始化状态,初始化之后为true;不初始化为false
        private DTaskMag m_TaskMag;         //所属的任务管理器
        /// <summary>
        /// Serializes uses of the temp file stream: writing buffers, closing, deleting and the
        /// final rename.
        /// </summary>
        private readonly object m_fstreamLock = new object();
        private FileStream m_TaskFileStream;

        /// <summary>
        /// Restores user info and the persisted byte count from the saved data, starts out Stopped,
        /// and builds workers right away through TaskInit.
        /// </summary>
        internal DTask(DTaskMag taskMag, DTaskData taskData)
        {
            m_TaskMag = taskMag;
            m_TaskData = taskData;
            if (!string.IsNullOrEmpty(taskData.UserInfo))
            {
                m_UserInfo = new UserInfo(taskData.UserInfo);
            }
            m_DownloadSize = taskData.DownloadSize;
            m_State = DTaskState.Stopped;
            TaskInit();
        }

        protected FileStream TaskFileStream
        {
            get
            {
                // Opens the temp file for writing on demand, with a second null check inside the
                // lock so two threads cannot both open it; returns null while the temp file does
                // not exist.
                if (m_TaskFileStream == null && File.Exists(m_TaskData.TmpFileName))
                    lock (m_fileLock)
                        if (m_TaskFileStream == null)
                            m_TaskFileStream = File.Open(m_TaskData.TmpFileName, FileMode.Open, FileAccess.Write);
                return m_TaskFileStream;
            }
            set
            {
                m_TaskFileStream = value;
            }
        }

        public DTaskMag TaskMag
        {
            get { return m_TaskMag; }
        }

        public bool IsInitialized
        {
            get
            {
                return m_IsInitialized;
            }
            set
            {
                m_IsInitialized = value;
            }
        }

        internal DTaskData TaskData
        {
            get
            {
                return m_TaskData;
            }
        }

        /// <summary>
        /// 远程文件大小
        /// </summary>
        public long Size
        {
            get { return m_TaskData.FileSize; }
        }
        /// <summary>
        /// 线程数
        /// </summary>
        public int Num
        {
            get { return m_TaskData.Num; }
            set
            {
                m_TaskData.Num = value;
            }
        }
        /// <summary>
        /// CRC32
        /// </summary>
        public ulong CRC32
        {
            get { return m_TaskData.CRC32; }
        }

        /// <summary>
        /// 已下载大小
        /// </summary>
        public long DownloadSize
        {
            get { return m_DownloadSize; }
        }

        /// <summary>
        /// 本地文件名
        /// </summary>
        public string Name
        {
            get { return m_TaskData.Name; }
            set { m_TaskData.Name = value; }
        }
        /// <summary>
        /// 下载的远程URL
        /// </summary>
        public string URL
        {
            get { return m_TaskData.URL; }
        }
        /// <summary>
        /// 临时文件名
        /// </summary>
        public string TmpFileName
        {
            get { return m_TaskData.TmpFileName; }
        }
        /// <summary>
        /// 保存的文件名
        /// </summary>
        public string FileName
        {
            get { return m_TaskData.FileName; }
        }
        /// <summary>
        /// 配置文件名
        /// </summary>
        public string ConfigFileName
        {
            get { return m_TaskData.ConfigFileName; }
        }
        /// <summary>
        /// 任务保存类型
        /// </summary>
        public bool SaveMode
        {
            get { return m_TaskData.SaveMode; }
        }
        /// <summary>
        /// 任务完成
        /// </summary>
        /// <returns></returns>
        public bool IsCompleted
        {
            // A zero-length download never counts as completed, because DownloadSize must be above
            // zero.
            get { return DownloadSize > 0 && DownloadSize == Size; }

        }
        public float ProgressValue
        {
            get
            {
                // Example: 250 of 1000 bytes gives 0.25; an unknown size of 0 gives 0 instead of
                // dividing by zero.
                if (IsCompleted) return 1;
                else if (Size != 0) return (float)DownloadSize / Size;
                return 0;
            }
        }

        public List<DTaskConfig> TaskConfigs
        {
            get { return m_TaskConfigs; }
            set { m_TaskConfigs = value; }
        }
        /// <summary>
        /// 任务状态
        /// </summary>
        public DTaskState TaskState
        {
            get { return m_State; }
        }
        protected DTaskState State
        {
            get
            {
                return m_State;
            }
            set
            {
                // The old value is kept so listeners get both sides of the transition.
                DTaskState oldState = m_State;
                m_State = value;
                TaskStateChangedEventArgs eventArgs = null;
                if (this.e_TaskStateChanged != null)
                {
                    eventArgs = new TaskStateChangedEventArgs(oldState, m_State);
                    this.e_TaskStateChanged(this, eventArgs);
                }
                // Cancel is only carried along in the event arguments; the state change itself has
                // already happened.
                bool cancel = (null != eventArgs) && (eventArgs.Cancel);
                switch (m_State)
                {
                    case DTaskState.Started:
                        // Started and Stopped notifications go through EventProxy, while Aborted,
                        // Completed and Failed fire inline on the calling thread.
                        EventInvoke(() =>
                        {
                            if (this.e_TaskStarted != null)
                                this.e_TaskStarted(this, new DTaskEventArgs(cancel));
                        });
                        break;
                    case DTaskState.Waiting:
                        break;
                    case DTaskState.Stopped:
                        EventInvoke(() =>
                        {
                            // Buffered worker data is written to the temp file before the stream
                            // is closed, so bytes already received reach the disk.
                            WriteToFile();
                            FileStreamClose();
                            if (this.e_TaskStopped != null)
                                this.e_TaskStopped(this, new DTaskEventArgs(cancel));
                        });
                        break;
                    case DTaskState.Aborted:
                        // Here the stream is closed without writing the worker buffers first.
                        FileStreamClose();
                        if (this.e_TaskAborted != null)
                            this.e_TaskAborted(this, new DTaskEventArgs(cancel));
                        break;
                    case DTaskState.Completed:
                        FileStreamClose();
                        if (this.e_TaskCompleted != null)
                            this.e_TaskCompleted(this, new DTaskEventArgs(cancel));
                        break;
                    case DTaskState.Failed:
                        FileStreamClose();
                        if (this.e_TaskFailed != null)
                            this.e_TaskFailed(this, new DTaskEventArgs(cancel));
                        break;
                    default:
                        break;
                }
            }
        }

        public void Start()
        {
            // Does nothing while already started or without a manager; TaskInit rebuilds workers
            // only if ResetTaskData has cleared the data flag since the last build.
            if (m_State != DTaskState.Started && m_TaskMag != null)
            {
                TaskInit();
                StartAll();
            }
        }

        public void ReadyToStart()
        {
            // Waiting is a plain marker: the setter raises only TaskStateChanged for it.
            if (m_State != DTaskState.Started && m_State != DTaskState.Completed)
                State = DTaskState.Waiting;
        }


        public void Stop()
        {
            // Workers are stopped first; the Stopped state then writes their buffers and closes
            // the stream through EventProxy.
            foreach (DTaskConfig tdc in m_TaskConfigs)
                tdc.Stop();
            State = DTaskState.Stopped;
        }

        /// <summary>
        /// 终止，只在下载完成之前使用
        /// 直接抛弃所有临时文件
        /// </summary>
        public void Abort()
        {
            // Unlike Stop, the Aborted state closes the stream without writing buffers; the files
            // stay on disk until Remove or ResetTaskData deletes them.
            foreach (DTaskConfig tdc in m_TaskConfigs)
                tdc.Stop();
            State = DTaskState.Aborted;
        }

        /// <summary>
        /// 任务数据初始化
        /// </summary>
        private void TaskInit()
        {
            // Runs once per data generation: the constructor sets the flag, and only ResetTaskData
            // clears it again.
            if (m_IsDataInitialized == false)
            {
                // Old workers are stopped before the list is cleared.
                if (m_TaskConfigs.Count > 0)
                {
                    foreach (DTaskConfig dtc in m_TaskConfigs)
                        dtc.Stop();
                    m_TaskConfigs.Clear();
                }

                // An already finished download gets no workers at all.
                if (IsCompleted)
                {
                    m_State = DTaskState.Completed;
                }
                else
                {
                    // 原来任务配置不为空的话才继续
                    if (m_TaskData.AcceptRanges && m_TaskData.TaskConfigDatas.Count > 0)
                    {
                        // Resume path: one worker per saved segment.
                        foreach (DTaskConfigData tcd in m_TaskData.TaskConfigDatas)
                        {
                            m_TaskConfigs.Add(new DTaskConfig(m_TaskMag, m_TaskData.Location, tcd));
                        }
                    }
                    else
                    {
                        // Without range support or saved segments, the download restarts from byte
                        // zero with one worker, and TaskWorkThreadInit later decides the split.
                        m_DownloadSize = 0;
                        m_TaskConfigs.Add(new DTaskConfig(m_TaskMag, m_TaskData.Location, m_TaskData.Proxy));
                    }

                    foreach (DTaskConfig dtc in m_TaskConfigs)
                        WorkThreadInit(dtc);
                }
                m_IsDataInitialized = true;
            }
        }

        private void WorkThreadInit(DTaskConfig dtc)
        {
            // The IsInitialized guard keeps handlers from being attached twice when a worker is
            // passed here again.
            if (dtc.IsInitialized == false)
            {
                dtc.TaskInit += new EventHandler<TaskInitializedEventArgs>(TaskWorkThreadInit);
                dtc.Completed += new EventHandler<DTaskEventArgs>(TaskWorkThreadCompleted);
                dtc.WriteToMemoryStream += new EventHandler<WriteToStreamEventArgs>(TaskWorkThreadWriteToMemoryStream);
                dtc.WriteToFileStream += new EventHandler<WriteToStreamEventArgs>(TaskWorkThreadWriteToFileStream);
                dtc.Error += new EventHandler<TaskThreadErrorEventArgs>(TaskThreadError);
                dtc.IsInitialized = true;
            }
        }

        private void StartAll()
        {
            foreach (DTaskConfig dtc in m_TaskConfigs)
                dtc.Start();
            // State is set after all workers are started, which raises TaskStarted through
            // EventProxy.
            State = DTaskState.Started;
        }

        internal void ResetTask()
        {
            // Detaches every subscriber so the task no longer calls back into anything that
            // listened to it.
            e_TaskCompleted = null;
            e_TaskStarted = null;
            e_TaskError = null;
            e_TaskStateChanged = null;
            e_TaskStopped = null;
            e_TaskFailed = null;
            e_TaskAborted = null;
            e_TaskThreadInitialized = null;
            e_TaskWriteToFileStream = null;
            e_TaskWriteToMemoryStream = null;
            m_IsInitialized = false;
        }

        internal void ResetTaskData()
        {
            // Stops the workers, then deletes the output, temp and config files and forgets all
            // segments, so the next TaskInit starts a fresh single-worker download.
            Stop();
            CleanFiles(true);
            m_TaskConfigs.Clear();
            m_DownloadSize = 0;
            m_TaskData.DownloadSize = 0;
            m_TaskData.TaskConfigDatas.Clear();
            m_IsDataInitialized = false;
        }

        internal void Remove(int type)
        {
            // Type 1 deletes only the temp and config files, type 2 also the finished file, and
            // any other value keeps all files; subscribers are detached in every case.
            switch (type)
            {
                case 1: CleanFiles(false); break;
                case 2: CleanFiles(true); break;
                default: break;
            }
            ResetTask();
        }

        #region 文件保存

        /// <summary>
        /// 立即写入临时文件
        /// 在程序退出之前将下载的内容写入临时文件
        /// </summary>
        public void WriteToFile()
        {
            // Enumerating a copy means a worker appended meanwhile by TaskWorkThreadInit cannot
            // break the loop; the lock keeps writes from meeting a close or a delete.
            DTaskConfig[] arrys = m_TaskConfigs.ToArray();//arrys保存快照
            lock (m_fstreamLock)
            {
                foreach (DTaskConfig tdc in arrys)
                    tdc.WriteToFile(TaskFileStream);
            }
        }

        /// <summary>
        /// 获取下载完成后文件的CRC32  
        /// </summary>
        /// <returns></returns>
        public ulong GetFileCRC32()
        {
            // Hashes the whole finished file; any other state yields 0.
            if (m_State == DTaskState.Completed)
            {
                return DownloadMag.CRC32.FileCRC(m_TaskData.FileName);
            }
            return 0;
        }

        /// <summary>
        /// 任务完成之后校验CRC32
        /// </summary>
        public bool CheckCRC32()
        {
            // A stored CRC of 0 means there is no expected value, so any completed task passes;
            // otherwise the file is hashed again and compared.
            return (m_State == DTaskState.Completed && (m_TaskData.CRC32 == 0 || m_TaskData.CRC32 == GetFileCRC32()));
        }

        /// <summary>
        /// 检查获得一个新的文件名
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string GetNewFileName(string filename)
        {
            // An existing file is avoided only when SaveMode is false; with SaveMode true the same
            // name comes back and is overwritten later.
            if (File.Exists(filename) && (m_TaskData.SaveMode == false))
            {
                FileInfo fi = new FileInfo(filename);
                int index = 1;
                do
                {
                    // Example: if report.pdf exists, tries report(1).pdf, then report(2).pdf,
                    // until a free name is found.
                    filename = Path.Combine(fi.DirectoryName, string.Format("{0}({1}){2}", Path.GetFileNameWithoutExtension(fi.Name), index++, fi.Extension));
                }
                while (File.Exists(filename));
            }
            return filename;
        }

        /// <summary>
        /// 关闭并清空文件流
        /// </summary>
        private void FileStreamClose()
        {
            // Takes no lock itself; CleanFiles calls it under m_fstreamLock.
            if (m_TaskFileStream != null)
            {
                m_TaskFileStream.Close();
                m_TaskFileStream = null;
            }
        }

        /// <summary>
        /// 清理下载文件
        /// downloaded = true | 清理已下载文件
        /// downloaded = false | 清理临时文件和配置文件
        /// </summary>
        /// <param name="downloaded"></param>
        private void CleanFiles(bool downloaded)
        {
            lock (m_fstreamLock)
            {
                // The stream must be closed before the temp file it holds open can be deleted.
                FileStreamClose();
                if (downloaded) File.Delete(m_TaskData.FileName);
                File.Delete(m_TaskData.TmpFileName);
                File.Delete(m_TaskData.ConfigFileName);
            }
        }

        #endregion

        /// <summary>
        /// 任务开始执行前的初始化,子线程初始化时触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TaskWorkThreadInit(object sender, TaskInitializedEventArgs e)
        {
            // The sender is the worker that fetched the remote file's details; for a fresh
            // download this is the single worker created by TaskInit.
            DTaskConfig dtc = (DTaskConfig)sender;
            m_TaskData.RemoteFile = e.RemoteFile;
            // 打开临时文件
            // 临时文件已存在时使用新的临时文件名,原来的文件保留
            lock (m_fstreamLock)
            {
                // A clashing temp name is replaced by a numbered one, and FileMode.Create then
                // creates or truncates it.
                m_TaskData.TmpFileName = GetNewFileName(m_TaskData.TmpFileName);
                try
                {
                    m_TaskFileStream = File.Open(m_TaskData.TmpFileName, FileMode.Create);
                    // Presizing to the full remote length gives the file its final size before any
                    // segment writes to it.
                    if (m_TaskData.FileSize > 0)
                    {
                        m_TaskFileStream.SetLength(m_TaskData.FileSize);
                        m_TaskFileStream.Flush();
                    }
                }
                catch (Exception writeException)
                {
                    // On failure the task is marked Failed and this worker is stopped, and no
                    // segments are laid out.
                    MessageBox.Show(writeException.Message, "错误");
                    State = DTaskState.Failed;
                    dtc.Stop();
                    return;
                }
            }
            // Splits only for a known size above MinSize, more than one requested thread, and a
            // server that accepts ranges.
            if (m_TaskData.FileSize > 0 && m_TaskData.Num > 1 && m_TaskData.FileSize > DTaskMag.MinSize && e.RemoteFile.AcceptRanges)
            {
                // Caps the thread count so each block is about MinSize or larger; decimal.Round
                // rounds halves to even. Example with MinSize 300 and FileSize 1000: 3.33 rounds
                // to 3, so a request for 5 threads drops to 3.
                int maxNum = (int)decimal.Round((decimal)m_TaskData.FileSize / DTaskMag.MinSize, 0);
                m_TaskData.Num = m_TaskData.Num > maxNum ? maxNum : m_TaskData.Num;
                //分块
                long blockSize = m_TaskData.FileSize / m_TaskData.Num;
                // Example continued: blockSize 333 gives the ranges 0-332 for this worker, then
                // 333-665 and 666-999.
                if (m_TaskData.Num > 1)
                {
                    dtc.SetConfigData(0, blockSize - 1);
                    m_TaskData.TaskConfigDatas.Add(dtc.TaskConfigData);
                    for (int i = 1; i < m_TaskData.Num; i++)
                    {
                        // Extra workers are created with the proxy, registered for events and
                        // given their ranges before StartAll.
                        DTaskConfig tdc = new DTaskConfig(m_TaskMag, m_TaskData.Location, m_TaskData.Proxy);
                        m_TaskConfigs.Add(tdc);
                        WorkThreadInit(tdc);
                        if (i != m_TaskData.Num - 1)
                        {
                            tdc.SetConfigData(blockSize * i, blockSize * (i + 1) - 1);
                        }
                        else //最后一个线程的区域多分配一部分，是为了解决不能整除的问题。
                        {
                            tdc.SetConfigData(blockSize * i, m_TaskData.FileSize - 1);
                        }
                        m_TaskData.TaskConfigDatas.Add(tdc.TaskConfigData);
                    }
                    // Starts every worker, including the new ones, and sets the state to Started.
                    StartAll();
                }
                else
                {
                    // Clamping left one thread, so this worker takes the whole file.
                    dtc.SetConfigData(0, e.RemoteFile.FileSize - 1);
                    m_TaskData.TaskConfigDatas.Add(dtc.TaskConfigData);
                }
            }
            else
            {
                // Fallback: one worker covers the whole file, and the stored thread count is reset
                // to 1.
                m_TaskData.Num = 1;
                dtc.SetConfigData(0, e.RemoteFile.FileSize - 1);
                m_TaskData.TaskConfigDatas.Add(dtc.TaskConfigData);
            }

            // The null check happens now, but the handler runs whenever EventProxy runs the
            // action.
            if (e_TaskThreadInitialized != null)
            {
                EventInvoke(() =>
                {
                    e_TaskThreadInitialized(this, new TaskInitializedEventArgs(m_TaskData.RemoteFile));
                });
            }
        }

        /// <summary>
        /// 子线程传输的最后数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TaskWorkThreadCompleted(object sender, DTaskEventArgs e)
        {
            // When the size was unknown, the bytes received are recorded as the remote size.
            if (m_TaskData.FileSize <= 0)
            {
                m_TaskData.RemoteFile.FileSize = m_DownloadSize;
            }
            // Each finishing worker comes here; only when the received total matches the size are
            // the buffers written and the task finished.
            if (m_DownloadSize == m_TaskData.FileSize)
            {
                WriteToFile();
                onTaskCompleted();
            }
        }



        /// <summary>
        /// 任务完成
        /// </summary>
        public void onTaskCompleted()
        {
            // This guard, checked and set under the lock, keeps a second finishing call from
            // moving the file again.
            lock (m_fstreamLock)
            {
                if (m_State != DTaskState.Completed)
                {
                    // TaskFileStream reopens the temp file here if the stream had been closed.
                    TaskFileStream.Flush();
                    TaskFileStream.Close();
                    m_TaskFileStream = null;

                    // With SaveMode true the old output is deleted so that File.Move, which does
                    // not overwrite an existing file, can succeed.
                    m_TaskData.FileName = GetNewFileName(m_TaskData.FileName);
                    File.Delete(m_TaskData.FileName);
                    File.Move(m_TaskData.TmpFileName, m_TaskData.FileName);
                    // The config file is removed once the output is in place; setting State to
                    // Completed then raises TaskCompleted inline.
                    File.Delete(m_TaskData.ConfigFileName);
                    State = DTaskState.Completed;
                }
            }
        }

        /// <summary>
        /// 子线程中的error
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TaskThreadError(object sender, TaskThreadErrorEventArgs e)
        {
            DTaskConfig dtc = (DTaskConfig)sender;
            //当错误次数小于最大错误次数时,继续下载
            if (dtc.ErrorCount >= DTaskMag.MaxErrorCount)
            {
                // At the error limit the task fails only when no other worker thread is alive;
                // otherwise the remaining workers carry on and nothing is raised.
                bool notAlive = true;
                foreach (DTaskConfig other in m_TaskConfigs)//是否还有其他线程在运行
                {
                    if ((!dtc.Equals(other)) && other.IsThreadAlive)
                    {
                        notAlive = false;
                        break;
                    }
                }
                if (notAlive)
                {
                    State = DTaskState.Failed;
                    return;
                }
            }
            else
            {
                // Below the limit the error is only passed on as TaskError, naming the worker.
                if (this.e_TaskError != null)
                {
                    this.e_TaskError(this, new TaskErrorEventArgs(dtc, e.Error));
                }
            }
        }

        /// <summary>
        /// 下载数据写入文件流的处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TaskWorkThreadWriteToFileStream(object sender, WriteToStreamEventArgs e)
        {
            // Adds bytes written to disk to the saved data, which the constructor reloads as the
            // starting DownloadSize; the live counter m_DownloadSize is updated separately on
            // memory writes.
            m_TaskData.DownloadSize += e.Length;
            if (this.e_TaskWriteToFileStream != null)
            {
                this.e_TaskWriteToFileStream(this, e);
            }
        }

        /// <summary>
        /// 下载数据写入缓冲流的处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TaskWorkThreadWriteToMemoryStream(object sender, WriteToStreamEventArgs e)
        {
            // the workers report from their own threads
            System.Threading.Interlocked.Add(ref m_DownloadSize, e.Length);
            // Progress listeners receive null arguments and must read ProgressValue themselves.
            if (this.e_TaskWriteToMemoryStream != null)
                this.e_TaskWriteToMemoryStream(this, e);
            if (this.e_TaskProgressValueChanged != null)
                this.e_TaskProgressValueChanged(this, null);
        }
    }
}
