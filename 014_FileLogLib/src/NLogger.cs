/*
 * Sends named log messages into NLog, with one daily file per name inside a log directory, each
 * written through an asynchronous wrapper. The constructor replaces the global LogManager
 * configuration and registers the default name. After that, every Debug, Warning or Error call
 * first makes sure a target and a rule exist for its name, then writes. Changing Path rewrites the
 * file names of all registered file targets. An hourly timer deletes old files, and lockObj guards
 * configuration changes and flushes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using NLog;
using NLog.Config;
using NLog.Targets;
using NLog.Targets.Wrappers;

namespace FileLogLib
{
    /// <summary>
    /// A wrapper around the NLog system allowing it to function as a NLog on steroids
    /// </summary>
    public class NLogger
    {
        /// <summary>
        /// Configures the logger to log to a specific folder (logDir) using format Log yyyy-MM-dd.txt
        /// </summary>
        /// <param name="logDir"></param>
        public NLogger(string logDir) : this(logDir, "Log") {
        }

        private readonly string defaultLoggerName;
        private readonly object lockObj = new object();
        private string logDir;
        private readonly TimeSpan DELETE_CALLBACK_PERIOD = TimeSpan.FromHours(1);
        /// <summary>
        /// Keeping the timer in a field keeps it from being garbage collected. It first fires one
        /// hour after construction, then hourly.
        /// </summary>
        private readonly Timer timer;
        /// <summary>
        /// Used only as a set of names that already have a target and a rule.
        /// </summary>
        private readonly Dictionary<string, string> knownLogs = new Dictionary<string, string>();
        private readonly LoggingConfiguration config;

        /// <summary>
        /// Configures the loggerto log to a specific folder (logDir) using format baseName yyyy-MM-dd.txt
        /// </summary>
        /// <param name="logDir"></param>
        /// <param name="baseName"></param>
        public NLogger(string logDir, string baseName) {
            this.logDir = logDir;
            this.defaultLoggerName = baseName;
            this.config = new LoggingConfiguration();
            // Assigning this replaces any NLog configuration the process already had.
            LogManager.Configuration = config;
            createLogger(baseName);
            timer = new Timer(deleteLogsCallback, null, DELETE_CALLBACK_PERIOD, DELETE_CALLBACK_PERIOD);
        }

        public void Flush() {
            lock (lockObj) {
                LogManager.Flush();
            }
        }

        public string Path {
            get {
                return logDir;
            } set {
                lock (lockObj) {
                    logDir = value;
                    // Only AsyncTargetWrappers around a FileTarget are changed. For example, Path
                    // = "d" makes the "Log" target write to "d/Log ${shortdate}.txt".
                    foreach (Target t in LogManager.Configuration.ConfiguredNamedTargets) {
                        if (t is AsyncTargetWrapper) {
                            AsyncTargetWrapper asynctarget = (AsyncTargetWrapper)t;
                            Target wrappedTarget = asynctarget.WrappedTarget;
                            if (wrappedTarget is FileTarget) {
                                FileTarget filetarget = (FileTarget)wrappedTarget;
                                filetarget.FileName = logDir + "/" + t.Name + " ${shortdate}.txt";
                            }
                        }
                    }
                }
            }
        }


        private NLog.Logger createLogger(string name) {
            lock (lockObj) {
                var logger = LogManager.GetLogger(name);

                // The first call for a name builds a file target, an async wrapper and a rule.
                // Later calls just return the logger.
                if (!knownLogs.ContainsKey(name)) {
                    knownLogs.Add(name, name);

                    FileTarget target = new FileTarget();
                    target.AutoFlush = false;
                    target.Name = name;
                    target.FileName = logDir + "/" + name + " ${shortdate}.txt";
                    target.ArchiveFileName = logDir + "/" + name + " ${shortdate}.txt";
                    // Writes a 12-hour time with AM/PM, the level in upper case padded to five
                    // characters, then the message.
                    target.Layout = "${date:format=hh\\:mm\\:ss tt} ${pad:padding=5:inner=${level:uppercase=true}} ${message}";

                    AsyncTargetWrapper wrapper = new AsyncTargetWrapper(target); // buffers and outputs data only in separate thread, reducing latency while keeping the same logging calls
                    wrapper.Name = name;
                    // At most 2000 events wait in the wrapper's queue before they are written.
                    wrapper.QueueLimit = 2000;

                    config.AddTarget(name, wrapper);

                    // The rule's logger-name pattern equals the name, so each logger's events at
                    // Debug level and above go only to its own file.
                    LoggingRule rule = new LoggingRule(name, NLog.LogLevel.Debug, wrapper);
                    config.LoggingRules.Add(rule);
                    // Reassigning the configuration makes LogManager apply the new target and
                    // rule.
                    LogManager.Configuration = config;

                    // The logger is fetched again so that it is bound to the updated
                    // configuration.
                    logger = LogManager.GetLogger(name);

                }
                return logger;
            }
        }

        public void Debug(string message) {
            Debug(defaultLoggerName, message);
        }

        public void Debug(string name, string message) {
            createLogger(name).Debug(message);
        }

        public void Warning(string message) {
            Warning(defaultLoggerName, message);
        }

        public void Warning(string name, string message) {
            createLogger(name).Warn(message);
        }

        public void Error(string message) {
            Error(defaultLoggerName, message);
        }

        public void Error(string name, string message) {
            createLogger(name).Error(message);
        }

        private int maxDaysOfLogs = 30;
        private void deleteLogsCallback(object state) {
            DeleteLogsFromDisk();
        }

        private void DeleteLogsFromDisk() {
            DirectoryInfo infoDir = new DirectoryInfo(logDir);
            // If the directory does not exist yet, nothing happens.
            if (infoDir.Exists) {
                FileInfo[] fileInfoList = infoDir.GetFiles();
                foreach (FileInfo currentFileInfo in fileInfoList) {
                    float diff = (float)DateTime.Now.Subtract(currentFileInfo.CreationTime).TotalDays;
                    // Deletes files created at least 30 days ago (30.2 days old qualifies, 29.9
                    // does not) and files created more than a day in the future.
                    if (diff < -1 || diff >= maxDaysOfLogs) {
                        try {
                            currentFileInfo.Delete();
                        } catch (Exception) {
                        }
                    }
                }
            }
        }
    }
}
