/*
 * Edits a WizardTelemetrySettings for a digital output. The constructor loads the pin, control
 * type, pulse level and pulse seconds into the controls. After that, every control change runs
 * UpdateChanges, which writes all four values back into the same settings object and reports
 * validity through OnWizardFormChange. Pulse level and seconds are enabled only while PULSE is
 * chosen.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SelvoRix.Config_Wizard
{
    /// <summary>
    /// A digital output's action: its pin, set high/low, toggle or pulse (level and seconds).
    /// </summary>
    public class WizardTelemetryDigitalOptions : UserControl, IWizardUserControl
    {
        private readonly WizardTelemetrySettings settings;
        /// <summary>
        /// Pins run from 0 to 63.
        /// </summary>
        private readonly NumericUpDown pin = new NumericUpDown { Name = "pin", Location = new Point(120, 10), Maximum = 63 };
        private readonly ComboBox controlType = new ComboBox { Name = "controlType", Location = new Point(120, 40), DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox pulseHigh = new CheckBox { Name = "pulseHigh", Text = "Pulse high", Location = new Point(120, 70) };
        /// <summary>
        /// Pulse time runs from 0 to 3600 seconds, with one decimal place.
        /// </summary>
        private readonly NumericUpDown pulseSeconds = new NumericUpDown { Name = "pulseSeconds", Location = new Point(120, 100), DecimalPlaces = 1, Maximum = 3600 };

        public event OnWizardFormChangeDel OnWizardFormChange;

        public WizardTelemetryDigitalOptions(WizardTelemetrySettings settings, TelemetryFileSettings telemetryFileSettings)
        {
            this.settings = settings;
            Size = new Size(300, 130);
            Controls.Add(new Label { Text = "Output pin:", Location = new Point(10, 12) });
            Controls.Add(new Label { Text = "Action:", Location = new Point(10, 42) });
            Controls.Add(new Label { Text = "Pulse seconds:", Location = new Point(10, 102) });
            Controls.AddRange(new Control[] { pin, controlType, pulseHigh, pulseSeconds });
            // UNKNOWN is left out of the list, so in the settings it can only mean that nothing
            // was chosen.
            controlType.Items.AddRange(Enum.GetValues(typeof(DigitalControlType)).Cast<object>().Where(t => (DigitalControlType)t != DigitalControlType.UNKNOWN).ToArray());
            // A negative stored pin shows as 0. A stored pin above 63, or a pulse time above 3600,
            // is outside the controls' range, and NumericUpDown rejects it with an exception.
            pin.Value = Math.Max(0, settings.pin);
            // A type that is not in the list, such as UNKNOWN, leaves nothing selected.
            controlType.SelectedItem = settings.digitalSettings.controlType;
            pulseHigh.Checked = settings.digitalSettings.pulseOptions.highOrLow;
            pulseSeconds.Value = (decimal)Math.Max(0, settings.digitalSettings.pulseOptions.secondsPulse);
            // Handlers are attached after loading, so filling the controls neither writes back nor
            // reports; the first write comes from ValidateWizardControl.
            pin.ValueChanged += control_Changed;
            controlType.SelectedIndexChanged += control_Changed;
            pulseHigh.CheckedChanged += control_Changed;
            pulseSeconds.ValueChanged += control_Changed;
        }

        private void control_Changed(object sender, EventArgs e)
        {
            UpdateChanges();
        }

        public string GetWizardTitleText()
        {
            return "Digital Output";
        }

        public Image GetWizardTitleIcon()
        {
            return CommonImages.GetImage(CommonImageEnum.TelemetryDevice, 40);
        }

        public WizardLayoutMode GetWizardLayoutMode()
        {
            return WizardLayoutMode.Centered;
        }

        public IWizardUserControl[] GetNextWizardControls()
        {
            return null;
        }

        public void ValidateWizardControl()
        {
            UpdateChanges();
        }

        private void UpdateChanges()
        {
            bool pulse = controlType.SelectedItem is DigitalControlType && (DigitalControlType)controlType.SelectedItem == DigitalControlType.PULSE;
            pulseHigh.Enabled = pulseSeconds.Enabled = pulse;
            settings.pin = (int)pin.Value;
            // No selection is stored as UNKNOWN.
            settings.digitalSettings.controlType = controlType.SelectedItem is DigitalControlType ? (DigitalControlType)controlType.SelectedItem : DigitalControlType.UNKNOWN;
            // Pulse level and seconds are written back even when the type is not PULSE.
            settings.digitalSettings.pulseOptions.highOrLow = pulseHigh.Checked;
            settings.digitalSettings.pulseOptions.secondsPulse = (double)pulseSeconds.Value;
            // Valid when a type is chosen and, for PULSE only, the time is above zero: PULSE with
            // 0.0 seconds is invalid, while any other type with 0.0 is valid.
            bool valid = settings.digitalSettings.controlType != DigitalControlType.UNKNOWN && (!pulse || pulseSeconds.Value > 0);
            if (OnWizardFormChange != null) OnWizardFormChange(valid);
        }
    }
}
