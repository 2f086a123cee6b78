/*
 * Holds three settings panels of the telemetry section: a label-only license panel, a BradeTra
 * device panel that reuses the radio telemetry panel unchanged, and the editor of a digital pin
 * shown on the console. On each SettingsToForm call, the pin editor fills its device list from the
 * telemetry settings' controllers and selects the device whose uniqueID matches the pin's
 * deviceID. FormToSettings writes every field back. It leaves the device, the action and the
 * direction as they were when nothing is selected in those lists.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DispatchCore.UserManager;
using SelvoRix;

namespace SettingsEditor.TreeNodes
{
    /// <summary>
    /// The telemetry section's panel: says whether telemetry is licensed.
    /// </summary>
    public class TelemetryLicensePanel : LicensePanel
    {
        /// <summary>
        /// Only the label's text depends on licensed. The label is docked to the top of the panel.
        /// </summary>
        public TelemetryLicensePanel(bool licensed)
        {
            Controls.Add(new Label
            {
                Name = "lblLicense",
                Dock = DockStyle.Top,
                Text = licensed ? "Telemetry is licensed." : "Telemetry is not licensed: devices cannot be added."
            });
        }
    }

    /// <summary>
    /// A BradeTra telemetry device: the same settings as a radio telemetry device.
    /// </summary>
    public class BradeTraSettingsControl : RadioTelemetrySettingsControl
    {
        /// <summary>
        /// Passes everything to the base panel and adds nothing.
        /// </summary>
        public BradeTraSettingsControl(DispatchFileSettings settings, DispatchSubscriberList subscriberList, TurboVUi.TurboVUiEndPoint[] endpoints)
            : base(settings, subscriberList, endpoints)
        {
        }
    }

    /// <summary>
    /// A digital pin shown on the console: its device, pin, action, direction and state texts.
    /// </summary>
    public class DigitalPinDisplaySettingsControl : UserControl, ISettingsControl<DigitalPinControlConfig>
    {
        private readonly TelemetryFileSettings telemetrySettings;
        private readonly TextBox txtName = new TextBox { Name = "txtName" };
        private readonly ComboBox cmbDevice = new ComboBox { Name = "cmbDevice", DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// Pins run from 0 (the default Minimum) to 63. Setting Value to a stored pin above 63
        /// throws ArgumentOutOfRangeException in SettingsToForm.
        /// </summary>
        private readonly NumericUpDown numPin = new NumericUpDown { Name = "numPin", Maximum = 63 };
        private readonly ComboBox cmbAction = new ComboBox { Name = "cmbAction", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cmbIOType = new ComboBox { Name = "cmbIOType", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox chkPulseHigh = new CheckBox { Name = "chkPulseHigh", Text = "Pulse high" };
        /// <summary>
        /// Holds 0 to 3600 seconds, shown to one decimal place. Setting Value to a stored time
        /// above 3600 throws in SettingsToForm.
        /// </summary>
        private readonly NumericUpDown numPulseSecs = new NumericUpDown { Name = "numPulseSecs", DecimalPlaces = 1, Maximum = 3600 };
        private readonly TextBox txtOn = new TextBox { Name = "txtOn" };
        private readonly TextBox txtOff = new TextBox { Name = "txtOff" };
        private readonly TextBox txtUnknown = new TextBox { Name = "txtUnknown" };

        public DigitalPinDisplaySettingsControl(TelemetryFileSettings telemetrySettings)
        {
            this.telemetrySettings = telemetrySettings;
            Size = new Size(360, 320);
            // labels[i] belongs to fields[i]. The empty label sits beside the check box, which
            // carries its own text. Each row is 30 pixels below the one before: row 3 (Action) has
            // its label at y = 103 and its field at y = 100.
            string[] labels = { "Name:", "Device:", "Pin:", "Action:", "Direction:", "", "Pulse seconds:", "On text:", "Off text:", "Unknown text:" };
            Control[] fields = { txtName, cmbDevice, numPin, cmbAction, cmbIOType, chkPulseHigh, numPulseSecs, txtOn, txtOff, txtUnknown };
            for (int i = 0; i < fields.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(10, 13 + i * 30), Width = 100 });
                fields[i].Location = new Point(115, 10 + i * 30);
                fields[i].Width = 220;
                Controls.Add(fields[i]);
            }
            // Both lists hold the boxed enum values, so SelectedItem can be set from the enum and
            // cast straight back to it.
            cmbAction.Items.AddRange(Enum.GetValues(typeof(TelemetryAction)).Cast<object>().ToArray());
            cmbIOType.Items.AddRange(Enum.GetValues(typeof(TelemetryIOType)).Cast<object>().ToArray());
        }

        /// <summary>
        /// Wraps a device so that the list shows its FriendlyName while the whole device, and so
        /// its uniqueID, stays reachable.
        /// </summary>
        private class DeviceItem
        {
            public TelemetryDeviceSettings Device;
            public override string ToString() { return Device.FriendlyName; }
        }

        public void SettingsToForm(DigitalPinControlConfig settingsObject)
        {
            // The list is rebuilt on each call, so devices added since the last call appear. If no
            // device matches deviceID, nothing is selected, and FormToSettings then keeps the
            // stored deviceID.
            cmbDevice.Items.Clear();
            foreach (TelemetryDeviceSettings device in telemetrySettings.controllers)
            {
                int index = cmbDevice.Items.Add(new DeviceItem { Device = device });
                if (device.uniqueID == settingsObject.deviceID) cmbDevice.SelectedIndex = index;
            }
            txtName.Text = settingsObject.FriendlyName;
            // Max keeps a negative stored pin, such as -1, at 0, which is inside the control's
            // range.
            numPin.Value = Math.Max(0, settingsObject.pin);
            cmbAction.SelectedItem = settingsObject.action;
            cmbIOType.SelectedItem = settingsObject.ioType;
            chkPulseHigh.Checked = settingsObject.pulseOptions.pulseHighOrLow;
            numPulseSecs.Value = (decimal)Math.Max(0, settingsObject.pulseOptions.pulseTimeSecs);
            txtOn.Text = settingsObject.onState.stateText;
            txtOff.Text = settingsObject.offState.stateText;
            txtUnknown.Text = settingsObject.unknownState.stateText;
        }

        public void FormToSettings(DigitalPinControlConfig settingsObject)
        {
            settingsObject.FriendlyName = txtName.Text;
            if (cmbDevice.SelectedItem != null) settingsObject.deviceID = ((DeviceItem)cmbDevice.SelectedItem).Device.uniqueID;
            settingsObject.pin = (int)numPin.Value;
            if (cmbAction.SelectedItem != null) settingsObject.action = (TelemetryAction)cmbAction.SelectedItem;
            if (cmbIOType.SelectedItem != null) settingsObject.ioType = (TelemetryIOType)cmbIOType.SelectedItem;
            settingsObject.pulseOptions.pulseHighOrLow = chkPulseHigh.Checked;
            settingsObject.pulseOptions.pulseTimeSecs = (double)numPulseSecs.Value;
            settingsObject.onState.stateText = txtOn.Text;
            settingsObject.offState.stateText = txtOff.Text;
            settingsObject.unknownState.stateText = txtUnknown.Text;
        }
    }
}
