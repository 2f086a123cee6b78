using System;

namespace Shared
{
    /// <summary>
    /// Outcome of one item run by an IThreadPool: the item, and the exception it threw or null.
    /// </summary>
    public class TaskResult
    {
        private readonly ITaskItem taskItem;
        private readonly Exception exception;

        public TaskResult(ITaskItem taskItem, Exception exception)
        {
            this.taskItem = taskItem;
            this.exception = exception;
        }

        /// <summary>
        /// Returns the item when it ran to the end; rethrows what it threw otherwise.
        /// </summary>
        public ITaskItem Finish()
        {
            if (exception != null)
            {
                throw new Exception("Task failed: " + exception.Message, exception);
            }
            return taskItem;
        }
    }
}
