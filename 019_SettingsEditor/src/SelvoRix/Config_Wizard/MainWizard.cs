/*
 * Lets the user pick one of five wizard functions with check buttons, stores the choice in a
 * shared ActionControlSettings, and then builds the follow-up wizard pages for that choice. The
 * full constructor sets each button's checked state from the stored Function and hides buttons
 * according to the license. It wires CheckedChanged only after that, so this setup raises no
 * change events. The change handler keeps a single button selected. UpdateChanges then writes
 * Function back and raises OnWizardFormChange. GetNextWizardControls reads the check states and
 * passes sub-objects of wizardControlSettings to the new pages, so those pages edit the same
 * settings instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelvoRix.Config_Wizard
{
    public partial class MainWizard : UserControl, IWizardUserControl
    {
        /// <summary>
        /// Builds the designer layout and replaces each button's image with a 35-pixel icon. The
        /// designer leaves AudioCallButton checked, so this constructor alone shows audio selected.
        /// </summary>
        public MainWizard()
        {
            InitializeComponent();
            Shared.BrandingOptions b = new Shared.BrandingOptions();
            this.TextButton.Visible = true;
            this.btnTelemetry.Visible = false;
            int iconSizes = 35;
            this.AudioCallButton.Values.Image = CommonImages.GetImage(CommonImageEnum.MicrophoneImage, iconSizes);
            this.TextButton.Values.Image = CommonImages.GetImage(CommonImageEnum.TextMessageImage, iconSizes);
            this.EmergButton.Values.Image = CommonImages.GetImage(CommonImageEnum.EmergencyImage, iconSizes);
            this.btnTelemetry.Values.Image = CommonImages.GetImage(CommonImageEnum.RocketBrokenImage, iconSizes);
            this.pButton.Values.Image = CommonImages.GetImage(CommonImageEnum.PButtonImage, iconSizes);
           }
        /// <summary>
        /// Chains to this() so the icons and default visibility are set first. The code below then
        /// overrides them from the settings and license.
        /// </summary>
        public MainWizard(ActionControlSettings wizardControlSettings,DispatchFileSettings fileSettings, DispatchLicenseSettings licenseSettings,IClientManagerReadOnlyInterface clientManager) : this()
        {
            if (wizardControlSettings == null) throw new ArgumentNullException("Wizard control cannot be null.");
            if (clientManager == null) throw new ArgumentNullException("Client manager cannot be null.");
            this.licenseSettings = licenseSettings;
            // Telemetry is disabled both when no license object is given and when the license
            // lacks the telemetry option.
            if(licenseSettings == null ||!licenseSettings.TelemetryOption)
            {
                this.btnTelemetry.Enabled = false;
                this.btnTelemetry.Text = "Telemetry (Unlicensed)"; 
            }
            this.fileSettings = fileSettings;
            this.wizardControlSettings = wizardControlSettings;
            this.clientManager = clientManager;

            // A button is checked only if Function matches it. If Function matches none of the
            // five, all start unchecked, including the designer's default audio selection.
            AudioCallButton.Checked = wizardControlSettings.Function == WizardControlFunction.AudioCall;
            TextButton.Checked = wizardControlSettings.Function == WizardControlFunction.TextMessage;
            EmergButton.Checked = wizardControlSettings.Function == WizardControlFunction.SendEmergency;
            btnTelemetry.Checked = wizardControlSettings.Function == WizardControlFunction.Telemetry;
            pButton.Checked = wizardControlSettings.Function == WizardControlFunction.PButton;
            // With AllowUncheck false, clicking an already checked button does not clear it.
            AudioCallButton.AllowUncheck = false;
            TextButton.AllowUncheck = false;
            EmergButton.AllowUncheck = false;
            btnTelemetry.AllowUncheck = false;
            pButton.AllowUncheck = false;
            TextButton.Visible = licenseSettings.TextOption;
            AudioCallButton.Visible = licenseSettings.VoiceOption;
            btnTelemetry.Visible = licenseSettings.TelemetryOption;
            // The handlers are attached after the Checked values are seeded, so setting those
            // values above does not run WizardFunction_CheckedChanged or UpdateChanges.
            AudioCallButton.CheckedChanged += WizardFunction_CheckedChanged;
            TextButton.CheckedChanged += WizardFunction_CheckedChanged;
            EmergButton.CheckedChanged += WizardFunction_CheckedChanged;
            btnTelemetry.CheckedChanged += WizardFunction_CheckedChanged;
            pButton.CheckedChanged += WizardFunction_CheckedChanged;
        }

        public string GetWizardTitleText()
        {
            return "Select a feature";
        }

        public System.Drawing.Image GetWizardTitleIcon()
        {
            return SettingsEditor.Properties.Resources.settings;
        }

        public WizardLayoutMode GetWizardLayoutMode()
        {
            return WizardLayoutMode.Centered;
        }

        /// <summary>
        /// Only the first checked button in this order picks the pages. If none is checked, an
        /// empty array is returned.
        /// </summary>
        public IWizardUserControl[] GetNextWizardControls()
        {
            List<IWizardUserControl> wizContolList = new List<IWizardUserControl>();

            if (AudioCallButton.Checked)
            {
                wizContolList.Add(new WizardAudioOptions(wizardControlSettings.AudioSettings.AudioOptions));
                wizContolList.Add(new WizardAudioTones(wizardControlSettings.AudioSettings.ToneBeforeVoice));
                wizContolList.Add(new WizardSelectUserAndGateway(wizardControlSettings.AudioSettings.User,
                    wizardControlSettings.AudioSettings.Gateways, clientManager, true, true, true));
            }
            else if (TextButton.Checked)
            {
                wizContolList.Add(new WizardTextOptions(wizardControlSettings.TextSettings.TextOptions));
                wizContolList.Add(new WizardSelectUserAndGateway(wizardControlSettings.TextSettings.User,
                    wizardControlSettings.TextSettings.Gateways, clientManager, false, false, false));
            }
            else if (EmergButton.Checked)
            {
                wizContolList.Add(new WizardEmergencyOptions(wizardControlSettings.EmergencySettings,clientManager));
            }
            else if (btnTelemetry.Checked)
            {
                WizardTelemetryDeviceSelection twiz = new WizardTelemetryDeviceSelection(wizardControlSettings.TelemetrySettings, fileSettings.telemetrySettings, this.clientManager);
                wizContolList.Add(twiz);
            }
            else if (pButton.Checked)
            {
                WizardSelectGateway wgs = new WizardSelectGateway(wizardControlSettings.PButtonSettings.Gateway, clientManager);
                // Restricts the gateway picker to the static list option with single selection.
                wgs.AllowAllOption = false;
                wgs.AllowAssignedToUserOption = false;
                wgs.AllowSelectedGatewayOption = false;
                wgs.AllowStaticListOption = true;
                wgs.DeviceListMutliSelect = false;

                wizContolList.Add(wgs);

                WizardPButton wp = new WizardPButton(this.wizardControlSettings.PButtonSettings);
                wizContolList.Add(wp);
            }


            return wizContolList.ToArray();
        }

        public event OnWizardFormChangeDel OnWizardFormChange;

        /// <summary>
        /// Enforces a single selection. The newly checked button cannot be unchecked, and the
        /// others are cleared and made uncheckable again. Clearing each other button fires this
        /// handler again with Checked false, which skips the loop and only calls UpdateChanges.
        /// Example: clicking Text while Audio is checked first unchecks Audio. That nested call
        /// already sees Text checked and sets Function to TextMessage, and the outer call then
        /// repeats it.
        /// </summary>
        private void WizardFunction_CheckedChanged(object sender, EventArgs e)
        {
            ComponentFactory.Krypton.Toolkit.KryptonCheckButton button = (ComponentFactory.Krypton.Toolkit.KryptonCheckButton)sender;
            if (button.Checked)
            {
                foreach (ComponentFactory.Krypton.Toolkit.KryptonCheckButton b in new ComponentFactory.Krypton.Toolkit.KryptonCheckButton[] { AudioCallButton, TextButton, EmergButton, btnTelemetry, pButton })
                {
                    b.AllowUncheck = (b != button);
                    if (b != button)
                    {
                        b.Checked = false;
                    }
                }
            }
            UpdateChanges();
        }
        /// <summary>
        /// Validation reuses the same path as a click: it rewrites Function and reports whether any
        /// button is checked.
        /// </summary>
        public void ValidateWizardControl()
        {
            UpdateChanges();
        }

        /// <summary>
        /// If no button is checked, Function keeps its previous value and the event receives false.
        /// </summary>
        private void UpdateChanges()
        {
            if (AudioCallButton.Checked)
            {
                wizardControlSettings.Function = WizardControlFunction.AudioCall;
            }
            else if (TextButton.Checked)
            {
                wizardControlSettings.Function = WizardControlFunction.TextMessage;
            }
            else if (EmergButton.Checked)
            {
                wizardControlSettings.Function = WizardControlFunction.SendEmergency;
            }
            else if (btnTelemetry.Checked)
            {
                wizardControlSettings.Function = WizardControlFunction.Telemetry;
            }
            else if(pButton.Checked)
            {
                wizardControlSettings.Function = WizardControlFunction.PButton;
            }
            bool validateForm = AudioCallButton.Checked || TextButton.Checked || EmergButton.Checked || btnTelemetry.Checked || pButton.Checked;
            // Raised only when a handler is attached. The boolean tells the host wizard whether a
            // selection exists.
            if (OnWizardFormChange != null)
            {
                OnWizardFormChange(validateForm);
            }
        }
    }
}
