using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SettingsEditor
{
    public delegate void LoadStart(LoadArgs args);

    public enum ProgressType { PROGRESS_BAR, SPINNER };

    public class LoadArgs
    {
        public LoadArgs(object threadArgs)
        {
            ThreadArgs = threadArgs;
        }

        public object ThreadArgs { get; private set; }
    }

    /// <summary>
    /// A wait dialog showing a line of progress text; it can only be closed once CanClose is set.
    /// Info may be set from any thread.
    /// </summary>
    public class LoadingDialog : Form
    {
        protected readonly Label lblInfo = new Label { Name = "lblInfo", Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
        protected readonly ProgressBar progress = new ProgressBar { Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee };

        public LoadingDialog()
        {
            Text = "Please wait";
            ClientSize = new Size(320, 70);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            Controls.Add(progress);
            Controls.Add(lblInfo);
            FormClosing += (s, e) => { if (!CanClose && e.CloseReason == CloseReason.UserClosing) e.Cancel = true; };
        }

        public bool CanClose { get; set; }

        public string Info
        {
            set
            {
                if (InvokeRequired) BeginInvoke((MethodInvoker)(() => lblInfo.Text = value));
                else lblInfo.Text = value;
            }
        }
    }

    /// <summary>
    /// Runs a job on a worker thread while showing a message; closes with OK when the job ends.
    /// </summary>
    public class LoadingForm : LoadingDialog
    {
        private readonly LoadStart start;
        private readonly object threadArgs;

        public LoadingForm(LoadStart start, object threadArgs, bool canCancel, string message, ProgressType progressType)
        {
            this.start = start;
            this.threadArgs = threadArgs;
            Info = message;
            CanClose = canCancel;
            if (progressType != ProgressType.PROGRESS_BAR) progress.Visible = false;
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            Thread worker = new Thread(() =>
            {
                start(new LoadArgs(threadArgs));
                BeginInvoke((MethodInvoker)(() => { CanClose = true; DialogResult = DialogResult.OK; }));
            });
            worker.IsBackground = true;
            worker.Start();
        }
    }

    /// <summary>
    /// Shows the offline map request text so that it can be copied into a mail.
    /// </summary>
    public class OfflineMapSelectionDisplay : Form
    {
        public OfflineMapSelectionDisplay(string text)
        {
            Text = "Offline map request";
            ClientSize = new Size(480, 300);
            Controls.Add(new TextBox { Name = "txtRequest", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = text });
        }
    }
}
