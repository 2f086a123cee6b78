/*
 * Defines the plain message classes for administration, radio control, emergencies, history
 * queries, history audio playback, pings, gateway identity and server upgrade. Each class holds
 * public fields and does no work of its own: a sender builds an instance through a constructor, or
 * through the parameterless constructor and then field assignments, and the receiver reads the
 * fields directly. Some classes also derive from or implement AdminBaseMessage,
 * IgnoreLoginBaseMessage or AudioOnlyClientModeMessage, which places them in those type groups as
 * well. The history query and reply classes chain their constructors, so their defaults are set in
 * one place.
 */
using System;
using mototrbo_lib;
using mototrbo_lib.XCMP;


namespace TurboVUi
{
    //change your own password message
    public class ChangePasswordMsg
    {
        public string oldpass;
        public string newpass;
        public ChangePasswordMsg() { }
        /// <summary>
        /// Stores both strings exactly as given, with no check. The parameterless constructor
        /// leaves both fields null.
        /// </summary>
        public ChangePasswordMsg(string oldpass, string newpass)
        {
            this.oldpass = oldpass;
            this.newpass = newpass;
        }
    }

     //response for when a server action completes
    public class ServerReplyMsg
    {
        /// <summary>
        /// Holds only the SERVER_REPLY value. The parameterless constructor leaves it at the enum's
        /// zero value.
        /// </summary>
        public SERVER_REPLY reply;
        public ServerReplyMsg() { }
        public ServerReplyMsg(SERVER_REPLY reply) { this.reply = reply; }
    }

    /// <summary>
    /// AdminBaseMessage is an interface, because GetGatewaySettingsMsg pairs it with a base class.
    /// This class therefore implements it and keeps object as its base class.
    /// </summary>
    public class GetServerSettingsMsg : AdminBaseMessage
    {
        public SERVER_SETTINGS settings;
        public GetServerSettingsMsg() { }
        public GetServerSettingsMsg(SERVER_SETTINGS settings)
        {
            this.settings = settings;
        }
    }

    public class ConfigLicenseKeyMsg : AdminBaseMessage
    {
        public string key;
        public ConfigLicenseKeyMsg() { }
        /// <summary>
        /// The key is stored as given. Nothing here checks its format or length.
        /// </summary>
        public ConfigLicenseKeyMsg(string key)
        {
            this.key = key;
        }
    }
    public class ConfigUserAccountsMsg : AdminBaseMessage
    {
        public UserAccount[] accounts;
        public ConfigUserAccountsMsg() { }
        /// <summary>
        /// The array reference is kept, not copied, so later changes the caller makes to the
        /// array's elements show through this message.
        /// </summary>
        public ConfigUserAccountsMsg(UserAccount[] accounts)
        {
            this.accounts = accounts;
        }
    }


    //configure general setting message
    public class ConfigGeneralSettingsMsg : AdminBaseMessage
    {
        public GeneralSettings settings;
        public ConfigGeneralSettingsMsg() { }
        public ConfigGeneralSettingsMsg(GeneralSettings settings)
        {
            this.settings = settings;
        }
    }

    public class DisconnectClientMsg : AdminBaseMessage
    {
        public User user;
        public DisconnectClientMsg() { }
        public DisconnectClientMsg(User user)
        {
            this.user = user;
        }
    }

    /// <summary>
    /// Has only a parameterless constructor, so all four values must be assigned field by field.
    /// Until then the bools are false and pwrLevel holds the zero value of XCMP_PWR_LEVEL.
    /// </summary>
    public class UpdateRadioStateMsg
    {
        public bool monitorState;
        public bool scanState;
        public XCMP_PWR_LEVEL pwrLevel;
        public bool emergencyState;
        public UpdateRadioStateMsg() { }
    }

    public class EmergencyReceiveMsg
    {
        public User user;
        public EmergencyReceiveMsg() { }
        public EmergencyReceiveMsg(User user)
        {
            this.user = user;
        }
    }

