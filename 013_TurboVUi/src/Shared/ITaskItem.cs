/*
 * Declares a work item that can be cancelled or processed asynchronously.
 */
using System.Collections.Concurrent;

namespace Shared
{
    public interface ITaskItem
    {
        void Cancel();
        void AsyncProcessTask();
    }
}
