/*
 * Runs queued task items one at a time, in queue order, on a single background thread.
 * QueueUserWorkItem adds a task under the queue lock and signals an auto-reset event. The worker
 * drains the queue and waits on that event only when it finds the queue empty. Dispose cancels
 * waiting tasks, sets the disposed flag and signals so the worker wakes and exits.
 */
using System;
using System.Collections.Generic;
using FileLogLib;
using System.Threading;

namespace Shared
{
	public class SingleThreadPool : IThreadPool, IDisposable
	{
        private readonly Thread thread;
        private readonly Queue<CallbackTask> queue;
        private readonly AutoResetEvent resetEvent;
        /// <summary>
        /// Pairs a task item with an optional callback for its result; with a null callback, firing
        /// does nothing.
        /// </summary>
        private class CallbackTask
        {
            public ITaskItem TaskItem { get; private set; }
            private readonly Action<TaskResult> finishedCallback;

            public CallbackTask(ITaskItem item, Action<TaskResult> finishedCallback)
            {
                if (item == null) throw new ArgumentNullException("Item cannot be null");

                TaskItem = item;
                this.finishedCallback = finishedCallback;
            }

            public void FireFinishedCallback(Exception e)
            {
                if (finishedCallback != null)
                {
                    finishedCallback(new TaskResult(TaskItem, e));
                }
            }
        }

        public SingleThreadPool()
        {
            queue = new Queue<CallbackTask>();
            resetEvent = new AutoResetEvent(false);
            IsDisposed = false;
            thread = new Thread(Run);
            // A background thread does not keep the process alive when it exits.
            thread.IsBackground = true;
            thread.Name = "SingleThreadPool";
            thread.Start();
        }

        ~SingleThreadPool()
        {
            Dispose(true);
        }

        public void Dispose()
        {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Pending tasks are cancelled and never run, and their finished callbacks are not fired.
        /// Join waits for a task already running to return, and is skipped on the finalizer path.
        /// </summary>
        private void Dispose(bool calledFromFinalizer)
        {
            if (!IsDisposed)
            {
                CallbackTask[] tasks = null;

                lock (queue)
                {
                    tasks = queue.ToArray();
                    queue.Clear();
                }

                foreach (CallbackTask task in tasks)
                {
                    task.TaskItem.Cancel();
                }

                IsDisposed = true;
                resetEvent.Set();

                if (!calledFromFinalizer)
                {
                    thread.Join();
                }
            }
        }

        public void QueueUserWorkItem(ITaskItem item, Action<TaskResult> taskFinishedCallback)
        {
            if (item == null) throw new ArgumentNullException("Item cannot be null");

            lock (queue)
            {
                CallbackTask cb = new CallbackTask(item, taskFinishedCallback);

                queue.Enqueue(cb);
            }

            // Signalling after the lock is enough: a busy worker sees the new task on its next
            // dequeue before it waits again.
            resetEvent.Set();
        }

        protected bool IsDisposed {get; private set;}

		private void Run()
		{
            while(!IsDisposed)
            {
                CallbackTask task = null;

                lock (queue)
                {
                    if(queue.Count > 0)
                    {
                        task = queue.Dequeue();
                    }
                }

                if(task != null)
                {
                    ExecuteItem(task);
                }
                else
                {
                    // Several Set calls made while busy collapse into one signal, which is
                    // harmless because the loop waits only after finding the queue empty.
                    resetEvent.WaitOne();
                }
            }
		}

        /// <summary>
        /// On success the callback gets null. A thrown exception is written to the console and
        /// passed to the callback, and an exception from that callback is also only written out, so
        /// the worker keeps running.
        /// </summary>
        private void ExecuteItem(CallbackTask item)
        {
            try
            {
                item.TaskItem.AsyncProcessTask();
                item.FireFinishedCallback(null);
            }
            catch(Exception e)
            {
                string msg = "Exception executing task " + item + ", Exception: " + e;
                Console.WriteLine(msg);
                try
                {
                    item.FireFinishedCallback(e);
                }
                catch (Exception callbackException)
                {
                    Console.WriteLine("Exception in finished callback for task " + item + ", Exception: " + callbackException);
                }
            }
        }
    }
}
