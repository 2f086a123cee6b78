/*
 * Installs global handlers for unhandled exceptions on the WinForms UI thread and in the
 * AppDomain, and turns each exception into text: a location label, an optional extra object, then
 * the message and stack of the exception and of each inner exception. That text goes to the
 * console and the file log, which is flushed at once. When the runtime reports that the process is
 * terminating, the text is written to a CrashReport folder under application data, together with
 * process performance stats, and CrashReporter.exe is started on that folder. Init must run first,
 * because it stores the subject text used for that launch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Shared;
using System.Threading;

namespace CrashReporter
{
    public class CrashException
    {
        /// <summary>
        /// Set by Init and passed as the mail subject argument to the reporter process; it stays
        /// empty if Init never runs.
        /// </summary>
        private static string applicationInfo = "";

        /// <summary>
        /// Call once at startup, before any code can throw; calling it again subscribes the
        /// handlers a second time, so each exception would be logged twice.
        /// </summary>
        public static void Init(string applicationInfo) {
            CrashException.applicationInfo = applicationInfo;
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
        }

        // unhandled exception in UI thread
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e) {
            // UI-thread exceptions pass isTerminating as false, so they are logged but never start
            // the crash reporter.
            LogUncaughtException("Application_ThreadException", e.Exception, null, false);
        }

        // unhandled exceptions in all other threads
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs ex) {
            // ExceptionObject may be an object that is not an Exception; such objects are dropped
            // without logging.
            if(ex.ExceptionObject is Exception) {
                LogUncaughtException("CurrentDomain_UnhandledException", (Exception)ex.ExceptionObject, null, ex.IsTerminating);
            }
        }


        public static void LogUncaughtException(string errorLocation, Exception ex, object exceptionObject, bool isTerminating) {
            string exceptionString = errorLocation + Environment.NewLine + GetStringFromException(ex, exceptionObject);

            //Close all open streams and send the info to the log file
            Console.WriteLine(exceptionString);
            FileLogLib.FileLog.Error(exceptionString);
            // Flushed before a possible report launch, because a terminating crash ends the
            // process soon after this handler returns.
            FileLogLib.FileLog.FlushAllFiles();

            if(isTerminating) {
                RunCrashReport(exceptionString);
            }
        }

        // outer exception first, then its inner exceptions
        private static string GetStringFromException(Exception ex, object exObj) {
            string errorString = "";
            if(exObj != null) {
                errorString += "Exception Object = " + exObj.ToString() + Environment.NewLine;
            }
            // Example: if exception A wraps B, the output is A's message and stack, a blank line,
            // then B's message and stack.
            while(ex != null) {
                errorString += "Message = " + ex.Message + Environment.NewLine;
                errorString += "Stack = " + ex.StackTrace + Environment.NewLine + Environment.NewLine;
                ex = ex.InnerException;
            }
            return errorString;
        }


        /// <summary>
        /// Quoting keeps a subject or folder path that contains spaces together as one command-line
        /// argument.
        /// </summary>
        private static string Quotes(string str) {
            return string.Format("\"{0}\"", str);
        }


        private static void RunCrashReport(string stacktrace) {
            // This is a relative path, so it is resolved against the current working directory.
            string exePath = "CrashReporter.exe";
            string reportDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CrashReport");
            string exceptionPath = Path.Combine(reportDir, "Exception.txt");
            string perfPath = Path.Combine(reportDir, "Performance.txt");

            string mailSubject = applicationInfo;
            
            // If the reporter executable is not found, no report folder is written and nothing is
            // launched.
            if(File.Exists(exePath)) {
                if(Directory.Exists(reportDir)) {
                    // The previous report folder is removed so that the reporter sees files from
                    // this crash alone.
                    Directory.Delete(reportDir, true);
                }
                Directory.CreateDirectory(reportDir);
                File.WriteAllText(exceptionPath, stacktrace);
                try {
                    Shared.LogPCStats stats = new LogPCStats(Process.GetCurrentProcess());
                    File.WriteAllText(perfPath, stats.ToString());
                } catch {}                
                // Program.Main reads args[0] as the subject and args[1] as the report folder.
                Process.Start(exePath, Quotes(mailSubject) + " " + Quotes(reportDir));
            }
        }
    }
}
