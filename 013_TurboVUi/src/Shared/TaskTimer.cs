/*
 * Calls a delegate on thread-pool timer threads, first at once and then each interval, and skips a
 * call while the previous one is still running. Exceptions from the delegate are logged and do not
 * stop the timer.
 */
using System;
using System.Media;
using System.Threading;
using FileLogLib;

namespace Shared
{
    public class TaskTimer : IDisposable
    {
        private Timer timer;
        private TaskTimerDelegate taskTimerDelegate;

        public TaskTimer(TaskTimerDelegate taskTimerDelegate, int milliseconds): this(taskTimerDelegate, TimeSpan.FromMilliseconds(milliseconds))
        {
        }

        /// <summary>
        /// Set while the delegate runs; a tick or TryInvoke arriving then returns without calling
        /// it.
        /// </summary>
        private bool lockCallback = false;

        public TaskTimer(TaskTimerDelegate taskTimerDelegate, TimeSpan interval)
        {
            this.taskTimerDelegate = taskTimerDelegate;

            timer = new Timer(Callback, null, TimeSpan.Zero, interval);
        }

        ~TaskTimer()
        {
            Dispose();
        }

        public void Dispose()
        {
            System.GC.SuppressFinalize(this);

            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// Runs the delegate on the caller's thread, under the same skip rule as timer ticks.
        /// </summary>
        public void TryInvoke()
        {
            Callback(null);
        }

        private void Callback(object obj)
        {
            if (taskTimerDelegate != null)
            {
                if (!lockCallback)
                {
                    try
                    {
                        lockCallback = true;
                        taskTimerDelegate();
                    }
                    catch (Exception e)
                    {
                        FileLog.Error(e.ToString());
                    }
                    finally
                    {
                        lockCallback = false;
                    }
                }
            }
        }
    }
}
