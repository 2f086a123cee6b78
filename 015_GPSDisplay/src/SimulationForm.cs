/*
 * Test form that feeds made-up positions for ten users into a GPS controller and shows them on the
 * map control. The settings constructor builds the controller with a NullReverseGeocoder and hands
 * it to the map through a NullDispatchControl. When the form is shown it creates the users and
 * places each one once. After that, the timer (toggled by the button) moves a random user on every
 * tick. While the timer is stopped, clicks on the map flip an emergency flag on the first user.
 * Each move starts from that user's previous point.
 */
using System;
using System.Windows.Forms;
using SelvoRix;
using GPSHandler;

using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;

using DispatchCore.Gateways;
using DispatchCore.UserManager;

namespace GPSDisplay
{
    /// <summary>
    /// Pairs a simulated user with the last point generated for it. lastPoint stays null until the
    /// first move, so GetPoint then starts from 39, -89.
    /// </summary>
    internal class UserData
    {
        public PointLatLng? lastPoint = null;
        public TurboVUi.User user;
    }

    public partial class SimulationForm : Form
    {
        UserData[] randomUsers;
        Random random;

        DefaultGPSControl gpsController;

        bool toggle = false;

        public SimulationForm()
        {
            InitializeComponent();
        }

        public SimulationForm(GPSFileSettings settings)
            : this()
        {
            // A 10 ms interval replaces the designer's 1000 ms. The timer starts off, so no tick
            // can index randomUsers before Shown fills it.
            simTimer.Interval = 10;
            simTimer.Enabled = false;

            gpsMapControl1.Map.MouseClick += new MouseEventHandler(gpsMapControl1_MouseClick);
            gpsMapControl1.Map.Position = new PointLatLng(39, -89);
            gpsMapControl1.Zoom = 10;

            random = new Random();

            this.gpsController = new DefaultGPSControl(
               settings,
               new DispatchSubscriberList(new GatewaySubscriberList()),
               new NullReverseGeocoder(),
               "");
            gpsMapControl1.DispatchController = new NullDispatchControl(gpsController);
        }

        private void initRandomUsers()
        {
            //Create a fixed number of users to test with
            randomUsers = new UserData[10];
            for (int i = 0; i < randomUsers.Length; i++)
            {
                // i % 26 keeps the letter within A to Z. With ten users, the names are thirty
                // repeated letters from A to J and the IDs run from 0 to 9.
                char letter = (char)((int)'A' + (i % 26));
                string name = new string(letter, 30);
                
                UserData user = new UserData();
                user.user = new TurboVUi.User((ulong)i, name);
                user.user.isMototrboRadio = true;
                randomUsers[i] = user;
            }
        }

        private PointLatLng GetPoint(PointLatLng? lastPoint)
        {
            double lat = 39;
            double lng = -89;
            if (lastPoint.HasValue)
            {
                lng = lastPoint.Value.Lng;
                lat = lastPoint.Value.Lat;
            }

            // Each axis moves by a uniform amount below 2 degrees in a random direction. For
            // example, from 39, -89 with randLat 0.5 and latDir -1, the new latitude is 38.5.
            // Math.Sign gives 0 only if NextDouble returns exactly 0.5, which leaves that axis
            // unchanged.
            double randLat = random.NextDouble() * 2.0;
            double randLng = random.NextDouble() * 2.0;

            int latDir = Math.Sign(random.NextDouble() - 0.5);
            int lngDir = Math.Sign(random.NextDouble() - 0.5);
            
            lat += randLat * latDir;
            lng += randLng * lngDir;

            return new PointLatLng(lat, lng);
        }
        private void simTimer_Tick(object sender, EventArgs e)
        {
            //Pick a random user, move him and select him on the map
            UserData user = randomUsers[random.Next(randomUsers.Length)];

            PointLatLng point = GetPoint(user.lastPoint);

            TurboVUi.GPSHistoryEventV2 ghe = new TurboVUi.GPSHistoryEventV2(DateTime.Now, user.user,
                                                                            0, 0, (float)point.Lat, (float)point.Lng, 75);
            user.lastPoint = point;
            this.gpsController.UpdateUserLocation(user.user, ghe.timestamp, ghe.lat, ghe.lon, ghe.speed, true);
            this.gpsMapControl1.SelectedUser = user.user;
        }

        private void btnSimOn_Click(object sender, EventArgs e)
        {
            // The label is set from the new state: enabled shows "Sim On" and disabled shows "Sim
            // Off".
            simTimer.Enabled = !simTimer.Enabled;
            if (simTimer.Enabled)
            {
                this.btnSimOn.Text = "Sim On";
            }
            else
            {
                this.btnSimOn.Text = "Sim Off";
            }
        }

        private void SimulationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.gpsMapControl1.Dispose();
        }

        private void FireEventFor(UserData user)
        {
            PointLatLng point = GetPoint(user.lastPoint);

            TurboVUi.GPSHistoryEventV2 ghe = new TurboVUi.GPSHistoryEventV2(DateTime.Now, user.user,
                                                                            0, 0, (float)point.Lat, (float)point.Lng, 50);
            user.lastPoint = point;

            // This path and the timer feed the controller; the click handler builds an event
            // without passing it on.
            this.gpsController.UpdateUserLocation(user.user, ghe.timestamp, ghe.lat, ghe.lon, ghe.speed, true);
        }

        private void gpsMapControl1_MouseClick(object sender, MouseEventArgs e)
        {
            // Acts only while the timer is stopped, and always on the first user. Each click flips
            // the emergency state passed to SetEmergencyFor.
            if (!simTimer.Enabled)
            {
                UserData user = randomUsers[0];

                toggle = !toggle;
                this.gpsMapControl1.SetEmergencyFor(toggle, user.user);

                PointLatLng point = GetPoint(user.lastPoint);

                PointLatLng click = this.gpsMapControl1.Map.FromLocalToLatLng(e.X, e.Y);

                TurboVUi.GPSHistoryEventV2 ghe = new TurboVUi.GPSHistoryEventV2(DateTime.Now, user.user,
                                                                                0, 0, (float)click.Lat, (float)click.Lng, 75);
                user.lastPoint = point;
            }
        }

        private void SimulationForm_Shown(object sender, EventArgs e)
        {
            // The users must exist before this loop and before the timer is switched on, because
            // both ticks and clicks index randomUsers. Each user gets one starting position, and
            // user 0 is then selected.
            initRandomUsers();
            for (int i = 0; i < randomUsers.Length; i++)
            {
                FireEventFor(randomUsers[i]);
            }
            this.gpsMapControl1.SelectedUser = randomUsers[0].user;
        }
    }
}
