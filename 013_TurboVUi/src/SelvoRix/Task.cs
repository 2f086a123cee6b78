using System;

namespace SelvoRix
{
    /// <summary>
    /// Reports a task whose Run threw.
    /// </summary>
    public delegate void ThreadPoolException<T>(T task, Exception ex);

    /// <summary>
    /// A unit of work for ThreadPoolManager. A task cancelled while queued is skipped.
    /// </summary>
    public abstract class Task
    {
        private volatile bool cancelled = false;

        public abstract void Run();

        public bool IsCancelled()
        {
            return cancelled;
        }

        public void ForceCancel()
        {
            cancelled = true;
        }
    }
}