    public class EmergencyStateMsg
    {
        public bool enabled;
        public EmergencyStateMsg() { }
        public EmergencyStateMsg(bool enabled)
        {
            this.enabled = enabled;
        }
    }

    /// <summary>
    /// Only the parameterless constructor exists, so callers change these values by assigning
    /// fields. The zones and channels default to 0, and EmergencyTimeMs defaults to 5000, which is
    /// 5 seconds.
    /// </summary>
    public class SendEmergencyMsg
    {
        public ushort RevertZone = 0;
        public ushort RevertChan = 0;
        public int EmergencyTimeMs = 5000;
        public ushort ReturnZone = 0;
        public ushort ReturnChan = 0;
        public SendEmergencyMsg() {
        }
    }

    //scan state msg
    public class ScanStateMsg
    {
        public bool enabled;
        public ScanStateMsg() { }
        public ScanStateMsg(bool enabled)
        {
            this.enabled = enabled;
        }
    }
    //monitor state msg
    public class MonitorStateMsg
    {
        public bool enabled;
        public MonitorStateMsg() { }
        public MonitorStateMsg(bool enabled)
        {
            this.enabled = enabled;
        }
    }

     //power level msg
    public class PwrStateMsg
    {
        public XCMP_PWR_LEVEL level;
        public PwrStateMsg() { }
        /// <summary>
        /// Stores the level as given. The parameterless constructor leaves it at the enum's zero
        /// value.
        /// </summary>
        public PwrStateMsg(XCMP_PWR_LEVEL level)
        {
            this.level = level;
        }
    }
    //channel state msg
    public class ChannelZoneStateMsg
    {
        public UInt16 chan;
        public UInt16 zone;
        public ChannelZoneStateMsg() { }
        /// <summary>
        /// Arguments go channel first, then zone. Both are UInt16, so swapping them still compiles
        /// and silently exchanges the values.
        /// </summary>
        public ChannelZoneStateMsg(UInt16 chan, UInt16 zone)
        {
            this.chan = chan;
            this.zone = zone;
        }
    }

    /// <summary>
    /// Carries no fields; the type alone is its content.
    /// </summary>
    public class RestartRadioMsg
    {
        public RestartRadioMsg() { }
    }

    public class ConfigRadioAliasesMsg
    {
        public RadioAlias[] radioAliases;
        public ConfigRadioAliasesMsg() { }
        public ConfigRadioAliasesMsg(RadioAlias[] radioAliases)
        {
            this.radioAliases = radioAliases;
        }
    }

    public class GetPreviousHistoryEventsMsg
    {
        /// <summary>
        /// count is a uint, so 0 is its smallest value. data is kept by reference and may be null
        /// when the parameterless constructor is used.
        /// </summary>
        public DateTime start;
        public uint count;
        public bool searchForward;
        public byte[] data;
        public GetPreviousHistoryEventsMsg() { }
        public GetPreviousHistoryEventsMsg(DateTime start, uint count, bool searchForward, byte[] data)
        {
            this.start = start;
            this.count = count;
            this.searchForward = searchForward;
            this.data = data;
        }
    }

    public class QueryHistoryMsg
    {
        public DateTime start;
        public User user;
        public bool searchForward;
        public uint maxItemsToReturn;
        /// <summary>
        /// Delegates to the full constructor with DateTime.MinValue, a user from
        /// User.CreateUnknownId(), searchForward true and a limit of 100, so a default query never
        /// has a null user.
        /// </summary>
        public QueryHistoryMsg(): this(DateTime.MinValue, User.CreateUnknownId(), true, 100)
        {

        }

        public QueryHistoryMsg(DateTime start, User user, bool searchForward, uint maxItemsToReturn)
        {
            this.start = start;
            this.user = user;
            this.searchForward = searchForward;
            this.maxItemsToReturn = maxItemsToReturn;
        }
    }

