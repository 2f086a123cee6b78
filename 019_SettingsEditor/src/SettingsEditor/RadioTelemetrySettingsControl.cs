/*
 * Fills two combo boxes from a telemetry settings object and writes their values back to it. The
 * three-argument constructor loads the gateway list from the given endpoints and keeps the
 * subscriber list. SettingsToForm reloads the radio list, shows the stored radio ID and selects
 * the gateway whose address matches the stored IP. FormToSettings parses both boxes back into the
 * settings. A radio ID can be picked from the list or typed, while a gateway can only be picked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;

using ComponentFactory.Krypton.Toolkit;
using Shared;
using DispatchCore.UserManager;

namespace SettingsEditor
{
    /// <summary>
    /// Edits the gateway address and radio ID held in a telemetry device's bradetraSettings.
    /// </summary>
    public class RadioTelemetrySettingsControl : UserControl, ISettingsControl<SelvoRix.TelemetryDeviceSettings>
    {
        private KryptonComboBox cmbGatewayIP;
        private KryptonComboBox cmbRadioID;
        private KryptonLabel kryptonLabel1;
        private KryptonLabel kryptonLabel2;
        private KryptonLabel lblError;
        private System.ComponentModel.IContainer components = null;

        public RadioTelemetrySettingsControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs the empty constructor first, so the combo boxes exist before they are filled.
        /// </summary>
        public RadioTelemetrySettingsControl(SelvoRix.DispatchFileSettings settings, DispatchSubscriberList subscriberList, TurboVUi.TurboVUiEndPoint[] endpoints)
            : this()
        {
            List<SelvoRix.GatewayConnectionSettings> s = settings.gateways;

            if (endpoints != null)
            {
                foreach (TurboVUi.TurboVUiEndPoint endpoint in endpoints)
                {
                    cmbGatewayIP.Items.Add(new GatewayItem(endpoint));
                }
            }
            // With no endpoints the gateway box is disabled and an error label is shown instead.
            cmbGatewayIP.Enabled = cmbGatewayIP.Items.Count > 0;
            if (cmbGatewayIP.Items.Count == 0)
            {
                lblError.Visible = true;
                lblError.Text = "At least one gateway must be configured.";
            }

            // Must be set before updateUsers runs, because updateUsers reads it. The same holds
            // for later calls through SettingsToForm, so this control needs this constructor.
            this.subscriberList = subscriberList;
            updateUsers();
        }
        /// <summary>
        /// Lists only individual radios: entries without a user, groups, and users without the
        /// radio flag are skipped.
        /// </summary>
        private void updateUsers()
        {
            cmbRadioID.Items.Clear();
            IEnumerable<DispatchSubscriberStatus> statuses = subscriberList.GetAllUserStatuses();
            if (statuses != null)
            {
                foreach (DispatchSubscriberStatus status in statuses)
                {
                    if (status != null && status.User != null)
                    {
                        if (status.User.isMototrboRadio && !status.User.isGroup)
                        {
                            cmbRadioID.Items.Add(new UserItem(status.User));
                        }
                    }
                }
            }
        }
        public void SettingsToForm(SelvoRix.TelemetryDeviceSettings settingsObject)
        {
            updateUsers();
            cmbRadioID.Text = settingsObject.bradetraSettings.radioID + "";
            IPEndPoint ep = null;
            // The port given here only lets the parse succeed; only the address is used in the
            // comparison below.
            IPEndPointParser.TryParse(settingsObject.bradetraSettings.ip, 48222/*dont care about this*/, out ep);
            string address = "";
            if (ep != null)
            {
                address = ep.Address + "";
            }
            for (int i = 0; i < cmbGatewayIP.Items.Count; i++)
            {
                object value = cmbGatewayIP.Items[i];
                GatewayItem item = (GatewayItem)value;
                // Compares each gateway's address text with both the raw stored string and the
                // address parsed from it, since the two can differ. If no gateway matches, the
                // current selection is left unchanged.
                if (item.GatewaySettings.Address.ToString() == settingsObject.bradetraSettings.ip || item.GatewaySettings.Address.ToString() == address)
                {
                    cmbGatewayIP.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Each field is written only when it parses, so a non-numeric radio ID or an unparsable
        /// gateway leaves that setting as it was. The gateway box is a drop-down list, so its text
        /// is the selected item's display text.
        /// </summary>
        public void FormToSettings(SelvoRix.TelemetryDeviceSettings settingsObject)
        {
            IPEndPoint ep = null;
            uint radioId;

            bool ok = IPEndPointParser.TryParse(cmbGatewayIP.Text, 48222/*dont care about this*/, out ep);
            bool ok2 = uint.TryParse(cmbRadioID.Text, out radioId);
            if (ok2) settingsObject.bradetraSettings.radioID = radioId;
            if (ok) settingsObject.bradetraSettings.ip = ep.ToString();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.cmbGatewayIP = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.cmbRadioID = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblError = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGatewayIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbRadioID)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbGatewayIP
            // 
            this.cmbGatewayIP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGatewayIP.DropDownWidth = 304;
            this.cmbGatewayIP.Location = new System.Drawing.Point(21, 24);
            this.cmbGatewayIP.Name = "cmbGatewayIP";
            this.cmbGatewayIP.Size = new System.Drawing.Size(306, 23);
            this.cmbGatewayIP.StateCommon.ComboBox.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.All;
            this.cmbGatewayIP.StateCommon.ComboBox.Border.Rounding = 3;
            this.cmbGatewayIP.TabIndex = 0;
            // 
            // cmbRadioID
            // 
            this.cmbRadioID.DropDownWidth = 121;
            this.cmbRadioID.Location = new System.Drawing.Point(21, 77);
            this.cmbRadioID.Name = "cmbRadioID";
            this.cmbRadioID.Size = new System.Drawing.Size(306, 23);
            this.cmbRadioID.StateCommon.ComboBox.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.All;
            this.cmbRadioID.StateCommon.ComboBox.Border.Rounding = 3;
            this.cmbRadioID.TabIndex = 0;
            this.cmbRadioID.SelectedIndexChanged += new System.EventHandler(this.cmbRadioID_SelectedIndexChanged);
            this.cmbRadioID.SelectionChangeCommitted += new System.EventHandler(this.cmbRadioID_SelectionChangeCommitted);
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(21, 3);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(60, 20);
            this.kryptonLabel1.TabIndex = 1;
            this.kryptonLabel1.Values.Text = "Gateway:";
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new System.Drawing.Point(21, 51);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(60, 20);
            this.kryptonLabel2.TabIndex = 1;
            this.kryptonLabel2.Values.Text = "Radio ID:";
            // 
            // lblError
            // 
            this.lblError.Location = new System.Drawing.Point(21, 106);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(81, 34);
            this.lblError.TabIndex = 2;
            this.lblError.Values.Image = global::SettingsEditor.Properties.Resources.exit;
            this.lblError.Values.Text = "ERROR";
            this.lblError.Visible = false;
            // 
            // RadioTelemetrySettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.kryptonLabel2);
            this.Controls.Add(this.kryptonLabel1);
            this.Controls.Add(this.cmbRadioID);
            this.Controls.Add(this.cmbGatewayIP);
            this.Name = "BradeTraSettingsControl";
            this.Size = new System.Drawing.Size(340, 153);
            ((System.ComponentModel.ISupportInitialize)(this.cmbGatewayIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbRadioID)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private class GatewayItem
        {
            public TurboVUi.TurboVUiEndPoint GatewaySettings
            {
                get;
                set;
            }
            public GatewayItem(TurboVUi.TurboVUiEndPoint endpoint)
            {
                GatewaySettings = endpoint;
            }
            public override string ToString()
            {
                return GatewaySettings.ToString();
            }
        }
        /// <summary>
        /// Shown by its numeric ID, which is the same text FormToSettings parses.
        /// </summary>
        private class UserItem
        {
            public TurboVUi.User User
            {
                get;
                set;
            }
            public UserItem(TurboVUi.User user)
            {
                User = user;
            }
            public override string ToString()
            {
                return User.id + "";
            }
        }
        private DispatchSubscriberList subscriberList;

        /// <summary>
        /// Puts the chosen user's bare ID into the editable text, so FormToSettings can parse it as
        /// a number.
        /// </summary>
        private void cmbRadioID_SelectedIndexChanged(object sender, EventArgs e)
        {
            int s = cmbRadioID.SelectedIndex;
            if (s > -1)
            {
                object data = cmbRadioID.Items[s];
                UserItem user = (UserItem)data;
                cmbRadioID.Text = user.User.id + "";
            }
        }
        /// <summary>
        /// Applies the same text update when the user commits a choice from the list.
        /// </summary>
        private void cmbRadioID_SelectionChangeCommitted(object sender, EventArgs e)
        {
            cmbRadioID_SelectedIndexChanged(sender, e);
        }
    }
}
