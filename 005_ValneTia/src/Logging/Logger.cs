namespace ValneTia.Logging
{
    /// <summary>
    /// Provides centralized access for logging.
    /// </summary>
    public static class Logger
    {
        private static ILogger logger;

        static Logger()
        {
            // Starts with a logger that does nothing, so calls before SetLogger never meet a null
            // instance.
            logger = new NullLogger();
        }

        /// <summary>
        /// Sets the logger that will be used out of the provided logger instances
        /// </summary>
        /// <param name="_logger">Instance of the logger to use</param>
        public static void SetLogger(ILogger _logger)
        {
            // Passing null restores the do-nothing logger rather than leaving the field null.
            if (_logger == null)
            {
                logger = new NullLogger();
            }
            else
            {
                logger = _logger;
            }
        }

        /// <summary>
        /// Gets or sets the path to write log files to.
        /// </summary>
        public static string Path
        {
            get
            {
                // Path belongs to the current logger instance, so a value set here does not carry
                // over when SetLogger swaps instances.
                return logger.Path;
            }
            set
            {
                logger.Path = value;
            }
        }

        /// <summary>
        /// Takes any entries that have not flushed yet and writes them to the file specified in the same order they were added to the file.
        /// </summary>
        public static void FlushAllFiles()
        {
            // Forwards to the current logger; what a flush does depends on that implementation.
            logger.Flush();
        }

        /// <summary>
        /// Logs a warning to the specified file.
        /// </summary>
        /// <param name="message">Warning message to be logged has format string.</param>
        public static void Warning(string message)
        {
            // Both forms of each level pass straight through; the single-argument form leaves the
            // file choice to the logger.
            logger.Warning(message);
        }
        /// <summary>
        /// Logs a warning to the specified file.
        /// </summary>
        /// <param name="file">File to log to.</param>
        /// <param name="message">Warning message to be logged has format string.</param>
        public static void Warning(string file, string message)
        {
            logger.Warning(file, message);
        }

        /// <summary>
        /// Logs an error to the default file.
        /// </summary>
        /// <param name="message">Error message to be logged has format string.</param>
        public static void Error(string message)
        {
            logger.Error(message);
        }

        /// <summary>
        /// Logs the specified error to the specified file.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="message"></param>
        public static void Error(string file, string message)
        {
            logger.Error(file, message);
        }

        /// <summary>
        /// Logs a debug statement to the specified file.
        /// </summary>
        /// <param name="message">Debug message to be logged has format string.</param>
        public static void Debug(string message)
        {
            logger.Debug(message);
        }

        /// <summary>
        /// Logs a debug statement to the specified file.
        /// </summary>
        /// <param name="file">File to log to.</param>
        /// <param name="message">Debug message to be logged has format string.</param>
        public static void Debug(string file, string message)
        {
            logger.Debug(file, message);
        }

        /// <summary>
        /// Clears all files.
        /// </summary>
        public static void ClearAllFiles()
        {
        }

    }
}
