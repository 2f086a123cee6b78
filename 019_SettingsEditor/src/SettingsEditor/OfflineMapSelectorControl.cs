/*
 * Lets the user frame an area on a GPS map and tick map types from the MapType enum. OK and Cancel
 * only raise OnDialogButtonPressed, leaving the host to close the dialog and read the result.
 * Setting Settings moves the map to the file's map type and first preset. MapView turns the
 * visible pixel area into the latitude/longitude rectangle of the request.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;

namespace SettingsEditor
{
    /// <summary>
    /// Picks the region and the map types of an offline map request: the map's view is the region.
    /// </summary>
    public class OfflineMapSelectorControl : UserControl
    {
        private readonly GPSDisplay.GPSMapControl map = new GPSDisplay.GPSMapControl();
        private readonly CheckedListBox lstMapTypes = new CheckedListBox { Name = "lstMapTypes", Dock = DockStyle.Right, Width = 160, CheckOnClick = true };
        private SelvoRix.GPSFileSettings settings;

        public event DialogButtonPressed OnDialogButtonPressed;

        public OfflineMapSelectorControl()
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = "Cancel", Name = "btnCancel" };
            Button ok = new Button { Text = "OK", Name = "btnOK" };
            // The buttons close nothing themselves; a listener to OnDialogButtonPressed must act
            // on them.
            cancel.Click += (s, e) => Pressed(DialogButton.CANCEL);
            ok.Click += (s, e) => Pressed(DialogButton.OK);
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // The map fills whatever the right-docked list and the bottom button bar leave,
            // because it is added before them.
            map.Dock = DockStyle.Fill;
            map.ShowStatusToolbar = false;
            Controls.Add(map);
            Controls.Add(lstMapTypes);
            Controls.Add(buttons);
            lstMapTypes.Items.AddRange(Enum.GetValues(typeof(SelvoRix.MapType)).Cast<object>().ToArray());
        }

        private void Pressed(DialogButton btn)
        {
            if (OnDialogButtonPressed != null) OnDialogButtonPressed(btn);
        }

        public SelvoRix.MapType[] MapTypes
        {
            get { return lstMapTypes.CheckedItems.Cast<SelvoRix.MapType>().ToArray(); }
            set
            {
                // Ticks exactly the items found in value; null unticks them all.
                for (int i = 0; i < lstMapTypes.Items.Count; i++)
                    lstMapTypes.SetItemChecked(i, value != null && value.Contains((SelvoRix.MapType)lstMapTypes.Items[i]));
            }
        }

        /// <summary>
        /// The map starts on the settings' map type and first view preset; null leaves it as it is.
        /// </summary>
        public SelvoRix.GPSFileSettings Settings
        {
            get { return settings; }
            set
            {
                settings = value;
                if (value == null) return;
                map.MapType = value.SelectedMapType;
                // With no presets, the zoom and position stay as they were.
                SelvoRix.GPSViewPreset preset = value.PresetsCopy.FirstOrDefault();
                if (preset != null)
                {
                    map.Zoom = preset.zoom;
                    map.Position = new PointLatLng(preset.lat, preset.lon);
                }
            }
        }

        public PointLatLng MapPosition
        {
            get { return map.Position; }
        }

        public double MapZoom
        {
            get { return map.Zoom; }
        }

        public RectLatLng MapView
        {
            // Converts the whole control area, from pixel (0,0) to the map's width and height. The
            // region is therefore exactly what is visible and changes with the control's size.
            get { return map.LocalRectToLatLngRect(new Rectangle(Point.Empty, map.Size)); }
        }
    }
}
