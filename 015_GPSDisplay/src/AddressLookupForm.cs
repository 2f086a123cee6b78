/*
 * Lets the user type a street, city, state and zip and geocode it, or reverse-geocode a latitude
 * and longitude passed to FindAddressForLocation. It then fills a table with each visible
 * subscriber and their distance from that location, sorted nearest first. Geocoding runs as task
 * objects on a pool created per form; completion callbacks hide the spinner and hand the result to
 * UpdateUIForLocation or UpdateUIForAddress. Those methods, and every status, visibility or
 * selection change, funnel through RaiseEvent, which fires OnAddressLocationChange on the UI
 * thread. The static Last* fields carry the typed address from one form instance to the next.
 */
using System;
using System.Collections.Generic;
using FileLogLib;
using GPSHandler;
using Shared;
using TurboVUi;
using SelvoRix;
using TaskResult = Shared.TaskResult;

namespace GPSDisplay
{
    public partial class AddressLookupForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so they are shared by every instance of the form: the constructor copies them
        /// back into the text boxes, and only the search button's click stores new values into
        /// them.
        /// </summary>
        private static string LastStreet = "";
        private static string LastState = "";
        private static string LastCity = "";
        private static string LastZip = "";
        private readonly IReverseGeocoder iReverseGeocoder;
        private readonly SubscriberGPSStatusManager gpsStatusManager;
        private readonly IDistanceConvert distanceConverter;
        private readonly IThreadPool threadPool;
        private readonly SubscriberGPSVisibilityManager visibilityManager;
        public event System.Action OnAddressLocationChange;
        /// <summary>
        /// Only builds the controls and clears them; the geocoder, managers and pool stay null. The
        /// four-argument constructor chains here first, so its ClearUI runs before
        /// GetFieldsLastValue restores the remembered text.
        /// </summary>
        public AddressLookupForm()
        {
            InitializeComponent();
            ClearUI();
        }
        public AddressLookupForm(IReverseGeocoder iReverseGeocoder, SubscriberGPSStatusManager gpsStatusManager, IDistanceConvert distanceConverter, SubscriberGPSVisibilityManager visibilityManager) : this()
        {
            // These checks run after this() has already built the controls, so a null argument
            // throws on a form whose controls already exist.
            if (iReverseGeocoder == null) throw new ArgumentNullException("iReverseGeocoder");
            if (gpsStatusManager == null) throw new ArgumentNullException("gpsStatusManager");
            if (distanceConverter == null) throw new ArgumentNullException("distanceConverter");
            if (visibilityManager == null) throw new ArgumentNullException("visibilityManager");

            // The designer leaves the distance column unsortable; it is switched on here with
            // DistanceCompare because both the status handler and ReCreateDistanceRows sort by
            // column 1.
            columnModel.Columns[1].Comparer = typeof(DistanceCompare);
            columnModel.Columns[1].Sortable = true;

            // Geocoding tasks are queued here rather than run on the UI thread; the pool is
            // disposed in AddressLookupForm_FormClosed.
            this.threadPool = new SingleThreadPool();
            this.distanceConverter = distanceConverter;

            this.iReverseGeocoder = iReverseGeocoder;

            this.gpsStatusManager = gpsStatusManager;
            // Each status update refreshes the distance of the matching row while the form is
            // alive.
            gpsStatusManager.OnStatusChanged += gpsStatusManager_OnStatusChanged;

            this.visibilityManager = visibilityManager;
            visibilityManager.OnGPSVisibilityChanged += visibilityManager_OnGPSVisibilityChanged;

            GetFieldsLastValue();
            // Overrides the spinner sizes set in InitializeComponent (8, 9 and 24 spokes) with a
            // larger circle.
            loadingCircle1.InnerCircleRadius = 18;
            loadingCircle1.OuterCircleRadius = 20;
            loadingCircle1.RotationSpeed = 20;
            loadingCircle1.NumberSpoke = 50;
            FormClosed += AddressLookupForm_FormClosed;
        }

