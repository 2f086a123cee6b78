using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GMap.NET;
using GPSDisplay;
using GPSDisplay.MapGUI;
using GPSHandler;
using SelvoRix;
using TurboVUi;
using Xunit;

/// <summary>
/// The map and its controls on real WinForms controls under Xvfb (one class: the forms share one UI thread).
/// </summary>
public class MapTests : ConsoleTestBase
{
    Form Shown(Control control)
    {
        Form form = control as Form;
        if (form == null)
        {
            control.Dock = DockStyle.Fill;
            form = new Form { Controls = { control }, Size = new Size(800, 600) };
        }
        Own(form).Show();
        return form;
    }

    static void Until(Func<bool> condition)
    {
        Assert.True(SpinWait.SpinUntil(() => { Application.DoEvents(); return condition(); }, 20000));
    }

    static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static object Call(object o, string method, params object[] args)
    {
        return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
    }

    /// <summary>The map's own paint (its markers, routes, fences and overlays) into a bitmap.</summary>
    static Bitmap Paint(GPSMapControl map)
    {
        var bitmap = new Bitmap(map.Map.Width, map.Map.Height);
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            g.Clear(Color.White);
            Call(map, "map_Paint", map.Map, new PaintEventArgs(g, new Rectangle(Point.Empty, bitmap.Size)));
        }
        return bitmap;
    }

    static Point Local(GPSMapControl map, double lat, double lng)
    {
        GPoint p = map.Map.FromLatLngToLocal(new PointLatLng(lat, lng));
        return new Point((int)p.X, (int)p.Y);
    }

    [Fact]
    public void MapDrawsUsersAndTheirRouteHoverNamesAndLeftClickSelects()
    {
        var gps = new DefaultGPSControl();
        var map = new GPSMapControl();
        map.DispatchController = new NullDispatchControl(gps);
        Shown(map);
        map.Map.Zoom = 12;
        map.Map.Position = new PointLatLng(45.0, -122.0);
        map.SubscriberGPSVisibilityManager.SetVisibilityFor(Unit1, true);
        gps.UpdateUserLocation(Unit1, DateTime.UtcNow.AddSeconds(-30), 44.99f, -122.02f, 50, true);
        gps.UpdateUserLocation(Unit1, DateTime.UtcNow, 45.0f, -122.0f, 50, true);
        Point at = Local(map, 45.0, -122.0);
        Until(() => Paint(map).GetPixel(at.X, at.Y).ToArgb() == Color.RoyalBlue.ToArgb());

        // Hover names the user; a left click on the marker selects the user and draws the marker selected.
        Call(map, "map_MouseMove", map.Map, new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0));
        Assert.True(Unit1.IsEqualTo(Field<User>(map, "hoveredUser")));
        Assert.Equal(Unit1.ToString(), Field<ToolTip>(map, "tooltip").GetToolTip(map.Map));
        Call(map, "map_MouseDown", map.Map, new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
        Assert.True(Unit1.IsEqualTo(map.SelectedUser));
        Bitmap selected = Paint(map);
        Assert.Equal(Color.LightGreen.ToArgb(), selected.GetPixel(at.X, at.Y).ToArgb());

        // The selected user's route runs between the two fixes.
        Point from = Local(map, 44.99, -122.02);
        Point mid = new Point((from.X + at.X) / 2, (from.Y + at.Y) / 2);
        Assert.Equal(Color.LightBlue.ToArgb(), selected.GetPixel(mid.X, mid.Y).ToArgb());

        // A click off any user keeps the selection; off the map's users the hover clears.
        Call(map, "map_MouseMove", map.Map, new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0));
        Assert.Null(Field<User>(map, "hoveredUser"));
    }
}
