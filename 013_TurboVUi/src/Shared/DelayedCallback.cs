/*
 * Runs a delegate once, with given arguments, after a delay on a thread-pool timer thread. Invoke
 * records each pending callback in a static list, which keeps it reachable until it fires. It then
 * starts a one-shot timer and returns the handle so the caller can Stop it early.
 */
using System;
using System.Collections.Generic;
using System.Media;

using System.Threading;

namespace Shared
{
    public class DelayedCallback : IDisposable
    {
        private Timer timer;
        private DelayedCallbackData data;

        private static List<DelayedCallback> callbackList = new List<DelayedCallback>();

        public static DelayedCallback Invoke(TimeSpan delay, Delegate del, params object[] objs)
        {
            DelayedCallbackData data = new DelayedCallbackData(del, objs);
            
            DelayedCallback callback = new DelayedCallback(data);

            lock (callbackList)
            {
                callbackList.Add(callback);
            }

            callback.Start(delay);

            return callback;
        }

        private static void InvokeCallback(DelayedCallback delayedCallback, DelayedCallbackData data)
        {
            lock (callbackList)
            {
                callbackList.Remove(delayedCallback);
            }

            data.Invoke();
        }


        private DelayedCallback(DelayedCallbackData data)
        {
            this.data = data;
        }

        ~DelayedCallback()
        {
            Dispose();            
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Stop();
        }

        private void Start(TimeSpan delay)
        {
            lock (this)
            {
                // A period of -1 ms makes the timer fire once and not repeat.
                timer = new Timer(Callback, null, delay, TimeSpan.FromMilliseconds(-1.0));
            }
        }

        public void Stop()
        {
            lock (this)
            {
                if(timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        /// <summary>
        /// Releases the timer first, then drops the entry from the static list and runs the
        /// delegate on this timer thread.
        /// </summary>
        private void Callback(object obj)
        {
            Stop();
            InvokeCallback(this, data);
        }
    }

    public class DelayedCallbackData
    {
        private Delegate del;
        private object[] objs;

        public DelayedCallbackData(Delegate del, params object[] objs)
        {
            this.del = del;
            this.objs = objs;
        }

        public void Invoke()
        {
            // DynamicInvoke matches objs to the delegate's parameters at run time; a count or type
            // mismatch, or an exception inside the delegate, surfaces here.
            del.DynamicInvoke(objs);
        }
    }
}
