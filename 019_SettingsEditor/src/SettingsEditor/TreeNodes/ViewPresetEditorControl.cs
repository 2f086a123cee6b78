/*
 * Edits one map view preset through a name box and a map. The map opens at the preset's centre and
 * zoom, in the map type chosen in the GPS settings. The user pans and zooms the map, and
 * FormToSettings then stores the map's current centre and zoom, so the preset records the view as
 * the user left it rather than typed-in values.
 */
using System.Drawing;
using System.Windows.Forms;
using GMap.NET;
using SelvoRix;

namespace SettingsEditor.TreeNodes
{
    /// <summary>
    /// A map view preset: its name and the map's centre and zoom as the user leaves them.
    /// </summary>
    public class ViewPresetEditorControl : UserControl, ISettingsControl<GPSViewPreset>
    {
        private readonly TextBox txtName = new TextBox { Name = "txtName", Location = new Point(60, 8), Width = 250 };
        private readonly GPSDisplay.GPSMapControl map = new GPSDisplay.GPSMapControl();

        public ViewPresetEditorControl(GPSFileSettings settings, GPSViewPreset preset)
        {
            Size = new Size(600, 420);
            Controls.Add(new Label { Text = "Name:", Location = new Point(8, 11), Width = 50 });
            Controls.Add(txtName);
            map.Location = new Point(0, 40);
            map.Size = new Size(600, 380);
            map.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            map.ShowStatusToolbar = false;
            // The map type is read once, at construction, so a later change in the settings does
            // not reach this control.
            map.MapType = settings.SelectedMapType;
            Controls.Add(map);
        }

        /// <summary>
        /// Changes only the text box; the preset keeps its old name until FormToSettings runs.
        /// </summary>
        public void SetNameField(string name)
        {
            txtName.Text = name;
        }

        public void SettingsToForm(GPSViewPreset settingsObject)
        {
            txtName.Text = settingsObject.presetName;
            map.Zoom = settingsObject.zoom;
            map.Position = new PointLatLng(settingsObject.lat, settingsObject.lon);
        }

        public void FormToSettings(GPSViewPreset settingsObject)
        {
            settingsObject.presetName = txtName.Text;
            settingsObject.lat = map.Position.Lat;
            settingsObject.lon = map.Position.Lng;
            settingsObject.zoom = map.Zoom;
        }
    }
}
