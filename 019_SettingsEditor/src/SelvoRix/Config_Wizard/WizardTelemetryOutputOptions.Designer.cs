namespace SelvoRix.Config_Wizard
{
    partial class WizardTelemetryOutputOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardTelemetryOutputOptions));
            this.btnDigital = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            this.btnAnalog = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDigital
            // 
            this.btnDigital.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDigital.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.LowProfile;
            this.btnDigital.Checked = true;
            this.btnDigital.Location = new System.Drawing.Point(3, 3);
            this.btnDigital.Name = "btnDigital";
            this.btnDigital.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.ProfessionalSystem;
            this.btnDigital.Size = new System.Drawing.Size(200, 47);
            this.btnDigital.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.All;
            this.btnDigital.StateCommon.Border.GraphicsHint = ComponentFactory.Krypton.Toolkit.PaletteGraphicsHint.None;
            this.btnDigital.StateCommon.Border.Rounding = 10;
            this.btnDigital.StateCommon.Border.Width = 1;
            this.btnDigital.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnDigital.StateCommon.Content.Image.Transparency = 0.1F;
            this.btnDigital.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnDigital.TabIndex = 4;
            this.btnDigital.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnDigital.Values.Image")));
            this.btnDigital.Values.Text = "    Digital";
            this.btnDigital.CheckedChanged += new System.EventHandler(this.btnDigital_CheckedChanged);
            // 
            // btnAnalog
            // 
            this.btnAnalog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnalog.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.LowProfile;
            this.btnAnalog.Location = new System.Drawing.Point(3, 56);
            this.btnAnalog.Name = "btnAnalog";
            this.btnAnalog.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.ProfessionalSystem;
            this.btnAnalog.Size = new System.Drawing.Size(200, 47);
            this.btnAnalog.StateCommon.Border.DrawBorders = ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.All;
            this.btnAnalog.StateCommon.Border.GraphicsHint = ComponentFactory.Krypton.Toolkit.PaletteGraphicsHint.None;
            this.btnAnalog.StateCommon.Border.Rounding = 10;
            this.btnAnalog.StateCommon.Border.Width = 1;
            this.btnAnalog.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnAnalog.StateCommon.Content.Image.Transparency = 1F;
            this.btnAnalog.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnAnalog.TabIndex = 3;
            this.btnAnalog.Values.Text = "    Analog";
            this.btnAnalog.CheckedChanged += new System.EventHandler(this.btnAnalog_CheckedChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnDigital);
            this.flowLayoutPanel1.Controls.Add(this.btnAnalog);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(215, 136);
            this.flowLayoutPanel1.TabIndex = 5;
            // 
            // WizardTelemetryOutputOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "WizardTelemetryOutputOptions";
            this.Size = new System.Drawing.Size(215, 136);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonCheckButton btnDigital;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckButton btnAnalog;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
