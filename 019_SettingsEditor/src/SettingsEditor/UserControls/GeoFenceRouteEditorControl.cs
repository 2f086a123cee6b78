/*
 * Lets the user edit a route-shaped geofence on a map. A left click on empty map adds a route
 * point, and dragging an existing vertex moves it. The side controls set the fence's width, color,
 * visibility, name rendering and area-name flag. Every edit is written straight into the
 * GeoFenceRouteData held in routeData, while a GeoFenceRouteEdit built around that object draws
 * the fence and answers hit tests. SettingsToForm loads a fence, rebuilds the map and zooms to it;
 * FormToSettings copies the edited values onto a target object. The three mouse handlers share
 * dragVertex and wasDragging to tell a drag apart from a click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelvoRix;
using GPSHandler;
using GPSDisplay.MapGUI;
using GPSDisplay;
using ComponentFactory.Krypton.Toolkit;
using GMap.NET;


namespace SettingsEditor.UserControls
{
	public partial class GeoFenceRouteEditorControl : UserControl, ISettingsControl<GeoFenceRouteData>, ISettingsControl<GeoFenceData>
    {
        GeoFenceRouteData routeData;
		/// <summary>
		/// Renderable that draws and edits routeData; it is rebuilt each time the GeoFenceRouteData
		/// property is set.
		/// </summary>
		GeoFenceRouteEdit routeEdit;
		RouteRequestManager manager;
		GPSFileSettings settings;
		/// <summary>
		/// Vertex grabbed on MouseDown, or null; while it is set, MouseMove moves this vertex
		/// instead of the map.
		/// </summary>
		IRenderable dragVertex;
		/// <summary>
		/// Whether the map itself was being panned at the last MouseMove; MouseUp reads it to avoid
		/// adding a point after a pan.
		/// </summary>
		bool wasDragging;

		public GeoFenceRouteEditorControl(GPSFileSettings settings, RouteRequestManager manager, GeoFenceRouteData routeData)
			: base()
		{
			InitializeComponent();
			// The designer size becomes the floor, so the control never shrinks below its laid-out
			// controls.
			this.MinimumSize = this.Size;

			wasDragging = false;
			this.manager = manager;
			this.settings = settings;
			this.routeData = routeData;
			// Runs before the width spinner's ValueChanged is hooked, so loading the initial width
			// does not write back through spnWidthMiles_ValueChanged.
			UpdateSettings();

			map.Position = new PointLatLng(Constants.CENTER_OF_USA.X, Constants.CENTER_OF_USA.Y);
			map.Map.Zoom = 4;
			map.ShowPlacemarkerRightClickOptions = false;
			map.Map.MouseUp += new MouseEventHandler(map_MouseUp);
			map.Map.MouseDown += new MouseEventHandler(map_MouseDown);
			map.Map.MouseMove += new MouseEventHandler(map_MouseMove);

			btnMapType.OnMapTypeSelected += new GPSDisplay.MapTypeSelected(btnMapType_OnMapTypeSelected);
			btnMapType.MapTypes = settings.AllowedMapTypesCopy.ToArray();
			btnMapType.SelectedMapType = settings.SelectedMapType;

			btnViewPreset.OnPresetSelected += new GPSDisplay.PresetSelected(btnViewPreset_OnPresetSelected);

			spnWidthMiles.ValueChanged+=new EventHandler(spnWidthMiles_ValueChanged);

			map.ShowStatusToolbar = false;
		}

		void spnWidthMiles_ValueChanged(object sender, EventArgs e)
		{
			// Miles to kilometres: the default 0.25 miles gives 0.25 × 1.609344 ≈ 0.40 km.
			GeoFenceRouteData.SizeInKilometers = (float)spnWidthMiles.Value*1.609344;
			routeEdit.UpdateGeoFence();
			this.Invalidate();
		}

		public GeoFenceRouteData GeoFenceRouteData
		{
			get { return routeData; }
			set
			{
				routeData = value;
				routeEdit = new GeoFenceRouteEdit(map.Map, manager, routeData, true);
				routeEdit.GeoFenceRouteData = routeData;

				// Converted back to miles and clamped; the spinner allows only 0.05 to 1000 miles.
				SetSpinnerValue(spnWidthMiles, (decimal)(routeData.SizeInKilometers / 1.609344));
				colorPick.BackColor = routeData.Color;

                chkShowRoute.Checked = routeData.IsVisible;
				// A hidden route cannot render its name, so the name box is only usable while the
				// route is visible.
				chkDisplayName.Enabled = routeData.IsVisible;
				chkDisplayName.Checked = routeData.ShouldRenderName;
				chkUseAsAreaName.Checked = routeData.IsAreaName;
			}
		}

		void SetSpinnerValue(KryptonNumericUpDown spinner, decimal val)
		{
			// Clamps instead of assigning directly, because the spinner rejects values outside
			// Minimum..Maximum. For example, 0.02 km ≈ 0.012 miles is shown as 0.05.
			if(val < spinner.Minimum)
				spinner.Value = spinner.Minimum;
			else if(val > spinner.Maximum)
				spinner.Value = spinner.Maximum;
			else
				spinner.Value = val;
		}

		public void SetFenceName(string name)
		{
			this.GeoFenceRouteData.Name = name;
			map.Invalidate();
		}

		void btnViewPreset_OnPresetSelected(ViewItem preset)
		{
			map.GoToPreset(preset);
		}

		void btnMapType_OnMapTypeSelected(MapType mapType)
		{
			map.MapType = mapType;
		}

		void map_MouseMove(object sender, MouseEventArgs e)
		{
			wasDragging = map.Map.IsDragging;
			// When nothing is held, map panning is switched off while the cursor is over a hit, so
			// the next press grabs the vertex instead of moving the map.
			if(!wasDragging && dragVertex == null)
			{
				List<IRenderable> list = routeEdit.HitTest(e.X, e.Y);
				map.Map.CanDragMap = list.Count == 0;
			}
			else if(dragVertex != null)
			{
				PointLatLng ll = map.Map.FromLocalToLatLng(e.X, e.Y);
				routeEdit.ShiftVertex(dragVertex, ll);
				map.Map.Invalidate();
			}
		}

		void map_MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				List<IRenderable> dragVertices = routeEdit.HitTest(e.X, e.Y);
				if(dragVertices.Count > 0)
				{
					// Only the first hit is taken when vertices overlap.
					this.dragVertex = dragVertices[0];
				}
			}
		}

		void map_MouseUp(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				PointLatLng ptLatLng = map.Map.FromLocalToLatLng(e.X, e.Y);
				// A plain click adds a point; a release after panning adds nothing.
				if(!wasDragging &&
					dragVertex == null)
				{
					routeEdit.AddPoint(ptLatLng);
					this.map.Map.Invalidate();
				}
				else if(dragVertex != null)
				{
					routeEdit.ReleaseVertex(dragVertex, ptLatLng);
					dragVertex = null;
					this.map.Map.Invalidate();
				}
			}
		}

		private void UpdateSettings()
		{
			NullDispatchControl dispatch = new NullDispatchControl();
			// Removes the edited fence from settings while the overlays load, so they leave it
			// out; routeEdit draws it instead. It is put back only if it was present.
			bool oldGeofence = settings.RemoveGeofence(GeoFenceRouteData);
			map.DispatchController = dispatch;
			map.LoadOverlays();
			btnViewPreset.Presets = settings.PresetsCopy.ToArray();
			btnMapType.MapTypes = settings.AllowedMapTypesCopy.ToArray();
			if(oldGeofence)
			{
				settings.AddGeofence(GeoFenceRouteData);
			}
			// Re-running the setter builds a fresh routeEdit, which is then added to the map.
			GeoFenceRouteData = routeData;
			map.AddRenderable(routeEdit);
		}

		private void btnDeleteAll_Click(object sender, EventArgs e)
		{
			DialogResult result = KryptonMessageBox.Show(this, "Clear all points?", "Clear Points", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
			{
				// The emptied segment list is pushed into the renderable by UpdateGeoFence before
				// the repaint.
				GeoFenceRouteData.RouteSegmentsCopy = new List<RouteData>();
				routeEdit.UpdateGeoFence();
				map.Invalidate();
			}
		}

		private void btnUndo_Click(object sender, EventArgs e)
		{
		}

		private void btnRedo_Click(object sender, EventArgs e)
		{
		}

		private void chkDisplayName_CheckedChanged(object sender, EventArgs e)
		{
			GeoFenceRouteData.ShouldRenderName = chkDisplayName.Checked;
			map.Invalidate();
		}

		private void chkShowRoute_CheckedChanged(object sender, EventArgs e)
		{
            GeoFenceRouteData.IsVisible = chkShowRoute.Checked;
            chkDisplayName.Enabled = chkShowRoute.Checked;
		}

		public void FormToSettings(GeoFenceRouteData settingsObject)
		{
			settingsObject.SizeInKilometers = GeoFenceRouteData.SizeInKilometers;
			settingsObject.Color = GeoFenceRouteData.Color;
			settingsObject.Points = GeoFenceRouteData.Points;
			settingsObject.RouteSegmentsCopy = GeoFenceRouteData.RouteSegmentsCopy;
			settingsObject.ShouldRenderName = GeoFenceRouteData.ShouldRenderName;
            settingsObject.IsVisible = GeoFenceRouteData.IsVisible;
			settingsObject.isAreaName = GeoFenceRouteData.IsAreaName;
		}

		public void SettingsToForm(GeoFenceRouteData settingsObject)
		{
			GeoFenceRouteData = settingsObject;
			UpdateSettings();

			Rectangle rect = routeEdit.InvadateBounds;
			// An empty route has a zero-size bounds rectangle, so the current view is kept.
			if(rect.Width > 0 &&
				rect.Height > 0)
			{
				RectLatLng extendedRect = Constants.LocalToGlobal(map.Map, rect);
				map.Map.SetZoomToFitRect(extendedRect);
			}
		}

		// A GeoFenceNode holds its fence as GeoFenceData; this editor is only given route fences.
		void ISettingsControl<GeoFenceData>.FormToSettings(GeoFenceData settingsObject)
		{
			// Any other GeoFenceData subtype makes this cast throw InvalidCastException.
			FormToSettings((GeoFenceRouteData)settingsObject);
		}

		void ISettingsControl<GeoFenceData>.SettingsToForm(GeoFenceData settingsObject)
		{
			SettingsToForm((GeoFenceRouteData)settingsObject);
		}

		private void colorPick_Click(object sender, EventArgs e)
		{
			using(DispatchCore.Controls.SimpleAdobeColorPicker form = new DispatchCore.Controls.SimpleAdobeColorPicker(colorPick.BackColor))
			{
				DialogResult res = form.ShowDialog(this);
				// Cancelling the picker leaves the fence color unchanged.
				if(res == DialogResult.OK)
				{
					colorPick.BackColor = form.SelectedColor;
					GeoFenceRouteData.Color = colorPick.BackColor;
					routeEdit.UpdateGeoFence();
					this.Invalidate();
				}
			}
		}

		private void chkUseAsAreaName_CheckedChanged(object sender, EventArgs e)
		{
			GeoFenceRouteData.IsAreaName = chkUseAsAreaName.Checked;
		}
    }
}
