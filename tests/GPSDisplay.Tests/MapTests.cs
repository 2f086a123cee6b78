using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DispatchCore.Gateways;
using DispatchCore.UserManager;
using GMap.NET;
using GPSDisplay;
using GPSDisplay.MapGUI;
using GPSHandler;
using SelvoRix;
using TurboVUi;
using GatewayStandIn;
using Xunit;

/// <summary>
/// The map and its controls on real WinForms controls under Xvfb (one class: the forms share one UI thread).
/// </summary>
[Collection("Console")]
public class MapTests : GuiTestBase
{
    /// <summary>The map's own paint (its markers, routes, fences and overlays) into a bitmap.</summary>
    static Bitmap Paint(GPSMapControl map)
    {
        // Sized to the map control, so points from Local index the bitmap directly.
        var bitmap = new Bitmap(map.Map.Width, map.Map.Height);
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            g.Clear(Color.White);
            // The clip rectangle covers the whole bitmap, and the white background means any other
            // colour at a sampled pixel was drawn by the handler.
            Call(map, "map_Paint", map.Map, new PaintEventArgs(g, new Rectangle(Point.Empty, bitmap.Size)));
        }
        return bitmap;
    }

    // A shown map at zoom 10 over (45, -122), where the editor tests place their handles.
    GPSMapControl EditorMap()
    {
        var map = new GPSMapControl();
        Shown(map);
        // Local's conversions depend on these two settings, so the editor tests' handle pixels
        // only match their lat/lng once both are set.
        map.Map.Zoom = 10;
        map.Map.Position = new PointLatLng(45.0, -122.0);
        return map;
    }

    static Point Local(GPSMapControl map, double lat, double lng)
    {
        // The X and Y casts truncate, so a point can land up to a pixel off the exact projection.
        GPoint p = map.Map.FromLatLngToLocal(new PointLatLng(lat, lng));
        return new Point((int)p.X, (int)p.Y);
    }

    [Fact]
    public void MapDrawsItsDataHoverNamesAndLeftClickSelects()
    {
        // A solid orange 20x20 PNG, so any pixel inside the image overlay samples orange.
        string png = System.IO.Path.Combine(dir, "overlay.png");
        using (var image = new Bitmap(20, 20))
        {
            using (Graphics g = Graphics.FromImage(image)) g.Clear(Color.Orange);
            image.Save(png);
        }
        // Rectangle from 45.02 to 45.04 and from -122.08 to -122.05, sampled later at its centre
        // (45.03, -122.065) with its name turned off.
        var fence = new GeoFenceData("Yard", Color.Purple, new[] { new PointDoubleData(45.02, -122.08), new PointDoubleData(45.04, -122.08), new PointDoubleData(45.04, -122.05), new PointDoubleData(45.02, -122.05) }) { ShouldRenderName = false };
        // One segment along latitude 44.96 from -122.08 to -122.04, sampled later at -122.06 on
        // the line.
        var road = new GeoFenceRouteData("Road", Color.Olive, new[] { new RouteData(new List<PointDoubleData> { new PointDoubleData(44.96, -122.08), new PointDoubleData(44.96, -122.04) }) }, 0.25);
        // Corners at (45.04, -121.96) and (45.02, -121.93), whose middle (45.03, -121.945) is
        // sampled later.
        var overlay = new ImageOverlayData(png, new PointDoubleData(45.04, -121.96), new PointDoubleData(45.02, -121.93));
        var settings = new GPSFileSettings(null, null, new[] { fence, road }, new[] { overlay });
        var gps = new DefaultGPSControl(settings, new DispatchSubscriberList(new GatewaySubscriberList()), new NullReverseGeocoder(), dir);
        var map = new GPSMapControl();
        // Assigning DispatchController is what ties the map to this engine's events (see Listens
        // below).
        map.DispatchController = new NullDispatchControl(gps);
        Shown(map);
        map.Map.Zoom = 12;
        map.Map.Position = new PointLatLng(45.0, -122.0);
        map.SubscriberGPSVisibilityManager.SetVisibilityFor(Unit1, true);
        // Two fixes 30 seconds apart give Unit1 a route from (44.99, -122.02) to (45, -122),
        // checked later at its midpoint.
        gps.UpdateUserLocation(Unit1, DateTime.UtcNow.AddSeconds(-30), 44.99f, -122.02f, 50, true);
        gps.UpdateUserLocation(Unit1, DateTime.UtcNow, 45.0f, -122.0f, 50, true);
        Point at = Local(map, 45.0, -122.0);
        // The marker appears asynchronously; until the dot is RoyalBlue at the latest fix, the
        // later samples could see a half-updated map.
        Until(() => Paint(map).GetPixel(at.X, at.Y).ToArgb() == Color.RoyalBlue.ToArgb());

        // The fence, the route fence, the image overlay and a placemarker's bubble (above its point) at their data.
        gps.AddPlacemarker(new PlacemarkerData { lat = 44.97, lng = -122.0, imageEnum = MapBubble.RED, opacity = 1 });
        // In each tuple, Item1 and Item2 give the point, Item3 a vertical pixel offset and Item4
        // the expected colour. The bubble is sampled 12 pixels up because it is drawn above its
        // point.
        Bitmap drawn = Paint(map);
        foreach (var item in new[] { Tuple.Create(45.03, -122.065, 0, Color.Purple), Tuple.Create(44.96, -122.06, 0, Color.Olive), Tuple.Create(45.03, -121.945, 0, Color.Orange), Tuple.Create(44.97, -122.0, -12, Color.Red) })
        {
            Point p = Local(map, item.Item1, item.Item2);
            Assert.Equal(item.Item4.ToArgb(), drawn.GetPixel(p.X, p.Y + item.Item3).ToArgb());
        }

        // Hover names the user; a left click on the marker selects the user and draws the marker selected.
        Call(map, "map_MouseMove", map.Map, new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0));
        // The move handler records the user under the pointer and sets the tooltip to that user's
        // text.
        Assert.True(Unit1.IsEqualTo(Field<User>(map, "hoveredUser")));
        Assert.Equal(Unit1.ToString(), Field<ToolTip>(map, "tooltip").GetToolTip(map.Map));
        Call(map, "map_MouseDown", map.Map, new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
        Assert.True(Unit1.IsEqualTo(map.SelectedUser));
        Bitmap selected = Paint(map);
        // The selected marker's centre changes from RoyalBlue to LightGreen.
        Assert.Equal(Color.LightGreen.ToArgb(), selected.GetPixel(at.X, at.Y).ToArgb());

        // The selected user's route runs between the two fixes.
        Point from = Local(map, 44.99, -122.02);
        // The screen midpoint of the two fixes, using integer division, where the straight route
        // line is expected.
        Point mid = new Point((from.X + at.X) / 2, (from.Y + at.Y) / 2);
        Assert.Equal(Color.LightBlue.ToArgb(), selected.GetPixel(mid.X, mid.Y).ToArgb());

        // A click off any user keeps the selection; off the map's users the hover clears.
        Call(map, "map_MouseMove", map.Map, new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0));
        // (5, 5) sits at the control's corner, far from the marker near the centre, so the hover
        // becomes null.
        Assert.Null(Field<User>(map, "hoveredUser"));
    }

    /// <summary>Whether any event of the engine or of its status or visibility manager calls into the map.</summary>
    static bool Listens(IGPSControl gps, GPSMapControl map)
    {
        // Reads each private instance field declared on the three objects' runtime types and keeps
        // those holding delegates, which is where field-like events store their handlers. It then
        // splits multicast delegates into single handlers and looks for one whose target is the
        // map. Handlers on a closure object rather than on the map itself would not count.
        return new object[] { gps, gps.SubscriberGPSStatusManager, gps.SubscriberGPSVisibilityManager }
            .SelectMany(o => o.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Select(f => f.GetValue(o)).OfType<Delegate>())
            .SelectMany(d => d.GetInvocationList()).Any(h => h.Target == map);
    }

    [Fact]
    public void AMapLeavesAnEnginesEventsWhenGivenAnotherAndWhenDisposed()
    {
        // Each call builds a fresh engine with no fences or overlays, so the two engines share
        // nothing.
        Func<DefaultGPSControl> engine = () => new DefaultGPSControl(new GPSFileSettings(null, null, new GeoFenceData[0], new ImageOverlayData[0]), new DispatchSubscriberList(new GatewaySubscriberList()), new NullReverseGeocoder(), dir);
        DefaultGPSControl first = engine(), second = engine();
        var map = new GPSMapControl { DispatchController = new NullDispatchControl(first) };
        Assert.True(Listens(first, map));
        // Switching controllers must unsubscribe from the first engine, or the old engine would
        // keep calling into this map.
        map.DispatchController = new NullDispatchControl(second);
        Assert.False(Listens(first, map));
        Assert.True(Listens(second, map));
        map.Dispose();
        Assert.False(Listens(second, map));
    }

    /// <summary>Runs the action and pumps until a message box shows; closes it and returns its text.</summary>
    static string MessageOf(Action action)
    {
        // Uses Boxed's default answer, Cancel, to close the box.
        return Boxed(action, true);
    }

    /// <summary>A geocoder that knows one street (no geocoding service is reachable here).</summary>
    class OneStreet : IReverseGeocoder
    {
        /// <summary>
        /// The reverse lookup always throws, and the forward lookup knows only the exact street "1
        /// Main St", at (45, -122). Any other address gives null.
        /// </summary>
        public Address LocationToAddress(GeocodeAccuracyHint hint, Location loc) { throw new GeocodingException("Failed to contact server."); }
        public Location AddressToLocation(Address a) { return a.Street == "1 Main St" ? new Location(45.0, -122.0) : null; }
    }

    [Fact]
    public void AddressLookupListsVisibleSubscribersByDistanceAndShowsTheGeocoderFailure()
    {
        var gps = new DefaultGPSControl(new GPSFileSettings(), new DispatchSubscriberList(new GatewaySubscriberList()), new OneStreet(), "");
        var map = new GPSMapControl { DispatchController = new NullDispatchControl(gps) };
        Shown(map);
        // Parsed from number 1003 and name "Unit 3".
        User unit3 = Gateway.ParseSubscriber("1003:Unit 3");
        gps.UpdateUserLocation(Unit1, DateTime.UtcNow, 46.0f, -121.0f, 50, true);
        gps.UpdateUserLocation(Unit2, DateTime.UtcNow, 45.1f, -122.0f, 50, true);
        // Unit 3 sits exactly on the looked-up location, so it would sort first if shown; hiding
        // it tests the visibility filter, not the ordering.
        gps.UpdateUserLocation(unit3, DateTime.UtcNow, 45.0f, -122.0f, 50, true);
        // Visibility becomes true on its own after the fix; waiting keeps the later hide from
        // being overwritten.
        Until(() => map.SubscriberGPSVisibilityManager.IsVisible(unit3));
        map.SubscriberGPSVisibilityManager.SetVisibilityFor(unit3, false);

        // Find Address on the map's menu; the typed street's location orders the visible users (Unit 3 is hidden).
        Call(map, "findAddressItem_Click", null, EventArgs.Empty);
        var form = Own(Field<AddressLookupForm>(map, "addressLookupForm"));
        form.Street = "1 Main St";
        Call(form, "findAddressBtn_Click", null, EventArgs.Empty);
        var rows = Field<XPTable.Models.TableModel>(form, "tableModel").Rows;
        Func<string> order = () => string.Join(",", rows.Cast<SubscriberDistanceRow>().Select(r => r.ToUser.ToString()));
        // Unit2 is 0.1° of latitude (about 11 km) away, and Unit1 at (46, -121) is much farther,
        // so Unit2 comes first.
        Until(() => order() == Unit2 + "," + Unit1);
        // Moving Unit1 to 45.01 (about 1 km away) must reorder the table without another search.
        gps.UpdateUserLocation(Unit1, DateTime.UtcNow, 45.01f, -122.0f, 50, true);
        Until(() => order() == Unit1 + "," + Unit2);

        // The console's geocoder (CloudMade) has no forward lookup: its failure ends in the form's message.
        var failing = Own(new AddressLookupForm(new CloudMadeReverseGeocoder(), gps.SubscriberGPSStatusManager, new MileUnitConverter(), map.SubscriberGPSVisibilityManager));
        failing.Show();
        Assert.Equal("Could not get location of address.", MessageOf(() => Call(failing, "findAddressBtn_Click", null, EventArgs.Empty)));
        Assert.Null(failing.AddressLocation);
    }

    [Fact]
    public void WhatsThisAddressWithNoAddressFoundMeasuresFromTheClickedPoint()
    {
        // OneStreet's reverse lookup throws, which drives the form down its no-address path.
        var gps = new DefaultGPSControl(new GPSFileSettings(), new DispatchSubscriberList(new GatewaySubscriberList()), new OneStreet(), "");
        var map = new GPSMapControl { DispatchController = new NullDispatchControl(gps) };
        Shown(map);
        map.Map.Zoom = 12;
        map.Map.Position = new PointLatLng(45.0, -122.0);
        gps.UpdateUserLocation(Unit1, DateTime.UtcNow, 45.0f, -122.0f, 50, true);
        Until(() => map.SubscriberGPSVisibilityManager.IsVisible(Unit1));

        // Right-click about 1 km (0.62 miles) north of the user, then "What's this address?".
        Point click = Local(map, 45.009, -122.0);
        // Releasing the right button at the click point is what opens rightclickPopup for that
        // spot.
        Call(map, "map_MouseUp", map.Map, new MouseEventArgs(MouseButtons.Right, 1, click.X, click.Y, 0));
        var popup = Field<ContextMenuStrip>(map, "rightclickPopup");
        popup.Items.OfType<GeocodeMenuItem>().Single().PerformClick();
        // Closing the popup keeps it from staying open over the tests that follow.
        popup.Close();
        var rows = Field<XPTable.Models.TableModel>(Own(Field<AddressLookupForm>(map, "addressLookupForm")), "tableModel").Rows;
        Until(() => rows.Count == 1);
        // Cell 1 holds the distance as a double; the range allows for the pixel truncation in
        // Local.
        Assert.InRange((double)rows[0].Cells[1].Data, 0.55, 0.7);
    }

    [Fact]
    public void AMovingMarkerRepaintsAllItDrawsAtBothPlaces()
    {
        var gps = new DefaultGPSControl(new GPSFileSettings(), new DispatchSubscriberList(new GatewaySubscriberList()), new NullReverseGeocoder(), dir);
        var map = new GPSMapControl { DispatchController = new NullDispatchControl(gps) };
        Shown(map);
        map.Map.Zoom = 12;
        map.Map.Position = new PointLatLng(45.0, -122.0);
        // A single 30-second-old fix, so only the dot and its name are drawn, with no route.
        gps.UpdateUserLocation(Unit1, DateTime.UtcNow.AddSeconds(-30), 45.0f, -122.0f, 50, true);
        Point from = Local(map, 45.0, -122.0), to = Local(map, 45.0, -121.99);
        Until(() => Paint(map).GetPixel(from.X, from.Y).ToArgb() == Color.RoyalBlue.ToArgb());
        Bitmap before = Paint(map);

        // Every pixel the move changes (the dot and its name, at both places) lies in what the map invalidates.
        var invalid = new Region(Rectangle.Empty);
        map.Map.Invalidated += (s, e) => invalid.Union(e.InvalidRect);
        // 0.01° east is about 29 pixels at zoom 12, since 256·2^12 pixels span 360°.
        gps.UpdateUserLocation(Unit1, DateTime.UtcNow, 45.0f, -121.99f, 50, true);
        Until(() => Paint(map).GetPixel(to.X, to.Y).ToArgb() == Color.RoyalBlue.ToArgb());
        Bitmap after = Paint(map);
        // The box runs from 100 pixels left of the old dot to 100 right of the new one, and 50
        // pixels above and below, to take in both dots and their names. Each pixel must either be
        // unchanged or lie in an invalidated rectangle.
        for (int x = from.X - 100; x < to.X + 100; x++)
            for (int y = from.Y - 50; y < from.Y + 50; y++)
                Assert.True(before.GetPixel(x, y) == after.GetPixel(x, y) || invalid.IsVisible(x, y), x + "," + y);
    }

    [Fact]
    public void SimulationWalksItsUsersOnTheMapAndAClickTogglesAnEmergency()
    {
        var form = Shown(new SimulationForm(new GPSFileSettings()));
        var shown = Field<Dictionary<GPSUser, GPSUserGUIData>>(Field<GPSMapControl>(form, "gpsMapControl1"), "gpsUserMap");
        // Reads the marker positions under a lock on the dictionary itself.
        Func<string> positions = () => { lock (shown) return string.Join(";", shown.Values.Select(d => d.UserMarker.Position)); };
        // The simulation starts with ten users.
        Until(() => shown.Count == 10);
        string start = positions();
        // The first click starts the simulation, and the second click below stops it before the
        // emergency click.
        Call(form, "btnSimOn_Click", null, EventArgs.Empty);
        Until(() => positions() != start);
        Call(form, "btnSimOn_Click", null, EventArgs.Empty);
        Call(form, "gpsMapControl1_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
        // The form's click handler, called with the point (10, 10), leaves exactly one marker in
        // emergency mode.
        Assert.Single(shown.Values, d => d.UserMarker.EmergencyMode);
    }

    [Fact]
    public void StatusControlListsSubscribersFiltersAndRaisesDoubleClick()
    {
        var gps = new DefaultGPSControl();
        gps.UpdateUserLocation(Unit1, DateTime.UtcNow, 45.0f, -122.0f, 50, true);
        gps.UpdateUserLocation(Unit2, DateTime.UtcNow, 46.0f, -121.0f, 50, true);
        var control = new SubscriberGPSStatusControl(gps.SubscriberGPSStatusManager, new MileUnitConverter());
        Shown(control);
        var rows = Field<XPTable.Models.TableModel>(control, "tableModel").Rows;
        // One row for each user with a fix.
        Assert.Equal(2, rows.Count);

        // The filter text "2" leaves Unit2's row only, and "1001" leaves Unit1's row.
        Call(control, "FilterRows", "2");
        Assert.True(Unit2.IsEqualTo(((GPSStatusRow)rows.Cast<XPTable.Models.Row>().Single()).LastStatus.User));
        Call(control, "FilterRows", "1001");
        User clicked = null;
        control.OnUserDoubleClicked += u => clicked = u;
        // After refiltering, rows[0] is Unit1's row, so the double click must report Unit1.
        Call(control, "gpsStatusTable_CellDoubleClick", null, new XPTable.Events.CellMouseEventArgs(rows[0].Cells[0], 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
        Assert.True(Unit1.IsEqualTo(clicked));
    }

    [Fact]
    public void EditorsChangeTheirDataAndEditManagerUndoesAndRedoes()
    {
        var map = EditorMap();

        // Route fence: two points make one segment; moving the end handle moves the segment's end; removing it
        // leaves none.
        var data = new GeoFenceRouteData();
        var route = new GeoFenceRouteEdit(map.Map, new RouteRequestManager(), data, true);
        route.AddPoint(new PointLatLng(45.0, -122.0));
        route.AddPoint(new PointLatLng(45.1, -122.1));
        // Two points make exactly one segment.
        Assert.Single(data.RouteSegmentsCopy);
        Point end = Local(map, 45.1, -122.1);
        // Only the end handle lies under that pixel.
        IRenderable handle = route.HitTest(end.X, end.Y).Single();
        route.ReleaseVertex(handle, new PointLatLng(45.2, -122.2));
        // x is latitude, so the segment's end follows the released handle to 45.2.
        Assert.Equal(45.2, data.RouteSegmentsCopy[0].LastPoint.x, 6);
        // With the end removed only one point remains, which makes no segment.
        route.RemovePoint(handle);
        Assert.Empty(data.RouteSegmentsCopy);

        // Image overlay: dragging a corner moves that corner only; dragging the body moves both.
        var overlay = new ImageOverlayEdit(map.Map, new ImageWrapper(new Bitmap(10, 10)), 45.1, -122.1, 44.9, -121.9);
        Point corner = Local(map, 45.1, -122.1);
        // First picks the corner among the hits there. Only the top edge and the left edge move,
        // so Top becomes 45.15 and Right stays at -121.9.
        overlay.ShiftVertex(overlay.HitTest(corner.X, corner.Y).First(), new PointLatLng(45.15, -122.15));
        RectLatLng bounds = overlay.GlobalBounds;
        Assert.Equal(45.15, bounds.Top, 6);
        Assert.Equal(-121.9, bounds.Right, 6);

        var edits = new EditManager<string>();
        // "b" is the current state.
        edits.AddState("a");
        edits.AddState("b");
        // Undo returns the previous state and keeps "b" for Redo.
        Assert.Equal("a", edits.Undo());
        Assert.True(edits.CanRedo());
        Assert.Equal("b", edits.Redo());
        edits.Undo();
        // A new state after an undo drops the redo branch.
        edits.AddState("c");
        Assert.False(edits.CanRedo());
    }

    [Fact]
    public void RemovingAnInnerRouteFenceVertexJoinsItsTwoSegmentsIntoOne()
    {
        var map = EditorMap();
        var data = new GeoFenceRouteData();
        var route = new GeoFenceRouteEdit(map.Map, new RouteRequestManager(), data, true);
        route.AddPoint(new PointLatLng(45.0, -122.0));
        route.AddPoint(new PointLatLng(45.1, -122.1));
        route.AddPoint(new PointLatLng(45.2, -122.0));
        Point inner = Local(map, 45.1, -122.1);
        // The middle point's handle is the only hit at its pixel.
        route.RemovePoint(route.HitTest(inner.X, inner.Y).Single());
        // Its two segments, (45.0 to 45.1) and (45.1 to 45.2), must become one segment from 45.0
        // to 45.2.
        RouteData joined = data.RouteSegmentsCopy.Single();
        Assert.Equal(45.0, joined.FirstPoint.x, 6);
        Assert.Equal(45.2, joined.LastPoint.x, 6);
    }

    [Fact]
    public void DraggingAnImageOverlaysBodyKeepsItsTopLeftCornerTopLeft()
    {
        var map = new GPSMapControl();
        Shown(map);
        var overlay = new ImageOverlayEdit(map.Map, new ImageWrapper(new Bitmap(10, 10)), 45.1, -122.1, 44.9, -121.9);
        // Passing the overlay itself as the vertex moves the whole body. The centre goes from
        // (45.0, -122.0) to (45.5, -121.5) while the 0.2° by 0.2° size is kept, so Top is 45.6,
        // Left is -121.6, Bottom is 45.4 and Right is -121.4.
        overlay.ShiftVertex(overlay, new PointLatLng(45.5, -121.5));
        RectLatLng bounds = overlay.GlobalBounds;
        Assert.Equal(45.6, bounds.Top, 6);
        Assert.Equal(-121.6, bounds.Left, 6);
        Assert.Equal(45.4, bounds.Bottom, 6);
        Assert.Equal(-121.4, bounds.Right, 6);
    }

    [Fact]
    public void ARouteOverlayDrawsItsPointsBeforeTheViewChanges()
    {
        var map = new GPSMapControl();
        Shown(map);
        map.Map.Zoom = 12;
        map.Map.Position = new PointLatLng(45.0, -122.0);
        var path = new RoutePath(60);
        // Two points 30 seconds apart along latitude 45, from -122.02 to -122.0.
        path.Add(new GPSRoute(new List<TimestampGPSPoint> { new TimestampGPSPoint(45.0, -122.02, DateTime.UtcNow.AddSeconds(-30), null), new TimestampGPSPoint(45.0, -122.0, DateTime.UtcNow, null) }));
        var bitmap = new Bitmap(map.Map.Width, map.Map.Height);
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            g.Clear(Color.White);
            // Renders straight away, with no zoom or position change after the route is built.
            new UserRouteGUI(map.Map, path).Render(g);
        }
        // The midpoint of the two points, where the black line must already be drawn.
        Point mid = Local(map, 45.0, -122.01);
        Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(mid.X, mid.Y).ToArgb());
    }
}