        /// <summary>
        /// Runs its body on the UI thread. Every row whose subscriber matches the update gets its
        /// distance recomputed, and the table is re-sorted only when one did. The selected-user
        /// test sits inside the loop, so with an empty table no event is raised even if the updated
        /// user was selected.
        /// </summary>
        private void gpsStatusManager_OnStatusChanged(SubscriberGPSStatusEventArgs result)
        {
            UIHandler.Instance.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                bool userAdded = false;
                bool selectedUserChanged = false;
                foreach (SubscriberDistanceRow row in tableModel.Rows)
                {
                    if (row.ToUser.IsEqualTo(result.User))
                    {
                        row.UpdateDistance(result.Lat, result.Lon);
                        userAdded = true;
                    }
                    if (result.User.IsEqualTo(SelectedUser))
                    {
                        selectedUserChanged = true;
                    }
                }
                if (userAdded)
                {
                    table1.Sort(1, System.Windows.Forms.SortOrder.Ascending, true);
                }
                if (selectedUserChanged)
                {
                    RaiseEvent();
                }
            }));
        }
        /// <summary>
        /// Rows are rebuilt only when a location has been resolved; with no location the table
        /// stays as it is, but listeners are still notified.
        /// </summary>
        void visibilityManager_OnGPSVisibilityChanged(object sender, GPSVisibleChangedEvent e)
        {
            if (AddressLocation != null)
            {
                ReCreateDistanceRows(AddressLocation);
            }
            RaiseEvent();
        }

        void AddressLookupForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            ((IDisposable)threadPool).Dispose();
        }
        /// <summary>
        /// Called by the pool when the address-to-point task ends. Any exception surfaced by Finish
        /// is logged and treated as no location, so UpdateUIForLocation then shows the failure
        /// message.
        /// </summary>
        private void OnAddressToPointFinished(TaskResult item)
        {
            UIHandler.Instance.Invoke(
                new System.Windows.Forms.MethodInvoker(() => { loadingCircle1.Visible = false; }));

            Location l = null;
            try
            {
                AddressToPointTask t = (AddressToPointTask)item.Finish();
                l = t.Location;
            }
            catch (Exception exc)
            {
                FileLog.Error("Exception resolving Address to Point: " + exc);
            }
            UpdateUIForLocation(l);
        }

        /// <summary>
        /// Mirror of OnAddressToPointFinished for reverse lookups: an exception from Finish leaves
        /// the address null, which shows the failure message.
        /// </summary>
        private void OnPointToAddressResolved(TaskResult item)
        {
            UIHandler.Instance.Invoke(
                new System.Windows.Forms.MethodInvoker(() => { loadingCircle1.Visible = false; }));

            Address a = null;
            try
            {
                PointToAddressTask t = (PointToAddressTask)item.Finish();
                a = t.Address;
            }
            catch (Exception exc)
            {
                FileLog.Error("Exception resolving Point to Address : " + exc);
            }
            UpdateUIForAddress(a);
        }

        /// <summary>
        /// Re-enters itself through UIHandler when called off the UI thread, so the text boxes and
        /// table are touched only on that thread.
        /// </summary>
        private void UpdateUIForAddress(Address address)
        {
            if (InvokeRequired)
            {
                UIHandler.Instance.Invoke(new System.Windows.Forms.MethodInvoker(() => UpdateUIForAddress(address)));
            }
            else
            {
                if (address == null)
                {
                    ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(this, "Could not get address at the specified location.", "Address Lookup", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                else
                {
                    Street = address.Street;
                    City = address.City;
                    // Falls back to the abbreviated state when the full name is null or empty.
                    State = !string.IsNullOrEmpty(address.State) ? address.State : address.StateAbbreviated;
                    Zipcode = address.PostalCode;
                    // The location comes from the geocoder's result (the clicked point when it
                    // found none), so distances are measured from the resolved address.
                    AddressLocation = new Location(address.Latitude, address.Longitude);
                    ReCreateDistanceRows(AddressLocation);
                }
                RaiseEvent();
            }
        }

        /// <summary>
        /// Stores the location even when it is null, which drops the previous one; on failure the
        /// existing rows are left as they were.
        /// </summary>
        private void UpdateUIForLocation(Location location)
        {
            if (InvokeRequired)
            {
                UIHandler.Instance.Invoke(new System.Windows.Forms.MethodInvoker(() => UpdateUIForLocation(location)));
            }
            else
            {
                AddressLocation = location;
                if (AddressLocation == null)
                {
                    ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(this, "Could not get location of address.", "Address Lookup", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                else
                {
                    ReCreateDistanceRows(AddressLocation);
                }
                RaiseEvent();
            }
        }

        /// <summary>
        /// Reverse-geocodes one point with the precise accuracy hint; Cancel does nothing, so a
        /// queued task always runs to the end.
        /// </summary>
        private class PointToAddressTask : ITaskItem
        {
            private readonly IReverseGeocoder geocoder;
            private readonly double lat;
            private readonly double lon;

            public Address Address { get; private set; }
            public PointToAddressTask(IReverseGeocoder geocoder, double lat, double lon)
            {
                if (geocoder == null) throw new ArgumentNullException("Geocoder cannot be null");
                this.geocoder = geocoder;
                this.lat = lat;
                this.lon = lon;
            }

            public void Cancel()
            {
            }

            /// <summary>
            /// Only GeocodingException is caught here; any other exception escapes
            /// AsyncProcessTask.
            /// </summary>
            public void AsyncProcessTask()
            {
                try
                {
                    var address = geocoder.LocationToAddress(GeocodeAccuracyHint.Precise, new Location(lat, lon));
                    Address = address;
                }
                catch (GeocodingException)
                {
                    // use empty address for unknown, at the clicked point
                    Address = new Address { Latitude = lat, Longitude = lon };
                }

            }
        }

        /// <summary>
        /// Forward-geocodes an address captured when the task is created, so edits made while it is
        /// queued do not affect it.
        /// </summary>
        private class AddressToPointTask : ITaskItem
        {
            private readonly IReverseGeocoder geocoder;
            private readonly string Street;
            private readonly string City;
            private readonly string Zipcode;
            private readonly string State;
            public Location Location { get; private set; }

            public AddressToPointTask(IReverseGeocoder geocoder, string street, string city, string zipcode, string state)
            {
                if (geocoder == null) throw new ArgumentNullException("Geocoder cannot be null");
                this.geocoder = geocoder;
                // Null inputs become empty strings, so the geocoder always receives non-null
                // fields.
                Street = street ?? "";
                State = state ?? "";
                City = city ?? "";
                Zipcode = zipcode ?? "";
            }

            public void AsyncProcessTask()
            {
                FindAddress();
            }

            public void Cancel()
            {
            }

            public void FindAddress()
            {
                var address = new Address();
                address.Street = Street;
                address.City = City;
                address.State = State;
                address.PostalCode = Zipcode;
                // Exceptions from AddressToLocation are not caught here; a null result reaches
                // UpdateUIForLocation as a failed lookup.
                Location = geocoder.AddressToLocation(address);
            }
        }

        /// <summary>
        /// These properties read and write the text boxes directly, so they belong on the UI
        /// thread.
        /// </summary>
        public string Street
        {
            get { return streetTxt.Text; }
            set { streetTxt.Text = value; }
        }
        public string City
        {
            get { return cityTxt.Text; }
            set { cityTxt.Text = value; }
        }
        public string State
        {
            get { return stateTxt.Text; }
            set { stateTxt.Text = value; }
        }
        public string Zipcode
        {
            get { return zipTxt.Text; }
            set { zipTxt.Text = value; }
        }

        /// <summary>
        /// Null until a lookup succeeds, and reset to null by a failed forward lookup or by
        /// ClearForm.
        /// </summary>
        public Location AddressLocation { get; private set; }

        public User SelectedUser
        {
            get
            {
                // Only the first selected row counts, since the table selects whole rows.
                if (table1.SelectedItems.Length > 0)
                {
                    SubscriberDistanceRow row = table1.SelectedItems[0] as SubscriberDistanceRow;
                    return row.ToUser;
                }
                else
                    return null;
            }
            set
            {
                // The selection is cleared and replaced only when a matching row is found; an
                // unknown user leaves the current selection untouched.
                if (value != null)
                {
                    foreach (SubscriberDistanceRow row in tableModel.Rows)
                    {
                        if (row.ToUser.IsEqualTo(value))
                        {
                            tableModel.Selections.Clear();
                            tableModel.Selections.AddCells(row.Index, 0, row.Index, 2);
                        }
                    }
                }
                else
                {
                    tableModel.Selections.Clear();
                }
            }
        }

        /// <summary>
        /// Returns the distance text of the first selected row, or an empty string when nothing is
        /// selected.
        /// </summary>
        public string SelectedDistance
        {
            get
            {
                if (table1.SelectedItems.Length > 0)
                {
                    SubscriberDistanceRow row = table1.SelectedItems[0] as SubscriberDistanceRow;
                    return row.Cells[1].Text;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Unlike ClearUI, also forgets the resolved location and notifies listeners, so anything
        /// drawn from AddressLocation is dropped too.
        /// </summary>
        public void ClearForm()
        {
            ClearUI();
            AddressLocation = null;
            RaiseEvent();
        }

        /// <summary>
        /// Called only from the search button; a search started with the Return key does not update
        /// the remembered values.
        /// </summary>
        private void SetFieldsLastValue()
        {
            LastStreet = Street;
            LastCity = City;
            LastState = State;
            LastZip = Zipcode;
        }

        private void GetFieldsLastValue()
        {
            Street = LastStreet;
            City = LastCity;
            State = LastState;
            Zipcode = LastZip;
        }

        private void findAddressBtn_Click(object sender, EventArgs e)
        {
            SetFieldsLastValue();
            FindLocationForAddress();
        }

        /// <summary>
        /// The field text is read here on the UI thread and copied into the task before it is
        /// queued; the spinner stays visible until OnAddressToPointFinished hides it.
        /// </summary>
        private void FindLocationForAddress()
        {
            loadingCircle1.Visible = true;
            AddressToPointTask threadTask = new AddressToPointTask(iReverseGeocoder, Street, City, Zipcode, State);
            threadPool.QueueUserWorkItem(threadTask, OnAddressToPointFinished);
        }

        /// <summary>
        /// ClearForm runs first, emptying the fields and location and raising the event, so
        /// listeners see the old location disappear before the new one arrives.
        /// </summary>
        public void FindAddressForLocation(double lat, double lon)
        {
            ClearForm();
            loadingCircle1.Visible = true;
            var task = new PointToAddressTask(iReverseGeocoder, lat, lon);
            threadPool.QueueUserWorkItem(task, OnPointToAddressResolved);
        }

        /// <summary>
        /// Builds one row per subscriber that visibilityManager reports visible, each measured from
        /// the given location, then sorts by distance ascending. Clearing first means hidden or
        /// removed subscribers disappear on every rebuild.
        /// </summary>
        private void ReCreateDistanceRows(Location location)
        {
            UIHandler.Instance.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                                                                                 {
                                                                                     tableModel.Rows.Clear();
                                                                                     IEnumerable<SubscriberGPSStatusEventArgs> all = gpsStatusManager.GetAllGPSStatus();
                                                                                     foreach (SubscriberGPSStatusEventArgs GPSStatusEventArgs in all)
                                                                                     {
                                                                                         if (visibilityManager.IsVisible(GPSStatusEventArgs.User))
                                                                                         {
                                                                                             var row = new SubscriberDistanceRow(location, distanceConverter, GPSStatusEventArgs.User, GPSStatusEventArgs.Lat, GPSStatusEventArgs.Lon);
                                                                                             tableModel.Rows.Add(row);
                                                                                         }
                                                                                     }
                                                                                     table1.Sort(1, System.Windows.Forms.SortOrder.Ascending, true);
                                                                                 }));
        }

        /// <summary>
        /// Marshals to the UI thread when needed, so handlers of OnAddressLocationChange always run
        /// there.
        /// </summary>
        private void RaiseEvent()
        {
            if (InvokeRequired)
            {
                UIHandler.Instance.Invoke((System.Windows.Forms.MethodInvoker)(() => RaiseEvent()));
            }
            else
            {
                Console.WriteLine("OnAddressLocationChange");
                if (OnAddressLocationChange != null)
                {
                    OnAddressLocationChange();
                }
            }
        }

        /// <summary>
        /// Only the Return key starts a search; every address box shares this handler.
        /// </summary>
        private void HandleKeyEvent(System.Windows.Forms.KeyEventArgs args)
        {
            if (args.KeyCode == System.Windows.Forms.Keys.Return)
            {
                FindLocationForAddress();
            }
        }

        private void streetTxt_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            HandleKeyEvent(e);
        }

        private void stateTxt_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            HandleKeyEvent(e);
        }
        private void cityTxt_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            HandleKeyEvent(e);
        }
        private void zipTxt_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            HandleKeyEvent(e);
        }

        /// <summary>
        /// Clears the form before it closes, so listeners get a final event with a null location;
        /// FormClosed then disposes the pool.
        /// </summary>
        private void AddressLookupForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            ClearForm();
        }

        /// <summary>
        /// Leaves AddressLocation and the static Last* values alone, so the Clear button empties
        /// the view without notifying listeners or forgetting the remembered address.
        /// </summary>
        private void ClearUI()
        {
            cityTxt.Text = "";
            stateTxt.Text = "";
            streetTxt.Text = "";
            zipTxt.Text = "";
            tableModel.Rows.Clear();
            streetTxt.Focus();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            ClearUI();
        }

        private void table1_Resize(object sender, EventArgs e)
        {
            // Reserves room for the vertical scroll bar and splits the rest evenly. For a
            // 409-pixel table: 409 - 30 = 379, and 379 / 2 gives 189 per column in integer
            // division.
            const int ScrollBarWidth = 30;
            int width = table1.Width - ScrollBarWidth;
            table1.ColumnModel.Columns[0].Width = width / 2;
            table1.ColumnModel.Columns[1].Width = width / 2;
        }

        /// <summary>
        /// Listeners read SelectedUser and SelectedDistance, so each selection change notifies
        /// them.
        /// </summary>
        private void table1_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            RaiseEvent();
        }
    }
}
