/*
 * Runs queued tasks of type T on the .NET thread pool while keeping at most a fixed number of them
 * submitted at one time. AddTask puts a task into a shared queue. If the running count is below
 * the limit, it hands the first uncancelled task to ThreadPool. When a task finishes, RunTask
 * decrements the count and pulls the next task, so the queue drains by chaining completions. The
 * queue object is also the lock for both the queue and the counter. Exceptions a task throws are
 * caught and passed to OnException subscribers, or dropped if there are none.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace SelvoRix
{
    /// <summary>
    /// Generic ThreadPool that has a configurable number of 
    /// queuable tasks
    /// </summary>
    public class ThreadPoolManager<T> where T:Task
    {
        /// <summary>
        /// Backing delegate for OnException; RunTask invokes this field directly.
        /// </summary>
        private ThreadPoolException<T> OnExceptionHandler;
        public event ThreadPoolException<T> OnException
        {
            // Lock-free add: copy the current delegate, build the combined one, and let
            // CompareExchange store it only if the field still holds the copy; if another thread
            // changed it meanwhile, the returned value differs and the loop retries from it.
            add
            {
                ThreadPoolException<T> a = OnExceptionHandler;
                ThreadPoolException<T> b;
                ThreadPoolException<T> c;
                do
                {
                    b = a;
                    c = (ThreadPoolException<T>)Delegate.Combine(b, value);
                    a = Interlocked.CompareExchange<ThreadPoolException<T>>(ref OnExceptionHandler, c, b);
                } while (a != b);
            }
            // Same retry loop as add, using Delegate.Remove instead of Combine.
            remove
            {
                ThreadPoolException<T> a = OnExceptionHandler;
                ThreadPoolException<T> b;
                ThreadPoolException<T> c;
                do
                {
                    b = a;
                    c = (ThreadPoolException<T>)Delegate.Remove(b, value);
                    a = Interlocked.CompareExchange<ThreadPoolException<T>>(ref OnExceptionHandler, c, b);
                } while (a != b);
            }
        }

        private readonly Queue<T> queue;
        private int allowableQueuedTasks;
        /// <summary>
        /// Tasks handed to ThreadPool whose RunTask has not yet finished; read and changed only
        /// while holding lock(queue).
        /// </summary>
        private int queuedTasks;

        public ThreadPoolManager(int maxRunningItems)
        {
            // A limit of 0 would mean queuedTasks < allowableQueuedTasks is never true and no task
            // would ever be submitted.
            if (maxRunningItems < 1) throw new ArgumentException("Number allowed tasks cannot be less than 0");
            queue = new Queue<T>();
            allowableQueuedTasks = maxRunningItems;
            queuedTasks = 0;
        }

        public int AllowedQeueuedTasks
        {
            get
            {
                return allowableQueuedTasks;
            }
        }

        /// <summary>
        /// Add a task to the queue
        /// </summary>
        /// <param name="task"></param>
        public void AddTask(T task)
        {
            if (task == null)
            {
                throw new ArgumentNullException("Task cannot be null.");
            }
            lock (queue)
            {
                queue.Enqueue(task);
                // With a limit of 2, a third AddTask while two tasks run only enqueues; that task
                // starts when one of the running tasks reaches the end of RunTask.
                if (queuedTasks < allowableQueuedTasks)
                {
                    SubmitNextTaskToThreadPool();
                }
            }
        }

        private T FirstUncancelledTask()
        {
            T result;
            lock (queue)
            {
                // Cancelled tasks are dropped here and not put back; when the queue empties, the
                // method returns default(T).
                while (queue.Count > 0)
                {
                    result = queue.Dequeue();
                    if (!result.IsCancelled())
                    {
                        return result;
                    }
                }
            }
            result = default(T);
            return result;
        }

        private void SubmitNextTaskToThreadPool()
        {
            // Called while AddTask or RunTask already holds lock(queue); Monitor locks are
            // reentrant, so the nested locks do not block.
            T nextTask = FirstUncancelledTask();
            bool queued;
            lock (queue)
            {
                if (nextTask != null)
                {
                    queued = ThreadPool.QueueUserWorkItem(
                        new WaitCallback(RunTask),
                        nextTask);
                    if (queued)
                    {
                        queuedTasks++;
                    }
                    else
                    {
                        // By this point the task has already been dequeued and the counter is
                        // unchanged.
                        throw new ArgumentException(
                                "Thread pool rejected work item");

                    }
                }
            }
        }

        private void RunTask(Object state)
        {
            T task = (T)state;
            try
            {
                task.Run();
            }
            catch (Exception ex)
            {
                if (OnExceptionHandler != null)
                {
                    OnExceptionHandler(task, ex);
                }
            }
            lock (queue)
            {
                // The decrement and the next submission happen under one lock, so the count cannot
                // rise above the limit between them.
                queuedTasks -= 1;
                if (queuedTasks < 0)
                {
                    throw new Exception("Something went seriously wrong");
                }
                if (queuedTasks < allowableQueuedTasks)
                {
                    SubmitNextTaskToThreadPool();
                }
            }
        }

        public void Dispose()
        {
            lock (queue)
            {
                // Only tasks still waiting in the queue are force-cancelled. Tasks already on the
                // pool keep running, and when they finish they find the queue empty.
                foreach (T task in queue)
                {
                    task.ForceCancel();
                }
                queue.Clear();
            }
        }

    }

}
