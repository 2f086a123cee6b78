/*
 * Checks the dispatch settings file classes in several ways. It checks the defaults of a new
 * DispatchFileSettings, save and load round trips that must write back identical XML, upgrades
 * applied on load or on request, and deep copies. xUnit makes a new instance for each test, so
 * each test gets its own temporary folder, created in the constructor and deleted recursively in
 * Dispose. AssertDefaults is the single list of expected defaults. It is applied both to a new
 * object and to one whose LoadSettings found no file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using SelvoRix;
using Xunit;

public class SettingsFileTests : IDisposable
{
    /// <summary>
    /// A GUID name gives each test instance its own folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public SettingsFileTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    /// <summary>A value that only reflection (or the serializer) can read.</summary>
    internal static double Private(object o, string name)
    {
        // Reads a non-public instance field and unboxes it as double. It throws if the field is
        // missing or is not a double.
        return (double)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static void AssertDefaults(DispatchFileSettings s)
    {
        ActionControlSettings[] actions = s.Actions.ActionList;
        // There are four default actions, with ids 1 to 4 in order.
        Assert.Equal(new uint[] { 1, 2, 3, 4 }, actions.Select(a => a.UID));
        Assert.Equal("AudioCall AudioCall TextMessage SendEmergency", string.Join(" ", actions.Select(a => a.Function)));
        Assert.Equal(WizardSelectUserMode.DefaultContact, actions[0].AudioSettings.User.SelectedUserMode);
        Assert.Equal((uint)TurboVUi.User.CreateAllCall().id, actions[1].AudioSettings.User.StaticUser.Id);
        Assert.Equal(UserTypeFileSettings.DigitalGroup, actions[2].TextSettings.User.StaticUser.Type);
        Assert.Equal(WizardSelectGatewayMode.All, actions[3].EmergencySettings.Gateways.SelectedGatewayMode);
        // The lookup by id returns the list's own instance. Id 0 matches no action.
        Assert.Same(actions[2], s.Actions.GetActionControlSettingsById(3));
        Assert.Null(s.Actions.GetActionControlSettingsById(0));

        // Gateways stays null, not empty, until it is assigned.
        Assert.Null(s.gateways);
        SMTPClientSettings smtp = s.ContactSettings.smtpClientSettings;
        Assert.Equal(587, smtp.port);
        Assert.False(smtp.enableSSL);
        Assert.Equal("", smtp.mailServer);
        Assert.Empty(s.ContactSettings.contactGroups);

        GPSFileSettings gps = s.gpsSettings;
        Assert.Equal("Google_Map Bing_Hybrid Bing_Satellite", string.Join(" ", gps.AllowedMapTypesCopy));
        Assert.Equal(MapType.Google_Map, gps.SelectedMapType);
        Assert.Equal(GMap.NET.AccessMode.ServerAndCache, gps.AccessMode);
        Assert.Equal(DistanceUnit.Mile, gps.SpeedUnits);
        // The global fence exists but is kept out of GeoFenceData, which is empty.
        Assert.Equal("<Everywhere>", gps.GlobalFence.Name);
        Assert.Empty(gps.GeoFenceData);
        Assert.True(gps.DisplaySelectedUser && gps.DisplayAvailableUsers && gps.DisplayUnavailableUsers);

        Assert.Empty(s.ToolbarButtons);
        Assert.Equal(ToolbarButtonVisibility.Always, s.MapButtonVisibility);
        Assert.Equal(Color.Orange.ToArgb(), s.settings.selectRadioTitlebar.ToArgb());
        Assert.Equal(new[] { "Default" }, s.settings.DispatchUsers);
    }

    [Fact]
    public void DispatchFileSettingsDefaultsAndAMissingFileKeepsThem()
    {
        AssertDefaults(new DispatchFileSettings(Path.Combine(dir, "dispatch.xml")));

        var missing = new DispatchFileSettings(Path.Combine(dir, "none.xml"));
        // LoadSettings on a missing file leaves every default in place instead of throwing.
        missing.LoadSettings();
        AssertDefaults(missing);
    }

    [Fact]
    public void DispatchFileSettingsSaveAndLoadBackEqual()
    {
        string path = Path.Combine(dir, "dispatch.xml");
        var saved = new DispatchFileSettings(path);
        saved.passwordRequired = true;
        saved.password = "secret";
        saved.gateways = new List<GatewayConnectionSettings> { new GatewayConnectionSettings("127.0.0.1:48222", "", "pw", new SharedProperties { radioVolume = 40 }) };
        saved.tabPages = new List<TabPageSettings> { new TabPageSettings { name = "Map", pageType = TabPageType.GPS, gatewayReferences = new List<GatewayReferenceSettings>() } };
        saved.UsbHidButtonConfig = new[] { new USBHidButtonConfig { vid = 0x1234, pid = 5, buttonName = "Foot", ActionId = 2 } };
        saved.ToolbarButtons = new[] { new ToolbarButtonConfig { Name = "Group", IsButtonGroup = true, Color = Color.FromArgb(200, 10, 20, 30),
            ChildButtons = new[] { new ToolbarButtonConfig { Name = "Call", ActionId = 1 } } } };
        saved.ReportButtonVisibility = ToolbarButtonVisibility.EditModeOnly;
        saved.settings.unselectRadioTitlebar = Color.FromArgb(1, 2, 3);
        // Only the first two default actions are kept, and the second is changed, so the round
        // trip must keep a shortened and edited list.
        saved.Actions.ActionList = saved.Actions.ActionList.Take(2).ToArray();
        saved.Actions.ActionList[1].AudioSettings.User.SelectedUserMode = WizardSelectUserMode.Intercom;

        var group = new ContactGroup(7, "Supervisors");
        group.contacts.Add(new SettingsContact { contactType = ContactType.Mobile, phoneNumber = "5135550100", carrier = MobileCarrier.Verizon });
        saved.ContactSettings.contactGroups.Add(group);
        saved.ContactSettings.smtpClientSettings.mailServer = "127.0.0.1";

        GPSFileSettings gps = saved.gpsSettings;
        var fence = new GeoFenceData("Yard", Color.Red, new[] { new PointDoubleData(39.1, -84.5), new PointDoubleData(39.2, -84.4) });
        fence.AddFenceCondition(new FenceConditionFileSettings(5000, new[] { new TurboVUi.User(17, "unit 17") }, "", FenceType.SPEED, HitTestType.OUTSIDE) { speed = 45, numberCheck = NumberCheck.GREATER_THAN });
        gps.AddGeofence(fence);
        gps.AddGeofence(new GeoFenceRouteData("Road", Color.Blue, new[] { new RouteData(new List<PointDoubleData> { new PointDoubleData(39, -84), new PointDoubleData(39.5, -84) }) }, 0.5));
        gps.AddPreset(new GPSViewPreset("Home", 39.1, -84.5, 12));
        gps.SelectedMapType = MapType.OpenStreet_Map;
        gps.UserVisibility = UserVisibility.SHOW_SELECTED;
        gps.CacheStats = new GMapCacheStats(new[] { MapType.Bing_Map }, 3, 15, TurboRectLatLng.FromLTRB(-85, 40, -84, 39));
        var pump = new TelemetryDeviceSettings("127.0.0.1", 502) { deviceType = TelemetryDeviceType.BRADETRA, friendlyName = "Pump" };
        saved.telemetrySettings.AddTelemetryDeviceSettings(pump);
        saved.SaveSettings();

        var loaded = new DispatchFileSettings(path);
        loaded.LoadSettings();
        string again = Path.Combine(dir, "again.xml");
        // The loaded settings are saved under another name. Identical text means every value that
        // was written was read back.
        loaded.SetFilename(again);
        loaded.SaveSettings();
        Assert.Equal(File.ReadAllText(path), File.ReadAllText(again));

        Assert.Equal("127.0.0.1:48222", loaded.gateways[0].address);
        Assert.Equal(40, loaded.gateways[0].properties.radioVolume);
        Assert.Equal(2, loaded.Actions.ActionList.Length);
        Assert.Equal(WizardSelectUserMode.Intercom, loaded.Actions.ActionList[1].AudioSettings.User.SelectedUserMode);
        // The mobile contact's address is built from its number and carrier.
        Assert.Equal("5135550100@vtext.com", loaded.ContactSettings.contactGroups[0].contacts[0].GetContactAddress());
        Assert.Equal(200, loaded.ToolbarButtons[0].Color.A);
        Assert.Equal("Call", loaded.ToolbarButtons[0].ChildButtons[0].Name);

        GPSFileSettings lg = loaded.gpsSettings;
        Assert.Equal(new[] { "Yard", "Road" }, lg.GeoFenceData.Select(f => f.Name));
        Assert.IsType<GeoFenceRouteData>(lg.GeoFenceData[1]);
        Assert.Equal(0.5, ((GeoFenceRouteData)lg.GeoFenceData[1]).SizeInKilometers);
        Assert.Equal(Color.Red.ToArgb(), lg.GeoFenceData[0].Color.ToArgb());
        FenceConditionFileSettings cond = lg.GeoFenceData[0].FenceConditionData[0];
        // The condition's name combines the speed 45, GREATER_THAN as ">", the mile unit and
        // OUTSIDE.
        Assert.Equal("Speed > 45 Mile Outside", cond.GetName(DistanceUnit.Mile));
        Assert.Equal(17UL, cond.users[0].id);
        Assert.IsType<GlobalGeoFenceData>(lg.GlobalFence);
        Assert.Equal(MapType.OpenStreet_Map, lg.SelectedMapType);
        // The allowed map types were left at their defaults and load back unchanged.
        Assert.Equal("Google_Map Bing_Hybrid Bing_Satellite", string.Join(" ", lg.AllowedMapTypesCopy));
        // SHOW_SELECTED turns off the display of available users.
        Assert.False(lg.DisplayAvailableUsers);
        Assert.Equal("Home", lg.PresetsCopy.Single().ViewName);
        // FromLTRB(-85, 40, -84, 39) keeps the top-left corner, so the private lat is the top (40)
        // and the private lng the left edge (-85).
        Assert.Equal(40, Private(lg.CacheStats.Viewport, "lat"));
        Assert.Equal(-85, Private(lg.CacheStats.Viewport, "lng"));
        Assert.Equal(TelemetryDeviceType.BRADETRA, loaded.telemetrySettings.findDevice(pump.uniqueID).deviceType);
    }

    [Fact]
    public void OldMapTypesAreUpgradedOnLoad()
    {
        string path = Path.Combine(dir, "dispatch.xml");
        var saved = new DispatchFileSettings(path);
        // Older Google map types are saved here, and loading replaces them with the default three
        // types.
        saved.gpsSettings.SetAllowedMapTypes(new[] { MapType.Google_Map, MapType.Google_Hybrid, MapType.Google_Terrain, MapType.Google_Satellite });
        saved.SaveSettings();

        var loaded = new DispatchFileSettings(path);
        loaded.LoadSettings();
        Assert.Equal("Google_Map Bing_Hybrid Bing_Satellite", string.Join(" ", loaded.gpsSettings.AllowedMapTypesCopy));
    }

    [Fact]
    public void OldDemoGatewayAddressesAreReplaced()
    {
        var s = new DispatchFileSettings(Path.Combine(dir, "dispatch.xml"));
        // With gateways null, the conversion leaves them null and does not throw.
        s.ConvertOldDemoAddressToNewDemoAddress();
        Assert.Null(s.gateways);

        s.gateways = new List<GatewayConnectionSettings> { new GatewayConnectionSettings { address = "203.0.113.2:48222" }, new GatewayConnectionSettings { address = "127.0.0.1:48222" } };
        s.ConvertOldDemoAddressToNewDemoAddress();
        // Only the old demo address is rewritten. Other addresses keep their value and order.
        Assert.Equal(new[] { "203.0.113.12:48222", "127.0.0.1:48222" }, s.gateways.Select(g => g.address));
    }

    [Fact]
    public void TelemetryDeviceCopyKeepsItsRadioSettings()
    {
        var device = new TelemetryDeviceSettings("10.0.0.9", 4002);
        device.bradetraSettings = new BradeTraTelemetrySettings(7, "10.0.0.5:48222");
        TelemetryDeviceSettings copy = device.copy();
        // radioID is a uint, hence 7u in the boxed comparison.
        Assert.Equal(new object[] { 7u, "10.0.0.5:48222" }, new object[] { copy.bradetraSettings.radioID, copy.bradetraSettings.ip });
        // The copy holds its own radio settings object, not a shared reference.
        Assert.NotSame(device.bradetraSettings, copy.bradetraSettings);
    }

    [Fact]
    public void GpsSettingsListTheirFencesWithoutTheGlobalFence()
    {
        // The constructor accepts nulls for all four arguments.
        var gps = new GPSFileSettings(null, null, null, null);
        Assert.Empty(gps.GeoFenceData);

        // The fence list read after an assignment can be assigned back: it holds no global fence.
        gps.GeoFenceData = new List<GeoFenceData> { new GeoFenceData("Yard", Color.Red, new[] { new PointDoubleData(39.1, -84.5), new PointDoubleData(39.2, -84.4) }) };
        gps.GeoFenceData = gps.GeoFenceData;
        Assert.Equal("Yard", gps.GeoFenceData.Single().Name);
    }

    [Fact]
    public void AudioAndPlacemarkerFilesSaveAndLoadBack()
    {
        string path = Path.Combine(dir, "audio.xml");
        var audio = new AudioFileSettings(path);
        // A new audio file starts with MSGSM610 compression.
        Assert.Equal(TurboVUi.AudioFormatCompression.MSGSM610, audio.AudioQuality);
        audio.AudioPresets = new[] { new AudioPresetSettings { Name = "Desk", InputDevice = "Microphone (Stand-in Audio)" }, new AudioPresetSettings { Name = "Spare" } };
        audio.LastSelectedPreset = 1;
        audio.SoundsVolume = 0.25f;
        audio.CrossMuteID = 9;
        audio.AudioQuality = TurboVUi.AudioFormatCompression.OpenGSM;
        audio.SaveSettings();

        var back = new AudioFileSettings(path);
        back.LoadSettings();
        Assert.Equal(new[] { "Desk", "Spare" }, back.AudioPresets.Select(p => p.Name));
        Assert.Equal("Microphone (Stand-in Audio)", back.AudioPresets[0].InputDevice);
        // A preset saved without an input device loads with the default device name.
        Assert.Equal("Microsoft Sound Mapper", back.AudioPresets[1].InputDevice);
        // CrossMuteID is a byte, hence (byte)9 in the boxed comparison.
        Assert.Equal(new object[] { 1, 0.25f, (byte)9, TurboVUi.AudioFormatCompression.OpenGSM },
            new object[] { back.LastSelectedPreset, back.SoundsVolume, back.CrossMuteID, back.AudioQuality });

        string markers = Path.Combine(dir, "markers.xml");
        var gps = new DynamicGPSFileSettings(markers);
        gps.placemarkers.Add(new PlacemarkerData { name = "Depot", lat = 39.1, lng = -84.5, imageEnum = MapBubble.BLUE, radiusKm = 0.3 });
        gps.SaveSettings();
        var gpsBack = new DynamicGPSFileSettings(markers);
        gpsBack.LoadSettings();
        PlacemarkerData m = gpsBack.placemarkers.Single();
        // The fields set on the placemarker read back through their property names.
        Assert.Equal(new object[] { "Depot", 39.1, -84.5, MapBubble.BLUE, 0.3 }, new object[] { m.ViewName, m.Lat, m.Lng, m.MapBubble, m.RadiusKm });
    }
}
