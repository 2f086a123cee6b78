/*
 * Checks two pieces against real data: the map tile cache tool on a SQLite file the test builds by
 * hand, and the chain that merges gateway reports into dispatch statuses. The cache test writes a
 * Tiles table with old numeric type codes, upgrades it, then reads back the zoom range, map types
 * and viewport. The list test pushes status messages from two named gateways through
 * GatewaySubscriberList, DispatchSubscriberList and AllUsersProvider, and watches the change and
 * removal events as one gateway is removed.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using DispatchCore.Gateways;
using DispatchCore.UserManager;
using GMap.NET.MapProviders;
using GPSHandler;
using SelvoRix;
using TurboVUi;
using Xunit;

public class TileCacheAndSubscriberListTests : GpsTestBase
{
    [Fact]
    public void TheTileCacheToolUpgradesAndSummarisesACache()
    {
        string db = Path.Combine(dir, "Data.gmdb");
        using (var conn = new SQLiteConnection("Data Source=" + db))
        {
            conn.Open();
            using (var cmd = conn.CreateCommand())
            {
                // Legacy Google map (1) and satellite (4) tiles, and one of no known type.
                cmd.CommandText = "CREATE TABLE Tiles (id INTEGER PRIMARY KEY, X INTEGER, Y INTEGER, Zoom INTEGER, Type INTEGER);"
                    + "INSERT INTO Tiles (X, Y, Zoom, Type) VALUES (2, 5, 3, 1), (4, 10, 4, 1), (5, 11, 4, 4), (9, 9, 9, 999);";
                cmd.ExecuteNonQuery();
            }
        }

        // UpgradeDatabase returns true for an existing file it has rewritten.
        Assert.True(GMapQuery.UpgradeDatabase(db));
        GMapCacheStats stats = new GMapQuery(db).RunQuery(db);

        // The range comes from the zoom 3 and zoom 4 tiles only; the zoom 9 tile of unknown type
        // does not widen it.
        Assert.Equal(3, stats.MinZoom);
        Assert.Equal(4, stats.MaxZoom);
        // Types are sorted before joining because the set's order is not fixed.
        Assert.Equal("Google_Satellite Google_Map", string.Join(" ", stats.MapTypes.OrderBy(t => t)));
        // Tiles 4..5 x 10..11 at zoom 4: from the first tile's top-left corner to the last one's bottom-right.
        Func<string, double> field = name => (double)typeof(TurboRectLatLng).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(stats.Viewport);
        // At zoom 4 the world is 16 tiles of 22.5 degrees: tile x 4 starts at -180 + 4 × 22.5 =
        // -90, and x 4..5 spans two tiles, 45 degrees. The viewport's fields are private, so they
        // are read by reflection.
        Assert.Equal(-90, field("lng"), 6);
        Assert.Equal(45, field("widthLng"), 6);
        using (var conn = new SQLiteConnection("Data Source=" + db))
        {
            conn.Open();
            using (var cmd = conn.CreateCommand())
            {
                // group_concat joins the zoom-4 types in row order, map tile then satellite tile,
                // showing each old code was replaced by its provider's database id.
                cmd.CommandText = "SELECT group_concat(Type) FROM Tiles WHERE Zoom = 4;";
                Assert.Equal(GoogleMapProvider.Instance.DbId + "," + GoogleSatelliteMapProvider.Instance.DbId, cmd.ExecuteScalar());
            }
        }

        string missing = Path.Combine(dir, "none.gmdb");
        // A missing file gives false and a null summary, and neither call leaves a file behind.
        Assert.False(GMapQuery.UpgradeDatabase(missing));
        Assert.Null(new GMapQuery(missing).RunQuery(missing));
        Assert.False(File.Exists(missing));
    }

    [Fact]
    public void TheDispatchListFollowsWhatTheGatewaysReport()
    {
        var gateways = new GatewaySubscriberList();
        var list = new DispatchSubscriberList(gateways);
        var provider = new AllUsersProvider(list);
        var changed = new List<DispatchSubscriberStatus>();
        var removed = new List<User>();
        provider.OnStatusChange += changed.Add;
        provider.OnStatusRemove += removed.Add;
        User one = Radio(1001), two = Radio(1002);

        // North reports both radios, 1001 as available with a position and speed, 1002 with
        // defaults.
        gateways.Update("North", new UserStatusChangeMsgV2(new[] {
            new UserAvailabilityStructV2(one) { status = USER_AVAILABILITY_STATUS.AVAILABLE, latitude = 45, longitude = -122, speed = 3 },
            new UserAvailabilityStructV2(two) }, true));
        // South reports 1001 alone under a new name and default status; the merged status takes
        // this newer name and is no longer available.
        gateways.Update("South", new UserStatusChangeMsgV2(new UserAvailabilityStructV2(new User(1001, "Renamed") { isMototrboRadio = true }), true));

        DispatchSubscriberStatus status = list.GetUserStatus(one);
        // Three change events: two from North's radios and one from South's update of 1001.
        Assert.Equal(3, changed.Count);
        Assert.False(status.IsAvailable);
        Assert.Equal("Renamed", status.User.name);
        // Both gateways that reported 1001 are listed, in the order they reported it.
        Assert.Equal(new[] { "North", "South" }, status.GroupNames);
        Assert.False(list.GetUserStatus(two).IsAvailable);
        Assert.Equal(new[] { "North", "South" }, provider.GetGroupOrder());

        // Removing North drops radio 1002, which only North reported, and raises one removal; 1001
        // stays, now under South alone.
        gateways.RemoveGateway("North");
        Assert.Equal(new[] { two }, removed);
        Assert.Null(list.GetUserStatus(two));
        Assert.Equal(new[] { "South" }, list.GetUserStatus(one).GroupNames);
        Assert.Single(provider.GetAllUserStatus());
        Assert.Empty(new EmptyUserProvider().GetAllUserStatus());
    }
}