    public class QueryHistoryReply
    {
        public DateTime start;
        public User user;
        public bool searchForward;
        public uint maxItemsToReturn;
        public GWAudioHistoryEventV2[] audio;
        public GWTextHistoryEventV2[] text;
        public GWEmergencyHistoryEventV2[] emergency;

        /// <summary>
        /// Uses the same defaults as QueryHistoryMsg: DateTime.MinValue, User.CreateUnknownId(),
        /// true and 100.
        /// </summary>
        public QueryHistoryReply()
            :this(DateTime.MinValue, User.CreateUnknownId(), true, 100)
        { }

        /// <summary>
        /// Supplies three zero-length arrays. A reply built through this constructor or the
        /// parameterless one therefore has non-null, empty audio, text and emergency arrays.
        /// </summary>
        public QueryHistoryReply(DateTime start, User user, bool searchForward, uint maxItemsToReturn)
            : this(start, user, searchForward, maxItemsToReturn, new GWAudioHistoryEventV2[0], new GWTextHistoryEventV2[0], new GWEmergencyHistoryEventV2[0])
        { }

        /// <summary>
        /// Only this constructor takes the arrays, and it stores them as given. Passing null here
        /// is the one way these fields start null.
        /// </summary>
        public QueryHistoryReply(DateTime start, User user, bool searchForward, uint maxItemsToReturn,
            GWAudioHistoryEventV2[] audio,GWTextHistoryEventV2[] text,GWEmergencyHistoryEventV2[] emegency)
        {
            this.start = start;
            this.user = user;
            this.searchForward = searchForward;
            this.maxItemsToReturn = maxItemsToReturn;
            this.audio = audio;
            this.text = text;
            this.emergency = emegency;
        }
    }

    /// <summary>
    /// Has no fields; the type alone is the request.
    /// </summary>
    public class QueryMostRecentHistoryMsg
    {
        public QueryMostRecentHistoryMsg() { }
    }

    public class QueryMostRecentHistoryReply
    {
        public GWAudioHistoryEventV2[] audio;
        public GWTextHistoryEventV2[] text;
        public GWEmergencyHistoryEventV2[] emergency;

        /// <summary>
        /// Starts with three empty arrays rather than null, so readers can take Length without a
        /// null check.
        /// </summary>
        public QueryMostRecentHistoryReply() : this(new GWAudioHistoryEventV2[0], new GWTextHistoryEventV2[0], new GWEmergencyHistoryEventV2[0])
        { }

        public QueryMostRecentHistoryReply(
            GWAudioHistoryEventV2[] audio, GWTextHistoryEventV2[] text, GWEmergencyHistoryEventV2[] emergency)
        {
            this.audio = audio;
            this.text = text;
            this.emergency = emergency;
        }
    }

    public class ChannelZoneNameUpdateMsg
    {
        public Zone[] zones;
        public ChannelZoneNameUpdateMsg() { }
        /// <summary>
        /// The zones array is kept by reference, and the parameterless constructor leaves it null.
        /// </summary>
        public ChannelZoneNameUpdateMsg(Zone[] zones)
        {
            this.zones = zones;
        }

    }

    public class HistoryAudioFileStartMsg
    {
        public AudioID aid;
        public float pos;
        public HistoryAudioFileStartMsg() { }
        /// <summary>
        /// pos is stored as given, and no range is enforced on it here.
        /// </summary>
        public HistoryAudioFileStartMsg(AudioID aid, float pos)
        {
            this.aid = aid;
            this.pos = pos;
        } 
    }

    public class HistoryAudioFileStopMsg
    {
        public HistoryAudioFileStopMsg() { }
    }

