/*
 * Downloads one segment on its own background thread. It opens a stream for the segment's
 * remaining bytes, reads in 8 KB blocks into a memory buffer, and leaves file writing to
 * WriteToFile, which a caller invokes to flush the buffer to the segment's offset in the temporary
 * file. A worker built without segment data is the first thread: it probes the file and raises
 * TaskInit synchronously so the handler can assign its range through SetConfigData, then it reads
 * on from the same response. m_BufferLock guards the buffer, the received count and the segment
 * data shared with callers. Start may be called again after an error to resume.
 */
using System;
using System.IO;
using System.Threading;
using DownloadMag.Core;

namespace DownloadMag
{
    /// <summary>
    /// 一个分段的工作线程:读取 [StartPosition, EndPosition] 的数据到内存,由DTask写入临时文件。
    /// 除TaskInit外,事件都通过任务管理器的EventProxy逐个触发。
    /// </summary>
    public class DTaskConfig
    {
        private DTaskMag m_TaskMag;
        private ResourceLocation m_Location;
        private ProxySettings m_Proxy;
        private DTaskConfigData m_TaskConfigData;
        /// <summary>
        /// Never below TaskConfigData.DownloadSize; the difference is what sits in m_Buffer, and
        /// reading resumes at StartPosition + m_Received.
        /// </summary>
        private long m_Received;                //本分段已收到内存的字节数
        private readonly MemoryStream m_Buffer = new MemoryStream();
        private readonly object m_BufferLock = new object();
        private Thread m_Thread;
        /// <summary>
        /// Volatile so the worker loop sees a Stop() made on another thread without taking a lock.
        /// </summary>
        private volatile bool m_Stop;
        private int m_ErrorCount;

        public DTaskConfig(DTaskMag taskMag, ResourceLocation location, ProxySettings proxy)
        {
            m_TaskMag = taskMag;
            m_Location = location;
            m_Proxy = proxy;
        }

        public DTaskConfig(DTaskMag taskMag, ResourceLocation location, DTaskConfigData taskConfigData)
        {
            m_TaskMag = taskMag;
            m_Location = location;
            m_TaskConfigData = taskConfigData;
            // A restored segment resumes right after the bytes already in the file, since nothing
            // of it is buffered yet.
            m_Received = taskConfigData.DownloadSize;
        }

        public event EventHandler<TaskInitializedEventArgs> TaskInit;
        public event EventHandler<WriteToStreamEventArgs> WriteToMemoryStream;
        public event EventHandler<WriteToStreamEventArgs> WriteToFileStream;
        public event EventHandler<DTaskEventArgs> Completed;
        public event EventHandler<TaskThreadErrorEventArgs> Error;

        public bool IsInitialized { get; set; }

        public DTaskConfigData TaskConfigData
        {
            get { return m_TaskConfigData; }
        }

        public int ErrorCount
        {
            get { return m_ErrorCount; }
        }

        public bool IsThreadAlive
        {
            // Reads the field once so a concurrent Start replacing m_Thread cannot change it
            // between the null check and IsAlive.
            get { Thread thread = m_Thread; return thread != null && thread.IsAlive; }
        }

        /// <summary>
        /// 设置分段的起止位置(含结束位置),end小于0为读到结尾
        /// </summary>
        public void SetConfigData(long start, long end)
        {
            // Under the lock so a concurrent WriteToFile cannot write old buffered bytes at the
            // new range. Resetting both counts and the buffer restarts the segment at its new
            // start.
            lock (m_BufferLock)
            {
                if (m_TaskConfigData == null)
                    m_TaskConfigData = new DTaskConfigData();
                m_TaskConfigData.StartPosition = start;
                m_TaskConfigData.EndPosition = end;
                m_TaskConfigData.DownloadSize = 0;
                m_Received = 0;
                m_Buffer.SetLength(0);
            }
        }

        /// <summary>
        /// 线程已在运行时不做任何事
        /// </summary>
        public void Start()
        {
            lock (m_BufferLock)
            {
                // The check and thread creation share the lock, so two Start calls cannot both
                // create a thread.
                if (IsThreadAlive) return;
                // Clears an earlier Stop so the restarted worker runs.
                m_Stop = false;
                m_Thread = new Thread(Run);
                m_Thread.IsBackground = true;
                m_Thread.Start();
            }
        }

