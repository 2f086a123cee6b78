/*
 * Wizard page that asks whether telemetry output is analog or digital and stores the answer in
 * WizardTelemetrySettings.AnalogOrDigital, where true means analog. Two check buttons are kept
 * mutually exclusive by checkChanged, which also writes the setting on every change. Only the
 * digital choice leads to a further page; analog ends this branch. ValidateWizardControl writes
 * the setting again and raises OnWizardFormChange.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET.WindowsForms;
using Shared;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoRix.Config_Wizard
{
    public partial class WizardTelemetryOutputOptions : UserControl, IWizardUserControl
    {
        private WizardTelemetrySettings settings;
        private TelemetryFileSettings telemetryFileSettings;
        public event OnWizardFormChangeDel OnWizardFormChange;

        public WizardTelemetryOutputOptions()
        {
            InitializeComponent();
        }

        public WizardTelemetryOutputOptions(WizardTelemetrySettings settings, TelemetryFileSettings telemetryFileSettings)
            : this()
        {
            // Settings are stored before the buttons' Checked values are set below, because those
            // sets raise CheckedChanged and checkChanged writes to settings.
            if (telemetryFileSettings == null)
                throw new ArgumentNullException("telemetry file settings cannot be null.");

            if ( settings == null )
                throw new ArgumentNullException("Telemetry settings cannot be null.");

            this.telemetryFileSettings = telemetryFileSettings;
            this.settings = settings;

            // Clicking the checked button cannot uncheck it, so exactly one choice stays selected.
            btnAnalog.AllowUncheck = false;
            btnDigital.AllowUncheck = false;

            btnAnalog.Checked = this.settings.AnalogOrDigital;
            btnDigital.Checked = !this.settings.AnalogOrDigital;
        }

        #region IWizardUserControl Members

        public string GetWizardTitleText()
        {
            return "Analog or Digital?";
        }

        public IWizardUserControl[] GetNextWizardControls()
        {
            List<IWizardUserControl> list = new List<IWizardUserControl>();

            // Analog returns an empty array, so no follow-up page is added.
            if (btnDigital.Checked)
            {
                WizardTelemetryDigitalOptions wizardTelemetryOutputSelect = new WizardTelemetryDigitalOptions(settings, telemetryFileSettings);
                list.Add(wizardTelemetryOutputSelect);
            }

            return list.ToArray();
        }

        public void ValidateWizardControl()
        {
            UpdateSettings();
        }

        #endregion

        private void UpdateSettings()
        {
            settings.AnalogOrDigital = btnAnalog.Checked;

            // Raised with true only when something has subscribed.
            if (OnWizardFormChange != null)
                OnWizardFormChange(true);
        }

        private void checkChanged(object sender)
        {
            // Setting the other button raises its CheckedChanged once more; e.g. checking Analog
            // sets Digital to false, whose handler sets Analog to true again, which is no change
            // and ends the chain.
            if (sender == btnDigital)
                btnAnalog.Checked = !btnDigital.Checked;
            else
                btnDigital.Checked = !btnAnalog.Checked;
            settings.AnalogOrDigital = btnAnalog.Checked;
        }
        
        private void btnAnalog_CheckedChanged(object sender, EventArgs e)
        {
            checkChanged(sender);
        }

        private void btnDigital_CheckedChanged(object sender, EventArgs e)
        {
            checkChanged(sender);
        }

        public Image GetWizardTitleIcon()
        {
            return CommonImages.GetImage(CommonImageEnum.rollover_button_substation_mature_tmofan_tmo_blue, 40);
        }

        public WizardLayoutMode GetWizardLayoutMode()
        {
            return WizardLayoutMode.Centered;
        }
    }
}
