using System.Windows.Forms;
using SelvoRix;

namespace GPSDisplay
{
    /// <summary>
    /// A GPSMapControl (Map) under a bar with the map type and view preset buttons, as the Quick Map wires
    /// them: picking a type or preset changes the map.
    /// </summary>
    public class FullGPSControl : UserControl
    {
        private readonly GPSMapControl map = new GPSMapControl();
        private readonly MapTypeDropButton btnMapTypes = new MapTypeDropButton();
        private readonly ViewPresetButton btnViewPresets = new ViewPresetButton();

        public FullGPSControl()
        {
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34, BackColor = System.Drawing.Color.Transparent };
            btnMapTypes.Size = btnViewPresets.Size = new System.Drawing.Size(110, 30);
            bar.Controls.Add(btnMapTypes);
            bar.Controls.Add(btnViewPresets);
            map.Dock = DockStyle.Fill;
            Controls.Add(map);
            Controls.Add(bar);
            btnMapTypes.OnMapTypeSelected += type => map.MapType = type;
            btnViewPresets.OnPresetSelected += preset => map.GoToPreset(preset);
        }

        public GPSMapControl Map
        {
            get { return map; }
        }

        public IDispatchControl DispatchController
        {
            get { return map.DispatchController; }
            set { map.DispatchController = value; }
        }

        public MapType SelectedMapType
        {
            get { return btnMapTypes.SelectedMapType; }
            set { btnMapTypes.SelectedMapType = value; }
        }

        public MapType[] MapTypes
        {
            get { return btnMapTypes.MapTypes; }
            set { btnMapTypes.MapTypes = value; }
        }

        public GPSViewPreset[] ViewPresets
        {
            get { return btnViewPresets.Presets; }
            set { btnViewPresets.Presets = value; }
        }
    }
}
