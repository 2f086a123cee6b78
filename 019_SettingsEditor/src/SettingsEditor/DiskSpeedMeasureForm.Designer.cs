using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
namespace SettingsEditor
{
    public class DiskSpeedMeasureForm : Form
    {
        private string dbPath;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DiskSpeedMeasureForm()
        {
            InitializeComponent();
        }

        public DiskSpeedMeasureForm(string dbpath):this()
        {
            this.dbPath = dbpath;
        }

        private DBManagerLib.DiskSpeedStats diskSpeedStats;

        private void measureDiskSpeed()
        {
            DBManagerLib.DiskSpeedStats stats;
            try
            {
                stats = DBManagerLib.DBManager.MeasureDiskSpeed(dbPath, TimeSpan.FromSeconds(5));
                DiskSpeedStats = stats;
                this.Invoke(new MethodInvoker(() =>
                        {
                            notDone = false;
                            this.DialogResult = DialogResult.OK;
                        }));
            }
            catch 
            {
                this.Invoke(new MethodInvoker(() =>
                        {
                            notDone = false;
                            this.DialogResult = DialogResult.Cancel;
                        }));
              
            }
        }

        public DBManagerLib.DiskSpeedStats DiskSpeedStats
        {
            get { return diskSpeedStats; }
            private set { diskSpeedStats = value; }
        }

        private void DiskSpeedMeasureForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = notDone;
        }

        private void DiskSpeedMeasureForm_Shown(object sender, EventArgs e)
        {
            System.Threading.Thread thread = new System.Threading.Thread(measureDiskSpeed);
            thread.Start();
            this.loadingCircle1.Active = true;
        }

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
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.loadingCircle1 = new Selravel.GUI.LoadingCircle();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.loadingCircle1);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel1);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(222, 85);
            this.kryptonPanel1.TabIndex = 0;
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = false;
            this.loadingCircle1.BackColor = System.Drawing.Color.Transparent;
            this.loadingCircle1.Color = System.Drawing.Color.DarkGray;
            this.loadingCircle1.InnerCircleRadius = 5;
            this.loadingCircle1.Location = new System.Drawing.Point(70, 36);
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.NumberSpoke = 12;
            this.loadingCircle1.OuterCircleRadius = 11;
            this.loadingCircle1.RotationSpeed = 100;
            this.loadingCircle1.Size = new System.Drawing.Size(75, 39);
            this.loadingCircle1.SpokeThickness = 2;
            this.loadingCircle1.StylePreset = Selravel.GUI.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle1.TabIndex = 1;
            this.loadingCircle1.Text = "loadingCircle1";
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(12, 12);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(204, 20);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Measuring disk speed, please wait...";
            // 
            // DiskSpeedMeasureForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(222, 85);
            this.Controls.Add(this.kryptonPanel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiskSpeedMeasureForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Measuring Disk Speed";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DiskSpeedMeasureForm_FormClosing);
            this.Shown += new System.EventHandler(this.DiskSpeedMeasureForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private KryptonPanel kryptonPanel1;
        private Selravel.GUI.LoadingCircle loadingCircle1;
        private KryptonLabel kryptonLabel1;

        bool notDone = true;
    }
}
