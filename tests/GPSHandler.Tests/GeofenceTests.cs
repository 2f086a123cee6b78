/*
 * The Run helper builds settings holding one fence with one condition and creates a
 * DefaultGPSControl through GpsTestBase.Control. It records each met and finished event as a text
 * line ending in the state's UniqueID, feeds the position reports in the given order, then
 * disposes the control. Tests compare those lines. The stop and congestion tests also call the
 * checks directly, and the speed test feeds reports with their own speeds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GPSHandler;
using SelvoRix;
using TurboVUi;
using Xunit;

public class GeofenceTests : GpsTestBase
{
    /// <summary>
    /// Corners in order make a square from latitude 45 to 45.1 and longitude -122 to -121.9.
    /// </summary>
    static readonly PointDoubleData[] Square = { new PointDoubleData(45, -122), new PointDoubleData(45, -121.9), new PointDoubleData(45.1, -121.9), new PointDoubleData(45.1, -122) };

    List<string> Run(GeoFenceData fence, FenceConditionFileSettings condition, params (int seconds, float lat, float lon, ulong id)[] fixes)
    {
        fence.AddFenceCondition(condition);
        var settings = new GPSFileSettings();
        settings.AddGeofence(fence);
        var log = new List<string>();
        using (DefaultGPSControl control = Control(settings))
        {
            // Line format: "met <ids> <seconds met> <fence name> <state id>". Id reads the last
            // word back out.
            control.OnGeofenceConditionMet += s => log.Add("met " + string.Join(",", s.Users.Select(u => u.id)) + " " + s.ConditionMetFor.TotalSeconds + " " + s.FenceLogic.Fence.Name + " " + s.UniqueID);
            control.OnGeofenceConditionFinished += s => log.Add("finished " + s.UniqueID);
            foreach (var fix in fixes)
            {
                // Times are offsets from Start, and each report uses speed 30.
                control.UpdateUserLocation(Radio(fix.id), Start.AddSeconds(fix.seconds), fix.lat, fix.lon, 30, true);
            }
        }
        return log;
    }

    static string Id(string line)
    {
        return line.Split(' ').Last();
    }

    [Fact]
    public void EnteringAndLeavingAPolygonMeetsAndFinishesItsCondition()
    {
        // The reports go outside (south), inside, inside, then outside (north of 45.1).
        var log = Run(new GeoFenceData("Yard", Color.Red, Square), new FenceConditionFileSettings(0, new User[0], "", FenceType.HIT_TEST, HitTestType.INSIDE),
            (0, 44.9f, -121.95f, 1001), (10, 45.05f, -121.95f, 1001), (20, 45.06f, -121.95f, 1001), (30, 45.2f, -121.95f, 1001));

        // The entry at 0 s and the second inside report at 10 s each raise met, on the same state.
        // Leaving raises finished.
        Assert.Equal(3, log.Count);
        Assert.StartsWith("met 1001 0 Yard", log[0]);
        Assert.StartsWith("met 1001 10 Yard", log[1]);
        Assert.Equal("finished " + Id(log[0]), log[2]);
        Assert.Equal(Id(log[0]), Id(log[1]));
    }

    [Fact]
    public void AConditionWaitsForItsPersistenceAndOnlyForItsUsers()
    {
        // Outside the yard for 60 s, for radio 1001 only.
        var log = Run(new GeoFenceData("Yard", Color.Red, Square), new FenceConditionFileSettings(60000, new[] { Radio(1001) }, "", FenceType.HIT_TEST, HitTestType.OUTSIDE),
            (0, 44.9f, -121.95f, 1001), (30, 44.8f, -121.95f, 1001), (0, 44.9f, -121.95f, 1002), (90, 44.7f, -121.95f, 1002), (61, 44.9f, -121.95f, 1001));

        // Exactly one event, carrying 61 s, which is the time elapsed since 1001's first outside
        // report.
        Assert.StartsWith("met 1001 61 Yard", log.Single());
    }

    [Fact]
    public void ARouteFenceIsTheCorridorAlongItsRouteAsEdited()
    {
        // The edited route runs along latitude 45 from -122 to -121. The fence was built on
        // latitude 44.
        var route = new RouteData(new List<PointDoubleData> { new PointDoubleData(45, -122), new PointDoubleData(45, -121) });
        var fence = new GeoFenceRouteData("Highway", Color.Blue, new[] { new RouteData(new List<PointDoubleData> { new PointDoubleData(44, -122), new PointDoubleData(44, -121) }) }, 1);
        // The route editor replaces the segments; the fence's points stay as made.
        fence.RouteSegmentsCopy = new List<RouteData> { route };
        // The first report lies on the latitude-44 line the fence was made with. The later ones
        // move near latitude 45 and then away. The expected log follows only the edited route.
        var log = Run(fence, new FenceConditionFileSettings(0, new User[0], "", FenceType.HIT_TEST, HitTestType.INSIDE),
            (0, 44f, -121.5f, 1001), (5, 45.02f, -121.5f, 1001), (10, 45.005f, -121.5f, 1001), (20, 44.995f, -121.6f, 1001), (30, 44.9f, -121.6f, 1001));

        Assert.Equal(new[] { "met", "met", "finished" }, log.Select(l => l.Split(' ')[0]));
    }

    [Fact]
    public void StoppingInsideForTheTimeMeetsAStopCondition()
    {
        // Moves under 10 m count as stopped; the condition holds after 60 s and ends on a move.
        var log = Run(new GeoFenceData("Yard", Color.Red, Square), new FenceConditionFileSettings(60000, new User[0], "", FenceType.STOP, HitTestType.INSIDE),
            (0, 45.05f, -121.95f, 1001), (30, 45.05005f, -121.95f, 1001), (70, 45.05f, -121.95005f, 1001), (80, 45.06f, -121.95f, 1001));

        Assert.Equal(2, log.Count);
        // Met at 70 s, the first report after the 60 s hold.
        Assert.StartsWith("met 1001 70 Yard", log[0]);
        Assert.Equal("finished " + Id(log[0]), log[1]);

        // A stop check on default settings: the first report has nothing to compare with, so it
        // does not meet.
        var check = new FenceStopCheck(null, new FenceConditionFileSettings());
        var fix = new GPSHistoryEventV2(Start, Radio(1), 0, 0, 45, -122, 0);
        Assert.False(check.IsUserMeetingCondition(fix).Value);
        // 0.00008° of latitude is about 8.9 m, under 10 m, so it counts as stopped since the first
        // report's time.
        BoolWrapper still = check.IsUserMeetingCondition(new GPSHistoryEventV2(Start.AddSeconds(9), Radio(1), 0, 0, 45.00008f, -122, 0));
        Assert.True(still.Value);
        Assert.Equal(Start, still.TimeConditionMet);
        // 0.0002° is about 22 m from the first report, too far to count as stopped.
        Assert.False(check.IsUserMeetingCondition(new GPSHistoryEventV2(Start.AddSeconds(9), Radio(1), 0, 0, 45.0002f, -122, 0)).Value);
    }

    [Fact]
    public void CongestionIsCountedOverTheRadiosInside()
    {
        var condition = new FenceConditionFileSettings(0, new User[0], "", FenceType.CONGEST, HitTestType.INSIDE);
        condition.numberCheck = NumberCheck.GREATER_THAN_EQUAL;
        condition.congestedCount = 2;
        // 1001 is inside, and 1002 starts outside then enters at 10 s. That makes two radios
        // inside and meets the ≥ 2 condition once, listing both.
        var log = Run(new GeoFenceData("Yard", Color.Red, Square), condition,
            (0, 45.05f, -121.95f, 1001), (0, 44.9f, -121.95f, 1002), (10, 45.06f, -121.95f, 1002));

        Assert.StartsWith("met 1001,1002", log.Single());
        Assert.Throws<NotImplementedException>(() => new FenceCongestedCheck(null, condition).IsUserMeetingCondition(null));
    }

    [Fact]
    public void ASpeedConditionComparesMilesPerHour()
    {
        var condition = new FenceConditionFileSettings(0, new User[0], "", FenceType.SPEED, HitTestType.INSIDE);
        condition.numberCheck = NumberCheck.GREATER_THAN;
        condition.speed = 25;
        var settings = new GPSFileSettings();
        var fence = new GeoFenceData("Yard", Color.Red, Square);
        fence.AddFenceCondition(condition);
        settings.AddGeofence(fence);
        var met = new List<FenceConditionState>();
        using (DefaultGPSControl control = Control(settings))
        {
            control.OnGeofenceConditionMet += met.Add;
            // 40 km/h is under 25 mph, 41 km/h over it.
            control.UpdateUserLocation(Radio(1001), Start, 45.05f, -121.95f, 40, true);
            control.UpdateUserLocation(Radio(1001), Start.AddSeconds(10), 45.051f, -121.95f, 41, true);
        }
        Assert.Single(met);
    }
}
