/*
 * Hosts a map window with a ribbon of zoom, map type, view preset, text, push-to-talk and GPS
 * locate controls, all acting on one map control and, when supplied, a dispatch controller. The
 * constructor builds the layout, puts the GPS locate button first in the main ribbon group, and
 * wires the map and ribbon events. A controller is passed in through the DispatchControl property,
 * which stores it on the map, loads map types and view presets, and shows or hides the voice and
 * text buttons according to the license. Placemarker changes on the map are mirrored into the view
 * preset button, and the selected user decides whether the user-facing buttons are enabled,
 * through UserControlsEnabled.
 */
namespace GPSDisplay
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Ribbon;
    using ComponentFactory.Krypton.Toolkit;
    using GMap.NET;
    using GMap.NET.WindowsForms;
    using GMap.NET.WindowsForms.Markers;
    using GMap.NET.WindowsForms.ToolTips;
    using GPSHandler;
    using TurboVUi;
    using GPSDisplay.Properties;
    using System.Drawing.Drawing2D;
    using SelvoRix;
    using DispatchCore;

    public class GPSForm : Form
    {
        private KryptonRibbon ribbon;

        private IContainer components = null;
        
        private GPSMapControl map;
        private KryptonRibbonTab kryptonRibbonTab1;
        private KryptonRibbonGroup kryptonRibbonGroup1;
        private KryptonRibbonGroupTriple kryptonRibbonGroupTriple1;
        private KryptonRibbonGroupCustomControl kryptonRibbonGroupCustomControl1;
        private MapTypeDropButton btnMapTypes;
        private KryptonRibbonGroupTriple kryptonRibbonGroupTriple2;
        private KryptonRibbonGroupButton btnZoomIn;
        private KryptonRibbonGroupButton btnZoomOut;
        private KryptonRibbonGroupCustomControl kryptonRibbonGroupCustomControl2;
        private ViewPresetButton btnViewPresets;
        private KryptonRibbonGroupSeparator kryptonRibbonGroupSeparator1;
        private KryptonRibbonGroupTriple mainTriple;
        private KryptonRibbonGroupButton btnText;
        private KryptonRibbonGroupCustomControl btnPTTWrapper;
        private KryptonButton btnPTT;
        private KryptonRibbonGroupTriple kryptonRibbonGroupTriple4;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Raised with the map's quick report request arguments, passed through unchanged.
        /// </summary>
        public event Action<QuickReport, int> OnReportRequest;


        /// <summary>
        /// Builds the form without a dispatch controller, so the GPS locate button gets a null
        /// requester and DispatchControl stays unset.
        /// </summary>
        public GPSForm()
            :this(null)
        {}

        
        public GPSForm(DispatchController controller)
        {
            // Must run first, because every control the following lines touch is created here.
            InitializeComponent();

            // Turns on the last-updated display and the placemarker right-click options,
            // overriding the false value InitializeComponent gives the latter.
            map.ShowLastUpdated = true;
            map.ShowPlacemarkerRightClickOptions = true;
            map.OnAllPlacemarkerCleared += new AllPlacemarkerCleared(map_OnAllPlacemarkerCleared);
            map.OnPlacemarkerAdded += new PlacemarkerAdded(map_OnPlacemarkerAdded);
            map.OnPlacemarkerRemoved += new PlacemarkerRemoved(map_OnPlacemarkerRemoved);

            // Create LocationRequestRibbonButton
            btnGPSLocate = new LocationRequestRibbonButton("GPS Locate", controller != null ? controller.GPSImmediateLocationRequester : null, this);
            // Inserting at index 0 puts the GPS locate button ahead of Text and PTT within the
            // main triple.
            mainTriple.Items.Insert(0, btnGPSLocate);
            btnGPSLocate.Click +=new EventHandler(gpsMapButton_Click);

            KryptonUtil.StyleAsRibbonButton(btnPTT);

            // These 32-pixel common images replace the resource images that InitializeComponent
            // assigned to Text and PTT.
            Image textImage = CommonImages.GetImage(CommonImageEnum.TextMessageSend, 32);
            Image speakerImage = CommonImages.GetImage(CommonImageEnum.Speaker, 32);

            btnText.ImageLarge = textImage;
            btnPTT.Values.Image = speakerImage;

            map.ZoomMin = 1;
            map.ZoomMax = 20;

            // Setup DispatchController
            if (controller != null)
            {
                // Assigning through the property also loads map types, presets and license options
                // into the ribbon.
                this.DispatchControl = new DefaultDispatchControl(controller);
                this.DispatchControl.OnSelectedUserChanged += new OnSelectedUserChangedDel(DispatchController_OnSelectedUserChanged);
            }

            pttBack = btnPTT.StatePressed.Back.Color1;
            // Runs after the controller is assigned, so the user buttons start disabled until
            // Shown or a selection change checks for a selected user again.
            UserControlsEnabled = false;
            Shown +=new EventHandler(GPSForm_Shown);
            FormClosing +=new FormClosingEventHandler(GPSForm_FormClosing);
            btnMapTypes.OnMapTypeSelected +=new MapTypeSelected(mapTypeDropButton1_OnMapTypeSelected);
            btnViewPresets.OnPresetSelected += new PresetSelected(btnViewPresets_OnPresetSelected);
            map.OnQuickReportRequested +=new Action<QuickReport, int>(map_OnQuickReportRequested);
        }

        /// <summary>
        /// Builds the ribbon hierarchy and docks the map to fill the area below the ribbon. The
        /// hierarchy is one tab holding one untitled group, which contains the zoom triple, the map
        /// type and preset triple, a separator, the main triple and an empty triple. The map
        /// position and the icon come from the form's resource file.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GPSForm));
            this.ribbon = new KryptonRibbon();
            this.kryptonRibbonTab1 = new KryptonRibbonTab();
            this.kryptonRibbonGroup1 = new KryptonRibbonGroup();
            this.kryptonRibbonGroupTriple2 = new KryptonRibbonGroupTriple();
            this.btnZoomIn = new KryptonRibbonGroupButton();
            this.btnZoomOut = new KryptonRibbonGroupButton();
            this.kryptonRibbonGroupTriple1 = new KryptonRibbonGroupTriple();
            this.kryptonRibbonGroupCustomControl1 = new KryptonRibbonGroupCustomControl();
            this.btnMapTypes = new MapTypeDropButton();
            this.kryptonRibbonGroupCustomControl2 = new KryptonRibbonGroupCustomControl();
            this.btnViewPresets = new ViewPresetButton();
            this.kryptonRibbonGroupSeparator1 = new KryptonRibbonGroupSeparator();
            this.mainTriple = new KryptonRibbonGroupTriple();
            this.btnText = new KryptonRibbonGroupButton();
            this.btnPTTWrapper = new KryptonRibbonGroupCustomControl();
            this.btnPTT = new KryptonButton();
            this.kryptonRibbonGroupTriple4 = new KryptonRibbonGroupTriple();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.map = new GPSMapControl();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbon
            // 
            this.ribbon.AllowMinimizedChange = false;
            this.ribbon.DisplayTabs = false;
            this.ribbon.HideAppButtonAndTabArea = true;
            this.ribbon.HideCaptionArea = true;
            this.ribbon.HideRibbonSize = new System.Drawing.Size(0, 0);
            this.ribbon.InDesignHelperMode = false;
            this.ribbon.Name = "ribbon";
            this.ribbon.QATLocation = QATLocation.Below;
            this.ribbon.QATUserChange = false;
            this.ribbon.RibbonAppButton.AppButtonShowRecentDocs = false;
            this.ribbon.RibbonAppButton.AppButtonVisible = false;
            this.ribbon.RibbonTabs.AddRange(new KryptonRibbonTab[] {
            this.kryptonRibbonTab1});
            this.ribbon.SelectedContext = null;
            this.ribbon.SelectedTab = this.kryptonRibbonTab1;
            this.ribbon.ShowMinimizeButton = false;
            this.ribbon.Size = new System.Drawing.Size(812, 89);
            this.ribbon.TabIndex = 0;
            // 
            // kryptonRibbonTab1
            // 
            this.kryptonRibbonTab1.Groups.AddRange(new KryptonRibbonGroup[] {
            this.kryptonRibbonGroup1});
            // 
            // kryptonRibbonGroup1
            // 
            this.kryptonRibbonGroup1.AllowCollapsed = false;
            this.kryptonRibbonGroup1.DialogBoxLauncher = false;
            this.kryptonRibbonGroup1.Items.AddRange(new KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupTriple2,
            this.kryptonRibbonGroupTriple1,
            this.kryptonRibbonGroupSeparator1,
            this.mainTriple,
            this.kryptonRibbonGroupTriple4});
            this.kryptonRibbonGroup1.ShowTitle = false;
            // 
            // kryptonRibbonGroupTriple2
            // 
            this.kryptonRibbonGroupTriple2.Items.AddRange(new KryptonRibbonGroupItem[] {
            this.btnZoomIn,
            this.btnZoomOut});
            this.kryptonRibbonGroupTriple2.MinimumSize = GroupItemSize.Large;
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.ImageLarge = Resources.zoom_in;
            this.btnZoomIn.ImageSmall = Resources.zoom_in_small;
            this.btnZoomIn.MinWidth = 80;
            this.btnZoomIn.TextLine1 = "Zoom In";
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.ImageLarge = Resources.zoom_out;
            this.btnZoomOut.ImageSmall = Resources.zoom_out_small;
            this.btnZoomOut.MinWidth = 80;
            this.btnZoomOut.TextLine1 = "Zoom Out";
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // kryptonRibbonGroupTriple1
            // 
            this.kryptonRibbonGroupTriple1.Items.AddRange(new KryptonRibbonGroupItem[] {
            this.kryptonRibbonGroupCustomControl1,
            this.kryptonRibbonGroupCustomControl2});
            this.kryptonRibbonGroupTriple1.MinimumSize = GroupItemSize.Large;
            // 
            // kryptonRibbonGroupCustomControl1
            // 
            this.kryptonRibbonGroupCustomControl1.CustomControl = this.btnMapTypes;
            // 
            // btnMapTypes
            // 
            this.btnMapTypes.BackColor = System.Drawing.Color.Transparent;
            this.btnMapTypes.Location = new System.Drawing.Point(167, 4);
            this.btnMapTypes.MapTypes = new SelvoRix.MapType[0];
            this.btnMapTypes.MinimumSize = new System.Drawing.Size(109, 69);
            this.btnMapTypes.Name = "btnMapTypes";
            this.btnMapTypes.SelectedMapType = default(SelvoRix.MapType);
            this.btnMapTypes.Size = new System.Drawing.Size(109, 79);
            this.btnMapTypes.TabIndex = 2;
            this.btnMapTypes.TabStop = false;
            this.toolTip1.SetToolTip(this.btnMapTypes, "Change map type");
            // 
            // kryptonRibbonGroupCustomControl2
            // 
            this.kryptonRibbonGroupCustomControl2.CustomControl = this.btnViewPresets;
            // 
            // btnViewPresets
            // 
            this.btnViewPresets.BackColor = System.Drawing.Color.Transparent;
            this.btnViewPresets.Enabled = false;
            this.btnViewPresets.Location = new System.Drawing.Point(279, 4);
            this.btnViewPresets.MinimumSize = new System.Drawing.Size(110, 71);
            this.btnViewPresets.Name = "btnViewPresets";
            this.btnViewPresets.Presets = new GPSViewPreset[0];
            this.btnViewPresets.SelectedPreset = null;
            this.btnViewPresets.Size = new System.Drawing.Size(110, 79);
            this.btnViewPresets.TabIndex = 2;
            this.btnViewPresets.TabStop = false;
            this.toolTip1.SetToolTip(this.btnViewPresets, "Go to view preset");
            // 
            // mainTriple
            // 
            this.mainTriple.Items.AddRange(new KryptonRibbonGroupItem[] {
            this.btnText,
            this.btnPTTWrapper});
            this.mainTriple.MinimumSize = GroupItemSize.Large;
            // 
            // btnText
            // 
            this.btnText.Enabled = false;
            this.btnText.ImageLarge = Resources.text_msg_icon;
            this.btnText.MinWidth = 75;
            this.btnText.TextLine1 = "Text";
            this.btnText.ToolTipBody = "Text message selected subscriber";
            this.btnText.Click += new System.EventHandler(this.btnText_Click);
            // 
            // btnPTTWrapper
            // 
            this.btnPTTWrapper.CustomControl = this.btnPTT;
            // 
            // btnPTT
            // 
            this.btnPTT.Enabled = false;
            this.btnPTT.Location = new System.Drawing.Point(476, 4);
            this.btnPTT.MinimumSize = new System.Drawing.Size(110, 57);
            this.btnPTT.Name = "btnPTT";
            this.btnPTT.OverrideDefault.Content.Image.Transparency = -1F;
            this.btnPTT.OverrideFocus.Content.Image.Transparency = -1F;
            this.btnPTT.Size = new System.Drawing.Size(110, 79);
            this.btnPTT.StateCommon.Content.DrawFocus = InheritBool.False;
            this.btnPTT.StateCommon.Content.Image.Transparency = -1F;
            this.btnPTT.StateCommon.Content.Padding = new System.Windows.Forms.Padding(-1, -1, -1, 10);
            this.btnPTT.StateCommon.Content.ShortText.ImageStyle = (PaletteImageStyle)5;
            this.btnPTT.StateCommon.Content.ShortText.TextV = (PaletteRelativeAlign)2;
            this.btnPTT.StateDisabled.Content.Image.Transparency = -1F;
            this.btnPTT.StateNormal.Content.Image.Transparency = -1F;
            this.btnPTT.StatePressed.Content.Image.Transparency = -1F;
            this.btnPTT.StateTracking.Content.Image.Transparency = -1F;
            this.btnPTT.TabIndex = 2;
            this.btnPTT.TabStop = false;
            this.toolTip1.SetToolTip(this.btnPTT, "Push-to-talk");
            this.btnPTT.Values.Image = Resources.lightning2;
            this.btnPTT.Values.Text = "PTT";
            this.btnPTT.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnPTT_MouseDown);
            this.btnPTT.MouseLeave += new System.EventHandler(this.btnPTT_MouseLeave);
            this.btnPTT.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPTT_MouseUp);
            // 
            // map
            // 
            this.map.Dock = System.Windows.Forms.DockStyle.Fill;
            this.map.FocusOnHover = true;
            this.map.GPSHistoryEventMarker = ((System.Drawing.Image)(resources.GetObject("map.GPSHistoryEventMarker")));
            this.map.Location = new System.Drawing.Point(0, 89);
            this.map.MapType = default(SelvoRix.MapType);
            this.map.Mode = AccessMode.ServerAndCache;
            this.map.Name = "map";
            this.map.Position = ((PointLatLng)(resources.GetObject("map.Position")));
            this.map.ShowPlacemarkerRightClickOptions = false;
            this.map.ShowStatusToolbar = true;
            this.map.Size = new System.Drawing.Size(812, 411);
            this.map.TabIndex = 1;
            this.map.ToolTipMarker = null;
            this.map.Zoom = 10D;
            this.map.ZoomMax = 20;
            this.map.ZoomMin = 1;
            // 
            // GPSForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(812, 500);
            this.Controls.Add(this.map);
            this.Controls.Add(this.ribbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GPSForm";
            this.Text = "Quick Map";
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        void map_OnQuickReportRequested(QuickReport arg1, int arg2)
        {
            // With no subscribers the map's report request is dropped.
            if (OnReportRequest != null)
            {
                OnReportRequest(arg1, arg2);
            }
        }

        /// <summary>
        /// These three handlers keep the preset button's placemarker list in step with the map's
        /// adds, removes and clears.
        /// </summary>
        private void map_OnPlacemarkerRemoved(PlacemarkerData data)
        {
            btnViewPresets.RemovePlacemarker(data);
        }

        private void map_OnPlacemarkerAdded(PlacemarkerData data)
        {
            btnViewPresets.AddPlacemarker(data);
        }

        private void map_OnAllPlacemarkerCleared()
        {
            btnViewPresets.ClearPlacemarkerData();
        }

        /// <summary>
        /// Called when the button to request that a radio's GPS be locate was clicked.
        /// </summary>
        /// <param name="sender"></param>
        void gpsMapButton_Click(object sender, EventArgs e)
        {
            // The selection is read from the dispatch control, not from the map;
            // DispatchController_OnSelectedUserChanged copies it onto the map.
            TurboVUi.User user = this.DispatchControl.SelectedUser;
            if (user != null)
            {
                // Request GPS locate
                DispatchControl.AsyncImmediateGPSLocate(user);
            }
            else
            {
                KryptonMessageBox.Show(this, "No user selected.", "User Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// BlinkUser, CenterUser, SelectUser and CenterUsers pass straight through to the map
        /// control.
        /// </summary>
        public void BlinkUser(User user, int secondsToBlink)
        {
            map.BlinkUser(user, secondsToBlink);
        }

        public void CenterUser(User user)
        {
            map.CenterUser(user);
        }

        public void SelectUser(User user)
        {
            map.SelectedUser = user;
        }

        /// <summary>
        /// The map's selected user, whom its Quick Reports are for.
        /// </summary>
        public User SelectedUser
        {
            get { return map.SelectedUser; }
        }

        public void CenterUsers(User[] users)
        {
            map.CenterUsers(users);
        }

        void GPSForm_Shown(object sender, EventArgs e)
        {
            if (DispatchControl != null)
            {
                // When a controller offers zero map types, the user is warned and the form is
                // closed, though the rest of this handler still runs.
                if (DispatchControl.GPSController.MapTypes.Length == 0)
                {
                    KryptonMessageBox.Show(this, "No map types are configured for GPS.", "GPS",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    this.Close();
                }
            }

            // Toggle QAT location
            ribbon.QATLocation = QATLocation.Above;
            // Setting Above and then Below ends at the value already configured, so only the
            // switch itself has an effect.
            ribbon.QATLocation = QATLocation.Below;

            if (DispatchControl != null)
            {
                // Enables the user buttons when the controller already has a selection at the time
                // the form is shown.
                User selectedUser = this.DispatchControl.SelectedUser;
                if (selectedUser != null)
                {
                    UserControlsEnabled = true;
                }
                else
                {
                    userControlsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Choosing a preset moves the map, and choosing a map type replaces the map's MapType.
        /// </summary>
        void btnViewPresets_OnPresetSelected(ViewItem preset)
        {
            map.GoToPreset(preset);
        }

        void mapTypeDropButton1_OnMapTypeSelected(SelvoRix.MapType mapType)
        {
            this.map.MapType = mapType;
        }

        void GPSForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Gets or sets the dispatch controller.
        /// </summary>
        [Browsable(false)]
        public IDispatchControl DispatchControl
        {
            get { return map.DispatchController; }
            // Unsubscribes from the old controller before replacing it, so the old controller no
            // longer drives this form's selection handling.
            set
            {
                if (map.DispatchController != null)
                {
                    map.DispatchController.OnSelectedUserChanged -= new OnSelectedUserChangedDel(DispatchController_OnSelectedUserChanged);
                }
                map.DispatchController = value;

                if (map.DispatchController != null)
                {
                    map.DispatchController.OnSelectedUserChanged += new OnSelectedUserChangedDel(DispatchController_OnSelectedUserChanged);
                    GPSHandler.IGPSControl gpsController = map.DispatchController.GPSController;

                    if (map.DispatchController.SelectedUser != null)
                    {
                        this.UserControlsEnabled = true;
                    }
                    else
                    {
                        this.UserControlsEnabled = true;
                    }

                    // The map's type is taken from the button after the button is filled, so the
                    // map and the button show the same type.
                    btnMapTypes.MapTypes = gpsController.MapTypes;
                    btnMapTypes.SelectedMapType = gpsController.SelectedMapType;

                    map.MapType = btnMapTypes.SelectedMapType;
                    // The preset list returned by the GPS controller is copied to an array for the
                    // preset button.
                    btnViewPresets.Presets = gpsController.GetGPSViewPresets().ToArray();
                    // With no presets, SelectedPreset keeps its previous value (null from the
                    // designer); the ViewItem overload leaves the map where it is for null.
                    if (btnViewPresets.Presets.Length > 0)
                    {
                        btnViewPresets.SelectedPreset = btnViewPresets.Presets[0];
                    }
                    map.GoToPreset((ViewItem)btnViewPresets.SelectedPreset);

                    // Runs last, after map.DispatchController is set, because UpdateForLicense
                    // reads the controller back through DispatchControl.
                    UpdateForLicense();
                }
            }
        }

        /// <summary>
        /// Shows or hides the PTT and Text buttons from the license's voice and text options. With
        /// no controller or a null license, visibility is left unchanged.
        /// </summary>
        void UpdateForLicense()
        {
            IDispatchControl control = this.DispatchControl;

            if (control != null)
            {
                DispatchLicenseSettings license = control.GetLicense();

                if (license != null)
                {
                    btnPTTWrapper.Visible = license.VoiceOption;
                    btnText.Visible = license.TextOption;
                }
            }
        }

        /// <summary>
        /// Enables the user buttons for a non-null user and disables them for null, then copies the
        /// selection onto the map so its Quick Reports target the same user.
        /// </summary>
        void DispatchController_OnSelectedUserChanged(User user, SelvoRix.SharedClientProperties assignedChannel)
        {
            if (user != null)
            {
                this.UserControlsEnabled = true;
            }
            else
            {
                this.UserControlsEnabled = false;
            }

            map.SelectedUser = user;
        }

        public void LoadOverlays()
        {
            map.LoadOverlays();
        }

        /// <summary>
        /// Setting this toggles PTT, its ribbon wrapper, Text and GPS locate together; zoom, map
        /// type and preset buttons are unaffected.
        /// </summary>
        public bool UserControlsEnabled
        {
            get { return userControlsEnabled; }
            set
            {
                userControlsEnabled = value;
                btnPTT.Enabled = value;
                btnText.Enabled = value;
                btnPTTWrapper.Enabled = value;
                btnGPSLocate.Enabled = value;
            }
        }          

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only components, which owns toolTip1, is disposed here; the child controls are
            // handled by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            map.ZoomIn();
        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            map.ZoomOut();
        }

        /// <summary>
        /// Created in the constructor rather than in InitializeComponent, because it needs the
        /// controller's immediate location requester.
        /// </summary>
        private LocationRequestRibbonButton btnGPSLocate;

        private Color pttBack;
        private bool userControlsEnabled;

        /// <summary>
        /// PTT is press-and-hold: mouse down starts a call to the selected user, and mouse up ends
        /// it and restores the ribbon styling.
        /// </summary>
        private void btnPTT_MouseDown(object sender, MouseEventArgs e)
        {
            DispatchControl.BeginPTT(DispatchControl.SelectedUser);

            // While pressed, the pressed and tracking backgrounds are tinted to RGB 255,200,200,
            // so the button stays pink even while the pointer hovers.
            Color backColor = Color.FromArgb(255, 200, 200);
            btnPTT.StatePressed.Back.Color1 = backColor;
            btnPTT.StateTracking.Back.Color1 = backColor;
            btnPTT.StateTracking.Back.ColorStyle = (PaletteColorStyle)51;
        }

        private void btnPTT_MouseUp(object sender, MouseEventArgs e)
        {
            DispatchControl.EndPTT();
            KryptonUtil.StyleAsRibbonButton(btnPTT);
        }

        private void btnText_Click(object sender, EventArgs e)
        {
            // The text is sent only when the dialog returns OK, so cancelling sends nothing.
            User selectedUser = DispatchControl.SelectedUser;
            if (selectedUser != null)
            {
                SelvoRix.SendTextForm textForm = new SelvoRix.SendTextForm();
                textForm.TextLabel = "Send text to " + selectedUser.ToString();
                DialogResult result = textForm.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    DispatchControl.SendText(selectedUser, textForm.TextMessage);
                }
            }
            else
            {
                KryptonMessageBox.Show(this, "No user is selected.", "User Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnPTT_MouseLeave(object sender, EventArgs e)
        {
        }
    }
}