    /// <summary>
    /// Holds a byte array tied to aid, along with packetNumber and pos. Nothing here checks or
    /// orders them.
    /// </summary>
    public class HistoryAudioFileDataMsg
    {
        public AudioID aid;
        public byte[] data;
        public Int32 packetNumber;
        public float pos;
        public HistoryAudioFileDataMsg() { }
        public HistoryAudioFileDataMsg(AudioID aid, byte[] data, Int32 packetNumber, float pos)
        {
            this.aid = aid;
            this.data = data;
            this.packetNumber = packetNumber;
            this.pos = pos;
        }
    }
    /// <summary>
    /// Pairs the audio id with its PCM format, a FILESTREAMERSTATE and a position. All are stored
    /// without validation.
    /// </summary>
    public class HistoryAudioFileStateChangeMsg
    {
        public AudioID audioId;
        public PCMAudioFormat audioFormat;
        public FILESTREAMERSTATE state;
        public float pos;
        public HistoryAudioFileStateChangeMsg() { }
        public HistoryAudioFileStateChangeMsg(AudioID audioId, PCMAudioFormat audioFormat, FILESTREAMERSTATE state, float pos)
        {
            this.audioId = audioId;
            this.audioFormat = audioFormat;
            this.state = state;
            this.pos = pos;
        }
    }

    /// <summary>
    /// Like RemoteAssistanceMsg below, this has no fields, so the type alone is the content.
    /// </summary>
    public class RebootGatewayMsg
    {
        public RebootGatewayMsg() { }
    }

    public class RemoteAssistanceMsg
    {
        public RemoteAssistanceMsg() { }
    }

    public class RemoteAssistanceReplyMsg
    {
        /// <summary>
        /// port is a UInt16, so it holds 0 to 65535. The parameterless constructor leaves it 0.
        /// </summary>
        public UInt16 port;
        public RemoteAssistanceReplyMsg() { }
        public RemoteAssistanceReplyMsg(UInt16 port)
        {
            this.port = port;
        }
    }

    public class EnterMenuMsg
    {
        public NAV_MENU_LIST_OPTIONS menu;
        public EnterMenuMsg() { }
        public EnterMenuMsg(NAV_MENU_LIST_OPTIONS menu)
        {
            this.menu = menu;
        }
    }

    /// <summary>
    /// EnableRadioMsg, DisableRadioMsg, RemoteMonitorRadioMsg and RemoteCheckRadioMsg share one
    /// shape, a single User, and differ only by type.
    /// </summary>
    public class EnableRadioMsg
    {
        public User user;
        public EnableRadioMsg() { }
        public EnableRadioMsg(User user)
        {
            this.user = user;
        }
    }

    public class DisableRadioMsg
    {
        public User user;
        public DisableRadioMsg() { }
        public DisableRadioMsg(User user)
        {
            this.user = user;
        }
    }

    public class RemoteMonitorRadioMsg
    {
        public User user;
        public RemoteMonitorRadioMsg() { }
        public RemoteMonitorRadioMsg(User user)
        {
            this.user = user;
        }
    }
    public class RemoteCheckRadioMsg
    {
        public User user;
        public RemoteCheckRadioMsg() { }
        public RemoteCheckRadioMsg(User user)
        {
            this.user = user;
        }
    }
    public class RemoteCheckRadioResponseMsg
    {
        public User user;
        /// <summary>
        /// success is false unless set, including when the parameterless constructor is used.
        /// </summary>
        public bool success;
        public RemoteCheckRadioResponseMsg() { }
        public RemoteCheckRadioResponseMsg(User user, bool success)
        {
            this.user = user;
            this.success = success;
        }
    }
    public class PingMsg
    {
        /// <summary>
        /// PingMsg and PingReplyMsg share one shape, a UInt16 id from 0 to 65535. Nothing here ties
        /// a reply's id to a ping's id.
        /// </summary>
        public UInt16 id;
        public PingMsg() { }
        public PingMsg(UInt16 id)
        {
            this.id = id;
        }
    }
    public class PingReplyMsg
    {
        public UInt16 id;
        public PingReplyMsg() { }
        public PingReplyMsg(UInt16 id)
        {
            this.id = id;
        }
    }
    public class PingDataMsg
    {
        public UInt16 id;
        public byte[] data;
        /// <summary>
        /// reply is false by default. The parameterless constructor leaves it false and leaves data
        /// null.
        /// </summary>
        public bool reply = false;
        public PingDataMsg() { }
        /// <summary>
        /// The parameter order is id, reply, data, which differs from the field order.
        /// </summary>
        public PingDataMsg(UInt16 id,bool reply, byte[] data)
        {
            this.id = id;
            this.reply = reply;
            this.data = data;
        }
    }

