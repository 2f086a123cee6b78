/*
 * Runs the MultiSpeak GIS SOAP proxy against a local GIS server started for each test on port 0
 * and loaded from a data file beside the tests. The constructor points the proxy's Url at the port
 * the server actually bound, and Dispose stops that server, so no test sees another's server. The
 * calls cover plain lookups, a bounds query, the event-based async pattern, a SOAP fault, and the
 * header the proxy sends with each request.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Services.Protocols;
using MultiSpeakStandIn;
using SelvoRix.MultiSpeak;
using Xunit;

/// <summary>
/// The MultiSpeak GIS proxy against the GIS server stand-in on 127.0.0.1 (a new one on a free port
/// for each test) with the stand-in's sample data: poles P-101..P-104, service locations SL-201,
/// SL-202, registration R-1.
/// </summary>
public class MultiSpeakGISv3Tests : IDisposable
{
    /// <summary>
    /// Port 0 lets the OS pick a free port; the server's Port property then gives the one bound.
    /// </summary>
    readonly GisServer server = new GisServer(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gis-data.txt"));
    readonly MultiSpeakGISv3 gis;

    public MultiSpeakGISv3Tests()
    {
        gis = new MultiSpeakGISv3 { Url = "http://127.0.0.1:" + server.Port + "/GIS_Server.asmx" };
    }

    public void Dispose()
    {
        server.Dispose();
    }

    [Fact]
    public void GetAllPolesReturnsThePolesWithTheirCoordinates()
    {
        // A null argument still returns all four poles, in data order.
        pole[] poles = gis.GetAllPoles(null);
        Assert.Equal(new[] { "P-101", "P-102", "P-103", "P-104" }, poles.Select(p => p.objectID));
        // GML X holds the longitude and Y the latitude, both as decimals.
        Assert.Equal(-84.35m, poles[3].GMLLocation.coord.X);
        Assert.Equal(33.78m, poles[3].GMLLocation.coord.Y);
    }

    [Fact]
    public void GetFeaturesByBoundsReturnsWhatLiesInsideTheBounds()
    {
        // Longitude bounds come first, then latitude; this small box catches only P-101, P-102 and
        // SL-201.
        MultiSpeak small = gis.GetFeaturesByBounds(-84.395f, -84.38f, 33.745f, 33.755f, null);
        Assert.Equal(new[] { "P-101", "P-102" }, small.poles.Select(p => p.objectID));
        Assert.Equal("SL-201", small.serviceLocations.Single().objectID);
        MultiSpeak large = gis.GetFeaturesByBounds(-84.4f, -84.3f, 33.7f, 33.8f, null);
        Assert.Equal(4, large.poles.Length);
        Assert.Equal(2, large.serviceLocations.Length);
    }

    [Fact]
    public void GetAllPolesAsyncRaisesCompletedWithThePoles()
    {
        GetAllPolesCompletedEventArgs done = null;
        var completed = new ManualResetEventSlim();
        gis.GetAllPolesCompleted += (s, e) => { done = e; completed.Set(); };
        gis.GetAllPolesAsync(null, "state");
        // Completed may be raised on another thread, so the test waits up to 20 seconds on the
        // event before reading the captured args.
        Assert.True(completed.Wait(20000));
        // The user state handed to the Async call comes back unchanged.
        Assert.Equal("state", done.UserState);
        Assert.Equal(4, done.Result.Length);
    }

    [Fact]
    public void AnUnknownObjectIDGetsASoapFault()
    {
        // An unknown id comes back as a SOAP fault whose message names the id; a known id of
        // another type still resolves.
        var fault = Assert.Throws<SoapException>(() => gis.GetFeatureByTypeAndObjectID("pole", "P-999"));
        Assert.Contains("P-999", fault.Message);
        Assert.Equal("SL-202", gis.GetFeatureByTypeAndObjectID("serviceLocation", "SL-202").serviceLocations.Single().objectID);
    }

    [Fact]
    public void TheMsgHeaderGoesWithEachCall()
    {
        // The header set on the proxy goes with each following call, and the server records one
        // header per request.
        gis.MultiSpeakMsgHeaderValue = new MultiSpeakMsgHeader { UserID = "dispatch", Pwd = "secret", AppName = "SelvoRix" };
        Assert.Contains("GetAllPoles", gis.GetPublishMethods());
        registrationInfo registration = gis.GetRegistrationInfoByID("R-1");
        Assert.Equal(new[] { "PoleChangedNotification", "ServiceLocationChangedNotification" }, registration.methodsList);
        // Two calls after setting it, so two recorded headers, each carrying the UserID.
        Assert.Equal(new[] { "dispatch", "dispatch" }, server.Headers.Select(h => (string)h.Attribute("UserID")));
        Assert.Equal("secret", (string)server.Headers[1].Attribute("Pwd"));
    }
}
