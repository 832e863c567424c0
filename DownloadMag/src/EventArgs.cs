/*
 * Event argument types for the download classes. They cover a cancel flag, old and new state, the
 * remote file info handed to TaskInit, a byte count for memory and file writes, and a worker's
 * exception, with a variant that also names the failing worker. Only Cancel has a public setter;
 * the rest are set once in their constructors.
 */
using System;
using DownloadMag.Core;

namespace DownloadMag
{
    public class DTaskEventArgs : EventArgs
    {
        public DTaskEventArgs(bool cancel)
        {
            Cancel = cancel;
        }
        public bool Cancel { get; set; }
    }

    public class TaskStateChangedEventArgs : DTaskEventArgs
    {
        public TaskStateChangedEventArgs(DTaskState oldState, DTaskState newState)
            : base(false)
        {
            OldState = oldState;
            NewState = newState;
        }
        public DTaskState OldState { get; private set; }
        public DTaskState NewState { get; private set; }
    }

    public class TaskInitializedEventArgs : EventArgs
    {
        public TaskInitializedEventArgs(RemoteFileInfo remoteFile)
        {
            RemoteFile = remoteFile;
        }
        public RemoteFileInfo RemoteFile { get; private set; }
    }

    public class WriteToStreamEventArgs : EventArgs
    {
        public WriteToStreamEventArgs(int length)
        {
            // The count for one write, not a running total.
            Length = length;
        }
        /// <summary>
        /// 写入的字节数
        /// </summary>
        public int Length { get; private set; }
    }

    public class TaskThreadErrorEventArgs : EventArgs
    {
        public TaskThreadErrorEventArgs(Exception error)
        {
            Error = error;
        }
        public Exception Error { get; private set; }
    }

    public class TaskErrorEventArgs : EventArgs
    {
        public TaskErrorEventArgs(DTaskConfig errorThread, Exception error)
        {
            ErrorThread = errorThread;
            Error = error;
        }
        public DTaskConfig ErrorThread { get; private set; }
        public Exception Error { get; private set; }
    }
}