/// <summary>The Quick Map window on a console connected to the gateway stand-in on 127.0.0.1.</summary>
[Collection("Console")]
public class GPSFormTests : GuiTestBase
{
    [Fact]
    public void QuickMapFollowsFixesAndActsOnTheSelectedUser()
    {
        Gateway gateway = StandIn();
        // The license covers 1001 to 1002, and the preset "West" is at (40, -100) with zoom 6.
        DispatchController console = Console(0, s =>
        {
            s.gpsSettings.LicenseSubscribers = new[] { new SubscriberRangeSettings(1001, 1002) };
            s.gpsSettings.AddPreset(new GPSViewPreset("West", 40, -100, 6));
        }, To(gateway));
        // A status for Unit1 shows that the console has connected and learned its subscribers.
        Until(() => console.DispatchSubscriberList.GetUserStatus(Unit1) != null);
        var form = Own(new GPSForm(console));
        form.Show();
        var map = Field<GPSMapControl>(form, "map");
        map.Map.Zoom = 12;
        map.Map.Position = new PointLatLng(45.05, -121.95);

        // A fix typed into the stand-in puts the user's marker at it; a click there selects the user.
        gateway.Execute("gps 1001 45.05 -121.95 10");
        GPoint p = map.Map.FromLatLngToLocal(new PointLatLng(45.05, -121.95));
        // Waits for Unit1's marker under that pixel, so the click below hits it.
        Until(() => map.HitTestUsers((int)p.X, (int)p.Y).Any(m => m.GPSUser.User.IsEqualTo(Unit1)));
        Call(map, "map_MouseDown", map.Map, new MouseEventArgs(MouseButtons.Left, 1, (int)p.X, (int)p.Y, 0));
        Assert.True(Unit1.IsEqualTo(console.SelectedUser));

        // Text: the dialog is filled and sent; the stand-in receives it.
        using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
        {
            // btnText_Click blocks in the dialog's modal loop, which still dispatches this timer's
            // ticks, so the tick fills in the text and closes the box with OK.
            timer.Tick += (s, e) =>
            {
                foreach (SendTextForm box in Application.OpenForms.OfType<SendTextForm>().ToArray())
                {
                    Field<TextBox>(box, "textBox").Text = "hello map";
                    box.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            Call(form, "btnText_Click", null, EventArgs.Empty);
        }
        Until(() => Log.Contains("text from Dispatch to 1001 Unit 1: hello map"));

        // PTT makes a call; GPS Locate asks the gateway and the button counts down, then shows the result.
        Call(form, "btnPTT_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        Until(() => Log.Contains("asks to transmit to"));
        Call(form, "btnPTT_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        var locate = Field<LocationRequestRibbonButton>(form, "btnGPSLocate");
        Call(form, "gpsMapButton_Click", null, EventArgs.Empty);
        Until(() => Log.Contains("asks where 1001 Unit 1 is: 45.05 -121.95"));
        // While the request runs the button shows the user; afterwards it returns to its own
        // label.
        Until(() => locate.TextLine1 == Unit1.ToString());
        Until(() => locate.TextLine1 == "GPS Locate");

        // Zoom, map type and the settings' view preset, chosen from its button's menu, change the map.
        double zoom = map.Map.Zoom;
        Call(form, "btnZoomIn_Click", null, EventArgs.Empty);
        Assert.True(map.Map.Zoom > zoom);
        Field<MapTypeDropButton>(form, "btnMapTypes").SelectedMapType = MapType.Bing_Hybrid;
        Assert.Equal(MapType.Bing_Hybrid, map.MapType);
        var presets = Field<ViewPresetButton>(form, "btnViewPresets").Button;
        Assert.True(presets.Enabled);
        // OnClick is protected, so it is called through reflection to open the button's menu.
        Call(presets, "OnClick", EventArgs.Empty);
        Field<ContextMenuStrip>(presets.KryptonContextMenu, "strip").Items.Cast<ToolStripItem>().Single(i => i.Text == "West").PerformClick();
        // Choosing "West" moves the map to the preset's latitude of 40.
        Assert.Equal(40, map.Map.Position.Lat, 3);
    }
}
