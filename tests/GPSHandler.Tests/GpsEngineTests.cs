/*
 * GpsTestBase gives every test its own temporary directory, a common Start time ten minutes in the
 * past, radio users, and a DefaultGPSControl. The control has an empty subscriber list and a null
 * reverse geocoder, and keeps its files in that directory. The engine tests feed position reports
 * through UpdateUserLocation and check the results through the control's events and accessors.
 * Covered are user creation, routes and history, time-based trimming and cutting of routes,
 * licensing, visibility, and placemarkers that persist and act as circular fences.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DispatchCore.Gateways;
using DispatchCore.UserManager;
using GPSHandler;
using SelvoRix;
using TurboVUi;
using mototrbo_lib.XCMP;
using Xunit;

public class GpsTestBase : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a fresh directory, which Dispose
    /// removes.
    /// </summary>
    internal readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Static, so every test in the process shares one Start. Reports at Start plus a few seconds
    /// therefore stay in the past.
    /// </summary>
    internal static readonly DateTime Start = DateTime.UtcNow.AddMinutes(-10);

    public GpsTestBase()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    internal static User Radio(ulong id)
    {
        // A radio user named "Unit <id>".
        return User.CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA, id, "Unit " + id);
    }

    internal DefaultGPSControl Control(GPSFileSettings settings)
    {
        // The directory is where the control keeps its files, such as the placemarker file.
        return new DefaultGPSControl(settings, new DispatchSubscriberList(new GatewaySubscriberList()), new NullReverseGeocoder(), dir);
    }
}

public class GpsEngineTests : GpsTestBase
{
    [Fact]
    public void FixesBuildEachUsersRoutesAndHistory()
    {
        var added = new List<GPSUser>();
        var routes = new List<UpdateType>();
        var history = new List<GPSPositionedHistoryEvent>();
        using (DefaultGPSControl control = Control(new GPSFileSettings()))
        {
            control.OnGPSUserAddDelete += (type, users) => added.AddRange(users);
            // Route events are locked because the wait below shows they also arrive later from
            // other threads.
            control.OnRouteUpdate += (type, user, oldRoute, newRoute) => { lock (routes) routes.Add(type); };
            control.OnHistoryEventUpdate += (type, user, evt) => history.Add(evt);
            User one = Radio(1001), two = Radio(1002);
            // Three reports for radio 1001, ten seconds apart, then one for 1002.
            control.UpdateUserLocation(one, Start, 45.0f, -122.0f, 30, true);
            control.UpdateUserLocation(one, Start.AddSeconds(10), 45.001f, -122.0f, 30, true);
            control.UpdateUserLocation(one, Start.AddSeconds(20), 45.002f, -122.0f, 30, true);
            control.UpdateUserLocation(two, Start, 46.0f, -121.0f, 30, true);
            // Ignored: a fix older than the last, a group, a zero coordinate, and a late fix of a known user.
            control.UpdateUserLocation(one, Start.AddSeconds(5), 47.0f, -122.0f, 30, true);
            control.UpdateUserLocation(User.CreateGroupId(9, "Group"), Start, 45.0f, -122.0f, 30, true);
            control.UpdateUserLocation(Radio(1003), Start, 0f, -122.0f, 30, true);
            control.UpdateUserLocation(one, Start.AddSeconds(30), 48.0f, -122.0f, 30, false);

            // Each user is added once, on its first accepted report.
            Assert.Equal(new[] { one, two }, added.Select(u => u.User));
            Assert.Equal(2, control.GPSUsers.Count());
            RoutePath path = control.GetGPSUserFor(one).RouteHistory;
            Assert.Equal(new[] { 45.0, 45.001, 45.002 }, path.Points.Select(p => Math.Round(p.Point.Lat, 3)));
            // Together with the four ADD events below, each accepted report of 1001 made one route
            // segment.
            Assert.Equal(3, path.RouteSegments.Count);
            Assert.Equal(Start.AddSeconds(20), control.GetGPSUserFor(one).MostRecentPoint.TimeStamp);
            // Only the four accepted reports reach history; the four ignored ones add nothing.
            Assert.Equal(4, history.Count);
            Assert.Equal(1, control.SubscriberGPSStatusManager.GetAllGPSStatus().Count(s => s.User.Equals(two)));
            // The two segments ask for a road route; with none to be had each stays the straight line.
            Assert.True(SpinWait.SpinUntil(() => { lock (routes) return routes.Count(t => t == UpdateType.CHANGE) == 2; }, 20000));
            Assert.Equal(4, routes.Count(t => t == UpdateType.ADD));
            // The fallback to straight lines adds no points.
            Assert.Equal(3, path.Points.Count);
        }
    }

    [Fact]
    public void RoutesOlderThanTheWindowAreDropped()
    {
        var removed = new List<GPSRoute>();
        // A 2-minute window keeps reports from 90 s and 80 s ago.
        using (DefaultGPSControl control = Control(new GPSFileSettings { MinutesToTrackRoutes = 2 }))
        {
            control.OnRouteUpdate += (type, user, oldRoute, newRoute) => { if (type == UpdateType.REMOVE) removed.Add(oldRoute); };
            User one = Radio(1001);
            control.UpdateUserLocation(one, DateTime.UtcNow.AddSeconds(-90), 45.0f, -122.0f, 30, true);
            control.UpdateUserLocation(one, DateTime.UtcNow.AddSeconds(-80), 45.01f, -122.0f, 30, true);
            Assert.Empty(removed);
            RoutePath path = control.GetGPSUserFor(one).RouteHistory;
            // Narrowing this user's window to 1 minute takes effect on the next report.
            path.MinutesToTrackRoutes = 1;
            // A report at the present triggers trimming against the 1-minute window.
            control.UpdateUserLocation(one, DateTime.UtcNow, 45.02f, -122.0f, 30, true);

            // Both routes that ended over a minute ago go; the segment ending now stays.
            Assert.Equal(2, removed.Count);
            // The one segment left runs from the report 80 s ago to now; it stays because it ends
            // now.
            Assert.Equal(new[] { 45.01, 45.02 }, path.RouteSegments.Single().Points.Select(p => Math.Round(p.Point.Lat, 2)));

            // An archived path keeps everything.
            var archive = new RoutePath(1) { TrimRoutesByTime = false };
            archive.Add(removed[0]);
            Assert.Same(removed[0], archive.RouteSegments.Single());
        }
    }

    [Fact]
    public void AnOlderRouteRunningPastANewOneIsCutBack()
    {
        var path = new RoutePath(60);
        var modified = new List<GPSRoute>();
        path.OnGPSRouteModified += (p, oldRoute, newRoute) => modified.Add(newRoute);
        // at(s) gives latitude 45 + s/1000 at Start + s seconds.
        Func<int, TimestampGPSPoint> at = s => new TimestampGPSPoint(45 + s / 1000.0, -122, Start.AddSeconds(s), null);
        path.Add(new GPSRoute(new List<TimestampGPSPoint> { at(0), at(10), at(20) }));

        // The new route starts at 15 s, while the older one runs to 20 s. Add returns the older
        // route cut back to the new start.
        GPSRoute cut = path.Add(new GPSRoute(new List<TimestampGPSPoint> { at(15), at(30) }));

        // The older route's 20 s point gives way to the 15 s point where the new route begins.
        Assert.Equal(new[] { 0.0, 10, 15 }, cut.Points.Select(p => (p.TimeStamp - Start).TotalSeconds));
        Assert.Same(cut, modified.Single());
        Assert.Same(cut, path.RouteSegments[0]);
        // Before 20 s, the latest point is now the 15 s one.
        Assert.Equal(Start.AddSeconds(15), path.GetPreviousPointFromTimestamp(Start.AddSeconds(20)).TimeStamp);
        // The last update is at 30 s. A time equal to it is not after it; one second later is.
        Assert.False(path.IsAfterLastUpdate(Start.AddSeconds(30)));
        Assert.True(path.IsAfterLastUpdate(Start.AddSeconds(31)));
    }

    [Fact]
    public void LicenceAndVisibilityDecideWhoIsShown()
    {
        var settings = new GPSFileSettings();
        // With no licence ranges, nobody is licensed.
        Assert.False(new GPSLicenseManager(settings).AnySubscribersLicensed);
        // The range 1000..1001 includes 1001 and excludes 1002.
        settings.LicenseSubscribers = new[] { new SubscriberRangeSettings(1000, 1001) };
        var licence = new GPSLicenseManager(settings);
        Assert.True(licence.AnySubscribersLicensed);
        Assert.True(licence.IsUserLicensed(Radio(1001)));
        Assert.False(licence.IsUserLicensed(Radio(1002)));

        User one = Radio(1001), group = User.CreateGroupId(9, "Group");
        var visibility = new SubscriberGPSVisibilityManager(new[] { one, group });
        var changes = new List<GPSVisibleChangedEvent>();
        visibility.OnGPSVisibilityChanged += (s, e) => changes.Add(e);
        visibility.SetVisibilityFor(one, true);
        visibility.SetVisibilityForRange(new[] { one, Radio(1002) }, false);

        // Only two events, both false. Setting 1001 visible raised nothing, so it already was. The
        // range call then raised one event for each of its two users.
        Assert.Equal(new[] { false, false }, changes.Select(c => c.Visible));
        // The group, though listed, is not visible.
        Assert.False(visibility.IsVisible(group));
        visibility.SetVisibilityFor(one, true);
        // Only 1001 was set visible again, so it is the only visible user.
        Assert.Equal(new[] { one }, visibility.GetVisibleUsers());
    }

    [Fact]
    public void PlacemarkersAreKeptAndFenceTheirCircle()
    {
        // The marker has a 0.5 km radius around 45, -122.
        var marker = new PlacemarkerData { lat = 45, lng = -122, radiusKm = 0.5, name = "Depot" };
        var met = new List<FenceConditionState>();
        using (DefaultGPSControl control = Control(new GPSFileSettings()))
        {
            control.AddPlacemarker(marker);
            // Adding a marker saves it at once to the file in the test directory.
            Assert.True(File.Exists(Path.Combine(dir, PlacemarkerManager.FILE_NAME)));
        }
        using (DefaultGPSControl control = Control(new GPSFileSettings()))
        {
            // A fresh control loads the saved marker back from that file.
            PlacemarkerFence fence = control.GetPlacemarkers().Single();
            Assert.Equal(45, fence.PlacemarkerData.lat);
            control.OnGeofenceConditionMet += met.Add;
            // 45.01 is about 1.1 km north of the centre, outside the circle, so nothing is met.
            control.UpdateUserLocation(Radio(1001), Start, 45.01f, -122f, 30, true);
            Assert.Empty(met);
            // 45.001 is about 111 m from the centre, inside the circle, so radio 1001 meets the
            // marker's fence.
            control.UpdateUserLocation(Radio(1001), Start.AddSeconds(10), 45.001f, -122f, 30, true);
            Assert.Equal(1001ul, met.Single().Users.Single().id);
            control.RemovePlacemarker(fence.PlacemarkerData);
        }
        using (DefaultGPSControl control = Control(new GPSFileSettings()))
        {
            // A third control finds no marker, so the removal was written to the file as well.
            Assert.Empty(control.GetPlacemarkers());
        }
    }
}
