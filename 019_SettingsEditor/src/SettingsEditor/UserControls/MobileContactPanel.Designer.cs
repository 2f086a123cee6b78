namespace SettingsEditor.UserControls {
    partial class MobileContactPanel {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.cmbMobileNumber = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.radCustomNumber = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.txtSMSGateway = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.radKnownCarrier = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.txtDigitNumber = new ComponentFactory.Krypton.Toolkit.KryptonMaskedTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMobileNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbMobileNumber
            // 
            this.cmbMobileNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbMobileNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMobileNumber.DropDownWidth = 79;
            this.cmbMobileNumber.Location = new System.Drawing.Point(30, 118);
            this.cmbMobileNumber.Name = "cmbMobileNumber";
            this.cmbMobileNumber.Size = new System.Drawing.Size(252, 23);
            this.cmbMobileNumber.StateCommon.ComboBox.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.TopBottomLeftRight;
            this.cmbMobileNumber.StateCommon.ComboBox.Border.Rounding = 3;
            this.cmbMobileNumber.StateCommon.Item.Content.Image.Transparency = -1F;
            this.cmbMobileNumber.StateDisabled.Item.Content.Image.Transparency = -1F;
            this.cmbMobileNumber.StateNormal.Item.Content.Image.Transparency = -1F;
            this.cmbMobileNumber.StateTracking.Item.Content.Image.Transparency = -1F;
            this.cmbMobileNumber.TabIndex = 1;
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(10, 12);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(96, 20);
            this.kryptonLabel1.StateCommon.Image.Transparency = -1F;
            this.kryptonLabel1.StateDisabled.Image.Transparency = -1F;
            this.kryptonLabel1.StateNormal.Image.Transparency = -1F;
            this.kryptonLabel1.TabIndex = 2;
            this.kryptonLabel1.Values.Text = "Phone Number:";
            // 
            // radCustomNumber
            // 
            this.radCustomNumber.Location = new System.Drawing.Point(10, 156);
            this.radCustomNumber.Name = "radCustomNumber";
            this.radCustomNumber.OverrideFocus.Image.Transparency = -1F;
            this.radCustomNumber.Size = new System.Drawing.Size(142, 20);
            this.radCustomNumber.StateCommon.Image.Transparency = -1F;
            this.radCustomNumber.StateDisabled.Image.Transparency = -1F;
            this.radCustomNumber.StateNormal.Image.Transparency = -1F;
            this.radCustomNumber.TabIndex = 3;
            this.radCustomNumber.Values.Text = "Custom SMS Gateway";
            this.radCustomNumber.CheckedChanged += new System.EventHandler(this.radCustomNumber_CheckedChanged);
            // 
            // txtSMSGateway
            // 
            this.txtSMSGateway.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSMSGateway.Location = new System.Drawing.Point(30, 182);
            this.txtSMSGateway.Name = "txtSMSGateway";
            this.txtSMSGateway.Size = new System.Drawing.Size(252, 22);
            this.txtSMSGateway.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.TopBottomLeftRight;
            this.txtSMSGateway.StateCommon.Border.Rounding = 3;
            this.txtSMSGateway.TabIndex = 0;
            // 
            // radKnownCarrier
            // 
            this.radKnownCarrier.Checked = true;
            this.radKnownCarrier.Location = new System.Drawing.Point(10, 92);
            this.radKnownCarrier.Name = "radKnownCarrier";
            this.radKnownCarrier.OverrideFocus.Image.Transparency = -1F;
            this.radKnownCarrier.Size = new System.Drawing.Size(111, 20);
            this.radKnownCarrier.StateCommon.Image.Transparency = -1F;
            this.radKnownCarrier.StateDisabled.Image.Transparency = -1F;
            this.radKnownCarrier.StateNormal.Image.Transparency = -1F;
            this.radKnownCarrier.TabIndex = 3;
            this.radKnownCarrier.Values.Text = "Choose a carrier";
            this.radKnownCarrier.CheckedChanged += new System.EventHandler(this.radKnownCarrier_CheckedChanged);
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Location = new System.Drawing.Point(30, 206);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(115, 20);
            this.kryptonLabel3.StateCommon.Image.Transparency = -1F;
            this.kryptonLabel3.StateDisabled.Image.Transparency = -1F;
            this.kryptonLabel3.StateNormal.Image.Transparency = -1F;
            this.kryptonLabel3.TabIndex = 2;
            this.kryptonLabel3.Values.Text = "example: vtext.com";
            // 
            // txtDigitNumber
            // 
            this.txtDigitNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDigitNumber.Location = new System.Drawing.Point(10, 38);
            this.txtDigitNumber.Mask = "(###) ### - ####";
            this.txtDigitNumber.Name = "txtDigitNumber";
            this.txtDigitNumber.PromptChar = ' ';
            this.txtDigitNumber.Size = new System.Drawing.Size(252, 22);
            this.txtDigitNumber.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.TopBottomLeftRight;
            this.txtDigitNumber.StateCommon.Border.Rounding = 3;
            this.txtDigitNumber.TabIndex = 4;
            this.txtDigitNumber.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            // 
            // MobileContactPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtDigitNumber);
            this.Controls.Add(this.radKnownCarrier);
            this.Controls.Add(this.radCustomNumber);
            this.Controls.Add(this.kryptonLabel3);
            this.Controls.Add(this.kryptonLabel1);
            this.Controls.Add(this.cmbMobileNumber);
            this.Controls.Add(this.txtSMSGateway);
            this.Name = "MobileContactPanel";
            this.Size = new System.Drawing.Size(297, 269);
            ((System.ComponentModel.ISupportInitialize)(this.cmbMobileNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ComponentFactory.Krypton.Toolkit.KryptonComboBox cmbMobileNumber;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton radCustomNumber;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox txtSMSGateway;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton radKnownCarrier;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonMaskedTextBox txtDigitNumber;
    }
}
