/*
 * Drives a subscriber GPS status manager, a reverse-geocode response parser and the distance,
 * polygon and bearing helpers directly, with no network or gateway. The manager tests feed timed
 * fixes through TrackStatus and read the result back with GetStatus, while event handlers record
 * which stop, move and status notifications fire and in what order. The geometry test uses a
 * distance it computes as the exact radius of a circle test, and checks that a projected bearing
 * measures back to the distance it was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GPSHandler;
using TurboVUi;
using Xunit;

public class GpsStatusTests
{
    /// <summary>
    /// Shared base time; each fix is placed relative to it with AddSeconds, so the manager sees a
    /// known gap between fixes.
    /// </summary>
    static readonly DateTime Start = GpsTestBase.Start;

    [Fact]
    public void FixesThatDoNotMoveMakeASubscriberStopUntilItMoves()
    {
        var manager = new SubscriberGPSStatusManager(new NullReverseGeocoder(), new DistanceGPSPointFilter(0.01));
        // Handlers append to one list, so the final assertion checks both which events fire and
        // their sequence.
        var log = new List<string>();
        manager.OnEnterStopState += s => log.Add("stop");
        // The handler logs the latitude it is passed; the expected entry "move 45" shows it
        // receives the stopped position, not the new fix at 45.01.
        manager.OnExitStopState += (s, lat, lon, stoppedFor) => log.Add("move " + lat);
        manager.OnStatusChanged += s => log.Add("status");
        User one = GpsTestBase.Radio(1001);
        // Under 1 mph is no movement.
        manager.TrackStatus(new GPSHistoryEventV2(Start, one, 0, 0, 45, -122, 20));
        // A second fix at the same place with speed 0 puts the subscriber into the stopped state.
        manager.TrackStatus(new GPSHistoryEventV2(Start.AddSeconds(30), one, 0, 0, 45, -122, 0));
        Assert.True(manager.GetStatus(one).IsStopped);
        // Speed 0.5 at the same position stays under the 1 mph threshold, so the subscriber stays
        // stopped and only a status event is added.
        manager.TrackStatus(new GPSHistoryEventV2(Start.AddSeconds(40), one, 0, 0, 45, -122, 0.5f));
        // Moving 0.01 degrees north at speed 20 leaves the stop state.
        manager.TrackStatus(new GPSHistoryEventV2(Start.AddSeconds(50), one, 0, 0, 45.01f, -122, 20));

        // Four fixes give four status events; the stop event comes before the second fix's status
        // and the move event before the fourth's.
        Assert.Equal(new[] { "status", "stop", "status", "status", "move 45", "status" }, log);
        Assert.False(manager.GetStatus(one).IsStopped);
        Assert.Equal(45.01f, manager.GetStatus(one).Lat);
        // Clear drops every tracked subscriber, so GetStatus returns null rather than the last
        // status.
        manager.Clear();
        Assert.Null(manager.GetStatus(one));
    }

    [Fact]
    public void TheGeocoderReadsPlacesOrThrowsTheServersReason()
    {
        var geocoder = new CloudMadeReverseGeocoder();
        // The parser takes the server's XML directly, so no request is made; street number and
        // street are joined with a space into Street, and the position's lon becomes Longitude.
        Address address = geocoder.ParseAddressFrom("<Response><status><success>true</success></status><places><Array><country>US</country>"
            + "<city>Salem</city><streetNumber>12</streetNumber><street>Main St</street><position><lat>44.9</lat><lon>-123</lon></position></Array></places></Response>").Single();
        Assert.Equal("12 Main St", address.Street);
        Assert.Equal(-123, address.Longitude);
        Assert.False(address.IsEmpty);
        // A latitude alone does not make an address non-empty.
        Assert.True(new Address { Latitude = 1 }.IsEmpty);

        // When status/success is false the parser throws GeocodingException carrying the status
        // message text.
        var e = Assert.Throws<GeocodingException>(() => geocoder.ParseAddressFrom("<Response><status><success>false</success><message>Bad key</message></status></Response>"));
        Assert.Equal("Bad key", e.Message);
    }

    [Fact]
    public void CirclesPolygonsAndBearingsWorkOnLatitudeAndLongitude()
    {
        // The computed distance is used as the radius, so the circle test is checked at its edge:
        // exactly that radius contains the point, one metre less (0.001 km) does not.
        double km = IntersectorUtil.KilometersBetweenLatLng(45, -122, 45.1, -122);
        Assert.True(IntersectorUtil.GPSCircleContains(45, -122, 45.1, -122, km));
        Assert.False(IntersectorUtil.GPSCircleContains(45, -122, 45.1, -122, km - 0.001));

        // Points are plain x/y pairs: (2,2) is inside the right triangle, while (6,6) lies beyond
        // its hypotenuse x + y = 10.
        var triangle = new[] { new SelvoRix.PointDoubleData(0, 0), new SelvoRix.PointDoubleData(10, 0), new SelvoRix.PointDoubleData(0, 10) };
        Assert.True(IntersectorUtil.PolygonContains(triangle, 2, 2));
        Assert.False(IntersectorUtil.PolygonContains(triangle, 6, 6));
        // Two vertices enclose no area, so even a point on the segment between them is reported
        // outside.
        Assert.False(IntersectorUtil.PolygonContains(triangle.Take(2).ToList(), 1, 0));

        // The two calls vary both the distance and the last argument: a one-degree move with 0.9
        // is discarded, and no move with 1 is kept.
        Assert.True(new DistanceGPSPointFilter(1).DiscardPoint(45, -122, 46, -122, 0.9));
        Assert.False(new DistanceGPSPointFilter(1).DiscardPoint(45, -122, 45, -122, 1));

        // A bearing of 0 radians points north: the result keeps the longitude, gains latitude and
        // measures back to 100 km within three decimals.
        GMap.NET.PointLatLng north = GMapUtil.GetPointFromBearing(45, -122, 100, 0);
        Assert.Equal(100, IntersectorUtil.KilometersBetweenLatLng(45, -122, north.Lat, north.Lng), 3);
        Assert.Equal(-122, north.Lng, 6);
        Assert.True(north.Lat > 45);
        // East across the date line wraps to the western longitudes.
        Assert.Equal(-179.1, GMapUtil.GetPointFromBearing(0, 179.5, IntersectorUtil.KilometersBetweenLatLng(0, 0, 0, 1.4), Math.PI / 2).Lng, 6);
    }

    /// <summary>A geocoder that runs an action while it looks up, as a fix arriving meanwhile would.</summary>
    class SlowGeocoder : IReverseGeocoder
    {
        /// <summary>
        /// LocationToAddress invokes this before returning, so it has to be set before a lookup
        /// runs.
        /// </summary>
        public Action During;
        public Address LocationToAddress(GeocodeAccuracyHint hint, Location loc) { During(); return new Address { Street = "1 Old St" }; }
        public Location AddressToLocation(Address a) { return null; }
    }

    [Fact]
    public void AnAddressLookedUpBeforeAMoveIsNotKeptForTheNewPoint()
    {
        var geocoder = new SlowGeocoder();
        var manager = new SubscriberGPSStatusManager(geocoder, new DistanceGPSPointFilter(0.01));
        User one = GpsTestBase.Radio(1001);
        manager.TrackStatus(new GPSHistoryEventV2(Start, one, 0, 0, 45, -122, 20));
        // The second fix, 0.01 degrees away, arrives from inside the lookup that ResolveAddress
        // starts for the first point.
        geocoder.During = () => manager.TrackStatus(new GPSHistoryEventV2(Start.AddSeconds(10), one, 0, 0, 45.01f, -122, 20));
        manager.ResolveAddress(one);
        // The street returned for the old point is not kept because the subscriber moved during
        // the lookup, so the current status has an empty address.
        Assert.True(manager.GetStatus(one).Address.IsEmpty);
    }
}
