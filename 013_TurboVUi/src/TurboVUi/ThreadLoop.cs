/*
 * ThreadLoop wraps a worker thread with a liveness time stamp and a rough measure of busy time,
 * and ThreadMonitor watches every ThreadLoop from a static background thread. Each ThreadLoop
 * registers itself on construction. Workers call Sleep between passes, which pushes lastSeen
 * forward, and the monitor flags any monitored loop not seen for 10 seconds. While no loop is
 * flagged and CommPortStr names a present serial port, each monitor pass pulses that port's RTS
 * and DTR lines, so the pulses stop once a loop is flagged.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading;

namespace TurboVUi
{
    public class ThreadLoop
    {
        private DateTime start;
        private DateTime timer;
        private ThreadStart threadStart = null;
        private ParameterizedThreadStart pThreadStart = null;
        private Thread thread = null;
        private TimeSpan CpuUsage = new TimeSpan(0);
        private bool isRunning = false;

        public bool monitor = true;
        /// <summary>
        /// The time until which the loop counts as alive; Sleep sets it ahead, and ThreadMonitor
        /// checks it.
        /// </summary>
        public DateTime lastSeen = DateTime.Now;

        public ThreadLoop(ThreadStart threadStart)
        {
            this.threadStart = threadStart;
            thread = new Thread(threadStart);
            thread.IsBackground = true;

            // Registration keeps a reference in the static list until CloseThreads clears it.
            ThreadMonitor.AddThread(this);
            
        }

        public ThreadLoop(ParameterizedThreadStart pThreadStart)
        {
            this.pThreadStart = pThreadStart;
            thread = new Thread(pThreadStart);

            ThreadMonitor.AddThread(this);
        }

        ~ThreadLoop()
        {
            Abort();
        }

        public void Start()
        {
            FileLogLib.FileLog.Debug("Thread Start: " + this.Name);
            if (this.thread != null)
            {
                // Both marks start now: start opens the usage window, and timer opens the first
                // busy stretch, which Sleep ends.
                this.start = DateTime.Now;
                this.timer = DateTime.Now;
                this.thread.Start();
            }
        }

        public void Start(object p)
        {
            if (this.thread != null)
            {
                this.start = DateTime.Now;
                this.timer = DateTime.Now;
                this.thread.Start(p);
            }
        }

        public void Abort()
        {
            this.isRunning = false;
            this.thread.Abort();
        }

        public string Name
        {
            get
            {
                return thread.Name;
            }
            set
            {
                thread.Name = value;
            }
        }

        public ThreadPriority Priority
        {
            get
            {
                return thread.Priority;
            }
            set
            {
                thread.Priority = value;
            }
        }

        public float GetCpuUsage()
        {
            // Busy seconds over wall seconds since start or the last ClearCpuUsage; 3 s busy in a
            // 10 s window gives 0.3, and only time between Sleep calls counts as busy.
            return (float)CpuUsage.TotalSeconds / (float)(DateTime.Now.Subtract(start)).TotalSeconds;
        }

        public void ClearCpuUsage()
        {
            this.start = DateTime.Now;
            this.CpuUsage = new TimeSpan(0);
        }

        public void Sleep(int ms)
        {
            // Sets lastSeen to the wake-up time, so the monitor's 10 s limit counts from the end
            // of this sleep; a 30 s sleep is never flagged while it lasts.
            this.lastSeen = DateTime.Now.AddMilliseconds(ms);
            // Adds the stretch since the last wake-up as busy time.
            CpuUsage += DateTime.Now.Subtract(timer);
            Thread.Sleep(ms);
            timer = DateTime.Now;
        }

    }

    public class ThreadMonitor
    {
        static ArrayList threadloops = new ArrayList();
        static Thread thread;
        /// <summary>
        /// While this is false, no loop is ever flagged, so the serial pulses continue whatever the
        /// loops are doing.
        /// </summary>
        static public bool Enabled = false;
        /// <summary>
        /// The name of the serial port to pulse; null turns pulsing off.
        /// </summary>
        static public string CommPortStr ="";
        static bool IsRunning = true;

        static ThreadMonitor()
        {
            thread = new Thread(CheckThreads);
            thread.IsBackground = true;
            thread.Priority = ThreadPriority.Highest;
            thread.Start();                    
        }

        public static void AddThread(ThreadLoop threadloop)
        {
            lock (threadloops)
            {
                threadloops.Add(threadloop);
            }
        }

        public static void CloseThreads()
        {
            ArrayList attention = new ArrayList();

            float tTotal = 0;

            foreach (ThreadLoop loop in threadloops)
            {
                try
                {
                    string str = loop.Name;
                    float usage = loop.GetCpuUsage();

                    tTotal += usage;

                    loop.Abort();
                }
                catch (Exception)
                {                                       
                }
            }
            threadloops.Clear();
            IsRunning = false;
            
            // Stops the monitor thread after all loops are aborted and the list is cleared.
            thread.Abort();                                      
        } 

        public static ArrayList GetThreads()
        {
            return threadloops;
        }

        /// <summary>
        /// Treats every loop as seen now, which resets all stall clocks at once.
        /// </summary>
        public static void UpdateThreadTime()
        {
            lock (threadloops)
            {
                foreach (ThreadLoop threadloop in threadloops)
                {
                    threadloop.lastSeen = DateTime.Now;
                }
            }
        }

        static void CheckThreads()
        {
            System.IO.Ports.SerialPort port = null;

            while (IsRunning)
            {
                // A pass runs every 2 s, so a stall is reported between 10 and about 12 s after
                // lastSeen, and again on every pass while it lasts.
                Thread.Sleep(2000);

                bool safe = true;

                lock (threadloops)
                {
                    foreach (ThreadLoop threadloop in threadloops)
                    {
                        int elapsed_seconds = (int)(DateTime.Now.Subtract(threadloop.lastSeen).TotalSeconds);                        

                        if ((Enabled) && (threadloop.monitor) && (elapsed_seconds >= 10))
                        {
                            safe = false;
                            FileLogLib.FileLog.Error("Thread not responding: " + threadloop.Name + " for " + elapsed_seconds.ToString() + " seconds");
                        }
                    }
                }

                try
                {
                    if (CommPortStr != null)
                    {
                        if (safe)
                        {
                            string[] sArray = System.IO.Ports.SerialPort.GetPortNames();

                            if (sArray.Any(s => s.Equals(CommPortStr, StringComparison.CurrentCultureIgnoreCase)))
                            {
                                if (port == null)
                                    port = new System.IO.Ports.SerialPort(CommPortStr);
                                    
                                // Holds both lines high for 250 ms and then drops them, giving one
                                // pulse per healthy pass.
                                if (!port.IsOpen)
                                    port.Open();
                                port.RtsEnable = true;
                                port.DtrEnable = true;
                                Thread.Sleep(250);
                                port.RtsEnable = false;
                                port.DtrEnable = false;
                            }
                            else
                            {
                                // The port has gone from the system, so the object is dropped and
                                // a new one is made when the port returns.
                                port = null;
                            }
                        }
                    }
                }
                catch (Exception )
                {
                    // Any serial error discards the port object, and the next healthy pass tries
                    // again.
                    port = null;
                }
            }
        }
    }
}
