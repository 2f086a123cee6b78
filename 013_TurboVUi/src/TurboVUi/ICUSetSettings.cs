/*
 * Defines plain settings records: ICUSetSettings, with many fields and fixed defaults, and the
 * ICUUserAccount, NexedgeZone and NexedgeChannel types it holds in arrays. It also defines a
 * smaller GeneralSettings record and ICUSetSettingsResponse, which carries a CTI protocol id, a
 * version and an ICU_ERROR. Of all the constructors here, only NexedgeZone's does more than assign
 * fields: it copies a channel list into an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using mototrbo_lib;
namespace TurboVUi
{
public class ICUSetSettings
{
    /// <summary>
    /// Fields without initializers start null, zero or default(DateTime); this includes the
    /// passwords, NetworkInfo, NTPServer, Zones and time. The remaining fields take the defaults
    /// below, and nothing in this class checks their ranges.
    /// </summary>
    public ushort CTIProtocolId;
    public byte CTIProtocolVersion;

    public string LoginPassword;
    public string DestMac;

    public string Name;
    public string AdminPassword;
    public string UserPassword;
    public NetworkInfo NetworkInfo;
    public string NTPServer;
    public uint RadioId;
    public byte CAINetwork, CAIGroupNetwork;
    public ushort ARSPort, TMSPort;
    public Zone[] Zones;
    public DateTime time;
    public bool GPSEnabled = false;
    public GPS_MODE GPSMode = GPS_MODE.AUTO;
    /// <summary>
    /// Starts as an empty list, so callers can add poll entries without creating the list first.
    /// </summary>
    public List<uint> GPSPollList = new List<uint>();
    public bool Analog4WireMode = false;
    public ushort Analog4WireTOT = 60; // Seconds
    public byte ARSRefreshRate = 1; // Seconds
    public ushort GPSMinPollRate = 10; // Seconds
    public ushort ServerPort = 48222;
    public RadioConnectionType RadioType = RadioConnectionType.None;
    public int OwnAnalogFleet = 100;
    public int OwnAnalogId = 1001;
    public int OwnDigitalId = 1;
    public int FleetsyncResetTimer = 10;
    public int NxdnResetTimer = 10;
    public int DigitalOnlineStatus = 10;
    public int DigitalOfflineStatus = 11;
    public int AnalogOnlineStatus = 10;
    public int AnalogOfflineStatus = 11;
    public int DigitalHornAlertStatus = 70;

    /// <summary>
    /// NexedgeZones and Accounts start as empty arrays, so readers can loop over them without a
    /// null check.
    /// </summary>
    public NexedgeZone[] NexedgeZones = new NexedgeZone[0];

    public string LicenseKey = "";
    public ICUUserAccount[] Accounts = new ICUUserAccount[0];

    public IOActiveState TxActiveState = IOActiveState.Low;
    public IOActiveState RxActiveState = IOActiveState.Low;
}

public class ICUUserAccount
{
    public string User = "";
    public string Pass = "";
    public ICUUserAccount() { }
    public ICUUserAccount(string user, string pass)
    {
        User = user;
        Pass = pass;
    }
}

public class NexedgeZone 
{
    public int Number = 0;
    public string Name = "";
    public NexedgeChannel[] Channels = new NexedgeChannel[0];
    public NexedgeZone() { }
    /// <summary>
    /// channels.ToArray() copies the list, so later changes to the list don't reach Channels. A
    /// null list throws NullReferenceException here.
    /// </summary>
    public NexedgeZone(int number, string name, List<NexedgeChannel> channels)
    {
        Number = number;
        Name = name;
        Channels = channels.ToArray();
    }
}

public class NexedgeChannel
{
    public int Number = 0;
    public string Name = "";
    public Status_ChannelType Type;
    public Status_SystemMode SystemMode;
    public bool RequiresCallAcknowlegement;
    public TxAniType AnalogTransmitAniMode;
    public NexedgeChannel() { }
    /// <summary>
    /// Parameters map in order to Number, Name, Type, SystemMode, RequiresCallAcknowlegement and
    /// AnalogTransmitAniMode.
    /// </summary>
    public NexedgeChannel(int number, string name, Status_ChannelType type, Status_SystemMode system_mode, bool requiresCallAck, TxAniType analog_tx_ani_mode)
    {
        Number = number;
        Name = name;
        Type = type;
        SystemMode = system_mode;
        RequiresCallAcknowlegement = requiresCallAck;
        AnalogTransmitAniMode = analog_tx_ani_mode;
    }
}


    /// <summary>
    /// Repeats six of ICUSetSettings' fields with the same names and types. All of them start null
    /// or zero.
    /// </summary>
    public class GeneralSettings
    {
        public string Name;
        public NetworkInfo NetworkInfo;
        public byte CAINetwork, CAIGroupNetwork;
        public ushort ARSPort, TMSPort;
    }

    public class ICUSetSettingsResponse
    {
        public ushort CTIProtocolId;
        public byte CTIProtocolVersion;
        /// <summary>
        /// Holds the CTI protocol id and version beside an ICU_ERROR, using the same types as the
        /// fields in ICUSetSettings.
        /// </summary>
        public ICU_ERROR error;
    }


}
