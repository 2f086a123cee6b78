using System;
using System.Drawing;
using System.Windows.Forms;
using GPSDisplay.MapGUI;
using SelvoRix;

namespace GPSDisplay
{
    /// <summary>
    /// Base of the small OK/Cancel dialogs: a table of labelled fields above the two buttons.
    /// </summary>
    public class FieldsDialog : Form
    {
        private readonly TableLayoutPanel table = new TableLayoutPanel();

        public FieldsDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            Size = new Size(320, 220);
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected T AddField<T>(string label, T control) where T : Control
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            control.Dock = DockStyle.Fill;
            table.Controls.Add(control);
            return control;
        }
    }

    /// <summary>
    /// Asks how many hours of history a quick report examines.
    /// </summary>
    public class QuickReportsTimeDialog : FieldsDialog
    {
        private readonly NumericUpDown hours;

        public QuickReportsTimeDialog()
        {
            hours = AddField("Hours of history", new NumericUpDown { Minimum = 1, Maximum = 720, Value = 24 });
        }

        public int HoursHistoryToExamine
        {
            get { return (int)hours.Value; }
        }
    }

    /// <summary>
    /// Asks how many nearest users to find.
    /// </summary>
    public class FindNearestDialog : FieldsDialog
    {
        private readonly NumericUpDown users;

        public FindNearestDialog()
        {
            users = AddField("Users to find", new NumericUpDown { Minimum = 1, Maximum = 100, Value = 1 });
        }

        public int UsersToFind
        {
            get { return (int)users.Value; }
        }
    }

    /// <summary>
    /// Name, bubble, radius (in the map's distance unit) and opacity of a new placemarker; changes show on the
    /// preview marker at once.
    /// </summary>
    public class AddPlacemarkerDialog : FieldsDialog
    {
        private readonly GPSMapControl map;
        private readonly LabeledMarkerGUI marker;
        private readonly TextBox name;
        private readonly ComboBox bubble;
        private readonly NumericUpDown radius;
        private readonly NumericUpDown opacity;

        public AddPlacemarkerDialog(GPSMapControl map, LabeledMarkerGUI marker)
        {
            this.map = map;
            this.marker = marker;
            Text = "Add Place Marker";
            name = AddField("Name", new TextBox());
            bubble = AddField("Marker", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            foreach (MapBubble b in Enum.GetValues(typeof(MapBubble)))
                bubble.Items.Add(b);
            bubble.SelectedItem = MapBubble.RED;
            radius = AddField("Radius", new NumericUpDown { DecimalPlaces = 2, Minimum = 0, Maximum = 1000, Increment = 0.1m });
            opacity = AddField("Opacity", new NumericUpDown { DecimalPlaces = 2, Minimum = 0, Maximum = 1, Increment = 0.1m, Value = 1 });
            name.TextChanged += (s, e) => Preview();
            radius.ValueChanged += (s, e) => Preview();
        }

        private void Preview()
        {
            marker.Text = DisplayName;
            if (marker.Tag is PlacemarkerDataWrapper && ((PlacemarkerDataWrapper)marker.Tag).fenceLogic != null)
                marker.Radius = DistanceConvertUtil.GetConvertFor(DistanceUnit.Kilometer).Convert(Radius, map.DispatchController.GPSController.DistanceConversion.OutputUnits);
            map.Map.Invalidate();
        }

        public new double Opacity { get { return (double)opacity.Value; } }
        public double Radius { get { return (double)radius.Value; } }
        public MapBubble SelectedMapBubble { get { return (MapBubble)bubble.SelectedItem; } }
        public string DisplayName { get { return name.Text; } }
    }
}
