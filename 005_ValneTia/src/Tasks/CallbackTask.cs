using System;

namespace ValneTia.Tasks
{
    /// <summary>
    /// Outcome of one queued item: Exception is null when AsyncProcessTask completed.
    /// </summary>
    public class CallbackTaskResult
    {
        public CallbackTaskResult(ITaskItem taskItem, Exception exception)
        {
            TaskItem = taskItem;
            Exception = exception;
        }

        public ITaskItem TaskItem { get; private set; }
        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// A queued item with the callback to tell when it has run.
    /// </summary>
    public class CallbackTask
    {
        private readonly Action<CallbackTaskResult> finishedCallback;

        public CallbackTask(ITaskItem taskItem, Action<CallbackTaskResult> finishedCallback)
        {
            TaskItem = taskItem;
            this.finishedCallback = finishedCallback;
        }

        public ITaskItem TaskItem { get; private set; }

        /// <summary>
        /// A null callback is skipped.
        /// </summary>
        public void FireFinishedCallback(Exception exception)
        {
            if (finishedCallback != null)
                finishedCallback(new CallbackTaskResult(TaskItem, exception));
        }

        public override string ToString()
        {
            return TaskItem.ToString();
        }
    }
}
