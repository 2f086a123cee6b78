/*
 * An editor panel for a mobile contact: a masked phone number plus either a carrier picked from a
 * combo box or a custom SMS gateway typed as text. SettingsToForm loads a SettingsContact into the
 * controls, and FormToSettings writes them back and marks the contact as Mobile.
 * MobileCarrier.Unknown marks the custom-gateway case in both directions. Edits to either text box
 * and changes to either radio button raise OnRename.
 */
using System.Linq;
using System.Windows.Forms;

namespace SettingsEditor.UserControls {
    public partial class MobileContactPanel : UserControl, ISettingsControl<SelvoRix.SettingsContact> {
        /// <summary>
        /// Carries txtDigitNumber.Text, which excludes the mask's literals and prompts: "(123) 456
        /// - 7890" is sent as "1234567890".
        /// </summary>
        public event Rename OnRename;

        public MobileContactPanel() {
            InitializeComponent();

            cmbMobileNumber.Items.AddRange(SelvoRix.MobileContactCreator.GetAllFriendlyNames().ToArray());
            // The designer already checks radKnownCarrier before hooking its handler, so this
            // assignment raises no CheckedChanged. The gateway box therefore has to be disabled
            // here by hand.
            radKnownCarrier.Checked = true;
            txtSMSGateway.Enabled = false;

            txtDigitNumber.TextChanged += txtDigitNumber_TextChanged;
            txtSMSGateway.TextChanged += txtSMSGateway_TextChanged;
        }

        /// <summary>
        /// Edits to the gateway text also raise OnRename, even though the name passed is always the
        /// phone number.
        /// </summary>
        void txtSMSGateway_TextChanged(object sender, System.EventArgs e) {
            FireRenameEvent();
        }

        void txtDigitNumber_TextChanged(object sender, System.EventArgs e) {
            FireRenameEvent();
        }

        private void FireRenameEvent() {
            if (OnRename != null) {
                OnRename(txtDigitNumber.Text);
            }
        }

        private void radKnownCarrier_CheckedChanged(object sender, System.EventArgs e) {
            txtSMSGateway.Enabled = false;
            cmbMobileNumber.Enabled = true;
            FireRenameEvent();
        }

        private void radCustomNumber_CheckedChanged(object sender, System.EventArgs e) {
            txtSMSGateway.Enabled = true;
            cmbMobileNumber.Enabled = false;
            FireRenameEvent();
        }

        private SelvoRix.MobileCarrier GetCarrierUI() {
            return SelvoRix.MobileContactCreator.GetCarrierFor(cmbMobileNumber.SelectedItem + "");
        }

        public void SettingsToForm(SelvoRix.SettingsContact settingsObject) {
            txtDigitNumber.Text = settingsObject.phoneNumber;

            // Unknown means a custom gateway, so the gateway text is restored instead of a carrier
            // selection.
            if (settingsObject.carrier == SelvoRix.MobileCarrier.Unknown) {
                radCustomNumber.Checked = true;
                txtSMSGateway.Text = settingsObject.customSMS;
            } else {
                radKnownCarrier.Checked = true;
                string MobileCarrier = SelvoRix.MobileContactCreator.GetCarrierInfoFor(settingsObject.carrier).FriendlyName;
                cmbMobileNumber.SelectedItem = MobileCarrier;
            }
        }

        public void FormToSettings(SelvoRix.SettingsContact settingsObject) {
            settingsObject.contactType = SelvoRix.ContactType.Mobile;

            settingsObject.phoneNumber = txtDigitNumber.Text;

            // With neither radio button checked, the carrier fields are left untouched.
            if (radCustomNumber.Checked) {
                settingsObject.carrier = SelvoRix.MobileCarrier.Unknown;
                settingsObject.customSMS = txtSMSGateway.Text;
            } else if (radKnownCarrier.Checked) {
                // If no carrier is selected, the contact keeps its previous carrier. Saving a
                // known carrier never clears customSMS.
                if (cmbMobileNumber.SelectedItem != null) {
                    settingsObject.carrier = SelvoRix.MobileContactCreator.GetCarrierFor(cmbMobileNumber.SelectedItem + "");
                }
            }
        }
    }
}
