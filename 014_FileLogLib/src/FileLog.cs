// encoding:windows-1252 eol:dos
/// <summary>
/// API for logging information to log file on disk, uses NLog
/// </summary>

using System.IO;

namespace FileLogLib
{
    public static class FileLog
    {
        static FileLog() {
            logger = new NLogger("logs");
        }
        /// <summary>
        /// Holds the single shared NLogger that the static constructor creates for the relative
        /// "logs" directory, with "Log" as the default file name.
        /// </summary>
        private static NLogger logger;

        public static string Path {
            get {
                return logger.Path;
            } set {
                // Setting the path also renames the file targets of logs that already exist, so
                // later writes go to the new directory.
                logger.Path = value;
            }
        }

        public static void FlushAllFiles() {
            logger.Flush();
        }

        public static void Warning(string message) {
            logger.Warning(message);
        }

        /// <summary>
        /// The file argument becomes both the logger name and the file base name: Warning("net",
        /// "x") writes to "logs/net yyyy-MM-dd.txt".
        /// </summary>
        public static void Warning(string file, string message) {
            logger.Warning(file, message);
        }

        public static void Error(string message) {
            logger.Error(message);
        }

        public static void Error(string file, string message) {
            logger.Error(file, message);
        }

        public static void Debug(string message) {
            logger.Debug(message);
        }

        public static void Debug(string file, string message) {
            logger.Debug(file, message);
        }

        public static void ClearAllFiles() {
        }


    }
}
