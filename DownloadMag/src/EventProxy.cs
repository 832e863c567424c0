/*
 * Runs callbacks from many threads one at a time on a single background thread. AddEvent enqueues
 * under a lock and pulses the waiting consumer. Run dequeues one action and runs it outside the
 * lock, so a slow action delays later ones but never blocks producers. Close marks the queue
 * closed, lets the thread finish what is queued, and waits for it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace DownloadMag
{
    /// <summary>
    /// 事件队列:各线程加入的事件在一个后台线程上按顺序逐个执行
    /// </summary>
    internal class EventProxy
    {
        private readonly Queue<Action> m_Events = new Queue<Action>();
        private readonly Thread m_Thread;
        private bool m_Closed;

        public EventProxy()
        {
            m_Thread = new Thread(Run);
            m_Thread.IsBackground = true;
            m_Thread.Name = "EventProxy";
            m_Thread.Start();
        }

        public void AddEvent(Action action)
        {
            lock (m_Events)
            {
                // After Close, new actions are dropped without notice.
                if (m_Closed) return;
                m_Events.Enqueue(action);
                Monitor.Pulse(m_Events);
            }
        }

        /// <summary>
        /// 执行完已加入的事件后结束线程,之后加入的事件不再执行
        /// </summary>
        public void Close()
        {
            lock (m_Events)
            {
                m_Closed = true;
                Monitor.Pulse(m_Events);
            }
            // Joining from the proxy's own thread would wait forever, so an action that calls
            // Close returns without joining.
            if (Thread.CurrentThread != m_Thread)
                m_Thread.Join();
        }

        private void Run()
        {
            while (true)
            {
                Action action;
                lock (m_Events)
                {
                    // The count is rechecked after each wake-up, and the thread exits only when
                    // the queue is both empty and closed, so queued actions run first.
                    while (m_Events.Count == 0)
                    {
                        if (m_Closed) return;
                        Monitor.Wait(m_Events);
                    }
                    action = m_Events.Dequeue();
                }
                try
                {
                    action();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
