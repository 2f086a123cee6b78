namespace SettingsEditor.UserControls
{
    partial class ProxySettingsControl
    {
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

        private void InitializeComponent()
        {
            this.systemDefaultProxy = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.customProxy = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.customProxyPanel = new System.Windows.Forms.Panel();
            this.proxyPass = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.proxyUser = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.proxyAddress = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.NoProxy = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.customProxyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // systemDefaultProxy
            // 
            this.systemDefaultProxy.Checked = true;
            this.systemDefaultProxy.Location = new System.Drawing.Point(15, 57);
            this.systemDefaultProxy.Name = "systemDefaultProxy";
            this.systemDefaultProxy.Size = new System.Drawing.Size(342, 20);
            this.systemDefaultProxy.TabIndex = 0;
            this.systemDefaultProxy.Values.Text = "Use default system proxy  (Configured in Internet Explorer)";
            this.systemDefaultProxy.CheckedChanged += new System.EventHandler(this.proxy_CheckedChanged);
            // 
            // customProxy
            // 
            this.customProxy.Location = new System.Drawing.Point(15, 109);
            this.customProxy.Name = "customProxy";
            this.customProxy.Size = new System.Drawing.Size(98, 20);
            this.customProxy.TabIndex = 0;
            this.customProxy.Values.Text = "Custom Proxy";
            this.customProxy.CheckedChanged += new System.EventHandler(this.proxy_CheckedChanged);
            // 
            // customProxyPanel
            // 
            this.customProxyPanel.Controls.Add(this.proxyPass);
            this.customProxyPanel.Controls.Add(this.kryptonLabel3);
            this.customProxyPanel.Controls.Add(this.proxyUser);
            this.customProxyPanel.Controls.Add(this.kryptonLabel2);
            this.customProxyPanel.Controls.Add(this.proxyAddress);
            this.customProxyPanel.Controls.Add(this.kryptonLabel1);
            this.customProxyPanel.Location = new System.Drawing.Point(15, 135);
            this.customProxyPanel.Name = "customProxyPanel";
            this.customProxyPanel.Size = new System.Drawing.Size(325, 98);
            this.customProxyPanel.TabIndex = 1;
            // 
            // proxyPass
            // 
            this.proxyPass.Location = new System.Drawing.Point(81, 67);
            this.proxyPass.Name = "proxyPass";
            this.proxyPass.PasswordChar = '*';
            this.proxyPass.Size = new System.Drawing.Size(115, 22);
            this.proxyPass.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.All;
            this.proxyPass.StateCommon.Border.Rounding = 3;
            this.proxyPass.TabIndex = 1;
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Location = new System.Drawing.Point(40, 67);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(34, 20);
            this.kryptonLabel3.TabIndex = 0;
            this.kryptonLabel3.Values.Text = "Pass";
            // 
            // proxyUser
            // 
            this.proxyUser.Location = new System.Drawing.Point(81, 41);
            this.proxyUser.Name = "proxyUser";
            this.proxyUser.Size = new System.Drawing.Size(115, 22);
            this.proxyUser.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.All;
            this.proxyUser.StateCommon.Border.Rounding = 3;
            this.proxyUser.TabIndex = 1;
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new System.Drawing.Point(39, 41);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(35, 20);
            this.kryptonLabel2.TabIndex = 0;
            this.kryptonLabel2.Values.Text = "User";
            // 
            // proxyAddress
            // 
            this.proxyAddress.Location = new System.Drawing.Point(81, 15);
            this.proxyAddress.Name = "proxyAddress";
            this.proxyAddress.Size = new System.Drawing.Size(224, 22);
            this.proxyAddress.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.All;
            this.proxyAddress.StateCommon.Border.Rounding = 3;
            this.proxyAddress.TabIndex = 1;
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(20, 15);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(54, 20);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Address";
            // 
            // NoProxy
            // 
            this.NoProxy.Location = new System.Drawing.Point(15, 83);
            this.NoProxy.Name = "NoProxy";
            this.NoProxy.Size = new System.Drawing.Size(72, 20);
            this.NoProxy.TabIndex = 0;
            this.NoProxy.Values.Text = "No Proxy";
            this.NoProxy.CheckedChanged += new System.EventHandler(this.proxy_CheckedChanged);
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.Location = new System.Drawing.Point(9, 18);
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Size = new System.Drawing.Size(413, 20);
            this.kryptonLabel4.TabIndex = 0;
            this.kryptonLabel4.Values.Text = "Warning:  Online maps may not work if the proxy is configured incorrectly";
            // 
            // ProxySettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.customProxyPanel);
            this.Controls.Add(this.customProxy);
            this.Controls.Add(this.NoProxy);
            this.Controls.Add(this.systemDefaultProxy);
            this.Controls.Add(this.kryptonLabel4);
            this.Name = "ProxySettingsControl";
            this.Size = new System.Drawing.Size(428, 249);
            this.customProxyPanel.ResumeLayout(false);
            this.customProxyPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton systemDefaultProxy;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton customProxy;
        private System.Windows.Forms.Panel customProxyPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox proxyPass;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox proxyUser;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox proxyAddress;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton NoProxy;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
    }
}
