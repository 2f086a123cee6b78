/*
 * Forwards each tick of an inner System.Timers.Timer to this object's Elapsed event under one
 * lock, so handlers run one at a time and see this wrapper as sender.
 */
using System.Timers;

namespace Selravel.Util
{
    public class LockedTimer
    {
      private readonly object objLock = new object();
      private Timer timer;
      public event System.Timers.ElapsedEventHandler Elapsed;
      private int count = 0;
      public LockedTimer(double ms_interval) 
        {
            timer = new Timer(ms_interval);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);               
        }

       

        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Timer ticks arrive on thread-pool threads and can overlap, so the lock makes them
            // run one after another.
            lock (objLock)
            {
                if (Elapsed != null)
                {
                    Elapsed(this, e);
                }
                count++;
            }
        }


        public bool Enabled
        {
            get
            {
                return timer.Enabled;
            }
            // The inner timer starts disabled, so ticks begin only once this is set true.
            set
            {
                timer.Enabled = value;
            }
        }
    }
}
