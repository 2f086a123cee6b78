namespace SettingsEditor.UserControls
{
	partial class GeoFenceRouteEditorControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeoFenceRouteEditorControl));
			this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.spnWidthMiles = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
			this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.btnDeleteAll = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.chkDisplayName = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
			this.chkShowRoute = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
			this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.colorPick = new SelvoRix.ColorPanel();
			this.btnViewPreset = new GPSDisplay.ViewPresetButton();
			this.btnMapType = new GPSDisplay.MapTypeDropButton();
			this.map = new GPSDisplay.GPSMapControl();
			this.chkUseAsAreaName = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
			this.SuspendLayout();
			// 
			// kryptonLabel2
			// 
			this.kryptonLabel2.Location = new System.Drawing.Point(297, 8);
			this.kryptonLabel2.Name = "kryptonLabel2";
			this.kryptonLabel2.Size = new System.Drawing.Size(40, 20);
			this.kryptonLabel2.StateCommon.Image.Transparency = -1F;
			this.kryptonLabel2.StateDisabled.Image.Transparency = -1F;
			this.kryptonLabel2.StateNormal.Image.Transparency = -1F;
			this.kryptonLabel2.TabIndex = 9;
			this.kryptonLabel2.Values.Text = "Color";
			// 
			// spnWidthMiles
			// 
			this.spnWidthMiles.DecimalPlaces = 2;
			this.spnWidthMiles.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.spnWidthMiles.Location = new System.Drawing.Point(181, 34);
			this.spnWidthMiles.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.spnWidthMiles.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            131072});
			this.spnWidthMiles.Name = "spnWidthMiles";
			this.spnWidthMiles.Size = new System.Drawing.Size(97, 24);
			this.spnWidthMiles.StateCommon.Border.DrawBorders = ((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders)((((ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Top | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Bottom)
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Left)
            | ComponentFactory.Krypton.Toolkit.PaletteDrawBorders.Right)));
			this.spnWidthMiles.StateCommon.Border.Rounding = 3;
			this.spnWidthMiles.TabIndex = 15;
			this.spnWidthMiles.Value = new decimal(new int[] {
            25,
            0,
            0,
            131072});
			// 
			// kryptonLabel3
			// 
			this.kryptonLabel3.Location = new System.Drawing.Point(171, 8);
			this.kryptonLabel3.Name = "kryptonLabel3";
			this.kryptonLabel3.Size = new System.Drawing.Size(118, 20);
			this.kryptonLabel3.StateCommon.Image.Transparency = -1F;
			this.kryptonLabel3.StateDisabled.Image.Transparency = -1F;
			this.kryptonLabel3.StateNormal.Image.Transparency = -1F;
			this.kryptonLabel3.TabIndex = 9;
			this.kryptonLabel3.Values.Text = "Fence Width (miles)";
			// 
			// btnDeleteAll
			// 
			this.btnDeleteAll.Location = new System.Drawing.Point(578, 16);
			this.btnDeleteAll.Name = "btnDeleteAll";
			this.btnDeleteAll.OverrideDefault.Content.Image.Transparency = -1F;
			this.btnDeleteAll.OverrideFocus.Content.Image.Transparency = -1F;
			this.btnDeleteAll.Size = new System.Drawing.Size(63, 38);
			this.btnDeleteAll.StateCommon.Content.Image.Transparency = -1F;
			this.btnDeleteAll.StateDisabled.Content.Image.Transparency = -1F;
			this.btnDeleteAll.StateNormal.Content.Image.Transparency = -1F;
			this.btnDeleteAll.StatePressed.Content.Image.Transparency = -1F;
			this.btnDeleteAll.StateTracking.Content.Image.Transparency = -1F;
			this.btnDeleteAll.TabIndex = 18;
			this.toolTip1.SetToolTip(this.btnDeleteAll, "Clear points");
			this.btnDeleteAll.Values.Image = global::SettingsEditor.Properties.Resources.trashcan_delete;
			this.btnDeleteAll.Values.Text = "";
			this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
			// 
			// chkDisplayName
			// 
			this.chkDisplayName.Location = new System.Drawing.Point(9, 30);
			this.chkDisplayName.Name = "chkDisplayName";
			this.chkDisplayName.OverrideFocus.Image.Transparency = -1F;
			this.chkDisplayName.Size = new System.Drawing.Size(87, 20);
			this.chkDisplayName.StateCommon.Image.Transparency = -1F;
			this.chkDisplayName.StateDisabled.Image.Transparency = -1F;
			this.chkDisplayName.StateNormal.Image.Transparency = -1F;
			this.chkDisplayName.TabIndex = 19;
			this.chkDisplayName.Values.Text = "Show name";
			this.chkDisplayName.CheckedChanged += new System.EventHandler(this.chkDisplayName_CheckedChanged);
			// 
			// chkShowRoute
			// 
			this.chkShowRoute.Location = new System.Drawing.Point(9, 8);
			this.chkShowRoute.Name = "chkShowRoute";
			this.chkShowRoute.OverrideFocus.Image.Transparency = -1F;
			this.chkShowRoute.Size = new System.Drawing.Size(89, 20);
			this.chkShowRoute.StateCommon.Image.Transparency = -1F;
			this.chkShowRoute.StateDisabled.Image.Transparency = -1F;
			this.chkShowRoute.StateNormal.Image.Transparency = -1F;
			this.chkShowRoute.TabIndex = 19;
			this.chkShowRoute.Values.Text = "Show Route";
			this.chkShowRoute.CheckedChanged += new System.EventHandler(this.chkShowRoute_CheckedChanged);
			// 
			// kryptonLabel1
			// 
			this.kryptonLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.kryptonLabel1.Location = new System.Drawing.Point(9, 365);
			this.kryptonLabel1.Name = "kryptonLabel1";
			this.kryptonLabel1.Size = new System.Drawing.Size(207, 20);
			this.kryptonLabel1.StateCommon.Image.Transparency = -1F;
			this.kryptonLabel1.StateDisabled.Image.Transparency = -1F;
			this.kryptonLabel1.StateNormal.Image.Transparency = -1F;
			this.kryptonLabel1.TabIndex = 9;
			this.kryptonLabel1.Values.Text = "Click map to define points for route.";
			// 
			// colorPick
			// 
			this.colorPick.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("colorPick.BackgroundImage")));
			this.colorPick.Location = new System.Drawing.Point(298, 30);
			this.colorPick.Name = "colorPick";
			this.colorPick.Size = new System.Drawing.Size(42, 24);
			this.colorPick.TabIndex = 20;
			this.colorPick.Click += new System.EventHandler(this.colorPick_Click);
			// 
			// btnViewPreset
			// 
			this.btnViewPreset.BackColor = System.Drawing.Color.Transparent;
			this.btnViewPreset.Enabled = false;
			this.btnViewPreset.Location = new System.Drawing.Point(461, 8);
			this.btnViewPreset.Name = "btnViewPreset";
			this.btnViewPreset.Presets = new SelvoRix.GPSViewPreset[0];
			this.btnViewPreset.SelectedPreset = null;
			this.btnViewPreset.Size = new System.Drawing.Size(111, 69);
			this.btnViewPreset.TabIndex = 13;
			// 
			// btnMapType
			// 
			this.btnMapType.BackColor = System.Drawing.Color.Transparent;
			this.btnMapType.Location = new System.Drawing.Point(346, 8);
			this.btnMapType.MapTypes = new SelvoRix.MapType[0];
			this.btnMapType.Name = "btnMapType";
			this.btnMapType.SelectedMapType = default(SelvoRix.MapType);
			this.btnMapType.Size = new System.Drawing.Size(109, 69);
			this.btnMapType.TabIndex = 12;
			// 
			// map
			// 
			this.map.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.map.FocusOnHover = true;
			this.map.GPSHistoryEventMarker = ((System.Drawing.Image)(resources.GetObject("map.GPSHistoryEventMarker")));
			this.map.Location = new System.Drawing.Point(11, 78);
			this.map.MapType = default(SelvoRix.MapType);
			this.map.Mode = GMap.NET.AccessMode.ServerAndCache;
			this.map.Name = "map";
			this.map.Position = ((GMap.NET.PointLatLng)(resources.GetObject("map.Position")));
			this.map.ShowPlacemarkerRightClickOptions = false;
			this.map.ShowStatusToolbar = false;
			this.map.Size = new System.Drawing.Size(630, 284);
			this.map.TabIndex = 7;
			this.map.ToolTipMarker = null;
			this.map.Zoom = 10D;
			this.map.ZoomMax = 20;
			this.map.ZoomMin = 0;
			// 
			// chkUseAsAreaName
			// 
			this.chkUseAsAreaName.Location = new System.Drawing.Point(9, 52);
			this.chkUseAsAreaName.Name = "chkUseAsAreaName";
			this.chkUseAsAreaName.OverrideFocus.Image.Transparency = -1F;
			this.chkUseAsAreaName.Size = new System.Drawing.Size(158, 20);
			this.chkUseAsAreaName.StateCommon.Image.Transparency = -1F;
			this.chkUseAsAreaName.StateDisabled.Image.Transparency = -1F;
			this.chkUseAsAreaName.StateNormal.Image.Transparency = -1F;
			this.chkUseAsAreaName.TabIndex = 19;
			this.chkUseAsAreaName.Values.Text = "Use Fence as Area Name";
			this.chkUseAsAreaName.CheckedChanged += new System.EventHandler(this.chkUseAsAreaName_CheckedChanged);
			// 
			// GeoFenceRouteEditorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.colorPick);
			this.Controls.Add(this.chkShowRoute);
			this.Controls.Add(this.chkUseAsAreaName);
			this.Controls.Add(this.chkDisplayName);
			this.Controls.Add(this.btnDeleteAll);
			this.Controls.Add(this.spnWidthMiles);
			this.Controls.Add(this.btnViewPreset);
			this.Controls.Add(this.btnMapType);
			this.Controls.Add(this.kryptonLabel1);
			this.Controls.Add(this.kryptonLabel3);
			this.Controls.Add(this.kryptonLabel2);
			this.Controls.Add(this.map);
			this.Name = "GeoFenceRouteEditorControl";
			this.Size = new System.Drawing.Size(651, 388);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private GPSDisplay.GPSMapControl map;
		private GPSDisplay.ViewPresetButton btnViewPreset;
		private GPSDisplay.MapTypeDropButton btnMapType;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
		private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown spnWidthMiles;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
		private ComponentFactory.Krypton.Toolkit.KryptonButton btnDeleteAll;
		private System.Windows.Forms.ToolTip toolTip1;
		private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkDisplayName;
		private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkShowRoute;
		private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
		private SelvoRix.ColorPanel colorPick;
		private ComponentFactory.Krypton.Toolkit.KryptonCheckBox chkUseAsAreaName;
	}
}
