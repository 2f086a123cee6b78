namespace ValneTia.Logging
{
    /// <summary>
    /// Interface that writes information to the Log
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Where the log is written.
        /// </summary>
        string Path { get; set; }
        void Debug(string message);
        void Debug(string name, string message);
        void Warning(string message);
        void Warning(string name, string message);
        void Error(string message);
        void Error(string name, string message);
        /// <summary>
        /// Writes out buffered entries.
        /// </summary>
        void Flush();
    }
}
