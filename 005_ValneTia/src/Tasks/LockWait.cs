using System;
using System.Threading;

namespace ValneTia.Tasks
{
    /// <summary>
    /// Provide ensured Monitor.Exit through the using pattern.  While the monitor is locked the body action will be run.  Body action is passed true when the lock was acquired; if it timed out the body is not run.
    /// </summary>
    public class LockWait
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public LockWait(object obj, TimeSpan timeout, Action<bool> body)
        {
            // If the timeout passes, the body is skipped and nothing is reported to the caller.
            if (Monitor.TryEnter(obj, timeout))
            {
                try
                {
                    body(true);
                }
                finally
                {
                    Monitor.Exit(obj);
                }
            }
        }
    }

}
