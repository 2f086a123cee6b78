/*
 * Runs a delegate on the calling thread and, if it outlasts its timeout, interrupts that thread so
 * that the call ends in a RunTimeoutException. Run registers a Holder for the current thread. A
 * shared one-second timer scans all registered Holders and interrupts those past their time. Run
 * removes its Holder in a finally block. The interrupt only lands when the thread blocks, waits or
 * sleeps, so busy code without such calls keeps running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;

namespace Shared
{
    public class RunCodeWithTimeout
    {
        /// <summary>
        /// The single shared instance; its timer starts in the constructor and serves all callers.
        /// </summary>
        public static readonly RunCodeWithTimeout Instance = new RunCodeWithTimeout();

        private System.Timers.Timer timer;
        List<Holder> holderSet = new List<Holder>();

        private RunCodeWithTimeout()
        {
            timer = new System.Timers.Timer();            
            // Checks run once a second, so a 2.5 s timeout is acted on at the 3 s tick;
            // HasTimedOut never fires before the set time.
            timer.Interval = 1000;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Start();            
        }

        public void Run(MethodInvoker del, TimeSpan timeout)
        {
            Run(del, timeout, null);    
        }

        public void Run(MethodInvoker del, TimeSpan timeout, StackTrace additionalStackTrace)
        {
            Holder currentCodeRevoker = CreateHolder(timeout);

            try
            {
                del.Invoke();
            }
            catch (ThreadInterruptedException ex)
            {
                // ThrowTimeoutException always throws, turning the interrupt into a
                // RunTimeoutException that carries the optional caller stack as its inner
                // exception.
                ThrowTimeoutException(ex, additionalStackTrace);
            }
            finally
            {
                DeleteHolder(currentCodeRevoker);
            }
        }

        private void ThrowTimeoutException(Exception ex, StackTrace additionalStackTrace)
        {
            if (additionalStackTrace != null)
            {
                throw new RunTimeoutException("RunTimeoutException", new Exception(additionalStackTrace.ToString()));
            }
            else
            {
                throw new RunTimeoutException("RunTimeoutException", null);
            }
        }

        private Holder CreateHolder(TimeSpan timeout)
        {
            Holder holder = new Holder(timeout, Thread.CurrentThread);

            lock (holderSet)
            {
                holderSet.Add(holder);
            }

            return holder;
        }
        
        private void DeleteHolder(Holder holder)
        {            
            lock (holderSet)
            {
                holderSet.Remove(holder);
            }

            // The timer may have interrupted the thread after the delegate's last blocking call;
            // Sleep(0) absorbs that pending interrupt here so it does not hit the caller's later
            // code.
            if (holder.WasInterrupted)
            {
                try
                {
                    Thread.Sleep(0);
                }
                catch (ThreadInterruptedException)
                {
                }
            }
            
            holder.Dispose();
        }

        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // This takes the same lock as CreateHolder and DeleteHolder, so the list cannot change
            // during the scan.
            lock (holderSet)
            {
                foreach (Holder holder in holderSet)
                {
                    if (holder.HasTimedOut())
                    {
                        holder.InteruptThread();
                    }
                }
            }            
        }
    }

    /// <summary>
    /// Tracks one Run call: its thread, its timeout, and a stopwatch started at creation.
    /// </summary>
    internal class Holder : IDisposable
    {
        private TimeSpan timeout;
        private Thread currentThread;
        private Stopwatch s = new Stopwatch();
        private bool interrupted;
        public Holder(TimeSpan timeout, Thread currentThread)
        {
            if (currentThread == null)
            {
                throw new ArgumentNullException("currentThread");
            }

            this.timeout = timeout;
            this.currentThread = currentThread;
            this.s.Start();
        }

        public bool HasTimedOut()
        {
            return s.Elapsed >= timeout;
        }

        public bool WasInterrupted
        {
            get { return interrupted; }
        }

        public void InteruptThread()
        {
            interrupted = true;
            currentThread.Interrupt();
        }

        public void Dispose()
        {
            s.Stop();
            s.Reset();
        }
    }

    public class RunTimeoutException : Exception
    {
        public RunTimeoutException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
