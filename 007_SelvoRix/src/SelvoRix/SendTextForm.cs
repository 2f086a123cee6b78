/*
 * A small modal dialog with a caption, a multiline text box, and Send and Cancel buttons; the
 * caller sets TextLabel, shows the dialog and reads TextMessage when the result is OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SelvoRix
{
    /// <summary>
    /// Asks the operator for a text: OK with the text typed, or Cancel.
    /// </summary>
    public class SendTextForm : Form
    {
        private readonly Label label = new Label() { Dock = DockStyle.Top, Height = 24 };
        private readonly TextBox textBox = new TextBox() { Dock = DockStyle.Fill, Multiline = true };

        public SendTextForm()
        {
            Text = "Send Text";
            ClientSize = new Size(320, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;

            // Right-to-left flow puts the first button added, Cancel, at the right edge and Send
            // to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            // Setting DialogResult on the buttons closes the dialog with that result without any
            // click handlers.
            Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button send = new Button() { Text = "Send", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { cancel, send });
            // The fill text box is added first so it is docked last, taking the space left between
            // the top label and the bottom buttons.
            Controls.AddRange(new Control[] { textBox, label, buttons });
            // The multiline box does not accept Return, so Enter presses Send and Esc presses
            // Cancel.
            AcceptButton = send;
            CancelButton = cancel;
        }

        public string TextLabel
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        public string TextMessage
        {
            get { return textBox.Text; }
        }
    }
}
