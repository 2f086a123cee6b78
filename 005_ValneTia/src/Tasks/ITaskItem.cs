namespace ValneTia.Tasks
{
    /// <summary>
    /// AsyncProcessTask runs on a background thread; Cancel stops and closes it.
    /// </summary>
    public interface ITaskItem
    {
        /// <summary>
        /// Cancels and closes this task item
        /// </summary>
        void Cancel();

        /// <summary>
        /// Function that processes something on a background thread
        /// </summary>
        void AsyncProcessTask();
    }
}
