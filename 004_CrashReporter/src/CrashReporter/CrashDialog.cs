using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Shared;

namespace CrashReporter
{
    /// <summary>
    /// Shows the files of one report folder, takes the user's description of what happened and mails
    /// both through CrashUploader.
    /// </summary>
    public partial class CrashDialog : Form
    {
        private const string SYSTEM_INFO_FILE = "SystemInfo.txt";

        private string reportDir;
        private string mailSubject;

        /// <summary>
        /// With includeSystemInfo the system properties are written to SystemInfo.txt in the report
        /// folder first, so they are shown and sent with the other files.
        /// </summary>
        public CrashDialog(string reportDir, string mailSubject, bool includeSystemInfo) {
            InitializeComponent();
            this.reportDir = reportDir;
            this.mailSubject = mailSubject;

            if(includeSystemInfo) {
                Directory.CreateDirectory(reportDir);
                File.WriteAllText(Path.Combine(reportDir, SYSTEM_INFO_FILE), SystemProperties.ToString());
            }
            reportTextBox.Text = GetReportText();
        }

        // every file of the report folder with its content
        private string GetReportText() {
            StringBuilder text = new StringBuilder();
            if(Directory.Exists(reportDir)) {
                foreach(string file in Directory.GetFiles(reportDir)) {
                    text.AppendLine("==== " + Path.GetFileName(file) + " ====");
                    text.AppendLine(File.ReadAllText(file));
                }
            }
            if(text.Length == 0) {
                text.AppendLine("(no files)");
            }
            return text.ToString();
        }

        /// <summary>
        /// On success the dialog closes. On failure the files stay and the dialog stays open, so the
        /// user can try again.
        /// </summary>
        private void sendButton_Click(object sender, EventArgs e) {
            Cursor = Cursors.WaitCursor;
            try {
                new CrashUploader(mailSubject, descriptionTextBox.Text, reportDir).Upload();
                Cursor = Cursors.Default;
                MessageBox.Show(this, "The report was sent. Thank you.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            } catch(Exception ex) {
                Cursor = Cursors.Default;
                MessageBox.Show(this, "The report could not be sent:" + Environment.NewLine + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e) {
            Close();
        }
    }
}
