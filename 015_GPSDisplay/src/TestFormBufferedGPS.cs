/*
 * Shows a GPS map below a date picker and a time picker. The constructor picks a sample radio user
 * and switches to hybrid imagery. It then installs a null dispatch controller carrying a default
 * GPS controller, presets the time picker five minutes back and selects the user. Each map click
 * reselects that user and moves the time picker one minute forward.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using SelvoRix;
using mototrbo_lib.XCMP;
using TurboVUi;

namespace GPSDisplay
{
    public class TestFormBufferedGPS : Form
    {
        private GPSMapControl gpsMapControl1;
        private Panel panel1;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker timeselector;
        private ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker dateselector;

        private User user;
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestFormBufferedGPS));
            this.panel1 = new System.Windows.Forms.Panel();
            this.dateselector = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.timeselector = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this.gpsMapControl1 = new GPSMapControl();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.timeselector);
            this.panel1.Controls.Add(this.dateselector);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(818, 70);
            this.panel1.TabIndex = 1;
            // 
            // dateselector
            // 
            this.dateselector.Location = new System.Drawing.Point(12, 12);
            this.dateselector.Name = "dateselector";
            this.dateselector.Size = new System.Drawing.Size(250, 21);
            this.dateselector.TabIndex = 1;
            // 
            // timeselector
            // 
            this.timeselector.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.timeselector.Location = new System.Drawing.Point(12, 39);
            this.timeselector.Name = "timeselector";
            this.timeselector.Size = new System.Drawing.Size(250, 21);
            this.timeselector.TabIndex = 1;
            this.timeselector.ValueNullable = new System.DateTime(2013, 5, 21, 0, 0, 0, 0);
            // 
            // gpsMapControl1
            // 
            this.gpsMapControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpsMapControl1.GPSHistoryEventMarker = ((System.Drawing.Image)(resources.GetObject("gpsMapControl1.GPSHistoryEventMarker")));
            this.gpsMapControl1.Location = new System.Drawing.Point(0, 70);
            this.gpsMapControl1.MapType = SelvoRix.MapType.Google_Map;
            this.gpsMapControl1.Mode = GMap.NET.AccessMode.ServerAndCache;
            this.gpsMapControl1.Name = "gpsMapControl1";
            this.gpsMapControl1.Position = ((GMap.NET.PointLatLng)(resources.GetObject("gpsMapControl1.Position")));
            this.gpsMapControl1.ShowStatusToolbar = false;
            this.gpsMapControl1.Size = new System.Drawing.Size(818, 398);
            this.gpsMapControl1.TabIndex = 0;
            this.gpsMapControl1.ToolTipMarker = null;
            this.gpsMapControl1.Zoom = 4D;
            this.gpsMapControl1.ZoomMax = 20;
            this.gpsMapControl1.ZoomMin = 1;
            // 
            // TestFormBufferedGPS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(818, 468);
            this.Controls.Add(this.gpsMapControl1);
            this.Controls.Add(this.panel1);
            this.Name = "TestFormBufferedGPS";
            this.Text = "TestFormBufferedGPS";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        public TestFormBufferedGPS()
        {
            this.InitializeComponent();
            user = TurboVUi.User.CreateRadioId( XCMP_CALLCTRL_REMOTE_ADDR_TYPE.XCMP_CALLCTRL_REMOTE_ADDR_TYPE_RIDA, 100, "Sam" );
            gpsMapControl1.MapType = MapType.Google_Hybrid;
            gpsMapControl1.Map.Click += Map_Click;
            var control = new NullDispatchControl();
            control.GPSController = new GPSHandler.DefaultGPSControl();
            this.gpsMapControl1.DispatchController = control;
            this.timeselector.Value = DateTime.Now.AddMinutes( -5 );
            gpsMapControl1.SelectedUser = user;
        }


        private void Map_Click( object sender, EventArgs evt )
        {
            gpsMapControl1.SelectedUser = user;
            // The cast assumes the map's Click event passes MouseEventArgs. The click pixel is
            // then converted to latitude and longitude.
            var e = (MouseEventArgs)evt;
            var point = this.gpsMapControl1.Map.FromLocalToLatLng( e.X, e.Y );
            var time = getTimestamp();
            timeselector.Value = timeselector.Value.AddMinutes( 1 );
            time = time.ToUniversalTime();
        }

        private PointLatLng GetPoint( Point p )
        {
            return this.gpsMapControl1.Map.FromLocalToLatLng( p.X, p.Y );
        }

        public DateTime getTimestamp()
        {
            DateTime date = this.dateselector.Value;
            DateTime time = this.timeselector.Value;
            // Combines the date part of dateselector with the time of day of timeselector. For
            // example, a date picker at 09:30 on some day and a time picker at 14:05 give that day
            // at 14:05.
            DateTime retval = new DateTime( date.Date.Ticks );
            retval = retval.Add( time.TimeOfDay );
            return retval;
        }


    }
}
