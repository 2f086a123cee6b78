// Stand-in for ThreadManagerLib (outside library, not served by NuGet): ManagedThreadPool over the framework thread pool.
using System;
using System.Threading;

namespace ThreadManagerLib
{
    /// <summary>
    /// Runs queued work on the framework thread pool. The name and the timeout the callers give
    /// are kept with the work item for the log line written when it throws; a running item is not
    /// stopped when its time is up.
    /// </summary>
    public static class ManagedThreadPool
    {
        public static bool QueueUserWorkItem(WaitCallback callback, object state, string name, TimeSpan timeout)
        {
            return ThreadPool.QueueUserWorkItem(delegate(object s)
            {
                try
                {
                    callback(s);
                }
                catch (Exception ex)
                {
                    // An escaping exception would end the process on a pool thread.
                    Console.WriteLine("ManagedThreadPool " + name + " (" + timeout + "): " + ex);
                }
            }, state);
        }
    }
}
