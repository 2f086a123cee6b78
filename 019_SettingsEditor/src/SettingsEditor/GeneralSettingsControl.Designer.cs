namespace SettingsEditor
{
	public partial class GeneralSettingsControl : System.Windows.Forms.UserControl, ISettingsControl<SelvoRix.GeneralSettings>
	{
		private ComponentFactory.Krypton.Toolkit.KryptonCheckBox lockSelectedChannels;
		private ComponentFactory.Krypton.Toolkit.KryptonCheckBox hideMinMaxClose;

		private System.ComponentModel.IContainer components = null;
		private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown emergencyTimout;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
		private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown keyDebounce;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
		private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown recentHistoryItems;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
		private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox1;
		private ComponentFactory.Krypton.Toolkit.KryptonRadioButton radBackAndP4;
		private ComponentFactory.Krypton.Toolkit.KryptonRadioButton radRebootRadio;
		private ComponentFactory.Krypton.Toolkit.KryptonRadioButton radEmerencyClearedNone;

		#region inits
		private void InitializeComponent()
		{
			this.lockSelectedChannels = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
			this.hideMinMaxClose = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
			this.emergencyTimout = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
			this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.keyDebounce = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
			this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.recentHistoryItems = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
			this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonGroupBox1 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
			this.radEmerencyClearedNone = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.radBackAndP4 = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			this.radRebootRadio = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).BeginInit();
			this.kryptonGroupBox1.Panel.SuspendLayout();
			this.kryptonGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lockSelectedChannels
			// 
			this.lockSelectedChannels.Location = new System.Drawing.Point(28, 29);
			this.lockSelectedChannels.Name = "lockSelectedChannels";
			this.lockSelectedChannels.Size = new System.Drawing.Size(189, 20);
			this.lockSelectedChannels.TabIndex = 0;
			this.lockSelectedChannels.Values.Text = "Lock Select/Unselect Channels";
			// 
			// hideMinMaxClose
			// 
			this.hideMinMaxClose.AutoSize = false;
			this.hideMinMaxClose.Location = new System.Drawing.Point(28, 64);
			this.hideMinMaxClose.Name = "hideMinMaxClose";
			this.hideMinMaxClose.Size = new System.Drawing.Size(289, 41);
			this.hideMinMaxClose.StateCommon.ShortText.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
			this.hideMinMaxClose.StateCommon.ShortText.Trim = ComponentFactory.Krypton.Toolkit.PaletteTextTrim.Character;
			this.hideMinMaxClose.TabIndex = 0;
			this.hideMinMaxClose.Values.Text = "Hide minimize, maximize, and close application buttons when locked.\r\n ";
			// 
			// emergencyTimout
			// 
			this.emergencyTimout.AlwaysActive = false;
			this.emergencyTimout.Location = new System.Drawing.Point(161, 124);
			this.emergencyTimout.Name = "emergencyTimout";
			this.emergencyTimout.Size = new System.Drawing.Size(70, 24);
			this.emergencyTimout.StateActive.Border.Color1 = System.Drawing.Color.Gray;
			this.emergencyTimout.StateActive.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom)
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left)
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
			this.emergencyTimout.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom)
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left)
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
			this.emergencyTimout.StateCommon.Border.Rounding = 3;
			this.emergencyTimout.TabIndex = 1;
			this.emergencyTimout.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// kryptonLabel1
			// 
			this.kryptonLabel1.Location = new System.Drawing.Point(22, 124);
			this.kryptonLabel1.Name = "kryptonLabel1";
			this.kryptonLabel1.Size = new System.Drawing.Size(117, 20);
			this.kryptonLabel1.TabIndex = 2;
			this.kryptonLabel1.Values.Text = "Emergency timeout";
			// 
			// kryptonLabel2
			// 
			this.kryptonLabel2.Location = new System.Drawing.Point(237, 124);
			this.kryptonLabel2.Name = "kryptonLabel2";
			this.kryptonLabel2.Size = new System.Drawing.Size(55, 20);
			this.kryptonLabel2.TabIndex = 2;
			this.kryptonLabel2.Values.Text = "seconds";
			// 
			// keyDebounce
			// 
			this.keyDebounce.AlwaysActive = false;
			this.keyDebounce.Location = new System.Drawing.Point(161, 202);
			this.keyDebounce.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
			this.keyDebounce.Name = "keyDebounce";
			this.keyDebounce.Size = new System.Drawing.Size(70, 24);
			this.keyDebounce.StateActive.Border.Color1 = System.Drawing.Color.Gray;
			this.keyDebounce.StateActive.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom)
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left)
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
			this.keyDebounce.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom)
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left)
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
			this.keyDebounce.StateCommon.Border.Rounding = 3;
			this.keyDebounce.TabIndex = 1;
			this.keyDebounce.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.keyDebounce.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
			// 
			// kryptonLabel3
			// 
			this.kryptonLabel3.Location = new System.Drawing.Point(22, 202);
			this.kryptonLabel3.Name = "kryptonLabel3";
			this.kryptonLabel3.Size = new System.Drawing.Size(116, 20);
			this.kryptonLabel3.TabIndex = 2;
			this.kryptonLabel3.Values.Text = "PTT debounce time";
			// 
			// kryptonLabel4
			// 
			this.kryptonLabel4.Location = new System.Drawing.Point(237, 202);
			this.kryptonLabel4.Name = "kryptonLabel4";
			this.kryptonLabel4.Size = new System.Drawing.Size(26, 20);
			this.kryptonLabel4.TabIndex = 2;
			this.kryptonLabel4.Values.Text = "ms";
			// 
			// recentHistoryItems
			// 
			this.recentHistoryItems.AlwaysActive = false;
			this.recentHistoryItems.Location = new System.Drawing.Point(161, 164);
			this.recentHistoryItems.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this.recentHistoryItems.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.recentHistoryItems.Name = "recentHistoryItems";
			this.recentHistoryItems.Size = new System.Drawing.Size(70, 24);
			this.recentHistoryItems.StateActive.Border.Color1 = System.Drawing.Color.Gray;
			this.recentHistoryItems.StateActive.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom)
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left)
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
			this.recentHistoryItems.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom)
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left)
						| ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
			this.recentHistoryItems.StateCommon.Border.Rounding = 3;
			this.recentHistoryItems.TabIndex = 1;
			this.recentHistoryItems.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.recentHistoryItems.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// kryptonLabel5
			// 
			this.kryptonLabel5.Location = new System.Drawing.Point(22, 164);
			this.kryptonLabel5.Name = "kryptonLabel5";
			this.kryptonLabel5.Size = new System.Drawing.Size(121, 20);
			this.kryptonLabel5.TabIndex = 2;
			this.kryptonLabel5.Values.Text = "Recent history items";
			// 
			// kryptonLabel6
			// 
			this.kryptonLabel6.Location = new System.Drawing.Point(237, 164);
			this.kryptonLabel6.Name = "kryptonLabel6";
			this.kryptonLabel6.Size = new System.Drawing.Size(40, 20);
			this.kryptonLabel6.TabIndex = 2;
			this.kryptonLabel6.Values.Text = "items";
			// 
			// kryptonGroupBox1
			// 
			this.kryptonGroupBox1.Location = new System.Drawing.Point(22, 232);
			this.kryptonGroupBox1.Name = "kryptonGroupBox1";
			// 
			// kryptonGroupBox1.Panel
			// 
			this.kryptonGroupBox1.Panel.Controls.Add(this.radEmerencyClearedNone);
			this.kryptonGroupBox1.Panel.Controls.Add(this.radBackAndP4);
			this.kryptonGroupBox1.Panel.Controls.Add(this.radRebootRadio);
			this.kryptonGroupBox1.Size = new System.Drawing.Size(270, 77);
			// 
			// kryptonGroupBox1.StateCommon
			// 
			this.kryptonGroupBox1.StateCommon.Back.Color1 = System.Drawing.Color.Transparent;
			this.kryptonGroupBox1.TabIndex = 3;
			this.kryptonGroupBox1.Values.Heading = "When emergency cleared";
			// 
			// radEmerencyClearedNone
			// 
			this.radEmerencyClearedNone.Checked = true;
			this.radEmerencyClearedNone.Location = new System.Drawing.Point(21, 3);
			this.radEmerencyClearedNone.Name = "radEmerencyClearedNone";
			this.radEmerencyClearedNone.Size = new System.Drawing.Size(84, 20);
			this.radEmerencyClearedNone.TabIndex = 1;
			this.radEmerencyClearedNone.Values.Text = "Do nothing";
			// 
			// radBackAndP4
			// 
			this.radBackAndP4.Location = new System.Drawing.Point(21, 55);
			this.radBackAndP4.Name = "radBackAndP4";
			this.radBackAndP4.Size = new System.Drawing.Size(166, 20);
			this.radBackAndP4.TabIndex = 1;
			this.radBackAndP4.Values.Text = "Send Back and P4 to radio";
            this.radBackAndP4.Visible = false;
			// 
			// radRebootRadio
			// 
			this.radRebootRadio.Location = new System.Drawing.Point(21, 29);
			this.radRebootRadio.Name = "radRebootRadio";
			this.radRebootRadio.Size = new System.Drawing.Size(94, 20);
			this.radRebootRadio.TabIndex = 0;
			this.radRebootRadio.Values.Text = "Reboot radio";
			// 
			// GeneralSettingsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.kryptonGroupBox1);
			this.Controls.Add(this.kryptonLabel6);
			this.Controls.Add(this.kryptonLabel4);
			this.Controls.Add(this.kryptonLabel2);
			this.Controls.Add(this.kryptonLabel5);
			this.Controls.Add(this.kryptonLabel3);
			this.Controls.Add(this.kryptonLabel1);
			this.Controls.Add(this.recentHistoryItems);
			this.Controls.Add(this.keyDebounce);
			this.Controls.Add(this.emergencyTimout);
			this.Controls.Add(this.hideMinMaxClose);
			this.Controls.Add(this.lockSelectedChannels);
			this.DoubleBuffered = true;
			this.Name = "GeneralSettingsControl";
			this.Size = new System.Drawing.Size(330, 329);
			this.kryptonGroupBox1.Panel.ResumeLayout(false);
			this.kryptonGroupBox1.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).EndInit();
			this.kryptonGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
