/*
 * Shows ContactSettings.smtpClientSettings as six labelled fields. SettingsToForm copies each SMTP
 * value into its field, and FormToSettings copies every field back, one for one.
 */
using System.Drawing;
using System.Windows.Forms;
using SelvoRix;

namespace SettingsEditor.TreeNodes
{
    /// <summary>
    /// The mail server the alert mails go through (ContactSettings.smtpClientSettings).
    /// </summary>
    public class ContactSettingsRootControl : UserControl, ISettingsControl<ContactSettings>
    {
        private readonly TextBox txtServer = new TextBox { Name = "txtServer" };
        private readonly NumericUpDown numPort = new NumericUpDown { Name = "numPort", Maximum = 65535 };
        private readonly CheckBox chkSSL = new CheckBox { Name = "chkSSL", Text = "Use SSL" };
        private readonly TextBox txtUser = new TextBox { Name = "txtUser" };
        private readonly TextBox txtPassword = new TextBox { Name = "txtPassword", UseSystemPasswordChar = true };
        private readonly TextBox txtSender = new TextBox { Name = "txtSender" };

        public ContactSettingsRootControl()
        {
            Size = new Size(360, 200);
            // Labels pair with fields by index, so both arrays must keep the same length and
            // order. The empty label sits beside the SSL check box, which carries its own text.
            string[] labels = { "Mail server:", "Port:", "", "User name:", "Password:", "Sender address:" };
            Control[] fields = { txtServer, numPort, chkSSL, txtUser, txtPassword, txtSender };
            for (int i = 0; i < fields.Length; i++)
            {
                // Rows are 30 pixels apart, and each label sits 3 pixels lower than its field to
                // line up the text.
                Controls.Add(new Label { Text = labels[i], Location = new Point(10, 13 + i * 30), Width = 100 });
                fields[i].Location = new Point(115, 10 + i * 30);
                fields[i].Width = 220;
                Controls.Add(fields[i]);
            }
        }

        public void SettingsToForm(ContactSettings settingsObject)
        {
            SMTPClientSettings smtp = settingsObject.smtpClientSettings;
            txtServer.Text = smtp.mailServer;
            // A stored port outside 0..65535 is outside the spin box's range and throws.
            numPort.Value = smtp.port;
            chkSSL.Checked = smtp.enableSSL;
            txtUser.Text = smtp.username;
            // The password box only masks its display; the text is read and written unchanged.
            txtPassword.Text = smtp.password;
            txtSender.Text = smtp.senderEmailAddress;
        }

        public void FormToSettings(ContactSettings settingsObject)
        {
            SMTPClientSettings smtp = settingsObject.smtpClientSettings;
            // Every SMTP value is overwritten, including ones the user did not touch.
            smtp.mailServer = txtServer.Text;
            smtp.port = (int)numPort.Value;
            smtp.enableSSL = chkSSL.Checked;
            smtp.username = txtUser.Text;
            smtp.password = txtPassword.Text;
            smtp.senderEmailAddress = txtSender.Text;
        }
    }
}
