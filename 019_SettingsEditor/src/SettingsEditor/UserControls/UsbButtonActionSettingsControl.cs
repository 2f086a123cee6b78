using System.Linq;
using System.Windows.Forms;

namespace SettingsEditor.UserControls {
    public partial class UsbButtonActionSettingsControl : UserControl, ISettingsControl<SelvoRix.USBHidButtonConfig> {
        SelvoRix.DispatchLicenseSettings license;
        SelvoRix.ActionsSettings actionSettings = null;

        public UsbButtonActionSettingsControl() {
            InitializeComponent();
        }

        public UsbButtonActionSettingsControl(SelvoRix.ActionsSettings actionSettings, SelvoRix.DispatchLicenseSettings license)
            : this() {

            this.license = license;
            this.actionSettings = actionSettings;
        }

        /// <summary>
        /// Only AudioCall (needs VoiceOption) and Telemetry (needs TelemetryOption) are gated; every
        /// other function counts as licensed.
        /// </summary>
        bool IsActionLicensed(SelvoRix.ActionControlSettings action) {
            switch (action.Function) {
                case SelvoRix.WizardControlFunction.AudioCall:
                    if (!license.VoiceOption) return false;
                    break;
                case SelvoRix.WizardControlFunction.Telemetry:
                    if (!license.TelemetryOption) return false;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Needs the two-argument constructor: actionSettings is dereferenced here, and license for
        /// any AudioCall or Telemetry action. Unlicensed actions never reach the combo box.
        /// </summary>
        public void SettingsToForm(SelvoRix.USBHidButtonConfig settingsObject) {
            var availableActions = actionSettings.ActionList.Where(s => IsActionLicensed(s));

            actionSelectionComboBox.SetActions(availableActions.ToArray());
            // The list is set first so that ActionId can match one of its entries.
            actionSelectionComboBox.SelectedAction = settingsObject.ActionId;
        }
        public void FormToSettings(SelvoRix.USBHidButtonConfig settingsObject) {
            settingsObject.ActionId = actionSelectionComboBox.SelectedAction;
        }
    }
}
