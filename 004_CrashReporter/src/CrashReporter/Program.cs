/*
 * Entry point of the reporter process. It reads an optional mail subject and report folder from
 * the command line, defaulting to "Crash Report" and the CrashReport folder under application
 * data. It shows the crash dialog only when the mail server answers a quick connection probe.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace CrashReporter {
    static class Program {
        [STAThread]
        static void Main(string[] args) {
            string reportDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CrashReport");
            string mailSubject = "Crash Report";

            if(args.Length >= 1) {
                mailSubject = args[0];                
            } 
            if(args.Length >= 2) {
                reportDir = args[1];
            }

            // When the server is unreachable the process exits without any UI and leaves the
            // report folder untouched.
            if(CrashUploader.CanConnectToMailServer()) {

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                CrashDialog dialog = new CrashDialog(reportDir, mailSubject, true);
                Application.Run(dialog);
            }
            
        }

        private static bool HasFilesToUpload(string uploadDataDir) {
            if(Directory.Exists(uploadDataDir)) {
                if(Directory.GetFiles(uploadDataDir).Length > 0) {
                    return true;
                }
            }
            return false;
        }
    }
}
