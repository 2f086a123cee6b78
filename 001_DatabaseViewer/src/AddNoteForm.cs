/*
 * Shows a modal dialog that names one archived event by its local time and user, and collects free
 * text for a note on it. The form stores nothing itself: the caller shows it and, after OK, reads
 * NoteText.
 */
using System;
using System.Windows.Forms;
using TurboVUi;

namespace DatabaseViewer
{
    /// <summary>
    /// Asks for the text of a note on an archived event; OK with an empty text gives no note.
    /// </summary>
    public class AddNoteForm : Form
    {
        private readonly TextBox txtNote = new TextBox();

        public AddNoteForm(HistoryEventV2 evt)
        {
            Text = "Add Note";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(360, 170);

            Label lblEvent = new Label();
            lblEvent.SetBounds(10, 10, 340, 20);
            // ToLocalTime shows the event in the viewer machine's time zone.
            lblEvent.Text = evt.timestamp.ToLocalTime() + "  " + PresentationModel.UserToString(evt.user);
            txtNote.SetBounds(10, 35, 340, 90);
            txtNote.Multiline = true;
            Button btnOK = new Button();
            btnOK.SetBounds(190, 135, 75, 25);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            Button btnCancel = new Button();
            btnCancel.SetBounds(275, 135, 75, 25);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lblEvent, txtNote, btnOK, btnCancel });
            // Esc closes the dialog as Cancel; no accept button is assigned.
            CancelButton = btnCancel;
        }

        public string NoteText
        {
            // An empty box yields null rather than an empty string, so a caller can test for no
            // note with a null check; whitespace-only text is returned as typed.
            get { return String.IsNullOrEmpty(txtNote.Text) ? null : txtNote.Text; }
        }
    }
}
