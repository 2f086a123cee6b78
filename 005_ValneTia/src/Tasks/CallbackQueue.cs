/*
 * Runs queued work items one at a time, in arrival order, on a single long-running task that the
 * constructor starts. QueueUserWorkItem enqueues under a lock on the queue and signals an
 * AutoResetEvent. Run drains the queue and waits on that event only when the queue is empty.
 * Dispose empties the queue, cancels the items not yet started, and signals the event so Run sees
 * the disposed flag and leaves.
 */
using System;
using System.Collections.Generic;
using ValneTia.Logging;
using System.Threading;
using System.Threading.Tasks;

namespace ValneTia.Tasks
{
    public class CallbackQueue
    {
        private readonly Queue<CallbackTask> queue;
        private readonly AutoResetEvent resetEvent;
        private Task task;

        public CallbackQueue()
        {
            queue = new Queue<CallbackTask>();
            resetEvent = new AutoResetEvent(false);
            IsDisposed = false;

            task = Task.Factory.StartNew(Run, TaskCreationOptions.LongRunning);
        }

        ~CallbackQueue()
        {
            Dispose(true);
        }

        public void Dispose()
        {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool calledFromFinalizer)
        {
            if (!IsDisposed)
            {
                //Send cancel to all tasks that are still in the queue
                CallbackTask[] tmpTasks = null;
                // Pending items are taken under the lock but cancelled outside it, so Cancel never
                // runs while the queue is locked.
                lock (queue)
                {
                    tmpTasks = queue.ToArray();
                    queue.Clear();
                }
                foreach (var task in tmpTasks)
                {
                    task.TaskItem.Cancel();
                }

                IsDisposed = true;
                // Wakes Run if it is waiting so its loop can end; an item that is already running
                // finishes first.
                resetEvent.Set();
            }
        }

        public void QueueUserWorkItem(ITaskItem item, Action<CallbackTaskResult> taskFinishedCallback)
        {
            if (item == null)
                throw new ArgumentNullException("Item cannot be null");

            CallbackTask task;
            lock (queue)
            {
                task = new CallbackTask(item, taskFinishedCallback);
                queue.Enqueue(task);
            }
            // The event is signalled after the lock is released. An AutoResetEvent stays set until
            // one wait consumes it, so a signal sent while Run is busy still wakes it later.
            resetEvent.Set();
        }

        protected bool IsDisposed { get; private set; }

        private void Run()
        {
            while (!IsDisposed)
            {
                CallbackTask item = null;
                lock (queue)
                {
                    if (queue.Count > 0)
                    {
                        item = queue.Dequeue();
                    }
                }
                if (item != null)
                {
                    ExecuteItem(item);
                }
                else
                {
                    resetEvent.WaitOne();
                }
            }
        }

        /// <summary>
        /// Completion is reported through the callback, with null on success or the exception on
        /// failure. A failing item is logged and reported here instead of ending the Run loop.
        /// </summary>
        private void ExecuteItem(CallbackTask item)
        {
            try
            {
                item.TaskItem.AsyncProcessTask();
                item.FireFinishedCallback(null);
            }
            catch (Exception ex)
            {
                var message = "Exception executing task " + item + ", Exception: " + ex;
                Logger.Debug(message);
                try
                {
                    item.FireFinishedCallback(ex);
                }
                catch (Exception callbackException)
                {
                    Logger.Debug("Exception in finished callback for task " + item + ", Exception: " + callbackException);
                }
            }
        }
    }
}
