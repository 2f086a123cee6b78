namespace SelvoRix
{
    partial class AddGatewayForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddGatewayForm));
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.portNumber = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.gatewayTxt = new Selravel.GUI.IPAddressControl();
            this.kryptonPanel2 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.statusLabel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.addButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.testButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.passwordTxt = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.secondaryAddress = new Selravel.GUI.IPAddressControl();
            this.secondaryCheckbox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).BeginInit();
            this.kryptonPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.secondaryCheckbox);
            this.kryptonPanel1.Controls.Add(this.portNumber);
            this.kryptonPanel1.Controls.Add(this.secondaryAddress);
            this.kryptonPanel1.Controls.Add(this.gatewayTxt);
            this.kryptonPanel1.Controls.Add(this.kryptonPanel2);
            this.kryptonPanel1.Controls.Add(this.addButton);
            this.kryptonPanel1.Controls.Add(this.testButton);
            this.kryptonPanel1.Controls.Add(this.passwordTxt);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel2);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel4);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel3);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel1);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(314, 220);
            this.kryptonPanel1.TabIndex = 6;
            // 
            // portNumber
            // 
            this.portNumber.Location = new System.Drawing.Point(132, 76);
            this.portNumber.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.portNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.portNumber.Name = "portNumber";
            this.portNumber.Size = new System.Drawing.Size(78, 22);
            this.portNumber.TabIndex = 5;
            this.portNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.portNumber.Value = new decimal(new int[] {
            48222,
            0,
            0,
            0});
            // 
            // gatewayTxt
            // 
            this.gatewayTxt.AllowInternalTab = false;
            this.gatewayTxt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gatewayTxt.AutoHeight = true;
            this.gatewayTxt.BackColor = System.Drawing.SystemColors.Window;
            this.gatewayTxt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gatewayTxt.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.gatewayTxt.Location = new System.Drawing.Point(132, 24);
            this.gatewayTxt.MinimumSize = new System.Drawing.Size(87, 20);
            this.gatewayTxt.Name = "gatewayTxt";
            this.gatewayTxt.ReadOnly = false;
            this.gatewayTxt.Size = new System.Drawing.Size(145, 20);
            this.gatewayTxt.TabIndex = 1;
            this.gatewayTxt.Text = "...";
            // 
            // kryptonPanel2
            // 
            this.kryptonPanel2.Controls.Add(this.statusLabel);
            this.kryptonPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.kryptonPanel2.Location = new System.Drawing.Point(0, 193);
            this.kryptonPanel2.Name = "kryptonPanel2";
            this.kryptonPanel2.Size = new System.Drawing.Size(314, 27);
            this.kryptonPanel2.StateCommon.Color1 = System.Drawing.Color.SteelBlue;
            this.kryptonPanel2.StateCommon.ColorStyle = ComponentFactory.Krypton.Toolkit.PaletteColorStyle.GlassThreeEdge;
            this.kryptonPanel2.TabIndex = 4;
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(12, 4);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(10, 20);
            this.statusLabel.StateCommon.Image.Transparency = -1F;
            this.statusLabel.StateDisabled.Image.Transparency = -1F;
            this.statusLabel.StateNormal.Image.Transparency = -1F;
            this.statusLabel.TabIndex = 0;
            this.statusLabel.Values.Text = "  ";
            // 
            // addButton
            // 
            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.addButton.Location = new System.Drawing.Point(203, 142);
            this.addButton.Name = "addButton";
            this.addButton.OverrideDefault.Content.Image.Transparency = -1F;
            this.addButton.OverrideFocus.Content.Image.Transparency = -1F;
            this.addButton.Size = new System.Drawing.Size(91, 34);
            this.addButton.StateCommon.Content.Image.Transparency = -1F;
            this.addButton.StateDisabled.Content.Image.Transparency = -1F;
            this.addButton.StateNormal.Content.Image.Transparency = -1F;
            this.addButton.StatePressed.Content.Image.Transparency = -1F;
            this.addButton.StateTracking.Content.Image.Transparency = -1F;
            this.addButton.TabIndex = 4;
            this.addButton.Values.Text = "Add";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // testButton
            // 
            this.testButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.testButton.Location = new System.Drawing.Point(22, 142);
            this.testButton.Name = "testButton";
            this.testButton.OverrideDefault.Content.Image.Transparency = -1F;
            this.testButton.OverrideFocus.Content.Image.Transparency = -1F;
            this.testButton.Size = new System.Drawing.Size(91, 34);
            this.testButton.StateCommon.Content.Image.Transparency = -1F;
            this.testButton.StateDisabled.Content.Image.Transparency = -1F;
            this.testButton.StateNormal.Content.Image.Transparency = -1F;
            this.testButton.StatePressed.Content.Image.Transparency = -1F;
            this.testButton.StateTracking.Content.Image.Transparency = -1F;
            this.testButton.TabIndex = 3;
            this.testButton.Values.Text = "Test";
            this.testButton.Click += new System.EventHandler(this.testButton_Click);
            // 
            // passwordTxt
            // 
            this.passwordTxt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.passwordTxt.CueBannerText = "";
            this.passwordTxt.Location = new System.Drawing.Point(132, 104);
            this.passwordTxt.Name = "passwordTxt";
            this.passwordTxt.PasswordChar = '*';
            this.passwordTxt.Size = new System.Drawing.Size(162, 20);
            this.passwordTxt.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.TopBottomLeftRight;
            this.passwordTxt.TabIndex = 2;
            this.passwordTxt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.passwordTxt_KeyUp);
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new System.Drawing.Point(64, 104);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(62, 20);
            this.kryptonLabel2.StateCommon.Image.Transparency = -1F;
            this.kryptonLabel2.StateDisabled.Image.Transparency = -1F;
            this.kryptonLabel2.StateNormal.Image.Transparency = -1F;
            this.kryptonLabel2.TabIndex = 1;
            this.kryptonLabel2.Values.Text = "Password";
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Location = new System.Drawing.Point(89, 76);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(33, 20);
            this.kryptonLabel3.StateCommon.Image.Transparency = -1F;
            this.kryptonLabel3.StateDisabled.Image.Transparency = -1F;
            this.kryptonLabel3.StateNormal.Image.Transparency = -1F;
            this.kryptonLabel3.TabIndex = 0;
            this.kryptonLabel3.Values.Text = "Port";
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(22, 24);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(104, 20);
            this.kryptonLabel1.StateCommon.Image.Transparency = -1F;
            this.kryptonLabel1.StateDisabled.Image.Transparency = -1F;
            this.kryptonLabel1.StateNormal.Image.Transparency = -1F;
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Gateway Address";
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.Location = new System.Drawing.Point(12, 50);
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Size = new System.Drawing.Size(114, 20);
            this.kryptonLabel4.StateCommon.Image.Transparency = -1F;
            this.kryptonLabel4.StateDisabled.Image.Transparency = -1F;
            this.kryptonLabel4.StateNormal.Image.Transparency = -1F;
            this.kryptonLabel4.TabIndex = 0;
            this.kryptonLabel4.Values.Text = "Secondary Address";
            // 
            // secondaryAddress
            // 
            this.secondaryAddress.AllowInternalTab = false;
            this.secondaryAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.secondaryAddress.AutoHeight = true;
            this.secondaryAddress.BackColor = System.Drawing.SystemColors.Window;
            this.secondaryAddress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.secondaryAddress.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.secondaryAddress.Enabled = false;
            this.secondaryAddress.Location = new System.Drawing.Point(132, 50);
            this.secondaryAddress.MinimumSize = new System.Drawing.Size(87, 20);
            this.secondaryAddress.Name = "secondaryAddress";
            this.secondaryAddress.ReadOnly = false;
            this.secondaryAddress.Size = new System.Drawing.Size(145, 20);
            this.secondaryAddress.TabIndex = 1;
            this.secondaryAddress.Text = "...";
            // 
            // secondaryCheckbox
            // 
            this.secondaryCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.secondaryCheckbox.Location = new System.Drawing.Point(286, 53);
            this.secondaryCheckbox.Name = "secondaryCheckbox";
            this.secondaryCheckbox.Size = new System.Drawing.Size(19, 13);
            this.secondaryCheckbox.TabIndex = 6;
            this.secondaryCheckbox.Values.Text = "";
            this.secondaryCheckbox.CheckedChanged += new System.EventHandler(this.secondaryCheckbox_CheckedChanged);
            // 
            // AddGatewayForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(314, 220);
            this.Controls.Add(this.kryptonPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddGatewayForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add IP Gateway";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).EndInit();
            this.kryptonPanel2.ResumeLayout(false);
            this.kryptonPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel statusLabel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton addButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton testButton;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox passwordTxt;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private Selravel.GUI.IPAddressControl gatewayTxt;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown portNumber;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox secondaryCheckbox;
        private Selravel.GUI.IPAddressControl secondaryAddress;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
    }
}
