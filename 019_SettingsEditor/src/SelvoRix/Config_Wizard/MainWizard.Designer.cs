namespace SelvoRix.Config_Wizard
{
    partial class MainWizard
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWizard));
            this.AudioCallButton = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            this.TextButton = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            this.EmergButton = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnTelemetry = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            this.pButton = new ComponentFactory.Krypton.Toolkit.KryptonCheckButton();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // AudioCallButton
            // 
            this.AudioCallButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.AudioCallButton.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
            this.AudioCallButton.Checked = true;
            this.AudioCallButton.Location = new System.Drawing.Point(3, 3);
            this.AudioCallButton.Name = "AudioCallButton";
            this.AudioCallButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.AudioCallButton.Size = new System.Drawing.Size(200, 47);
            this.AudioCallButton.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.AudioCallButton.StateCommon.Border.GraphicsHint = ComponentFactory.Krypton.Toolkit.PaletteGraphicsHint.AntiAlias;
            this.AudioCallButton.StateCommon.Border.Rounding = 10;
            this.AudioCallButton.StateCommon.Border.Width = 1;
            this.AudioCallButton.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.AudioCallButton.StateCommon.Content.Image.Transparency = 0.1F;
            this.AudioCallButton.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.AudioCallButton.TabIndex = 2;
            this.AudioCallButton.Values.Image = ((System.Drawing.Image)(resources.GetObject("AudioCallButton.Values.Image")));
            this.AudioCallButton.Values.Text = "    Audio Call";
            // 
            // TextButton
            // 
            this.TextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TextButton.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
            this.TextButton.Location = new System.Drawing.Point(3, 56);
            this.TextButton.Name = "TextButton";
            this.TextButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.TextButton.Size = new System.Drawing.Size(200, 47);
            this.TextButton.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.TextButton.StateCommon.Border.GraphicsHint = ComponentFactory.Krypton.Toolkit.PaletteGraphicsHint.AntiAlias;
            this.TextButton.StateCommon.Border.Rounding = 10;
            this.TextButton.StateCommon.Border.Width = 1;
            this.TextButton.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.TextButton.StateCommon.Content.Image.Transparency = 1F;
            this.TextButton.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.TextButton.TabIndex = 2;
            this.TextButton.Values.Text = "    Text Message";
            // 
            // EmergButton
            // 
            this.EmergButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.EmergButton.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
            this.EmergButton.Location = new System.Drawing.Point(3, 109);
            this.EmergButton.Name = "EmergButton";
            this.EmergButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.EmergButton.Size = new System.Drawing.Size(200, 47);
            this.EmergButton.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.EmergButton.StateCommon.Border.GraphicsHint = ComponentFactory.Krypton.Toolkit.PaletteGraphicsHint.AntiAlias;
            this.EmergButton.StateCommon.Border.Rounding = 10;
            this.EmergButton.StateCommon.Border.Width = 1;
            this.EmergButton.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.EmergButton.StateCommon.Content.Image.Transparency = 1F;
            this.EmergButton.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.EmergButton.TabIndex = 2;
            this.EmergButton.Values.Text = "    Transmit Emergency";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.AudioCallButton);
            this.flowLayoutPanel1.Controls.Add(this.TextButton);
            this.flowLayoutPanel1.Controls.Add(this.EmergButton);
            this.flowLayoutPanel1.Controls.Add(this.btnTelemetry);
            this.flowLayoutPanel1.Controls.Add(this.pButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(212, 281);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // btnTelemetry
            // 
            this.btnTelemetry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTelemetry.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
            this.btnTelemetry.Location = new System.Drawing.Point(3, 162);
            this.btnTelemetry.Name = "btnTelemetry";
            this.btnTelemetry.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.btnTelemetry.Size = new System.Drawing.Size(200, 47);
            this.btnTelemetry.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.btnTelemetry.StateCommon.Border.GraphicsHint = ComponentFactory.Krypton.Toolkit.PaletteGraphicsHint.AntiAlias;
            this.btnTelemetry.StateCommon.Border.Rounding = 10;
            this.btnTelemetry.StateCommon.Border.Width = 1;
            this.btnTelemetry.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnTelemetry.StateCommon.Content.Image.Transparency = 1F;
            this.btnTelemetry.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnTelemetry.TabIndex = 2;
            this.btnTelemetry.Values.Text = "    Telemetry Output";
            // 
            // pButton
            // 
            this.pButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pButton.ButtonStyle = ComponentFactory.Krypton.Toolkit.ButtonStyle.Alternate;
            this.pButton.Location = new System.Drawing.Point(3, 215);
            this.pButton.Name = "pButton";
            this.pButton.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
            this.pButton.Size = new System.Drawing.Size(200, 47);
            this.pButton.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left) 
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
            this.pButton.StateCommon.Border.GraphicsHint = ComponentFactory.Krypton.Toolkit.PaletteGraphicsHint.AntiAlias;
            this.pButton.StateCommon.Border.Rounding = 10;
            this.pButton.StateCommon.Border.Width = 1;
            this.pButton.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.pButton.StateCommon.Content.Image.Transparency = 1F;
            this.pButton.StateCommon.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.pButton.TabIndex = 2;
            this.pButton.Values.Text = "    P Button";
            // 
            // MainWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.flowLayoutPanel1);
            this.DoubleBuffered = true;
            this.Name = "MainWizard";
            this.Size = new System.Drawing.Size(212, 281);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private global::ComponentFactory.Krypton.Toolkit.KryptonCheckButton AudioCallButton;
        private global::ComponentFactory.Krypton.Toolkit.KryptonCheckButton TextButton;
        private global::ComponentFactory.Krypton.Toolkit.KryptonCheckButton EmergButton;
        private global::System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private IClientManagerReadOnlyInterface clientManager;
        private global::ComponentFactory.Krypton.Toolkit.KryptonCheckButton btnTelemetry;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckButton pButton;
        private DispatchFileSettings fileSettings;
        private DispatchLicenseSettings licenseSettings;
        private ActionControlSettings wizardControlSettings = new ActionControlSettings();
    }

}