    public class UpdateGatewayTimeMsg
    {
        public DateTime dateTime;
        /// <summary>
        /// Leaves dateTime at default(DateTime), which equals DateTime.MinValue.
        /// </summary>
        public UpdateGatewayTimeMsg() 
        { }
        public UpdateGatewayTimeMsg(DateTime dt)
        {
            dateTime = dt;
        }
    }

    /// <summary>
    /// Implements AudioOnlyClientModeMessage and has no fields, so its type is all it carries.
    /// </summary>
    public class ExitClientApplicationMsg : AudioOnlyClientModeMessage
    {
        public ExitClientApplicationMsg() { }
    }
    public class GatewayNameMsg
    {
        public string name;
        public GatewayNameMsg() { }
        public GatewayNameMsg(string name)
        {
            this.name = name;
        }
    }


    public class RadioFirmwareVersMsg
    {
        public FirmwareVersion version;
        public RadioFirmwareVersMsg() { }
        public RadioFirmwareVersMsg(FirmwareVersion version)
        {
            this.version = version;
        }
    }

    /// <summary>
    /// No constructor is declared, so only the implicit parameterless one exists. beginTransfer
    /// starts true, the strings start empty, fileSize starts 0 and data starts as an empty array,
    /// so no field starts null.
    /// </summary>
    public class ServerUpgradeMsg : IgnoreLoginBaseMessage
    {
        public bool beginTransfer = true;
        public string adminPass = "";
        public string runParams = "";
        public uint fileSize = 0;
        public byte[] data = new byte[0];
    }
    public class ServerUpgradeReplyMsg : IgnoreLoginBaseMessage
    {
        public bool Success = false;
        /// <summary>
        /// Declaring only this constructor removes the implicit parameterless one, so every
        /// instance must be created with a success value.
        /// </summary>
        public ServerUpgradeReplyMsg(bool succ) { Success = succ; }
    }

    public class GatewayRadioIdMsg
    {
        public int radioId;
        public GatewayRadioIdMsg() { }
        public GatewayRadioIdMsg(int radioId)
        {
            this.radioId = radioId;
        }
    }


    public class ImmediateLocationRequestMsg
    {
        public User user;
        public ImmediateLocationRequestMsg() { }
        public ImmediateLocationRequestMsg(User user)
        {
            this.user = user;
        }
    }

    public class ImmediateLocationResponseMsg
    {
        /// <summary>
        /// The state type is nested in MototrboProtocols. lat and lon are single-precision floats,
        /// and the parameterless constructor leaves them 0.
        /// </summary>
        public MototrboProtocols.ImmediateLocationRadioState state;
        public User user;
        public float lat, lon;
        public ImmediateLocationResponseMsg() { }
        public ImmediateLocationResponseMsg(MototrboProtocols.ImmediateLocationRadioState state, User user, float lat, float lon)
        {
            this.state = state;
            this.user = user;
            this.lat = lat;
            this.lon = lon;
        }
    }


    public class ClientNotifyMsg
    {
        /// <summary>
        /// msg starts as an empty string, so the parameterless constructor never leaves it null.
        /// </summary>
        public string msg = "";
        public ClientNotifyMsg() { }
        public ClientNotifyMsg(string msg) { this.msg = msg; }
    }
}
