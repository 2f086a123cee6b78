namespace GPSDisplay
{
    partial class SimulationForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimulationForm));
            this.simTimer = new System.Windows.Forms.Timer(this.components);
            this.btnSimOn = new System.Windows.Forms.Button();
            this.gpsMapControl1 = new GPSDisplay.GPSMapControl();
            this.SuspendLayout();
            // 
            // simTimer
            // 
            this.simTimer.Enabled = true;
            this.simTimer.Interval = 1000;
            this.simTimer.Tick += new System.EventHandler(this.simTimer_Tick);
            // 
            // btnSimOn
            // 
            this.btnSimOn.Location = new System.Drawing.Point(0, 0);
            this.btnSimOn.Name = "btnSimOn";
            this.btnSimOn.Size = new System.Drawing.Size(75, 23);
            this.btnSimOn.TabIndex = 1;
            this.btnSimOn.Text = "Sim On";
            this.btnSimOn.UseVisualStyleBackColor = true;
            this.btnSimOn.Click += new System.EventHandler(this.btnSimOn_Click);
            // 
            // gpsMapControl1
            // 
            this.gpsMapControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpsMapControl1.GPSHistoryEventMarker = global::GPSDisplay.Properties.Resources.bullet_black_grad;
            this.gpsMapControl1.Location = new System.Drawing.Point(0, 0);
            this.gpsMapControl1.MapType = SelvoRix.MapType.Google_Satellite;
            this.gpsMapControl1.Mode = GMap.NET.AccessMode.ServerAndCache;
            this.gpsMapControl1.Name = "gpsMapControl1";
            this.gpsMapControl1.Position = ((GMap.NET.PointLatLng)(resources.GetObject("gpsMapControl1.Position")));
            this.gpsMapControl1.Size = new System.Drawing.Size(879, 549);
            this.gpsMapControl1.TabIndex = 0;
            this.gpsMapControl1.ToolTipMarker = null;
            this.gpsMapControl1.Zoom = 10D;
            this.gpsMapControl1.ZoomMax = 20;
            this.gpsMapControl1.ZoomMin = 0;
            // 
            // SimulationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(879, 549);
            this.Controls.Add(this.btnSimOn);
            this.Controls.Add(this.gpsMapControl1);
            this.Name = "SimulationForm";
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SimulationForm_FormClosing);
            this.Shown += new System.EventHandler(this.SimulationForm_Shown);
            this.ResumeLayout(false);

        }

        #endregion

        private GPSMapControl gpsMapControl1;
        private System.Windows.Forms.Timer simTimer;
        private System.Windows.Forms.Button btnSimOn;
    }
}
