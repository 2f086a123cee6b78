using System;
using System.Diagnostics;
using System.Threading;

namespace Shared
{
    /// <summary>
    /// One outstanding request at a time that ends with a response, a timeout or a cancel. Each
    /// change of state is reported through OnStateChange, with the response when there is one.
    /// </summary>
    public class RequestAndWait<T>
    {
        private readonly object lockObj = new object();
        private readonly Stopwatch stopwatch = new Stopwatch();
        private Timer timer;
        private TimeSpan timeout;
        private bool isRequesting = false;

        public event RequestAndWaitStateChangeDel<T> OnStateChange;

        public bool IsRequesting
        {
            get { lock (lockObj) { return isRequesting; } }
        }

        /// <summary>
        /// Zero when no request is outstanding.
        /// </summary>
        public TimeSpan TimeLeftForRequest
        {
            get
            {
                lock (lockObj)
                {
                    if (!isRequesting) return TimeSpan.Zero;
                    TimeSpan left = timeout - stopwatch.Elapsed;
                    return left > TimeSpan.Zero ? left : TimeSpan.Zero;
                }
            }
        }

        /// <summary>
        /// Starts waiting for a response for up to timeout; an outstanding request is replaced.
        /// </summary>
        public void Request(TimeSpan timeout)
        {
            lock (lockObj)
            {
                StopTimer();
                this.timeout = timeout;
                isRequesting = true;
                stopwatch.Reset();
                stopwatch.Start();
                timer = new Timer(OnTimeout, null, timeout, TimeSpan.FromMilliseconds(-1));
            }
            FireStateChange(RequestAndWaitState.Requesting, default(T));
        }

        public void CancelRequest()
        {
            if (End())
            {
                FireStateChange(RequestAndWaitState.Canceled, default(T));
            }
        }

        /// <summary>
        /// Ends the outstanding request with response; ignored when none is outstanding.
        /// </summary>
        public void SetResponse(T response)
        {
            if (End())
            {
                FireStateChange(RequestAndWaitState.Success, response);
            }
        }

        private void OnTimeout(object state)
        {
            lock (lockObj)
            {
                // A timer replaced by a later Request does not end that request.
                if (!isRequesting || stopwatch.Elapsed < timeout) return;
            }
            if (End())
            {
                FireStateChange(RequestAndWaitState.TimedOut, default(T));
            }
        }

        /// <summary>
        /// True when this call ended an outstanding request.
        /// </summary>
        private bool End()
        {
            lock (lockObj)
            {
                if (!isRequesting) return false;
                isRequesting = false;
                stopwatch.Stop();
                StopTimer();
                return true;
            }
        }

        private void StopTimer()
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }

        private void FireStateChange(RequestAndWaitState state, T response)
        {
            RequestAndWaitStateChangeDel<T> handler = OnStateChange;
            if (handler != null)
            {
                handler(state, response);
            }
        }
    }
}
