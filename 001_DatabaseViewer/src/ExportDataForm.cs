/*
 * Exports query results to a text file, with optional audio, on a background thread while a timer
 * shows progress. btnOK_Click confirms any overwrite, brings up the progress panel, sets active
 * and starts ExecuteExport on a new thread. ExecuteExport runs exportAllPages or exportPage, then
 * uses Invoke to show the outcome and close the form. Both paths turn each page's DBObject records
 * into HistoryEventWrapper items, pass them to the injected IExportWriter, then hand audio events
 * to an IAudioExporter chosen from the checkboxes. The worker and the UI thread share active,
 * which stops the page loop when cleared, and pagesExported, which the worker writes and
 * pollExport_Tick reads every 250 ms.
 */
namespace DatabaseViewer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;

    using ComponentFactory.Krypton.Toolkit;

    using DBManagerLib;

    using FileLogLib;

    using Shared;

    using TurboVUi;

    public partial class ExportDataForm : Form
    {
        /// <summary>
        /// Formats the header and page data; the form only supplies the stream and the wrapped
        /// records.
        /// </summary>
        private readonly IExportWriter writer;
        /// <summary>
        /// Source of pages; GetPage is called with 1-based numbers and PageCount scales the
        /// progress bar.
        /// </summary>
        private readonly DatabaseQueryResult result;
        private DateTime? lastDayExported;
        /// <summary>
        /// Written by the worker thread after each page and read by pollExport_Tick on the UI
        /// thread.
        /// </summary>
        private int pagesExported;
        private Thread thread;
        /// <summary>
        /// True from btnOK_Click until the export ends or is cancelled. exportAllPages checks it
        /// before each page, and FormClosing uses it to decide whether to ask before closing.
        /// </summary>
        private bool active;
        /// <summary>
        /// Upper bound of the all-pages loop; pages 1 through maxPages are requested.
        /// </summary>
        private readonly int maxPages;
        /// <summary>
        /// Page number passed to GetPage when only the current page is exported.
        /// </summary>
        private readonly int currentPage;
        /// <summary>
        /// Passed to the audio exporters, which read audio through it.
        /// </summary>
        private readonly DBManager dbManager;

        public ExportDataForm(IExportWriter writer, DatabaseQueryResult result, int currentPage, int maxPages, DBManager manager)
        {
            this.InitializeComponent();
            this.maxPages = maxPages;
            this.currentPage = currentPage;
            this.writer = writer;
            this.result = result;
            this.lastDayExported = null;
            this.pagesExported = 0;
            this.active = false;
            this.dbManager = manager;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Clearing active before Close means FormClosing skips the "stop exporting?" prompt
            // and the page loop ends at its next check.
            this.active = false;
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The save dialog does not prompt about overwriting, so the check is done here.
            // Answering No leaves the form open with no thread started.
            if (File.Exists(this.txtExportPath.Text))
            {
                DialogResult dr =
                    KryptonMessageBox.Show(
                        this,
                        "File exists. Do you want to overwrite?",
                        "File Exists",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Exclamation);

                if (dr != DialogResult.Yes)
                {
                    return;
                }
            }

            // The day label shows today's date until pollExport_Tick has a last exported day to
            // show.
            this.lblExportInfoDay.Text = DateTime.Now.Date.ToShortDateString();
            this.lblExportInfoNumRecords.Text = "0";
            this.ProgressPanel.Dock = DockStyle.Fill;
            this.ProgressPanel.Visible = true;
            this.ProgressPanel.BringToFront();
            // Forces the progress panel to paint before the worker thread starts.
            this.Refresh();

            this.active = true;
            // The export runs off the UI thread, so every dialog it raises has to be marshalled
            // back with Invoke.
            this.thread = new Thread(this.ExecuteExport);
            this.thread.Start();

            // Starts the 250 ms progress timer. Nothing shown here stops it; it ends when the form
            // closes.
            this.pollExport.Enabled = true;
        }

        /// <summary>
        /// Picks the audio strategy from the checkboxes. chkAudioExport is checked first, so a
        /// checked but hidden "combine" box is ignored when audio export is off. Path errors
        /// propagate to the caller.
        /// </summary>
        private IAudioExporter GetAudioExporter()
        {
            if (this.chkAudioExport.Checked)
            {
                if (this.chkCombineAudioFiles.Checked)
                {
                    // Combined audio goes beside the export file under the same base name. For
                    // example, C:\out\export.csv gives C:\out\export.wav.
                    var dir = this.txtExportPath.Text;
                    var fl = Path.GetDirectoryName(dir);
                    var fle = dir = Path.GetFileNameWithoutExtension(dir);
                    dir = Path.Combine(fl, fle + ".wav");

                    return new CombineInSingleFileAudioExporter(this.dbManager, dir);
                }
                else
                {
                    // Separate audio files are copied into the folder that holds the export file;
                    // for C:\out\export.csv that is C:\out.
                    var dir = this.txtExportPath.Text;
                    var fl = Path.GetDirectoryName(dir);
                    return new OneToOneFileCopyAudioExporter(this.dbManager, fl);
                }
            }

            return new NullAudioExporter();
        }

        /// <summary>
        /// Returns null instead of throwing after it shows the error; exportAllPages treats null as
        /// a failed export.
        /// </summary>
        private IAudioExporter GetAudioExporterSafely()
        {
            IAudioExporter audioExporter = null;
            try
            {
                audioExporter = this.GetAudioExporter();
            }
            catch (Exception)
            {
                UIHandler.Instance.Invoke(
                                          (MethodInvoker)
                                          (() =>
                                           KryptonMessageBox.Show(this,
                                                                  "Failed to export. Ensure there are sufficient privelages to access destination location.",
                                                                  "IO Error", MessageBoxButtons.OK,
                                                                  MessageBoxIcon.Error)));
            }

            return audioExporter;
        }

        /// <summary>
        /// Like GetAudioExporterSafely, returns null after showing an error when the file cannot be
        /// opened. It also returns null without a message when the path box is empty, because
        /// GetStream does so.
        /// </summary>
        private TextWriter GetTextWriterSafely()
        {
            TextWriter writer = null;
            try
            {
                writer = this.GetStream();
            }
            catch
            {
                UIHandler.Instance.Invoke(
                                          (MethodInvoker)
                                          (() =>
                                           KryptonMessageBox.Show(this,
                                                                  "Failed to export. Ensure this file is not in use and there are sufficient privelages.",
                                                                  "IO Error", MessageBoxButtons.OK,
                                                                  MessageBoxIcon.Error)));
            }

            return writer;
        }

        /// <summary>
        /// Runs on the worker thread and returns true on success. The audio exporter is opened
        /// before the text file, so each early return after it exists disposes it first.
        /// </summary>
        private bool exportAllPages()
        {
            bool failed = false;

            IAudioExporter audioExporter = this.GetAudioExporterSafely();
            if (audioExporter == null)
                return false;

            TextWriter stream = this.GetTextWriterSafely();
            if (stream == null)
            {
                audioExporter.Dispose();
                return false;
            }

            try
            {
                // The header is written once before any page. A failure here ends the export
                // before any data is written.
                this.writer.WriteHeader(stream);
            }
            catch (Exception)
            {
                UIHandler.Instance.Invoke(
                                          (MethodInvoker)
                                          (() =>
                                           KryptonMessageBox.Show(this,
                                                                  "Unable to write to location.",
                                                                  "Export Failed", MessageBoxButtons.OK,
                                                                  MessageBoxIcon.Error)));
                audioExporter.Dispose();
                return false;
            }

            // Stops after the last page, when active is cleared by Cancel or FormClosing, or after
            // the first failed page.
            for (int i = 1; i <= this.maxPages && this.active && !failed && stream != null; ++i)
            {
                var page = this.result.GetPage(i);
                if (page != null)
                {
                    var dbObjects = page.Records;
                    // The wrapper list is built once and used both for the text data and for the
                    // audio copy.
                    var wrappers = this.DBObjectToHistoryEventWrapper(dbObjects);
                    try
                    {
                        this.writer.WriteData(stream, wrappers);
                    }
                    catch (Exception e)
                    {
                        FileLog.Error(
                            "ExportDataForm.ExecuteExport(): While exporting full query, unable to export page, " +
                            e);
                        UIHandler.Instance.Invoke((MethodInvoker) (() =>
                                                                   KryptonMessageBox.Show(
                                                                       this,
                                                                       "Export failed. Lost access to file.",
                                                                       "IO Error",
                                                                       MessageBoxButtons.OK,
                                                                       MessageBoxIcon.Error)));
                        failed = true;
                    }

                    if (!failed)
                    {
                        // CopyAudioFiles returns true on failure, so its result goes straight into
                        // failed.
                        failed = this.CopyAudioFiles(audioExporter, wrappers);
                    }

                    // Set even when the page failed, so the progress bar still counts the page
                    // that was attempted.
                    this.pagesExported = i;
                }
                else
                {
                    UIHandler.Instance.Invoke((MethodInvoker) (() =>
                                                               KryptonMessageBox.Show(
                                                                   this,
                                                                   "Export failed. Unable to read from database file.",
                                                                   "IO Error",
                                                                   MessageBoxButtons.OK,
                                                                   MessageBoxIcon.Error)));
                    failed = true;
                }
            }

            audioExporter.Dispose();

            if (stream != null && !failed)
            {
                stream.Flush();
                stream.Close();
            }

            return !failed;
        }

        /// <summary>
        /// Returns true when copying failed, the opposite sense of the export methods. Only
        /// wrappers whose HistoryEvent is an AudioHistoryEventV2 are passed on. When audio export
        /// is off, nothing is copied and false is returned.
        /// </summary>
        private bool CopyAudioFiles(IAudioExporter audioExporter, IEnumerable<HistoryEventWrapper> wrappers)
        {
            bool failed = false;
            if (this.chkAudioExport.Checked)
            {
                IEnumerable<AudioHistoryEventV2> audioEvents =
                    wrappers.Where(s => s.HistoryEvent is AudioHistoryEventV2).Select(
                                                                                      s =>
                                                                                      s.HistoryEvent).OfType
                        <AudioHistoryEventV2>();

                try
                {
                    // The first exception stops the rest of this page's audio; events already
                    // exported stay exported.
                    foreach (var audioEvt in audioEvents)
                    {
                        audioExporter.ExportAudio(audioEvt);
                    }
                }
                catch (Exception ex)
                {
                    FileLog.Error("ExportDataForm: Failed copying audio, " + ex);
                    UIHandler.Instance.Invoke(
                                              (MethodInvoker)
                                              (() =>
                                               KryptonMessageBox.Show(this,
                                                                      "Failed to export audio. Ensure no audio file is in use by another program.",
                                                                      "IO Error",
                                                                      MessageBoxButtons.OK, MessageBoxIcon.Error)));
                    failed = true;
                }
            }
            return failed;
        }

        /// <summary>
        /// Exports the page at currentPage and returns true on success. Unlike exportAllPages, it
        /// writes the header and data in one try block, so either failure gives the same "Lost
        /// access to file" message.
        /// </summary>
        private bool exportPage()
        {
            var failed = false;

            TextWriter stream = null;
            IAudioExporter audioExporter;
            try
            {
                audioExporter = this.GetAudioExporter();
            }
            catch (Exception)
            {
                UIHandler.Instance.Invoke((MethodInvoker) (() =>
                                                           KryptonMessageBox.Show(this,
                                                                                  "Failed to export audio. Ensure audio files are not in use and there are sufficient privelages.",
                                                                                  "Audio Export Error",
                                                                                  MessageBoxButtons.OK,
                                                                                  MessageBoxIcon.Error)));
                return false;
            }

            var page = this.result.GetPage(this.currentPage);
            if (page != null)
            {
                try
                {
                    // Exceptions from opening the file are discarded here; a null stream is then
                    // reported as "Unable to write to location" below.
                    stream = this.GetStream();
                }
                catch
                {
                }

                if (stream != null)
                {
                    var dbObjects = page.Records;
                    var wrappers = this.DBObjectToHistoryEventWrapper(dbObjects);
                    try
                    {
                        this.writer.WriteHeader(stream);
                        this.writer.WriteData(stream, wrappers);
                    }
                    catch (Exception ex)
                    {
                        FileLog.Error("ExportDataForm: Failed exporting current page, " + ex);
                        UIHandler.Instance.Invoke((MethodInvoker) (() =>
                                                                   KryptonMessageBox.Show(
                                                                       this,
                                                                       "Export failed. Lost access to file.",
                                                                       "IO Error",
                                                                       MessageBoxButtons.OK,
                                                                       MessageBoxIcon.Error)));
                        failed = true;
                    }

                    if (!failed)
                    {
                        failed = this.CopyAudioFiles(audioExporter, wrappers);
                    }

                    // A single-page export always counts as one page for the progress display.
                    this.pagesExported = 1;
                }
                else
                {
                    UIHandler.Instance.Invoke((MethodInvoker) (() =>
                                                               KryptonMessageBox.Show(
                                                                   this,
                                                                   "Unable to write to location.",
                                                                   "Export Failed",
                                                                   MessageBoxButtons.OK,
                                                                   MessageBoxIcon.Error)));
                    failed = true;
                }
            }
            else
            {
                UIHandler.Instance.Invoke((MethodInvoker) (() =>
                                                           KryptonMessageBox.Show(
                                                               this,
                                                               "Export failed. Unable to read from database file.",
                                                               "IO Error",
                                                               MessageBoxButtons.OK,
                                                               MessageBoxIcon.Error)));
                failed = true;
            }

            audioExporter.Dispose();

            if (stream != null && !failed)
            {
                stream.Flush();
                stream.Close();
            }

            return !failed;
        }

        /// <summary>
        /// Worker thread entry point. The radio button is read from this thread once, at the start,
        /// to choose the path.
        /// </summary>
        private void ExecuteExport()
        {
            bool successful = false;
            if (this.radAllPages.Checked)
            {
                successful = this.exportAllPages();
            }
            else
            {
                successful = this.exportPage();
            }

            // Marshals to the UI thread. Clearing active before Close keeps FormClosing from
            // asking whether to stop an export that has already ended. A failed export closes the
            // form without a success message, because the failure was already reported.
            this.Invoke(
                        (MethodInvoker)
                        (() =>
                             {
                                 this.active = false;
                                 if (successful)
                                 {
                                     KryptonMessageBox.Show(
                                                            this,
                                                            "Successfully exported data.",
                                                            "Success",
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Information);
                                 }

                                 this.Close();
                             }));
        }

        /// <summary>
        /// Returns null for an empty path. Otherwise it creates or overwrites the file at the path;
        /// errors such as a locked file or a denied folder are thrown to the caller.
        /// </summary>
        public TextWriter GetStream()
        {
            string path = this.txtExportPath.Text;
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            return new StreamWriter(path);
        }

        /// <summary>
        /// Keeps only records whose Data is a HistoryEvent, copies each stored note's text and
        /// timestamp into a Note, and builds the list eagerly, so enumerating it again does not
        /// repeat the database calls for notes.
        /// </summary>
        public IEnumerable<HistoryEventWrapper> DBObjectToHistoryEventWrapper(IEnumerable<DBObject> obj)
        {
            var items = new List<HistoryEventWrapper>();

            foreach (var value in obj)
            {
                var data = value.Data;
                if (data is TurboVUi.HistoryEvent)
                {
                    HistoryEventV2 evt = (HistoryEventV2)data;

                    var notes = new List<Note>();
                    var dbNotes = value.GetNotes();
                    foreach (var dbNote in dbNotes)
                    {
                        notes.Add(new Note(dbNote.Note, dbNote.Timestamp));
                    }

                    HistoryEventWrapper wrapper = new HistoryEventWrapper(evt, notes);

                    items.Add(wrapper);
                }
            }

            return items;
        }

        /// <summary>
        /// Shows the warning about long exports whenever the all-pages option changes state.
        /// </summary>
        private void radAllPages_CheckedChanged(object sender, EventArgs e)
        {
            this.lblWarningAllPages.Visible = true;
        }

        private void radCurrentPage_CheckedChanged(object sender, EventArgs e)
        {
            this.lblWarningAllPages.Visible = false;
        }

        /// <summary>
        /// OverwritePrompt is off because btnOK_Click asks about an existing file itself. The
        /// chosen path is only placed in the text box, where the user can still edit it.
        /// </summary>
        private void btnBrowse_Click_1(object sender, EventArgs e)
        {
            using (var sfd = new SaveFileDialog())
            {
                sfd.FileName = "export.csv";
                sfd.Title = "Select export file...";
                sfd.Filter = "CSV (*.csv)|*.csv|All files (*.*)|*.*";
                sfd.CheckFileExists = false;
                sfd.OverwritePrompt = false;
                var result = sfd.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    var path = sfd.FileName;
                    this.txtExportPath.Text = path;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread every 250 ms during an export and reads values the worker writes.
        /// </summary>
        private void pollExport_Tick(object sender, EventArgs e)
        {
            if (this.lastDayExported.HasValue)
            {
                this.lblExportInfoDay.Text = this.lastDayExported.Value.ToShortDateString();
            }

            string s = "0";
            // With the "0,0" format, zero would show as "00", so zero keeps the literal "0".
            // Larger counts get a group separator, for example 1234 shows as "1,234".
            if (this.pagesExported != 0)
            {
                s = string.Format("{0:0,0}", this.pagesExported);
            }
            this.lblExportInfoNumRecords.Text = s;
            // Percentage of PageCount, capped at 100 because ProgressBar.Value throws above its
            // maximum. For example, 3 of 8 pages gives 37.5, which is truncated to 37.
            this.progressBar.Value = (int)Math.Min(100, (((double)this.pagesExported) / this.result.PageCount * 100));
        }

        /// <summary>
        /// If an export is running, the user is asked first; answering No cancels the close. After
        /// a Yes, a close made by the user is still cancelled, but active is cleared, so the worker
        /// stops and closes the form itself through ExecuteExport.
        /// </summary>
        private void ExportDataForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.active)
            {
                var r = KryptonMessageBox.Show(this, "Export is in progress. Do you want to stop exporting?", "Cancel Export?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (r != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
            }

            if (e.CloseReason == CloseReason.UserClosing && this.active)
            {
                e.Cancel = true;
            }

            this.active = false;

            if (this.thread != null)
            {
                // Waits at most 100 ms so the UI thread is not blocked while the worker needs
                // Invoke to finish.
                this.thread.Join(100);
            }
        }

        /// <summary>
        /// The combine option is shown only while audio export is checked.
        /// </summary>
        private void chkAudioExport_CheckedChanged(object sender, EventArgs e)
        {
            this.chkCombineAudioFiles.Visible = this.chkAudioExport.Checked;
        }
    }
}
