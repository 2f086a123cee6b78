/*
 * Supplies WinForms pieces for the map screen: menu items that carry a marker, a geocode point or
 * a user; a user-and-distance pair ordered by distance; a drop button that lists map types and
 * raises an event on selection; and a dialog that reverse-geocodes a point. The drop button's
 * MapTypes setter builds the menu, and each menu item's click routes through SelectedMapType. The
 * dialog queues the lookup on the thread pool and marshals every control update back through
 * UIHandler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.WindowsForms;
using GMap.NET;
using TurboVUi;
using SelvoRix;
using System.Threading;
using Shared;
using ComponentFactory.Krypton.Toolkit;
using GPSHandler;
using System.ComponentModel;
using Selravel.GUI;

namespace GPSDisplay
{
    /// <summary>
    /// Represents a menu item placed on the maps context menu and is used to 
    /// focus on placemarkers
    /// </summary>
    public class PlacemarkerMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// Creates a new marker item with the specified marker tied 
        /// to the item.
        /// </summary>
        /// <param name="gui">The marker to show in the menu item</param>
        /// <param name="name">The text of the menu item</param>
        public PlacemarkerMenuItem(MapGUI.LabeledMarkerGUI gui, string name)
            :base(name, gui.Image.Image)
        {
            // Kept so whoever handles the click can reach the marker this item stands for.
            this.Marker = gui;
        }

        public MapGUI.LabeledMarkerGUI Marker { get; private set; }
    }

    public class GeocodeMenuItem : ToolStripMenuItem
    {
        public PointLatLng ClickedPoint { get; set; }
        public string AddressInfo { get; private set; }

        public GeocodeMenuItem(string text, string addressInfo, double lat, double lng)
            :base(text)
        {
            // The coordinates are stored as a point; ClickedPoint stays settable, while
            // AddressInfo is fixed here.
            this.ClickedPoint = new PointLatLng(lat, lng);
            this.AddressInfo = addressInfo;
        }
    }

    /// <summary>
    /// A user menu item is used to display specific users on the off-screen 
    /// context menu.
    /// </summary>
    public class UserMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// Creates a new UserMenuItem that has the specified user attached.
        /// </summary>
        /// <param name="user">The user attached to the menu item</param>
        public UserMenuItem(User user)
            : base(user.ToString())
        {
            User = user;
        }

        /// <summary>
        /// Gets the user attached to the menu item
        /// </summary>
        public User User { get; private set; }
    }

    /// <summary>
    /// CompareTo orders pairs by ascending Distance, so sorting a list of them puts the nearest
    /// user first.
    /// </summary>
    internal class UserDistance : IComparable<UserDistance>
    {
        public User User { get; private set; }
        public double Distance { get; private set; }
       
        public UserDistance(User user, double distance)
        {
            this.User = user;
            this.Distance = distance;
        }

        public int CompareTo(UserDistance other)
        {
            // A null other throws here rather than sorting first or last.
            return this.Distance.CompareTo(other.Distance);
        }
    }

    public class MapTypeDropButton : UserControl
    {
        #region Events
        public event MapTypeSelected OnMapTypeSelected;
        #endregion

        #region Properties
        private MapType[] mapTypes;
        public MapType[] MapTypes
        {
            get
            {
                return this.mapTypes;
            }
            set
            {
                this.mapTypes = value;
                this.mapTypeContext.Items.Clear();
                // A null or empty array disables the button and shows "NONE" but leaves
                // SelectedMapType as it was.
                if (this.mapTypes != null && this.mapTypes.Length > 0)
                {
                    this.btnMapType.Enabled = true;
                    // All map types go into a single item group, one MapTypeItem each, each wired
                    // to itm_Click.
                    KryptonContextMenuItems mapTypeItems = new KryptonContextMenuItems();
                    for (int i = 0; i < this.mapTypes.Length; i++)
                    {
                        MapType type = this.mapTypes[i];
                        MapTypeItem itm = new MapTypeItem(type);
                        itm.Click += new EventHandler(itm_Click);
                        mapTypeItems.Items.Add(itm);
                    }
                    this.mapTypeContext.Items.Add(mapTypeItems);
                }
                else
                {
                    this.btnMapType.Text = "NONE";
                    this.btnMapType.Enabled = false;
                }
            }
        }
        void itm_Click(object sender, EventArgs e)
        {
            MapTypeItem itm = (MapTypeItem)sender;
            MapType type = itm.MapType;

            // Going through the property rather than the field updates the button text and raises
            // OnMapTypeSelected.
            this.SelectedMapType = type;
        }

        public KryptonDropButton Button
        {
            get
            {
                return this.btnMapType;
            }
        }

        private MapType selectedMapType;
        public MapType SelectedMapType
        {
            get
            {
                return this.selectedMapType;
            }
            set
            {
                this.selectedMapType = value;
                // Underscores become spaces, so Google_Hybrid shows as "Google Hybrid". The event
                // fires on every set, even when the value is unchanged.
                this.btnMapType.Text = this.selectedMapType.ToString().Replace('_', ' ');
                if (OnMapTypeSelected != null)
                {
                    OnMapTypeSelected(this.selectedMapType);
                }
            }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// The list passed is empty, so the button starts disabled, and Google_Hybrid is never
        /// selected because it is not in that list.
        /// </summary>
        public MapTypeDropButton()
            :this(new MapType[0], MapType.Google_Hybrid)
        {
        }

        public MapTypeDropButton(MapType[] mapType, MapType selectedMapType)
        {
            InitializeComponent();

            // The setter builds the menu before the search. If selectedMapType is absent from the
            // list, the setter never runs, so the designer text "[NONE]" stays and no event fires.
            this.MapTypes = mapType;
            if (this.mapTypes != null && this.mapTypes.Length > 0)
            {
                bool selectedMapTypeFound = false;
                for (int i = 0; !selectedMapTypeFound && i < mapType.Length; i++)
                {
                    if (mapType[i] == selectedMapType)
                    {
                        selectedMapTypeFound = true;
                    }
                }

                if (selectedMapTypeFound)
                {
                    this.SelectedMapType = selectedMapType;
                }
            }
        }
        #endregion

        #region Event Handling
        private void kryptonDropButton1_Click(object sender, EventArgs e)
        {
            // Splitter is off, so a click anywhere on the button opens the map type menu.
            this.btnMapType.PerformDropDown();
        }
        #endregion

        #region Designer
        private IContainer components = null;
        private KryptonDropButton btnMapType;
        private KryptonContextMenu mapTypeContext;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the normal state is transparent, and only the pressed and tracking
        /// states draw a gradient.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnMapType = new KryptonDropButton();
            this.mapTypeContext = new KryptonContextMenu();
            this.SuspendLayout();
            // 
            // btnMapType
            // 
            this.btnMapType.Dock = DockStyle.Fill;
            this.btnMapType.DropDownPosition = VisualOrientation.Bottom;
            this.btnMapType.KryptonContextMenu = this.mapTypeContext;
            this.btnMapType.Location = new Point(0, 0);
            this.btnMapType.Name = "btnMapType";
            this.btnMapType.OverrideDefault.Back.Color1 = Color.Transparent;
            this.btnMapType.OverrideDefault.Back.Color2 = Color.Transparent;
            this.btnMapType.OverrideDefault.Border.Color1 = Color.Transparent;
            this.btnMapType.OverrideDefault.Border.Color2 = Color.Transparent;
            this.btnMapType.OverrideDefault.Border.DrawBorders = PaletteDrawBorders.All;
            this.btnMapType.Size = new Size(109, 69);
            this.btnMapType.Splitter = false;
            this.btnMapType.StateCommon.Back.Color1 = Color.Transparent;
            this.btnMapType.StateCommon.Back.Color2 = Color.Transparent;
            this.btnMapType.StateCommon.Border.Color1 = Color.Transparent;
            this.btnMapType.StateCommon.Border.Color2 = Color.Transparent;
            this.btnMapType.StateCommon.Border.DrawBorders = PaletteDrawBorders.All;
            this.btnMapType.StateCommon.Content.ShortText.TextV = PaletteRelativeAlign.Far;
            this.btnMapType.StatePressed.Back.Color1 = Color.FromArgb(255, 228, 138);
            this.btnMapType.StatePressed.Back.Color2 = Color.FromArgb(194, 118, 43);
            this.btnMapType.StatePressed.Back.ColorAngle = 90F;
            this.btnMapType.StatePressed.Back.ColorStyle = (PaletteColorStyle)51;
            this.btnMapType.StatePressed.Border.Color1 = Color.FromArgb(194, 118, 43);
            this.btnMapType.StatePressed.Border.Color2 = Color.FromArgb(194, 158, 71);
            this.btnMapType.StatePressed.Border.ColorAngle = 90F;
            this.btnMapType.StatePressed.Border.ColorStyle = (PaletteColorStyle)13;
            this.btnMapType.StatePressed.Border.DrawBorders = PaletteDrawBorders.All;
            this.btnMapType.StatePressed.Border.Width = 1;
            this.btnMapType.StateTracking.Back.Color1 = Color.FromArgb(248, 225, 135);
            this.btnMapType.StateTracking.Back.Color2 = Color.FromArgb(251, 248, 224);
            this.btnMapType.StateTracking.Back.ColorAngle = 90F;
            this.btnMapType.StateTracking.Back.ColorStyle = (PaletteColorStyle)50;
            this.btnMapType.StateTracking.Border.Color1 = Color.FromArgb(237, 201, 88);
            this.btnMapType.StateTracking.Border.Color2 = Color.FromArgb(243, 213, 73);
            this.btnMapType.StateTracking.Border.ColorAngle = 90F;
            this.btnMapType.StateTracking.Border.ColorStyle = (PaletteColorStyle)13;
            this.btnMapType.StateTracking.Border.DrawBorders = PaletteDrawBorders.All;
            this.btnMapType.StateTracking.Border.Width = 1;
            this.btnMapType.TabIndex = 0;
            this.btnMapType.Values.Image = Properties.Resources.map;
            this.btnMapType.Values.Text = "[NONE]";
            this.btnMapType.Click += new EventHandler(this.kryptonDropButton1_Click);
            // 
            // MapTypeDropButton
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.btnMapType);
            this.Name = "MapTypeDropButton";
            this.Size = new Size(109, 69);
            this.ResumeLayout(false);
        }
        #endregion
    }

    internal class MapTypeItem : KryptonContextMenuItem
    {
        public MapType MapType { get; set; }

        public MapTypeItem(MapType mapType)
        {
            this.MapType = mapType;
            // Text comes from ToString, giving menu entries the same underscore-free names as the
            // button.
            this.Text = this.ToString();
        }

        public override string ToString()
        {
            return this.MapType.ToString().Replace('_', ' ');
        }
    }

    public class GeocodeForm : Form
    {

        private readonly IReverseGeocoder geocoder;
        private double lat = 0.0;
        private double lng = 0.0;
        private string addressInfo;

        /// <summary>
        /// These spinner values replace the ones InitializeComponent sets, so they must come after
        /// it.
        /// </summary>
        public GeocodeForm()
        {
            this.InitializeComponent();
            this.progressCircle.InnerCircleRadius = 9;
            this.progressCircle.OuterCircleRadius = 10;
            this.progressCircle.RotationSpeed = 20;
            this.progressCircle.NumberSpoke = 60;
        }
        public GeocodeForm(IReverseGeocoder geocoder, string addressInfo, double lat, double lng) : this()
        {
            // Only this constructor hooks Shown, so a form built with the parameterless one never
            // starts a lookup.
            if (geocoder == null) throw new ArgumentNullException("Geocoder cannot be null");

            this.geocoder = geocoder;
            Shown += new EventHandler(GeocodeForm_Shown);
            this.lat = lat;
            this.lng = lng;

            this.addressInfo = addressInfo;
        }

        private void geocoder_OnException(Exception result)
        {
            // Called on the worker thread, so the message box and DialogResult are marshalled to
            // the UI thread. Setting DialogResult to Cancel closes the form when it is shown
            // modally.
            UIHandler.Instance.Invoke(new MethodInvoker(delegate
            {
                KryptonMessageBox.Show(this, "Failed to retrieve address. " + result.Message, "Faild",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.Cancel;
            }));
        }

        private void GeocodeForm_Shown(object sender, EventArgs e)
        {
            // The lookup runs off the UI thread so the spinner can animate while it waits.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.doWork));
            this.progressCircle.Visible = true;
            this.progressCircle.Active = true;
        }

        private void doWork(object data)
        {
            // This call blocks the worker thread until the geocoder answers; a null result is
            // handled on the UI thread below, and a failed lookup by geocoder_OnException.
            Address address;
            try
            {
                // Uses the coordinates captured in the constructor and asks for a precise result.
                address = this.geocoder.LocationToAddress(GeocodeAccuracyHint.Precise, new Location(lat, lng));
            }
            catch (Exception ex)
            {
                geocoder_OnException(ex);
                // Returns early so the success block never runs after the error handler has
                // cancelled the dialog.
                return;
            }

            // Every control update below runs on the UI thread because doWork runs on a pool
            // thread.
            UIHandler.Instance.Invoke(new MethodInvoker(delegate 
            {
                this.progressCircle.Visible = false;
                this.progressCircle.Active = false;
                this.lblAddressInfo.Visible = true;
                this.lblAddressInfo.Text = this.addressInfo;
                string text = "";
                if (address != null)
                {
                    text = AddressFormatter.Format(address);
                }
                
                // A null address and an address that formats to empty text are both treated as not
                // found.
                if (!string.IsNullOrEmpty(text))
                {
                    this.txtResult.Text = text;
                }
                else
                {
                    // The form is hidden before the message box and then closed, so no empty
                    // result is left on screen.
                    this.Visible = false;
                    KryptonMessageBox.Show(this, "Failed to find address.", "No Address", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                }
            }));
        }

        #region Designer
        private IContainer components = null;
        private KryptonPanel kryptonPanel1;
        private LoadingCircle progressCircle;
        private KryptonLabel lblAddressInfo;
        private KryptonTextBox txtResult;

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
            this.kryptonPanel1 = new KryptonPanel();
            this.lblAddressInfo = new KryptonLabel();
            this.txtResult = new KryptonTextBox();
            this.progressCircle = new LoadingCircle();
            ((ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.lblAddressInfo);
            this.kryptonPanel1.Controls.Add(this.txtResult);
            this.kryptonPanel1.Controls.Add(this.progressCircle);
            this.kryptonPanel1.Dock = DockStyle.Fill;
            this.kryptonPanel1.Location = new Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new Size(284, 173);
            this.kryptonPanel1.TabIndex = 0;
            // 
            // lblAddressInfo
            // 
            this.lblAddressInfo.Location = new Point(12, 14);
            this.lblAddressInfo.Name = "lblAddressInfo";
            this.lblAddressInfo.Size = new Size(56, 20);
            this.lblAddressInfo.StateCommon.Image.Transparency = -1F;
            this.lblAddressInfo.StateDisabled.Image.Transparency = -1F;
            this.lblAddressInfo.StateNormal.Image.Transparency = -1F;
            this.lblAddressInfo.TabIndex = 4;
            this.lblAddressInfo.Values.Text = "[EMPTY]";
            this.lblAddressInfo.Visible = false;
            // 
            // txtResult
            // 
            this.txtResult.Location = new Point(12, 40);
            this.txtResult.Multiline = true;
            this.txtResult.Name = "txtResult";
            this.txtResult.Size = new Size(260, 122);
            this.txtResult.StateCommon.Border.DrawBorders = PaletteDrawBorders.All;
            this.txtResult.StateCommon.Border.Rounding = 3;
            this.txtResult.TabIndex = 3;
            // 
            // progressCircle
            // 
            this.progressCircle.Active = false;
            this.progressCircle.BackColor = Color.Transparent;
            this.progressCircle.Color = Color.DarkGray;
            this.progressCircle.InnerCircleRadius = 5;
            this.progressCircle.Location = new Point(12, 11);
            this.progressCircle.Name = "progressCircle";
            this.progressCircle.NumberSpoke = 12;
            this.progressCircle.OuterCircleRadius = 11;
            this.progressCircle.RotationSpeed = 100;
            this.progressCircle.Size = new Size(260, 23);
            this.progressCircle.SpokeThickness = 2;
            this.progressCircle.StylePreset = LoadingCircle.StylePresets.MacOSX;
            this.progressCircle.TabIndex = 5;
            this.progressCircle.Text = "loadingCircle1";
            // 
            // GeocodeForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(284, 173);
            this.Controls.Add(this.kryptonPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GeocodeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Address Lookup";
            ((ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
