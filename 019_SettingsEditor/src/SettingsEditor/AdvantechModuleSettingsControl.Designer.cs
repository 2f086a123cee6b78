namespace SettingsEditor {
	partial class AdvantechModuleSettingsControl {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.txtIPAddress = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.spnPollFrequency = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
			this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.btnDetectModuleType = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.cmbModuleType = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.lblAnalogInput = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.lblAnalogOutput = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.lblDigitalOutput = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.lblDigitalInput = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.lblError = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.btnPing = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			((System.ComponentModel.ISupportInitialize) (this.cmbModuleType)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// kryptonLabel1
			// 
			this.kryptonLabel1.Location = new System.Drawing.Point(3, 5);
			this.kryptonLabel1.Name = "kryptonLabel1";
			this.kryptonLabel1.Size = new System.Drawing.Size(71, 20);
			this.kryptonLabel1.StateCommon.Image.Transparency = -1F;
			this.kryptonLabel1.StateDisabled.Image.Transparency = -1F;
			this.kryptonLabel1.StateNormal.Image.Transparency = -1F;
			this.kryptonLabel1.TabIndex = 1;
			this.kryptonLabel1.Values.Text = "IP Address:";
			// 
			// txtIPAddress
			// 
			this.txtIPAddress.CueBannerText = "";
			this.txtIPAddress.Location = new System.Drawing.Point(128, 3);
			this.txtIPAddress.Name = "txtIPAddress";
			this.txtIPAddress.Size = new System.Drawing.Size(138, 22);
			this.txtIPAddress.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders) ((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom)
				| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left)
				| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
			this.txtIPAddress.StateCommon.Border.Rounding = 3;
			this.txtIPAddress.TabIndex = 0;
			this.txtIPAddress.TextChanged += new System.EventHandler(this.txtIPAddress_TextChanged);
			// 
			// spnPollFrequency
			// 
			this.spnPollFrequency.DecimalPlaces = 1;
			this.spnPollFrequency.Location = new System.Drawing.Point(128, 62);
			this.spnPollFrequency.Maximum = new decimal(new int[] {
				600,
				0,
				0,
				0});
			this.spnPollFrequency.Minimum = new decimal(new int[] {
				1,
				0,
				0,
				65536});
			this.spnPollFrequency.Name = "spnPollFrequency";
			this.spnPollFrequency.Size = new System.Drawing.Size(138, 24);
			this.spnPollFrequency.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders) ((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom)
				| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left)
				| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
			this.spnPollFrequency.StateCommon.Border.Rounding = 3;
			this.spnPollFrequency.TabIndex = 3;
			this.spnPollFrequency.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.spnPollFrequency.Value = new decimal(new int[] {
				1,
				0,
				0,
				0});
			// 
			// kryptonLabel2
			// 
			this.kryptonLabel2.Location = new System.Drawing.Point(3, 66);
			this.kryptonLabel2.Name = "kryptonLabel2";
			this.kryptonLabel2.Size = new System.Drawing.Size(121, 20);
			this.kryptonLabel2.StateCommon.Image.Transparency = -1F;
			this.kryptonLabel2.StateDisabled.Image.Transparency = -1F;
			this.kryptonLabel2.StateNormal.Image.Transparency = -1F;
			this.kryptonLabel2.TabIndex = 1;
			this.kryptonLabel2.Values.Text = "Poll Frequency (sec):";
			// 
			// btnDetectModuleType
			// 
			this.btnDetectModuleType.Location = new System.Drawing.Point(272, 30);
			this.btnDetectModuleType.Name = "btnDetectModuleType";
			this.btnDetectModuleType.OverrideDefault.Content.Image.Transparency = -1F;
			this.btnDetectModuleType.OverrideFocus.Content.Image.Transparency = -1F;
			this.btnDetectModuleType.Size = new System.Drawing.Size(146, 25);
			this.btnDetectModuleType.StateCommon.Content.Image.Transparency = -1F;
			this.btnDetectModuleType.StateDisabled.Content.Image.Transparency = -1F;
			this.btnDetectModuleType.StateNormal.Content.Image.Transparency = -1F;
			this.btnDetectModuleType.StatePressed.Content.Image.Transparency = -1F;
			this.btnDetectModuleType.StateTracking.Content.Image.Transparency = -1F;
			this.btnDetectModuleType.TabIndex = 2;
			this.toolTip.SetToolTip(this.btnDetectModuleType, "Connect to module, determine type");
			this.btnDetectModuleType.Values.Text = "Auto-Detect Model Type";
			this.btnDetectModuleType.Click += new System.EventHandler(this.btnDetectModuleType_Click);
			// 
			// cmbModuleType
			// 
			this.cmbModuleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbModuleType.DropDownWidth = 136;
			this.cmbModuleType.Location = new System.Drawing.Point(128, 31);
			this.cmbModuleType.Name = "cmbModuleType";
			this.cmbModuleType.Size = new System.Drawing.Size(138, 23);
			this.cmbModuleType.StateCommon.ComboBox.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders) ((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom)
				| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left)
				| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
			this.cmbModuleType.StateCommon.ComboBox.Border.Rounding = 3;
			this.cmbModuleType.StateCommon.Item.Content.Image.Transparency = -1F;
			this.cmbModuleType.StateDisabled.Item.Content.Image.Transparency = -1F;
			this.cmbModuleType.StateNormal.Item.Content.Image.Transparency = -1F;
			this.cmbModuleType.StateTracking.Item.Content.Image.Transparency = -1F;
			this.cmbModuleType.TabIndex = 1;
			this.cmbModuleType.SelectedIndexChanged += new System.EventHandler(this.cmbModuleType_SelectedIndexChanged);
			// 
			// kryptonLabel3
			// 
			this.kryptonLabel3.Location = new System.Drawing.Point(3, 34);
			this.kryptonLabel3.Name = "kryptonLabel3";
			this.kryptonLabel3.Size = new System.Drawing.Size(85, 20);
			this.kryptonLabel3.StateCommon.Image.Transparency = -1F;
			this.kryptonLabel3.StateDisabled.Image.Transparency = -1F;
			this.kryptonLabel3.StateNormal.Image.Transparency = -1F;
			this.kryptonLabel3.TabIndex = 1;
			this.kryptonLabel3.Values.Text = "Module Type:";
			// 
			// kryptonLabel4
			// 
			this.kryptonLabel4.Location = new System.Drawing.Point(3, 69);
			this.kryptonLabel4.Name = "kryptonLabel4";
			this.kryptonLabel4.Size = new System.Drawing.Size(110, 24);
			this.kryptonLabel4.StateCommon.Image.Transparency = -1F;
			this.kryptonLabel4.StateCommon.Padding = new System.Windows.Forms.Padding(-1, 5, -1, -1);
			this.kryptonLabel4.StateDisabled.Image.Transparency = -1F;
			this.kryptonLabel4.StateNormal.Image.Transparency = -1F;
			this.kryptonLabel4.TabIndex = 5;
			this.kryptonLabel4.Values.Text = "Analog Input Pins:";
			this.kryptonLabel4.Visible = false;
			// 
			// kryptonLabel5
			// 
			this.kryptonLabel5.Location = new System.Drawing.Point(3, 102);
			this.kryptonLabel5.Name = "kryptonLabel5";
			this.kryptonLabel5.Size = new System.Drawing.Size(120, 24);
			this.kryptonLabel5.StateCommon.Image.Transparency = -1F;
			this.kryptonLabel5.StateCommon.Padding = new System.Windows.Forms.Padding(-1, 5, -1, -1);
			this.kryptonLabel5.StateDisabled.Image.Transparency = -1F;
			this.kryptonLabel5.StateNormal.Image.Transparency = -1F;
			this.kryptonLabel5.TabIndex = 5;
			this.kryptonLabel5.Values.Text = "Analog Output Pins:";
			this.kryptonLabel5.Visible = false;
			// 
			// kryptonLabel6
			// 
			this.kryptonLabel6.Location = new System.Drawing.Point(3, 3);
			this.kryptonLabel6.Name = "kryptonLabel6";
			this.kryptonLabel6.Size = new System.Drawing.Size(116, 24);
			this.kryptonLabel6.StateCommon.Image.Transparency = -1F;
			this.kryptonLabel6.StateCommon.Padding = new System.Windows.Forms.Padding(-1, 5, -1, -1);
			this.kryptonLabel6.StateDisabled.Image.Transparency = -1F;
			this.kryptonLabel6.StateNormal.Image.Transparency = -1F;
			this.kryptonLabel6.TabIndex = 5;
			this.kryptonLabel6.Values.Text = "Digital Output Pins:";
			// 
			// kryptonLabel7
			// 
			this.kryptonLabel7.Location = new System.Drawing.Point(3, 36);
			this.kryptonLabel7.Name = "kryptonLabel7";
			this.kryptonLabel7.Size = new System.Drawing.Size(106, 24);
			this.kryptonLabel7.StateCommon.Image.Transparency = -1F;
			this.kryptonLabel7.StateCommon.Padding = new System.Windows.Forms.Padding(-1, 5, -1, -1);
			this.kryptonLabel7.StateDisabled.Image.Transparency = -1F;
			this.kryptonLabel7.StateNormal.Image.Transparency = -1F;
			this.kryptonLabel7.TabIndex = 5;
			this.kryptonLabel7.Values.Text = "Digital Input Pins:";
			// 
			// lblAnalogInput
			// 
			this.lblAnalogInput.Location = new System.Drawing.Point(134, 69);
			this.lblAnalogInput.Name = "lblAnalogInput";
			this.lblAnalogInput.Size = new System.Drawing.Size(61, 22);
			this.lblAnalogInput.StateCommon.Image.Transparency = -1F;
			this.lblAnalogInput.StateCommon.Padding = new System.Windows.Forms.Padding(-1, 3, -1, -1);
			this.lblAnalogInput.StateDisabled.Image.Transparency = -1F;
			this.lblAnalogInput.StateNormal.Image.Transparency = -1F;
			this.lblAnalogInput.StateNormal.ShortText.Hint = ComponentFactory.Krypton.Toolkit.PaletteTextHint.AntiAlias;
			this.lblAnalogInput.TabIndex = 5;
			this.lblAnalogInput.Values.Text = "unknown";
			this.lblAnalogInput.Visible = false;
			// 
			// lblAnalogOutput
			// 
			this.lblAnalogOutput.Location = new System.Drawing.Point(134, 102);
			this.lblAnalogOutput.Name = "lblAnalogOutput";
			this.lblAnalogOutput.Size = new System.Drawing.Size(61, 22);
			this.lblAnalogOutput.StateCommon.Image.Transparency = -1F;
			this.lblAnalogOutput.StateCommon.Padding = new System.Windows.Forms.Padding(-1, 3, -1, -1);
			this.lblAnalogOutput.StateDisabled.Image.Transparency = -1F;
			this.lblAnalogOutput.StateNormal.Image.Transparency = -1F;
			this.lblAnalogOutput.StateNormal.ShortText.Hint = ComponentFactory.Krypton.Toolkit.PaletteTextHint.AntiAlias;
			this.lblAnalogOutput.TabIndex = 5;
			this.lblAnalogOutput.Values.Text = "unknown";
			this.lblAnalogOutput.Visible = false;
			// 
			// lblDigitalOutput
			// 
			this.lblDigitalOutput.Location = new System.Drawing.Point(134, 3);
			this.lblDigitalOutput.Name = "lblDigitalOutput";
			this.lblDigitalOutput.Size = new System.Drawing.Size(61, 22);
			this.lblDigitalOutput.StateCommon.Image.Transparency = -1F;
			this.lblDigitalOutput.StateCommon.Padding = new System.Windows.Forms.Padding(-1, 3, -1, -1);
			this.lblDigitalOutput.StateDisabled.Image.Transparency = -1F;
			this.lblDigitalOutput.StateNormal.Image.Transparency = -1F;
			this.lblDigitalOutput.StateNormal.ShortText.Hint = ComponentFactory.Krypton.Toolkit.PaletteTextHint.AntiAlias;
			this.lblDigitalOutput.TabIndex = 5;
			this.lblDigitalOutput.Values.Text = "unknown";
			// 
			// lblDigitalInput
			// 
			this.lblDigitalInput.Location = new System.Drawing.Point(134, 36);
			this.lblDigitalInput.Name = "lblDigitalInput";
			this.lblDigitalInput.Size = new System.Drawing.Size(61, 22);
			this.lblDigitalInput.StateCommon.Image.Transparency = -1F;
			this.lblDigitalInput.StateCommon.Padding = new System.Windows.Forms.Padding(-1, 3, -1, -1);
			this.lblDigitalInput.StateDisabled.Image.Transparency = -1F;
			this.lblDigitalInput.StateNormal.Image.Transparency = -1F;
			this.lblDigitalInput.StateNormal.ShortText.Hint = ComponentFactory.Krypton.Toolkit.PaletteTextHint.AntiAlias;
			this.lblDigitalInput.TabIndex = 5;
			this.lblDigitalInput.Values.Text = "unknown";
			// 
			// lblError
			// 
			this.lblError.Location = new System.Drawing.Point(272, 5);
			this.lblError.Name = "lblError";
			this.lblError.Size = new System.Drawing.Size(75, 20);
			this.lblError.StateCommon.Image.Transparency = -1F;
			this.lblError.StateDisabled.Image.Transparency = -1F;
			this.lblError.StateNormal.Image.Transparency = -1F;
			this.lblError.TabIndex = 5;
			this.lblError.Values.Image = global::SettingsEditor.Properties.Resources.small_x;
			this.lblError.Values.Text = "[ERROR]";
			this.lblError.Visible = false;
			// 
			// btnPing
			// 
			this.btnPing.Location = new System.Drawing.Point(3, 92);
			this.btnPing.Name = "btnPing";
			this.btnPing.OverrideDefault.Content.Image.Transparency = -1F;
			this.btnPing.OverrideFocus.Content.Image.Transparency = -1F;
			this.btnPing.Size = new System.Drawing.Size(263, 25);
			this.btnPing.StateCommon.Content.Image.Transparency = -1F;
			this.btnPing.StateDisabled.Content.Image.Transparency = -1F;
			this.btnPing.StateNormal.Content.Image.Transparency = -1F;
			this.btnPing.StatePressed.Content.Image.Transparency = -1F;
			this.btnPing.StateTracking.Content.Image.Transparency = -1F;
			this.btnPing.TabIndex = 5;
			this.toolTip.SetToolTip(this.btnPing, "Ping module IP");
			this.btnPing.Values.Text = "Ping Module";
			this.btnPing.Click += new System.EventHandler(this.btnPing_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65.5F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.5F));
			this.tableLayoutPanel1.Controls.Add(this.kryptonLabel6, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.lblAnalogOutput, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.lblDigitalInput, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblAnalogInput, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.kryptonLabel7, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblDigitalOutput, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.kryptonLabel4, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.kryptonLabel5, 0, 3);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 123);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 132);
			this.tableLayoutPanel1.TabIndex = 6;
			// 
			// AdvantechModuleSettingsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.lblError);
			this.Controls.Add(this.cmbModuleType);
			this.Controls.Add(this.btnPing);
			this.Controls.Add(this.btnDetectModuleType);
			this.Controls.Add(this.spnPollFrequency);
			this.Controls.Add(this.kryptonLabel3);
			this.Controls.Add(this.kryptonLabel2);
			this.Controls.Add(this.kryptonLabel1);
			this.Controls.Add(this.txtIPAddress);
			this.Name = "AdvantechModuleSettingsControl";
			this.Size = new System.Drawing.Size(484, 303);
			((System.ComponentModel.ISupportInitialize) (this.cmbModuleType)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
		private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtIPAddress;
		private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown spnPollFrequency;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
		private ComponentFactory.Krypton.Toolkit.KryptonButton btnDetectModuleType;
		private ComponentFactory.Krypton.Toolkit.KryptonComboBox cmbModuleType;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel7;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblAnalogInput;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblAnalogOutput;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblDigitalOutput;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblDigitalInput;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel lblError;
		private System.Windows.Forms.ToolTip toolTip;
		private ComponentFactory.Krypton.Toolkit.KryptonButton btnPing;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
	}
}
