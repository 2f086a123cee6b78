using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TelemetryBackendAdvantech;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoRix.Config_Wizard
{
    public partial class WizardTelemetryDeviceSelection : System.Windows.Forms.UserControl, IWizardUserControl
    {
        public event OnWizardFormChangeDel OnWizardFormChange;
        private readonly IClientManagerReadOnlyInterface clientManager;

        private WizardTelemetrySettings settings = new WizardTelemetrySettings();
        private TelemetryFileSettings telemetryFileSettings = null;
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private ComponentFactory.Krypton.Toolkit.KryptonComboBox cmbTelemetryDevices;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel label1;

        private void InitializeComponent()
        {
            this.cmbTelemetryDevices = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.label1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTelemetryDevices)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbTelemetryDevices
            // 
            this.cmbTelemetryDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTelemetryDevices.DropDownWidth = 252;
            this.cmbTelemetryDevices.Location = new System.Drawing.Point(3, 29);
            this.cmbTelemetryDevices.Name = "cmbTelemetryDevices";
            this.cmbTelemetryDevices.Size = new System.Drawing.Size(252, 23);
            this.cmbTelemetryDevices.StateCommon.ComboBox.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.cmbTelemetryDevices.StateCommon.ComboBox.Border.Rounding = 3;
            this.cmbTelemetryDevices.StateNormal.ComboBox.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.cmbTelemetryDevices.StateNormal.ComboBox.Border.Rounding = 3;
            this.cmbTelemetryDevices.TabIndex = 0;
            this.cmbTelemetryDevices.SelectedIndexChanged += new System.EventHandler(this.cmbTelemetryDevices_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 20);
            this.label1.TabIndex = 1;
            this.label1.Values.Text = "Select Telemetry Device:";
            // 
            // WizardTelemetryOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbTelemetryDevices);
            this.Name = "WizardTelemetryOptions";
            this.Size = new System.Drawing.Size(262, 220);
            ((System.ComponentModel.ISupportInitialize)(this.cmbTelemetryDevices)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public WizardTelemetryDeviceSelection()
        {
            InitializeComponent();
        }

        public WizardTelemetryDeviceSelection(WizardTelemetrySettings settings, TelemetryFileSettings telemetryFileSettings, IClientManagerReadOnlyInterface clientManager) : this()
        {
            if (clientManager == null) { throw new ArgumentNullException("Client manager cannot be null."); }

            this.telemetryFileSettings = telemetryFileSettings;
            this.settings = settings;
            this.clientManager = clientManager;
            
            int selectedIndex = -1;
            for (int i = 0; i < telemetryFileSettings.PinControllerSettings.Count; i++ )
            {
                var device = telemetryFileSettings.PinControllerSettings[i];
                var adamInfo = new TelemetryBackendAdvantech.AdamInfo(AdvantechUtil.getModuleTypeFrom(device.adamType));
                if (adamInfo.DigitalOutTotal > 0)
                {
                    cmbTelemetryDevices.Items.Add(new TelemetryDeviceWrapper(device));
                    if (device.uniqueID == settings.DeviceUniqueID)
                    {
                        selectedIndex = cmbTelemetryDevices.Items.Count - 1;
                    }
                }
            }
            
            if (selectedIndex > -1)
            {
                cmbTelemetryDevices.SelectedIndex = selectedIndex;
            }
            if (cmbTelemetryDevices.Items.Count == 0)
            {
                cmbTelemetryDevices.Enabled = false;
            }
        }

        private TelemetryDeviceSettings GetSelectedDeviceGUI()
        {
            var selectedIndex = cmbTelemetryDevices.SelectedIndex;

            if (cmbTelemetryDevices.Items.Count > 0 && selectedIndex > -1)
            {
                var item = (TelemetryDeviceWrapper)cmbTelemetryDevices.Items[selectedIndex];
                return item.settings;
            }
            return null;
        }

        public IWizardUserControl[] GetNextWizardControls()
        {
            List<IWizardUserControl> controls = new List<IWizardUserControl>();
            var device = GetSelectedDeviceGUI();
            
            if (device != null)
            {
                switch (device.deviceType)
                {
                    case TelemetryDeviceType.ADVANTECH:
                        controls.AddRange(getAdvantechControls(device));
                        break;
                    case TelemetryDeviceType.Pocket_Controller:
                        throw new NotImplementedException();
                    case TelemetryDeviceType.Advanced_Sensor:
                        throw new NotImplementedException();
                    default :
                        throw new NotImplementedException("Unhandled " + typeof(TelemetryDeviceType).Name + " type : " + device.deviceType);
                } // switch (device.deviceType)
            }
            
            return controls.ToArray();
        }

        private List<IWizardUserControl> getAdvantechControls(TelemetryDeviceSettings deviceSettings)
        {
            var advantechControls = new List<IWizardUserControl>();
            TelemetryBackendAdvantech.AdamInfo device = new TelemetryBackendAdvantech.AdamInfo(TelemetryBackendAdvantech.AdvantechUtil.getModuleTypeFrom(deviceSettings.AdamType));
            // -----> Add controls for digital options
            WizardTelemetryDigitalOptions options = new WizardTelemetryDigitalOptions(settings, telemetryFileSettings);
            advantechControls.Add(options);

            return advantechControls;
        }

        public void ValidateWizardControl()
        {
            UpdateSettings();
        }

        private void UpdateSettings()
        {
            var valid = (cmbTelemetryDevices.Enabled && cmbTelemetryDevices.SelectedIndex > -1);
            if (valid)
            {
                var telem_device = ((TelemetryDeviceWrapper)cmbTelemetryDevices.Items[cmbTelemetryDevices.SelectedIndex]);
                settings.DeviceUniqueID = telem_device.settings.uniqueID;
                settings.SelectedDevice = telem_device.settings.FriendlyName;
            }
            if(OnWizardFormChange != null)
            {
                OnWizardFormChange(valid);
            }
        }

        public string GetWizardTitleText()
        {
            return "Select Telemetry Device";
        }

        public System.Drawing.Image GetWizardTitleIcon()
        {
            return CommonImages.GetImage(CommonImageEnum.TelemetryDevice, 40);
        }

        public WizardLayoutMode GetWizardLayoutMode()
        {
            return WizardLayoutMode.Centered;
        }

        private void cmbTelemetryDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbTelemetryDevices.SelectedIndex > -1 && cmbTelemetryDevices.Enabled)
            {
                UpdateSettings();
            }
        }
    }

    /// <summary>
    /// Object to store TelemetryDeviceSettings in a list/combo-box, with a nice ToString.
    /// </summary>
    class TelemetryDeviceWrapper
    {
        public TelemetryDeviceSettings settings;
        public TelemetryDeviceWrapper(TelemetryDeviceSettings settings)
        {
            this.settings = settings;
        }

        public override string ToString()
        {
            return settings.FriendlyName;
        }
    }
}
