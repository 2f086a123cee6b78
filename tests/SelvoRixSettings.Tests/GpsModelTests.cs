/*
 * Exercises the GPS model's pure helpers with no window: great-circle distance, distance and hit
 * tests against a route segment, rectangle construction, fence condition names and time text, unit
 * conversion, mobile contact addresses and map provider lookup. Most expected distances are
 * KmPerDegree, one degree of arc on the projection's sphere, so each check compares against a
 * single known value. Invalid inputs are checked for the exception type they raise.
 */
using System;
using System.Linq;
using GMap.NET.MapProviders;
using SelvoRix;
using Xunit;

public class GpsModelTests
{
    // One degree of a great circle on the projection's sphere (6378.137 km).
    const double KmPerDegree = 6378.137 * Math.PI / 180;

    [Fact]
    public void DistancesAreGreatCircleKilometres()
    {
        // One degree of longitude along the equator, from (0,0) to (0,1), is one degree of arc,
        // about 111.3195 km.
        Assert.Equal(KmPerDegree, GMapsDistanceMeasurer.Instance.DistanceInKm(0, 0, 0, 1), 6);
    }

    [Fact]
    public void RouteFenceMeasuresToTheNearestPointOfASegment()
    {
        // (1,1) is nearest the middle of (0,0)-(0,2); (0,3) lies past its end, so the end counts.
        Assert.Equal(KmPerDegree, GeoFenceRouteData.distanceToSegment(0, 0, 0, 2, 1, 1), 6);
        // The degenerate segment (0,0)–(0,0) measures to its single point, which is one degree
        // away from (0,1).
        Assert.Equal(KmPerDegree, GeoFenceRouteData.distanceToSegment(0, 0, 0, 2, 0, 3), 6);
        Assert.Equal(KmPerDegree, GeoFenceRouteData.distanceToSegment(0, 0, 0, 0, 0, 1), 6);

        // The distance is about 111.32 km, so a limit of 112 counts as a hit and a limit of 110
        // does not.
        Assert.True(GeoFenceRouteData.lineHitTest(0, 0, 0, 2, 1, 1, 112));
        Assert.False(GeoFenceRouteData.lineHitTest(0, 0, 0, 2, 1, 1, 110));
    }

    [Fact]
    public void RectangleKeepsTopLeftAndSize()
    {
        // Left −85, top 40, right −84.5, bottom 39.25 give width 0.5 (−84.5 − −85) and height 0.75
        // (40 − 39.25). The top-left corner is kept as lat 40, lng −85.
        TurboRectLatLng r = TurboRectLatLng.FromLTRB(-85, 40, -84.5, 39.25);
        Assert.Equal(new[] { 40, -85, 0.5, 0.75 },
            new[] { "lat", "lng", "widthLng", "heightLat" }.Select(f => SettingsFileTests.Private(r, f)));
    }

    [Fact]
    public void FenceConditionNames()
    {
        var c = new FenceConditionFileSettings();
        // A new condition applies to all users and starts as a plain Inside test.
        Assert.True(c.ApplyToAllUsers);
        Assert.Equal("Inside", c.GeneratedName(DistanceUnit.Mile));
        Assert.True(c.HasGeneratedName(DistanceUnit.Mile));

        c.fenceType = FenceType.STOP;
        c.hitTest = HitTestType.OUTSIDE;
        Assert.Equal("Stopped Outside", c.GetName(DistanceUnit.Kilometer));

        c.fenceType = FenceType.SPEED;
        c.speed = 50;
        Assert.Equal("Speed > 50 Mile Outside", c.GeneratedName(DistanceUnit.Mile));
        // 50 × 1.60934 = 80.47, and the kilometre name reads 81.
        Assert.Equal("Speed > 81 Kilometer Outside", c.GeneratedName(DistanceUnit.Kilometer));
        c.numberCheck = NumberCheck.EQUALS;
        // An EQUALS check on speed has no generated name and throws.
        Assert.Throws<ArgumentException>(() => c.GeneratedName(DistanceUnit.Mile));

        c.SetName("Gate");
        // Once set, a custom name replaces the generated one.
        Assert.Equal("Gate", c.GetName(DistanceUnit.Mile));
        Assert.Throws<ArgumentException>(() => new FenceConditionFileSettings { fenceType = FenceType.CONGEST }.GeneratedName(DistanceUnit.Mile));
        Assert.Throws<ArgumentOutOfRangeException>(() => new FenceConditionFileSettings(-1, new TurboVUi.User[0], "", FenceType.HIT_TEST, HitTestType.INSIDE));
        // 1501 minutes and 30 s: 1501 × 60000 + 30000 = 90,090,000 ms, which is 1440 min (1 day)
        // plus 61 min (1 h 1 m) plus 30 s.
        Assert.Equal("1d 1h 1m 30s", c.FormatTime((24 * 60 + 61) * 60000 + 30000));
    }