        public void Stop()
        {
            m_Stop = true;
        }

        /// <summary>
        /// 将内存中的数据写到fs中本分段的位置;fs为null时不写
        /// </summary>
        public void WriteToFile(FileStream fs)
        {
            if (fs == null) return;
            int length;
            lock (m_BufferLock)
            {
                length = (int)m_Buffer.Length;
                if (length == 0) return;
                // Buffered bytes follow what is already written. With StartPosition 1000 and
                // DownloadSize 300, 500 buffered bytes go to offsets 1300–1799 and DownloadSize
                // becomes 800.
                fs.Seek(m_TaskConfigData.StartPosition + m_TaskConfigData.DownloadSize, SeekOrigin.Begin);
                m_Buffer.WriteTo(fs);
                fs.Flush();
                m_TaskConfigData.DownloadSize += length;
                m_Buffer.SetLength(0);
            }
            // Raised directly on the caller's thread after the lock is released, unlike the
            // worker's queued events.
            EventHandler<WriteToStreamEventArgs> handler = WriteToFileStream;
            if (handler != null)
                handler(this, new WriteToStreamEventArgs(length));
        }

        private bool RangeDone
        {
            // Turns true once every byte through the inclusive end has arrived: for start 0 and
            // end 99, that is at m_Received 100. An open-ended segment (negative end) never
            // reports done and stops only at end of stream.
            get { return m_TaskConfigData.EndPosition >= 0 && m_TaskConfigData.StartPosition + m_Received > m_TaskConfigData.EndPosition; }
        }

        private void Raise<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler != null)
                m_TaskMag.EventProxy.AddEvent(() => handler(this, e));
        }

        private void Run()
        {
            Stream stream = null;
            try
            {
                IProtocolProvider provider = ProtocolProviderFactory.GetProvider(m_Location.URL);
                // TaskInit runs synchronously here, so its handler must set the segment before
                // returning, because the loop below reads m_TaskConfigData.
                if (m_TaskConfigData == null)
                {
                    // 还没有区域的线程(第一个线程):取得文件信息后由TaskInit分配区域,再从同一个流读取
                    RemoteFileInfo info = provider.GetFileInfo(m_Location, m_Proxy, out stream);
                    if (TaskInit != null)
                        TaskInit(this, new TaskInitializedEventArgs(info));
                    // If the TaskInit handler stopped the worker, it returns before reading, and
                    // finally still closes the probe stream.
                    if (m_Stop) return;
                }
                else if (!RangeDone)
                {
                    // If the range is already complete, no stream is opened, the loop is skipped
                    // and Completed is raised at once.
                    stream = provider.CreateStream(m_Location, m_Proxy, m_TaskConfigData.StartPosition + m_Received, m_TaskConfigData.EndPosition);
                }
                byte[] buffer = new byte[8192];
                while (!m_Stop && !RangeDone)
                {
                    int count = buffer.Length;
                    if (m_TaskConfigData.EndPosition >= 0)
                        count = (int)Math.Min(count, m_TaskConfigData.EndPosition - m_TaskConfigData.StartPosition - m_Received + 1);
                    int read = stream.Read(buffer, 0, count);
                    if (read <= 0) break;
                    lock (m_BufferLock)
                    {
                        m_Buffer.Write(buffer, 0, read);
                        m_Received += read;
                    }
                    Raise(WriteToMemoryStream, new WriteToStreamEventArgs(read));
                }
                if (m_Stop) return;
                // A bounded segment that ends early goes to the Error path so it can be restarted,
                // while an open-ended one completes at end of stream.
                if (m_TaskConfigData.EndPosition >= 0 && !RangeDone)
                    throw new IOException("连接已断开: " + m_Location.URL);
                Raise(Completed, new DTaskEventArgs(false));
            }
            catch (Exception ex)
            {
                // Counts failures across restarts; nothing here resets it.
                m_ErrorCount++;
                Raise(Error, new TaskThreadErrorEventArgs(ex));
            }
            finally
            {
                // Closes the response stream on the stop, error and success paths alike.
                if (stream != null) stream.Close();
            }
        }
    }
}
