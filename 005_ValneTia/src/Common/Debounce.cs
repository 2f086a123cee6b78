using System;
using System.Threading;
using System.Threading.Tasks;

namespace ValneTia.Common
{
    /// <summary>
    /// This class removes the possibility for a data toggle to occur for a specified time once a value is set.
    /// </summary>
    public class Debounce
    {
        /// <summary>
        /// Handlers are swapped with compare-and-exchange in the event accessors, so adding and
        /// removing needs no lock.
        /// </summary>
        private Action<Debounce, bool> debounceChange;
        private readonly TimeSpan debounceTime;
        /// <summary>
        /// Set by CancelTask to wake a waiting timer early, which then treats the wait as
        /// cancelled.
        /// </summary>
        private readonly AutoResetEvent resetEvent;
        private bool value;
        /// <summary>
        /// True while a timer task is pending that will flip value when it ends.
        /// </summary>
        private bool toggleValue;
        private bool initialState;
        private Task debounceTimer;
        private CancellationTokenSource cancelToken;
        /// <summary>
        /// Occurs after the debounced value changes state.
        /// </summary>
        public event Action<Debounce, bool> DebounceChange
        {
            add
            {
                Action<Debounce, bool> prevHandler;
                Action<Debounce, bool> newHandler;

                // Retries until no other thread changed the delegate between the read and the
                // swap.
                do
                {
                    prevHandler = debounceChange;
                    newHandler = (Action<Debounce, bool>)Delegate.Combine(prevHandler, value);
                }
                while (Interlocked.CompareExchange(ref debounceChange, newHandler, prevHandler) != prevHandler);
            }
            remove
            {
                Action<Debounce, bool> prevHandler;
                Action<Debounce, bool> newHandler;

                do
                {
                    prevHandler = debounceChange;
                    newHandler = (Action<Debounce, bool>)Delegate.Remove(prevHandler, value);
                }
                while (Interlocked.CompareExchange(ref debounceChange, newHandler, prevHandler) != prevHandler);
            }
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="debounceTime"></param>
        public Debounce(TimeSpan debounceTime)
            : this(debounceTime, false)
        {

        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="debounceTime"></param>
        public Debounce(TimeSpan debounceTime, bool initialState)
        {
            this.initialState = initialState;
            // The object starts in initialState, and Reset returns it there.
            this.value = initialState;
            this.toggleValue = false;
            this.debounceTime = debounceTime;
            resetEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// Get the state.
        /// </summary>
        public bool State
        {
            get
            {
                return value;
            }
        }

        /// <summary>
        /// Sets the state back to the initial state
        /// </summary>
        public void Reset()
        {
            // The timer is stopped first, so it cannot flip the value after Reset has set it.
            CancelTask(); // Cancel the last task
            if (this.value != initialState) // The state has already been set, update the value and raise the event
            {
                this.value = initialState;
                OnDebounceChange();
            }
        }

        /// <summary>
        /// Sets the state to the specified value.
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(bool value)
        {
            bool prevVal;
            // The same monitor is taken again inside ChangeStateRequested and CancelTask; Monitor
            // allows that re-entry on the same thread.
            lock (this)
            {
                prevVal = this.value;
                if (value) // true, change the state now, debounce any false change requests.
                {
                    this.value = true;
                    // A pending switch to false is dropped, so a short false pulse never shows in
                    // State.
                    CancelTask();
                }
                else
                {
                    // A timer starts only if the state is true and none is already running, so
                    // repeated false calls do not restart the delay.
                    if (this.value != value && !toggleValue) // False, only change if the current state is different.  Cancel the previous task.
                    {
                        ChangeStateRequested();
                    }
                    else if (this.value == value && toggleValue) // Cancel the task if we're debouncing and the new state is the same.
                    {
                        CancelTask(); // reset the task
                    }
                }
            }

            // The event is raised outside the lock, so handlers that call back into this object do
            // not run while it is held.
            if (this.value != prevVal) // If the property changed, raise the event.
            {
                OnDebounceChange();
            }
        }

        private void ChangeStateRequested()
        {
            lock (this)
            {
                CancelTask(); // If a task is currently running, cancel it.
                toggleValue = true; // Toggle that we're changing the value.
                // A cancel whose task never reached its wait leaves the event set; clear it so it
                // does not cancel this timer.
                resetEvent.Reset();
                // Each timer gets its own token source; the task keeps that instance, so a later
                // replacement of the field does not affect it.
                cancelToken = new CancellationTokenSource();
                debounceTimer = new Task(RunTask, cancelToken, cancelToken.Token);
                debounceTimer.Start();
            }
        }

        /// <summary>
        /// Does nothing unless a timer is pending. Otherwise it clears the flag, cancels the token
        /// and wakes the waiting task.
        /// </summary>
        private void CancelTask()
        {
            lock (this)
            {
                if (toggleValue)
                {
                    toggleValue = false; // Restore the toggle value.
                    cancelToken.Cancel();
                    cancelToken = null;
                    resetEvent.Set(); // wake up any threads waiting for the reset event.
                }
            }
        }

        private void RunTask(object cancelToken)
        {
            CancellationTokenSource token = (CancellationTokenSource)cancelToken;
            if (!token.IsCancellationRequested)
            {
                // WaitOne returns true when the event was set, which means cancelled; a timeout
                // means the delay ran its full length.
                bool taskCancelled = resetEvent.WaitOne(debounceTime);

                // The token is checked again because CancelTask may have run between the wait
                // ending and this point.
                if (!token.IsCancellationRequested)
                {
                    lock (this)
                    {
                        if (!taskCancelled)
                        {
                            toggleValue = false;

                            // The value flips rather than being set to false; a pending timer only
                            // exists when the state differs from the requested one.
                            value = !value; // Toggle the value.
                        }
                    }
                    if (!taskCancelled)
                    {
                        OnDebounceChange();
                    }
                }
            }
        }

        /// <summary>
        /// Raises the DebounceChange event.
        /// </summary>
        protected void OnDebounceChange()
        {
            // Reads the field once per check; a handler removed by another thread between the
            // check and the call may still be invoked.
            if (debounceChange != null)
            {
                debounceChange(this, value);
            }
        }
    }
}