    [Fact]
    public void DistanceUnitsConvertBetweenMilesAndKilometres()
    {
        IDistanceConvert miles = DistanceConvertUtil.GetConvertFor(DistanceUnit.Mile);
        IDistanceConvert km = DistanceConvertUtil.GetConvertFor(DistanceUnit.Kilometer);
        // The miles converter turns 10 km into 10 / 1.60934 ≈ 6.2137 miles. The kilometre
        // converter turns 10 miles into 16.0934 km.
        Assert.Equal(10 / 1.60934, miles.Convert(10, DistanceUnit.Kilometer), 9);
        Assert.Equal(10, miles.Convert(10, DistanceUnit.Mile));
        Assert.Equal(16.0934, km.Convert(10, DistanceUnit.Mile), 9);
        Assert.Equal(new[] { "MPH", "miles", "KPH", "KM" },
            new[] { miles.PerHourAbbreviation, miles.UnitsAbbreviation, km.PerHourAbbreviation, km.UnitsAbbreviation });
        Assert.Throws<ArgumentException>(() => DistanceConvertUtil.GetConvertFor((DistanceUnit)7));
    }

    [Fact]
    public void MobileContactsAddressTheCarriersMailGateway()
    {
        Assert.Equal("5135550100@vtext.com", MobileContactCreator.CreateContactFrom("5135550100", MobileCarrier.Verizon).ContactAddress);
        // An unknown carrier leaves the bare phone number as the address.
        Assert.Equal("5135550100", MobileContactCreator.CreateContactFrom("5135550100", MobileCarrier.Unknown).ContactAddress);
        Assert.Equal(MobileCarrier.ATAndT, MobileContactCreator.GetCarrierFor("AT&T"));
        Assert.Throws<ArgumentException>(() => MobileContactCreator.GetCarrierFor("Nobody"));
        // Each carrier has its own friendly name, since the distinct names match the enum's count.
        Assert.Equal(Enum.GetValues(typeof(MobileCarrier)).Length, MobileContactCreator.GetAllFriendlyNames().Distinct().Count());

        var custom = new SettingsContact { contactType = ContactType.Mobile, phoneNumber = "5135550100", customSMS = "sms.example.org" };
        // A custom SMS domain is appended to the phone number after an @.
        Assert.Equal("5135550100@sms.example.org", custom.GetContactAddress());
        Assert.Equal("ops@example.org", new SettingsContact { emailAddress = "ops@example.org" }.GetContactAddress());
    }

    [Fact]
    public void EachMapTypeHasItsProvider()
    {
        var expected = new GMapProvider[]
        {
            GoogleSatelliteMapProvider.Instance, GoogleMapProvider.Instance, GoogleHybridMapProvider.Instance, GoogleTerrainMapProvider.Instance,
            YahooSatelliteMapProvider.Instance, YahooMapProvider.Instance, YahooHybridMapProvider.Instance,
            BingSatelliteMapProvider.Instance, BingMapProvider.Instance, BingHybridMapProvider.Instance, OpenStreetMapProvider.Instance,
        };
        MapType[] all = Enum.GetValues(typeof(MapType)).Cast<MapType>().ToArray();
        // The providers follow the enum's order one for one, and the sequence comparison also
        // requires exactly eleven map types.
        Assert.Equal(expected, all.Select(MapTypeUtil.GetMapProviderFor));
        Assert.Throws<ArgumentException>(() => MapTypeUtil.GetMapProviderFor((MapType)99));

        // The supported list holds eight of the eleven types, in this order.
        Assert.Equal("Google_Map Yahoo_Satellite Yahoo_Map Yahoo_Hybrid Bing_Satellite Bing_Map Bing_Hybrid OpenStreet_Map", string.Join(" ", MapTypeUtil.GetSupportedMapTypes()));
        // A hybrid type counts as a satellite map.
        Assert.True(MapTypeUtil.IsSatelliteMap(MapType.Bing_Hybrid));
        Assert.False(MapTypeUtil.IsSatelliteMap(MapType.OpenStreet_Map));
    }
}
