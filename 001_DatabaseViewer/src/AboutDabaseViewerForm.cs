/*
 * Builds a fixed-size modal about box entirely in code: a label with the version of the running
 * assembly and a single OK button.
 */
using System.Reflection;
using System.Windows.Forms;

namespace DatabaseViewer
{
    /// <summary>
    /// The viewer's name and version.
    /// </summary>
    public class AboutDabaseViewerForm : Form
    {
        public AboutDabaseViewerForm()
        {
            Text = "About Archive Viewer";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(300, 110);
            Label lbl = new Label();
            lbl.SetBounds(10, 10, 280, 50);
            // The version is read at run time from the assembly executing this code, so it follows
            // the build rather than any text here.
            lbl.Text = "Archive Viewer\r\nVersion " + Assembly.GetExecutingAssembly().GetName().Version;
            Button btnOK = new Button();
            btnOK.SetBounds(215, 75, 75, 25);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            Controls.AddRange(new Control[] { lbl, btnOK });
            // The same button serves as both accept and cancel button, so Enter and Esc both close
            // the dialog as OK.
            AcceptButton = CancelButton = btnOK;
        }
    }
}
