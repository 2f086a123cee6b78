/*
 * Declares a request-state callback with a typed response, four request states, and a disposable
 * pool that queues task items with a TaskResult completion callback.
 */
using System;

namespace Shared
{
    public delegate void RequestAndWaitStateChangeDel<T>(RequestAndWaitState state, T response);

    public enum RequestAndWaitState
    {
        Canceled,
        Requesting,
        TimedOut,
        Success
    }

    public interface IThreadPool : IDisposable
    {
        void QueueUserWorkItem(ITaskItem taskItem, Action<TaskResult> taskFinishedCallback);
    }
}
