using System;
using System.Threading;

namespace Cyrivik.Syrevo.Communication.Utilities
{
    /// <summary>
    /// Counting wait signal. Signal adds one and opens the gate; Wait takes one and closes the gate
    /// when the count reaches zero.
    /// </summary>
    public class CESemaphore : IDisposable
    {
        readonly ManualResetEvent m_WaitEvent = new ManualResetEvent(false);

        object m_Sync = new object();
        int m_ItemCounter;
        bool m_Closed;
        bool m_Disposed;

        void Close()
        {
            // Setting the event on close wakes all blocked waiters, which then return false.
            m_Closed = true;
            if (m_WaitEvent != null)
                if (m_WaitEvent.Handle.ToInt32() != -1)
                    m_WaitEvent.Set();
        }

        public int Count
        {
            get
            {
                return m_ItemCounter;
            }
        }

        /// <summary>
        /// Drops all pending signals and closes the gate.
        /// </summary>
        public void Clear()
        {
            lock (m_Sync)
            {
                m_ItemCounter = 0;
                m_WaitEvent.Reset();
            }
        }

        public void Signal()
        {
            lock (m_Sync)
            {
                m_ItemCounter++;
                m_WaitEvent.Set();
            }
        }

        public bool Wait(int timeout)
        {
            // A timeout of 0 means wait forever, not poll.
            var retVal = timeout == 0 ? m_WaitEvent.WaitOne() : m_WaitEvent.WaitOne(timeout, false);
            // Once closed, Wait returns false without touching the count. A timeout, or a signal
            // that another waiter woken by the same Set has already taken, also returns false.
            if (m_Closed) return false;
            lock (m_Sync)
            {
                if (!retVal || m_ItemCounter == 0)
                    return false;
                m_ItemCounter--;
                if (m_ItemCounter == 0)
                    m_WaitEvent.Reset();
            }
            return retVal;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        ~CESemaphore()
        {
            Dispose(false);
        }

        /// <summary>
        /// Runs once, since later calls return early. Both Dispose and the finalizer close and wake
        /// waiters; Dispose then releases the wait handle.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (m_Disposed) return;
            Close();
            if (disposing)
                m_WaitEvent.Close();
            m_Disposed = true;
        }
    }
}
