/*
 * Edits one email contact. SettingsToForm fills the address box, and FormToSettings sets the
 * contact type to Email and copies the address back. Every text change raises OnRenamed with the
 * current text.
 */
using System;
using System.Windows.Forms;
using SelvoRix;

namespace SettingsEditor.UserControls
{
    public partial class EmailContactPanel : UserControl, ISettingsControl<SettingsContact>
    {
        public EmailContactPanel()
        {
            InitializeComponent();
            txtEmailAddress.TextChanged += new EventHandler(txtEmailAddress_TextChanged);
        }

        void txtEmailAddress_TextChanged(object sender, EventArgs e)
        {
            // Also fires when SettingsToForm sets a different address, so subscribers see the
            // loaded name as well as typed edits.
            if (OnRenamed != null)
            {
                OnRenamed(txtEmailAddress.Text);
            }
        }

        public void SettingsToForm(SettingsContact settingsObject)
        {
            txtEmailAddress.Text = settingsObject.emailAddress;
        }

        public void FormToSettings(SettingsContact settingsObject)
        {
            settingsObject.contactType = ContactType.Email;
            settingsObject.emailAddress = txtEmailAddress.Text;
        }

        public event Rename OnRenamed;
    }
}
