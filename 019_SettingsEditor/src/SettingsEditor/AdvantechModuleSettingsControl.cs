/*
 * Edits one telemetry device's settings for an ADAM module: address text with optional port,
 * module type and poll frequency. SettingsToForm keeps a private copy of the caller's settings and
 * loads the controls from it; edits collect in that copy, and FormToSettings writes the controls
 * into it and copies it back into the caller's object. Changing the module type refreshes the
 * pin-count labels. The detect and ping buttons contact the device directly. SettingsToForm must
 * run before the IP text changes or detection is used, because those handlers dereference the
 * settings copy.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Advantech.Adam;
using ComponentFactory.Krypton.Toolkit;
using Shared;
using SelvoRix;
using TelemetryBackendAdvantech;

#endregion

namespace SettingsEditor {
	public partial class AdvantechModuleSettingsControl : UserControl, ISettingsControl<TelemetryDeviceSettings> {
		private AdamInfo moduleInfo;
		/// <summary>
		/// Working copy made in copySettingsToForm. The caller's object changes only in
		/// FormToSettings.
		/// </summary>
		private TelemetryDeviceSettings settings;

		public AdvantechModuleSettingsControl() {
			InitializeComponent();

			// The list must be filled first so that index 0 exists. Setting SelectedIndex raises
			// SelectedIndexChanged, which calls refreshModuleInfo. The check then shows the error
			// label while the address box is still empty.
			cmbModuleType.Items.AddRange(GetSupportedModuleTypes());
			cmbModuleType.SelectedIndex = 0;
			checkForErrors();
		}

		/// <summary>
		/// A count above zero is shown bold at 1.5 times the size. For example, a type with no
		/// analog inputs shows a regular "0".
		/// </summary>
		private void refreshModuleInfo() {
			moduleInfo = new AdamInfo(getSelectedModuleType());

			setFont(moduleInfo.AnalogInTotal > 0, lblAnalogInput);
			setFont(moduleInfo.AnalogOutTotal > 0, lblAnalogOutput);
			setFont(moduleInfo.DigitalInTotal > 0, lblDigitalInput);
			setFont(moduleInfo.DigitalOutTotal > 0, lblDigitalOutput);

			lblAnalogInput.Text = "" + moduleInfo.AnalogInTotal;
			lblAnalogOutput.Text = "" + moduleInfo.AnalogOutTotal;
			lblDigitalInput.Text = "" + moduleInfo.DigitalInTotal;
			lblDigitalOutput.Text = "" + moduleInfo.DigitalOutTotal;
		}

		/// <summary>
		/// Scales from the label's current font and sets the hint to Inherit, replacing the
		/// AntiAlias hint set in the designer.
		/// </summary>
		private void setFont(bool bold, KryptonLabel label) {
			var style = (bold) ? FontStyle.Bold : FontStyle.Regular;
			var size = (bold) ? 1.5F : 1.0F;
			label.StateNormal.ShortText.Hint = PaletteTextHint.Inherit;
			label.StateNormal.ShortText.Font = new Font(label.Font.FontFamily, label.Font.Size*size, style);
		}

		/// <summary>
		/// Uses port 502 when the text has none, and returns whatever TryParse leaves in the out
		/// value. Callers treat null as an invalid address.
		/// </summary>
		private IPEndPoint parseEndpointGUI() {
			var text = txtIPAddress.Text;
			var endPoint = default(IPEndPoint);
			var result = IPEndPointParser.TryParse(text, 502, out endPoint);
			return endPoint;
		}

		/// <summary>
		/// Returns true when the address is invalid and shows or hides the error label to match.
		/// </summary>
		private bool checkForErrors() {
			var endPoint = parseEndpointGUI();

			if (endPoint == null) {
				lblError.Visible = true;
				lblError.Text = "Invalid IP address.";
				return true;
			}
			else {
				lblError.Visible = false;
			}
			return false;
		}

		public Adam6000Type getSelectedModuleType() {
			var index = cmbModuleType.SelectedIndex;
			var wrapper = (AdvantechModuleTypeWrapper) cmbModuleType.Items[index];
			return wrapper.moduleType;
		}

		/// <summary>
		/// Reuses one AdamInfo by changing its AdamType on each pass. It skips None and every type
		/// without digital pins.
		/// </summary>
		private AdvantechModuleTypeWrapper[] GetSupportedModuleTypes() {
			var types = AdvantechUtil.SupportedModuleTypes;
			var wrappers = new List<AdvantechModuleTypeWrapper>();
			var adam = new AdamInfo();

			for (var i = 0; i < types.Length; i++) {
				if (types[i] == Adam6000Type.None) continue;

				adam.AdamType = types[i];
				if (adam.HasDigitalPins) {
					wrappers.Add(new AdvantechModuleTypeWrapper(types[i]));
				}
			}

			return wrappers.ToArray();
		}

		/// <summary>
		/// Checks the stored settings.IPAddress, not the box text. Box edits reach settings only
		/// while they parse.
		/// </summary>
		private void btnDetectModuleType_Click(object sender, EventArgs e) {
			var isValidIP = false;
			try {
				IPAddress.Parse(settings.IPAddress);
				isValidIP = true;
			}
			catch (Exception) {
				MessageBox.Show("Invalid IP address.", "Invalid IP", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			if (isValidIP) verifyModelType();
		}

		/// <summary>
		/// Every timeout is 2 seconds, and an Open failure is swallowed. None is returned only when
		/// the constructor throws. Otherwise AdamType is read after Dispose.
		/// </summary>
		private Adam6000Type connectAndGetModel() {
			AdvantechTelemetryDevice device = null;
			var ipAddress = IPAddress.Parse(settings.IPAddress);


			var networkSettings = new NetworkSettings(ipAddress, settings.Port, TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(2),
				TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(2));
			try {
				device = new AdvantechTelemetryDevice(networkSettings);
				device.Open();
			}
			catch {}

			if (device != null) {
				device.Dispose();
				return device.AdamType;
			}

			return Adam6000Type.None;
		}

		private void verifyModelType() {
			var modelType = connectAndGetModel();

			// None from connectAndGetModel is treated as a failed connection.
			if (modelType == Adam6000Type.None) {
				KryptonMessageBox.Show("Failed to connect to device.", "Connection Failure");
				return;
			}

			var selectedModelType = getSelectedModuleType();
			if (selectedModelType != modelType) {
				KryptonMessageBox.Show("Device model changed to " + modelType, "Model Changed", MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				// Selecting the detected type raises SelectedIndexChanged and refreshes the pin
				// labels. If the type is not in the list, the selection stays as it was.
				selectModuleType(modelType);
			}
			else {
				KryptonMessageBox.Show("Module type is correct.", "Model Verified", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void selectModuleType(Adam6000Type type) {
			for (var i = 0; i < cmbModuleType.Items.Count; i++) {
				var wrapper = (AdvantechModuleTypeWrapper) cmbModuleType.Items[i];

				if (wrapper.moduleType == type) {
					cmbModuleType.SelectedIndex = i;
					return;
				}
			}
		}

		private void testDevice() {
			var modelType = connectAndGetModel();

			if (modelType != Adam6000Type.None) {
				KryptonMessageBox.Show("Device is available.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else {
				KryptonMessageBox.Show("Failed to communicate with device.", "Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnTest_Click(object sender, EventArgs e) {
			testDevice();
		}

		private void cmbModuleType_SelectedIndexChanged(object sender, EventArgs e) {
			refreshModuleInfo();
		}

		private void txtIPAddress_TextChanged(object sender, EventArgs e) {
			var hasError = checkForErrors();

			// The parsed address and port go into settings straight away. Invalid text leaves the
			// previous values in place.
			if (!hasError) {
				var endpoint = parseEndpointGUI();
				settings.IPAddress = endpoint.Address.ToString();
				settings.Port = endpoint.Port;
			}
		}

		public void loadSettings() {
			var ipText = settings.IPAddress;
			if (settings.port != 502) ipText += ":" + settings.Port;
			txtIPAddress.Text = ipText;

			spnPollFrequency.Value = (decimal) settings.PollingFrequencySecs;

			var type = AdvantechUtil.getModuleTypeFrom(settings.AdamType);

			if (type != Adam6000Type.None) {
				for (var i = 0; i < cmbModuleType.Items.Count; i++) {
					var wrapper = (AdvantechModuleTypeWrapper) cmbModuleType.Items[i];
					if (wrapper.moduleType == type) {
						cmbModuleType.SelectedIndex = i;
						break;
					}
				}
			}
			else {
				// An unrecognised stored type falls back to the first list entry.
				cmbModuleType.SelectedIndex = 0;
			}

			// This is called directly because the index may not change, and then no event would
			// run the refresh.
			refreshModuleInfo();
		}

		private void copySettingsToForm(TelemetryDeviceSettings settings) {
			this.settings = settings.copy();
			loadSettings();
		}

		private void updateSettingsWithGUI() {
			// Stores the enum value's name as text.
			settings.AdamType = "" + getSelectedModuleType();

			//ip address
			var endpoint = parseEndpointGUI();
			if (endpoint != null) {
				settings.IPAddress = "" + endpoint.Address;
				settings.Port = endpoint.Port;
			}

			//poll frequency
			settings.PollingFrequencySecs = (double) spnPollFrequency.Value;
		}

		public void SettingsToForm(TelemetryDeviceSettings settingsObject) {
			copySettingsToForm(settingsObject);
		}

		/// <summary>
		/// The argument is written to and never read. The values come from the controls and the
		/// working copy.
		/// </summary>
		public void FormToSettings(TelemetryDeviceSettings settingsObject) {
			updateSettingsWithGUI();
			settings.copyInto(settingsObject);
		}

		private void btnPing_Click(object sender, EventArgs e) {
			performPing();
		}

		private void performPing() {
			var pinger = new Ping();
			var endPoint = parseEndpointGUI();

			if (endPoint == null) {
				KryptonMessageBox.Show("Invalid IP address was entered.", "Invalid IP", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else {
				// The send is synchronous and blocks the UI for up to 1000 ms.
				var reply = pinger.Send(endPoint.Address, 1000);

				if (reply.Status == IPStatus.Success) {
					KryptonMessageBox.Show("Pinged " + endPoint.Address + " successfully.", "Success", MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
				else {
					KryptonMessageBox.Show("Did not receive reply in 1 second.", "No Reply", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
	}
}
