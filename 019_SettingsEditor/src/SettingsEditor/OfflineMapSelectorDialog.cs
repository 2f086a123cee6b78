/*
 * Hosts an offline map selector control in a dialog. The settings passed to the constructor go to
 * the control. After the dialog closes, callers read the map types, position, zoom and view
 * straight from that control. The control's button event sets the dialog result and closes the
 * dialog.
 */
using GMap.NET;
using Shared;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SettingsEditor
{
    /// <summary>
    /// Display wrapper for a map type: ToString turns underscores into spaces, so Google_Map reads
    /// "Google Map".
    /// </summary>
    class MapTypeWrapper
    {
        public SelvoRix.MapType type;
        public MapTypeWrapper(SelvoRix.MapType mapType)
        {
            type = mapType;
        }
        public override string ToString()
        {
            return type.ToString().Replace('_', ' ');
        }
    }
    public class OfflineMapSelectorDialog : BrandedForm
    {
        private OfflineMapSelectorControl offlineMapSelector1;
        private System.ComponentModel.IContainer components = null;

        public OfflineMapSelectorDialog()
        {
            //
            //Not designed to be used like this!
            //
        }
        /// <summary>
        /// Chains to the empty constructor and then builds the controls. Only this constructor
        /// leaves the hosted selector ready for the properties below.
        /// </summary>
        public OfflineMapSelectorDialog(SelvoRix.GPSFileSettings settings) : this()
        {
            InitializeComponent();

            offlineMapSelector1.Settings = settings;
        }
        public SelvoRix.MapType[] MapTypes
        {
            get
            {
                return offlineMapSelector1.MapTypes;
            }
        }
        public PointLatLng MapPosition
        {
            get { return offlineMapSelector1.MapPosition; }
        }
        public double MapZoom
        {
            get { return offlineMapSelector1.MapZoom; }
        }
        public RectLatLng MapView
        {
            get { return offlineMapSelector1.MapView; }
        }
        /// <summary>
        /// Any button other than OK is treated as cancel.
        /// </summary>
        private void offlineMapSelector1_OnDialogButtonPressed(DialogButton btn)
        {
            if (btn == DialogButton.OK) DialogResult = DialogResult.OK;
            else DialogResult = DialogResult.Cancel;
            Close();
        }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfflineMapSelectorDialog));
            this.offlineMapSelector1 = new OfflineMapSelectorControl();
            this.SuspendLayout();
            // 
            // offlineMapSelector1
            // 
            this.offlineMapSelector1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.offlineMapSelector1.Location = new System.Drawing.Point(0, 0);
            this.offlineMapSelector1.MapTypes = new SelvoRix.MapType[] {
        SelvoRix.MapType.Google_Map};
            this.offlineMapSelector1.Name = "offlineMapSelector1";
            this.offlineMapSelector1.Settings = null;
            this.offlineMapSelector1.Size = new System.Drawing.Size(719, 462);
            this.offlineMapSelector1.TabIndex = 0;
            this.offlineMapSelector1.OnDialogButtonPressed += new DialogButtonPressed(this.offlineMapSelector1_OnDialogButtonPressed);
            // 
            // OfflineMapSelectorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(719, 462);
            this.Controls.Add(this.offlineMapSelector1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OfflineMapSelectorDialog";
            this.Text = "Select a region...";
            this.ResumeLayout(false);
        }
    }
}
