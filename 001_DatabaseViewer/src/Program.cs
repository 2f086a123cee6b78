/*
 * Starts the viewer by picking the first recent database path that still names a valid root
 * directory. It builds a DBManager over SQLite files for that path and runs the viewer form until
 * it closes. Any exception raised on the way is shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TurboVUi;
using FileLogLib;
using DBManagerLib;

namespace DatabaseViewer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        internal static void Main()
        {

            // Both rendering settings are applied before any form is created below.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
                  
            try
            {
                List<string> recentDatabases = DatabaseViewerForm.LoadRecentDatabases();
                // Stays empty when no recent entry qualifies, so the manager then starts with an
                // empty root path.
                string startDatabaseRoot = "";
                for (int i = 0; i < recentDatabases.Count; i++) {
                    string s = recentDatabases[i];
                    if (!System.String.IsNullOrEmpty(s) && DBManager.IsDatabaseRootDirectory(s)) {
                        startDatabaseRoot = s;
                        break;
                    }
                }
                SQLiteDBFileFactory dbFileFactory = new SQLiteDBFileFactory();
                DBManager manager = new DBManager(startDatabaseRoot, dbFileFactory);
                DatabaseViewerForm f = new DatabaseViewerForm(manager, new SelvoRix.GPSMapSettings(), null);
                Application.Run(f);
                
            }
            catch(Exception ex)
            {
                // ToString includes the exception type and stack trace, not only the message.
                MessageBox.Show(ex.ToString());
            }
        }

        
    }
}
