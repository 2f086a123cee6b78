using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GPSDisplay;
using SelvoRix;
using GPSDisplay.MapGUI;
using GMap.NET;
using System.Drawing;

namespace SettingsEditor.UserControls
{
    public class GeoFencePolygonEditorControl : UserControl, ISettingsControl<SelvoRix.GeoFenceData>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeoFencePolygonEditorControl));
            this.map = new GPSDisplay.GPSMapControl();
            this.lbl2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.btnViewPreset = new GPSDisplay.ViewPresetButton();
            this.btnMapType = new GPSDisplay.MapTypeDropButton();
            this.btnRedo = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnUndo = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnDeleteAll = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.popup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.chkDisplayName = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.chkVisible = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.colorPanel1 = new SelvoRix.ColorPanel();
            this.chkUseAsAreaName = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.SuspendLayout();
            // 
            // map
            // 
            this.map.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.map.FocusOnHover = true;
            this.map.GPSHistoryEventMarker = ((System.Drawing.Image)(resources.GetObject("map.GPSHistoryEventMarker")));
            this.map.Location = new System.Drawing.Point(3, 75);
            this.map.MapType = SelvoRix.MapType.Google_Terrain;
            this.map.Mode = GMap.NET.AccessMode.ServerAndCache;
            this.map.Name = "map";
            this.map.Position = ((GMap.NET.PointLatLng)(resources.GetObject("map.Position")));
            this.map.ShowStatusToolbar = false;
            this.map.Size = new System.Drawing.Size(635, 115);
            this.map.TabIndex = 6;
            this.map.ToolTipMarker = null;
            this.map.Zoom = 10;
            this.map.ZoomMax = 20;
            this.map.ZoomMin = 0;
            // 
            // lbl2
            // 
            this.lbl2.Location = new System.Drawing.Point(183, 3);
            this.lbl2.Name = "lbl2";
            this.lbl2.Size = new System.Drawing.Size(43, 20);
            this.lbl2.TabIndex = 8;
            this.lbl2.Values.Text = "Color:";
            // 
            // btnViewPreset
            // 
            this.btnViewPreset.BackColor = System.Drawing.Color.Transparent;
            this.btnViewPreset.Enabled = false;
            this.btnViewPreset.Location = new System.Drawing.Point(355, 0);
            this.btnViewPreset.Name = "btnViewPreset";
            this.btnViewPreset.Presets = new SelvoRix.GPSViewPreset[0];
            this.btnViewPreset.SelectedPreset = null;
            this.btnViewPreset.Size = new System.Drawing.Size(111, 69);
            this.btnViewPreset.TabIndex = 11;
            // 
            // btnMapType
            // 
            this.btnMapType.BackColor = System.Drawing.Color.Transparent;
            this.btnMapType.Location = new System.Drawing.Point(240, 0);
            this.btnMapType.MapTypes = new SelvoRix.MapType[0];
            this.btnMapType.Name = "btnMapType";
            this.btnMapType.SelectedMapType = SelvoRix.MapType.Google_Terrain;
            this.btnMapType.Size = new System.Drawing.Size(109, 69);
            this.btnMapType.TabIndex = 10;
            // 
            // btnRedo
            // 
            this.btnRedo.Location = new System.Drawing.Point(523, 23);
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Size = new System.Drawing.Size(45, 38);
            this.btnRedo.TabIndex = 13;
            this.toolTip1.SetToolTip(this.btnRedo, "Redo");
            this.btnRedo.Values.Image = global::SettingsEditor.Properties.Resources.redo_blue;
            this.btnRedo.Values.Text = "";
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.Location = new System.Drawing.Point(472, 23);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(45, 38);
            this.btnUndo.TabIndex = 13;
            this.toolTip1.SetToolTip(this.btnUndo, "Undo");
            this.btnUndo.Values.Image = global::SettingsEditor.Properties.Resources.undo_blue;
            this.btnUndo.Values.Text = "";
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.Location = new System.Drawing.Point(574, 23);
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Size = new System.Drawing.Size(63, 38);
            this.btnDeleteAll.TabIndex = 13;
            this.toolTip1.SetToolTip(this.btnDeleteAll, "Remove all points");
            this.btnDeleteAll.Values.Image = global::SettingsEditor.Properties.Resources.trashcan_delete;
            this.btnDeleteAll.Values.Text = "";
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // popup
            // 
            this.popup.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.popup.Name = "popup";
            this.popup.Size = new System.Drawing.Size(61, 4);
            // 
            // chkDisplayName
            // 
            this.chkDisplayName.Location = new System.Drawing.Point(3, 23);
            this.chkDisplayName.Name = "chkDisplayName";
            this.chkDisplayName.Size = new System.Drawing.Size(89, 20);
            this.chkDisplayName.TabIndex = 14;
            this.chkDisplayName.Values.Text = "Show Name";
            this.chkDisplayName.CheckedChanged += new System.EventHandler(this.chkDisplayName_CheckedChanged);
            // 
            // chkVisible
            // 
            this.chkVisible.Location = new System.Drawing.Point(3, 3);
            this.chkVisible.Name = "chkVisible";
            this.chkVisible.Size = new System.Drawing.Size(101, 20);
            this.chkVisible.TabIndex = 14;
            this.chkVisible.Values.Text = "Show Polygon";
            this.chkVisible.CheckedChanged += new System.EventHandler(this.chkVisible_CheckedChanged);
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.kryptonLabel1.Location = new System.Drawing.Point(3, 193);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(223, 20);
            this.kryptonLabel1.TabIndex = 15;
            this.kryptonLabel1.Values.Text = "Click map to define points for polygon.";
            // 
            // colorPanel1
            // 
            this.colorPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("colorPanel1.BackgroundImage")));
            this.colorPanel1.Location = new System.Drawing.Point(178, 23);
            this.colorPanel1.Name = "colorPanel1";
            this.colorPanel1.Size = new System.Drawing.Size(56, 32);
            this.colorPanel1.TabIndex = 16;
            this.colorPanel1.Click += new System.EventHandler(this.colorPanel1_Click);
            // 
            // chkUseAsAreaName
            // 
            this.chkUseAsAreaName.Location = new System.Drawing.Point(3, 44);
            this.chkUseAsAreaName.Name = "chkUseAsAreaName";
            this.chkUseAsAreaName.Size = new System.Drawing.Size(158, 20);
            this.chkUseAsAreaName.TabIndex = 14;
            this.chkUseAsAreaName.Values.Text = "Use Fence as Area Name";
            this.chkUseAsAreaName.CheckedChanged += new System.EventHandler(this.chkUseAsAreaName_CheckedChanged);
            // 
            // GeoFencePolygonEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.kryptonLabel1);
            this.Controls.Add(this.chkVisible);
            this.Controls.Add(this.chkDisplayName);
            this.Controls.Add(this.btnDeleteAll);
            this.Controls.Add(this.colorPanel1);
            this.Controls.Add(this.map);
            this.Controls.Add(this.btnViewPreset);
            this.Controls.Add(this.btnUndo);
            this.Controls.Add(this.chkUseAsAreaName);
            this.Controls.Add(this.btnRedo);
            this.Controls.Add(this.lbl2);
            this.Controls.Add(this.btnMapType);
            this.DoubleBuffered = true;
            this.Name = "GeoFencePolygonEditorControl";
            this.Size = new System.Drawing.Size(641, 214);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public event Rename OnRenamed;

        private bool wasDragging = false;
        private bool changeHappened = true;

        public GeoFencePolygonEditorControl(SelvoRix.GPSFileSettings settings, SelvoRix.GeoFenceData data)
        {
            InitializeComponent();
            this.MinimumSize = this.Size;
            this.editManager = new EditManager<List<PointDoubleData>>();
            this.settings = settings;          
            
            NullDispatchControl control = new NullDispatchControl();
            controller = control;
            control.GPSController = new GPSHandler.MockGPSControl();

            GeoFence = data;
            map.LoadOverlays();
            btnMapType.MapTypes = settings.AllowedMapTypesCopy.ToArray();
            btnMapType.SelectedMapType = settings.SelectedMapType;
            btnMapType.OnMapTypeSelected += new MapTypeSelected(btnMapType_OnMapTypeSelected);
            btnViewPreset.Presets = settings.PresetsCopy.ToArray();
            btnViewPreset.OnPresetSelected += new GPSDisplay.PresetSelected(btnViewPreset_OnPresetSelected);

            this.map.Map.MouseDown += new MouseEventHandler(map_MouseDown);
            this.map.Map.MouseUp += new MouseEventHandler(map_MouseUp);
            this.map.Map.MouseMove += new MouseEventHandler(map_MouseMove);

            editManager.AddState(GeoFence.PointsDeepCopy);

            map.ShowStatusToolbar = false;
        }

    

        private void btnViewPreset_OnPresetSelected(ViewItem preset)
        {
            map.GoToPreset(preset);
        }

        void btnMapType_OnMapTypeSelected(SelvoRix.MapType mapType)
        {
            map.MapType = mapType;
        }

        private void UpdateSettings()
        {
            this.settings.RemoveGeofence(GeoFence);
            this.map.DispatchController = controller;
            this.map.LoadOverlays();
            this.settings.AddGeofence(GeoFence);
            this.map.AddRenderable((IRenderable)fenceEdit);
            btnMapType.MapTypes = settings.AllowedMapTypesCopy.ToArray();
            btnMapType.SelectedMapType = settings.SelectedMapType;
            btnViewPreset.Presets = this.settings.PresetsCopy.ToArray();
            map.Position = ((GeoFenceRenderable)fenceEdit).Center;
            chkDisplayName.Checked = GeoFence.ShouldRenderName;
        }

        private GeoFenceData data;
        private GeoFenceData GeoFence
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
                this.fenceEdit = new GeoFenceEdit(this.map.Map, this.data, true);
                colorPanel1.BackColor = data.Color;
                map.Position = ((GeoFenceRenderable)fenceEdit).Center;
                chkVisible.Checked = data.IsVisible;
                chkDisplayName.Enabled = data.IsVisible;
                chkDisplayName.Checked = data.ShouldRenderName;
                chkUseAsAreaName.Checked = data.IsAreaName;
            }
        }

        private GPSDisplay.IDispatchControl controller = null;
        private GeoFenceEdit fenceEdit;
        /// <summary>
        /// To add control points to the fence, the user can click on the map
        /// See map_MouseDown, map_MouseUp
        /// 
        /// To Drag the fence, the user left click and hold to move the fence
        /// around the map. On release, the new fence will be set to the screen
        /// See map_MouseDown, map_MouseUp and map_MouseMove
        /// 
        /// To Drag a control point on the fence, the user can left click and hold 
        /// the control point, moving the fence around the screen. On release,
        /// the new fence will be set to the screen.
        /// </summary>

        private SelvoRix.GPSFileSettings settings;
        private EditManager<List<PointDoubleData>> editManager;

        private IRenderable draggingVertex;
        PointLatLng translationOffset;

        private void map_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                List<IRenderable> hits =
                    map.HitTest(e.X, e.Y);
                if (hits.Count > 0)
                {
                    // dragging a handle, fence, or waypoint
                    draggingVertex = hits[0];
                    
                    //Translate the circle over to where the curser is. 
                    //Offset is present because we are centering the button.
                    PointLatLng loc = map.Map.FromLocalToLatLng(e.X, e.Y);
                    PointLatLng center = loc;
                    if (draggingVertex is GeoFenceEdit)
                    {
                        center = ((GeoFenceRenderable)(GeoFenceEdit)draggingVertex).Center;
                    }
                    translationOffset.Lat = loc.Lat - center.Lat;
                    translationOffset.Lng = center.Lng - loc.Lng;
                    map.Map.CanDragMap = false;
                }
            }
        }

        private void map_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                bool createVertex =
                !wasDragging && ((draggingVertex == null) || (!(draggingVertex is VertexHandle)));

                if (createVertex)
                {
                    // left clicking on upper or lower handles creates a
                    // new waypoint on the background fence.
                    // and if we drag a fence we must not create waypoint
                    changeHappened = true;
                    PointLatLng wpAtClick =
                        map.Map.FromLocalToLatLng(e.X, e.Y);
                    fenceEdit.AddVertex(wpAtClick);
                    this.Invalidate();
                }

                draggingVertex = null;
                map.Map.CanDragMap = true;
                if (changeHappened)
                {
                    this.editManager.AddState(GeoFence.PointsDeepCopy);
                }
                changeHappened = false;
            }
            //Delete points:
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                List<IRenderable> hits =
               fenceEdit.HitTest(e.X, e.Y);
                if (hits.Count > 0 && hits[0] is VertexHandle)
                {
                    popup.Items.Clear();
                    DeletePointMenuItem item = new DeletePointMenuItem("Delete Point", hits[0]);
                    item.Click += new EventHandler(deletePoint_Click);
                    popup.Items.Add(item);
                    var p = map.PointToScreen(new Point(e.X, e.Y));
                    popup.Show(p);
                }
            }
        }

        private void deletePoint_Click(object sender, EventArgs e)
        {
            DeletePointMenuItem item = (DeletePointMenuItem)sender;
            fenceEdit.RemovePoint(item.Vertex);
            this.editManager.AddState(GeoFence.PointsDeepCopy);
            map.Invalidate();
        }

        private void map_MouseMove(object sender, MouseEventArgs e)
        {
            if (draggingVertex != null)
            {
                wasDragging = true;
                changeHappened = true;
                PointLatLng point = map.Map.FromLocalToLatLng(e.X, e.Y);
                point.Offset(translationOffset);
                fenceEdit.ShiftVertex(draggingVertex, point);
                this.Invalidate();
            }
            else
            {
                wasDragging = map.Map.IsDragging;
                List<IRenderable> hits =
                map.HitTest(e.X, e.Y);
                if (hits.Count > 0)
                {
                    map.Map.CanDragMap = false;
                }
                else
                {
                    map.Map.CanDragMap = true;
                }
            }
        }

        private GPSDisplay.GPSMapControl map;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lbl2;
        private GPSDisplay.ViewPresetButton btnViewPreset;
        private GPSDisplay.MapTypeDropButton btnMapType;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnRedo;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnUndo;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnDeleteAll;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip popup;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkDisplayName;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkVisible;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private SelvoRix.ColorPanel colorPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkUseAsAreaName;

        public void SetFenceName(string name)
        {
            this.GeoFence.Name = name;
            this.Invalidate();
        }
        private void btnUndo_Click(object sender, EventArgs e)
        {
            //Undo last edit
            if (editManager.CanUndo())
            {
                //Returns last edit
                List<PointDoubleData> lastEdit = editManager.Undo();
                if (lastEdit != null)
                {
                    GeoFence.Points = lastEdit;
                    fenceEdit.UpdateVertices();
                    this.Invalidate();
                }
            }
        }

        private void btnRedo_Click(object sender, EventArgs e)
        {
            //Last edit undone, and we want to do it back
            if (editManager.CanRedo())
            {
                List<PointDoubleData> lastEdit = editManager.Redo();
                if (lastEdit != null)
                {
                    GeoFence.Points = lastEdit;
                    fenceEdit.UpdateVertices();
                    this.Invalidate();
                }
            }
        }

        #region ISettingsControl<GeoFenceData> Members

        public void SettingsToForm(GeoFenceData settingsObject)
        {
            this.GeoFence = settingsObject;
            this.UpdateSettings();
            Rectangle invalidateBounds = fenceEdit.InvadateBounds;
            if (invalidateBounds.Width > 0 && invalidateBounds.Height > 0)
            {
                RectLatLng bounds = GPSDisplay.Constants.LocalToGlobal(map.Map, invalidateBounds);
                map.Map.SetZoomToFitRect(bounds);
            }
        }

        public void FormToSettings(GeoFenceData settingsObject)
        {
            settingsObject.Points = GeoFence.Points;
            settingsObject.Name = GeoFence.name;
            settingsObject.Color = GeoFence.Color;
            settingsObject.IsVisible = GeoFence.IsVisible;
            settingsObject.ShouldRenderName = GeoFence.ShouldRenderName;
            settingsObject.IsAreaName = GeoFence.IsAreaName;
        }

        #endregion

        private void colorPanel1_Click(object sender, EventArgs e)
        {
            using (DispatchCore.Controls.SimpleAdobeColorPicker colorPicker = new DispatchCore.Controls.SimpleAdobeColorPicker(colorPanel1.BackColor))
            {

                DialogResult result = colorPicker.ShowDialog(this);

                if (result == DialogResult.OK)
                {
                    colorPanel1.BackColor = colorPicker.SelectedColor;
                    this.GeoFence.Color = colorPanel1.BackColor;
                    ((GeoFenceRenderable)fenceEdit).GeoFenceData = GeoFence;
                    this.Invalidate();
                }
            }
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            DialogResult result;
            result = ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(this, "Clear all fence points?", "Clear Fence", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                editManager.AddState(new List<PointDoubleData>());
                GeoFence.Points = new List<PointDoubleData>();
                fenceEdit.UpdateVertices();
                this.Invalidate();
            }
        }

        private void chkDisplayName_CheckedChanged(object sender, EventArgs e)
        {
            GeoFence.ShouldRenderName = this.chkDisplayName.Checked;
            map.Invalidate();
        }

        private void chkVisible_CheckedChanged(object sender, EventArgs e)
        {
            chkDisplayName.Enabled = chkVisible.Checked;
            GeoFence.IsVisible = chkVisible.Checked;
            map.Invalidate();
        }

        private void chkUseAsAreaName_CheckedChanged(object sender, EventArgs e)
        {
            GeoFence.IsAreaName = chkUseAsAreaName.Checked;
        }
    }
}
