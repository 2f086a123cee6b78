using System;
using System.Timers;
using FileLogLib;

namespace DBManagerLib
{
    /**
     * An alternative to the timer class that doesn't allow for callbacks to overlap.
     * Also, the event handlers are called when the timer is still locked.
     */ 
    public class SafeTimer
    {
        private Timer timer;

        public event ElapsedEventHandler Elapsed;
        
        public SafeTimer(double msInterval)
        {
            timer = new Timer(msInterval);
            // Only this handler is registered on the inner timer. Subscribers attach to this
            // class's Elapsed event instead.
            timer.Elapsed += this.timer_Elapsed;
        }

        public TimeSpan Interval
        {
            get
            {
                return TimeSpan.FromMilliseconds(timer.Interval);
            }
            set
            {
                // The setter takes a TimeSpan, while the constructor takes milliseconds.
                timer.Interval = value.TotalMilliseconds;
            }
        }

        public bool Enabled
        {
            get
            {
                return timer.Enabled;
            }
            set
            {
                timer.Enabled = value;
            }
        }

        public void Start()
        {
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Waits at most 10 ms for the lock. A tick that arrives while an earlier handler is
            // still running is dropped, not queued. The lock is taken on this instance, so outside
            // code that locks it also delays ticks.
            bool gotLock = System.Threading.Monitor.TryEnter(this, 10);

            // if we didn't get a lock, then we skip the callback for this timer tick.
            if (gotLock)
            {
                try
                {
                    // notify any subscribers
                    if (Elapsed != null)
                    {
                        // Handler exceptions are logged here and do not propagate; the finally
                        // block still releases the lock.
                        Elapsed(sender, e);
                    }
                }
                catch (Exception ex)
                {
                    FileLog.Error("SafeTimer.timer_Elapsed", "On timer callback: " + ex.ToString());
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers attached directly to this Timer's Elapsed event run outside the overlap guard.
        /// </summary>
        public Timer Timer
        {
            get
            {
                return timer;
            }
        }

    }
}
