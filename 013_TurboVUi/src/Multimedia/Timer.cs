using System;

namespace Multimedia
{
    /// <summary>
    /// Raises Tick every Period milliseconds (Periodic) or once after Period (OneShot), on a
    /// thread-pool thread. Resolution is kept for the callers but a managed timer has no say in it.
    /// </summary>
    public class Timer : IDisposable
    {
        private System.Threading.Timer timer;
        private bool isRunning = false;

        public event EventHandler Tick;

        public Timer()
        {
            Mode = TimerMode.Periodic;
            Period = 1;
            Resolution = 1;
        }

        public TimerMode Mode { get; set; }

        public int Period { get; set; }

        public int Resolution { get; set; }

        public void Start()
        {
            lock (this)
            {
                if (isRunning) return;
                isRunning = true;
                int repeat = (Mode == TimerMode.Periodic) ? Period : System.Threading.Timeout.Infinite;
                timer = new System.Threading.Timer(OnTimer, null, Period, repeat);
            }
        }

        public void Stop()
        {
            lock (this)
            {
                isRunning = false;
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void OnTimer(object state)
        {
            if (Mode == TimerMode.OneShot)
            {
                Stop();
            }
            EventHandler tick = Tick;
            if (tick != null)
            {
                tick(this, EventArgs.Empty);
            }
        }
    }
}
