namespace SettingsEditor.UserControls
{
    partial class GPSLicensedSubscribersSettingsControl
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
            this.gpsSubscribersEditorControl = new SelvoRix.GPSSubscriberControls.GPSSubscribersEditorControl();
            this.SuspendLayout();
            // 
            // gpsSubscribersEditorControl
            // 
            this.gpsSubscribersEditorControl.BackColor = System.Drawing.Color.Transparent;
            this.gpsSubscribersEditorControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpsSubscribersEditorControl.Location = new System.Drawing.Point(0, 0);
            this.gpsSubscribersEditorControl.MaximumAllowedIds = 0;
            this.gpsSubscribersEditorControl.Name = "gpsSubscribersEditorControl";
            this.gpsSubscribersEditorControl.Size = new System.Drawing.Size(244, 239);
            this.gpsSubscribersEditorControl.TabIndex = 0;
            // 
            // GPSLicensedSubscribersSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpsSubscribersEditorControl);
            this.Name = "GPSLicensedSubscribersSettingsControl";
            this.Size = new System.Drawing.Size(244, 239);
            this.ResumeLayout(false);
        }

        #endregion

        private SelvoRix.GPSSubscriberControls.GPSSubscribersEditorControl gpsSubscribersEditorControl;
    }
}
