/*
 * Registers message and data types with CompactSerializer under fixed numeric ids and declares
 * several of those types. The types declared here are user accounts, zones and channels with an
 * alias overlay, radio aliases, users with identity flags, audio stream ids, and settings
 * messages. Init is guarded by a static flag, so only the first call registers anything. User is
 * built mostly through static factories that set particular flag combinations. User and AudioID
 * equality compare only identity fields, so objects that differ in name or other details can still
 * count as equal.
 */
using System;

using mototrbo_lib.XCMP;
using System.Collections.Generic;

namespace TurboVUi
{
    public class RegisterTypes
    {
        /// <summary>
        /// Set before any registration runs; every call after the first returns at the check below.
        /// </summary>
        static bool hasInit = false;
        public static void Init()
        {
            if (hasInit) return;

            hasInit = true;
            // Each call pairs a number with a type. The numbers start at 14 but are not all in
            // line order, and 51, 100, 101, 103, 104, 117, 118, 122–129, 134–199 and 206–246 are
            // not used in this method.
            CustomSerializer.CompactSerializer.RegisterType(14, typeof(ICUProbe));
            CustomSerializer.CompactSerializer.RegisterType(15, typeof(ICUProbeResponse));
            CustomSerializer.CompactSerializer.RegisterType(16, typeof(ICUGetSettings));
            CustomSerializer.CompactSerializer.RegisterType(17, typeof(ICUGetSettingsResponse));
            CustomSerializer.CompactSerializer.RegisterType(18, typeof(ICUSetSettings));
            CustomSerializer.CompactSerializer.RegisterType(19, typeof(ICUSetSettingsResponse));
            CustomSerializer.CompactSerializer.RegisterType(20, typeof(GetGatewaySettingsMsg));
            CustomSerializer.CompactSerializer.RegisterType(21, typeof(SetGatewaySettingsMsg));
            CustomSerializer.CompactSerializer.RegisterType(22, typeof(GatewaySettingsReplyMsg));

            //databases and commands and other classes
            CustomSerializer.CompactSerializer.RegisterType(23, typeof(User));
            CustomSerializer.CompactSerializer.RegisterType(24, typeof(PCUserEx));
            CustomSerializer.CompactSerializer.RegisterType(25, typeof(UserAccount));
            CustomSerializer.CompactSerializer.RegisterType(26, typeof(RadioAlias));
            CustomSerializer.CompactSerializer.RegisterType(27, typeof(Channel));
            CustomSerializer.CompactSerializer.RegisterType(28, typeof(Zone));
            CustomSerializer.CompactSerializer.RegisterType(29, typeof(LoginRequest));
            CustomSerializer.CompactSerializer.RegisterType(30, typeof(LoginReply));
            CustomSerializer.CompactSerializer.RegisterType(31, typeof(RadioStateChangeMsg));
            CustomSerializer.CompactSerializer.RegisterType(32, typeof(RadioDisplayMsg));
            CustomSerializer.CompactSerializer.RegisterType(33, typeof(RequestToSendAudioMsg));
            CustomSerializer.CompactSerializer.RegisterType(34, typeof(RequestToSendAudioReplyMsg));
            CustomSerializer.CompactSerializer.RegisterType(35, typeof(AudioStreamBeginMsg));
            CustomSerializer.CompactSerializer.RegisterType(36, typeof(AudioStreamDataMsg));
            CustomSerializer.CompactSerializer.RegisterType(37, typeof(AudioStreamEndMsg));

            CustomSerializer.CompactSerializer.RegisterType(38, typeof(RemoveHistoryEventMsg));
            CustomSerializer.CompactSerializer.RegisterType(39, typeof(PressButtonMsg));
            CustomSerializer.CompactSerializer.RegisterType(40, typeof(CallStatusChangeMsg));
            CustomSerializer.CompactSerializer.RegisterType(41, typeof(IndicatorUpdateMsg));
            CustomSerializer.CompactSerializer.RegisterType(42, typeof(CallAlertMsg));
            CustomSerializer.CompactSerializer.RegisterType(43, typeof(CallAlertReplyMsg));
            CustomSerializer.CompactSerializer.RegisterType(44, typeof(ExitCallAlertMsg));
            CustomSerializer.CompactSerializer.RegisterType(45, typeof(ChangePasswordMsg));
            CustomSerializer.CompactSerializer.RegisterType(46, typeof(ServerReplyMsg));
            CustomSerializer.CompactSerializer.RegisterType(47, typeof(UserAvailabilityStruct));
            CustomSerializer.CompactSerializer.RegisterType(48, typeof(UserStatusChangeMsg));
            CustomSerializer.CompactSerializer.RegisterType(49, typeof(PCUserExAvailableMsg));
            CustomSerializer.CompactSerializer.RegisterType(50, typeof(PCUserExUnavailableMsg));
            CustomSerializer.CompactSerializer.RegisterType(52, typeof(GetServerSettingsMsg));
            CustomSerializer.CompactSerializer.RegisterType(53, typeof(ConfigLicenseKeyMsg));
            CustomSerializer.CompactSerializer.RegisterType(54, typeof(GatewaySettingsMsg));

            CustomSerializer.CompactSerializer.RegisterType(55, typeof(EmergencyReceiveMsg));
            CustomSerializer.CompactSerializer.RegisterType(56, typeof(EmergencyStateMsg));
            CustomSerializer.CompactSerializer.RegisterType(57, typeof(ScanStateMsg));
            CustomSerializer.CompactSerializer.RegisterType(58, typeof(MonitorStateMsg));

            CustomSerializer.CompactSerializer.RegisterType(59, typeof(RestartRadioMsg));

            CustomSerializer.CompactSerializer.RegisterType(60, typeof(PwrStateMsg));

            CustomSerializer.CompactSerializer.RegisterType(61, typeof(ChannelZoneStateMsg));

            CustomSerializer.CompactSerializer.RegisterType(62, typeof(DisconnectClientMsg));

            CustomSerializer.CompactSerializer.RegisterType(63, typeof(ChannelZoneNameUpdateMsg));
            CustomSerializer.CompactSerializer.RegisterType(64, typeof(ReceiveTextMsg));
            CustomSerializer.CompactSerializer.RegisterType(65, typeof(SendTextMsg));
            CustomSerializer.CompactSerializer.RegisterType(66, typeof(OnSendTextMsg));
            CustomSerializer.CompactSerializer.RegisterType(67, typeof(AckTextMsg));

            CustomSerializer.CompactSerializer.RegisterType(68, typeof(GWHistoryEvent));
            CustomSerializer.CompactSerializer.RegisterType(69, typeof(GWAudioHistoryEvent));
            CustomSerializer.CompactSerializer.RegisterType(70, typeof(GWTextHistoryEvent));
            CustomSerializer.CompactSerializer.RegisterType(71, typeof(GWCallAlertHistoryEvent));
            CustomSerializer.CompactSerializer.RegisterType(72, typeof(GWEmergencyHistoryEvent));

            CustomSerializer.CompactSerializer.RegisterType(73, typeof(GetPreviousHistoryEventsMsg));

            CustomSerializer.CompactSerializer.RegisterType(74, typeof(HistoryAudioFileStartMsg));
            CustomSerializer.CompactSerializer.RegisterType(75, typeof(HistoryAudioFileStopMsg));
            CustomSerializer.CompactSerializer.RegisterType(76, typeof(HistoryAudioFileStateChangeMsg));
            CustomSerializer.CompactSerializer.RegisterType(77, typeof(HistoryAudioFileDataMsg));

            CustomSerializer.CompactSerializer.RegisterType(78, typeof(RebootGatewayMsg));

            CustomSerializer.CompactSerializer.RegisterType(79, typeof(RemoteAssistanceMsg));
            CustomSerializer.CompactSerializer.RegisterType(80, typeof(RemoteAssistanceReplyMsg));

            CustomSerializer.CompactSerializer.RegisterType(81, typeof(EnterMenuMsg));
            CustomSerializer.CompactSerializer.RegisterType(82, typeof(EnableRadioMsg));
            CustomSerializer.CompactSerializer.RegisterType(83, typeof(DisableRadioMsg));
            CustomSerializer.CompactSerializer.RegisterType(84, typeof(RemoteMonitorRadioMsg));
            CustomSerializer.CompactSerializer.RegisterType(85, typeof(RemoteCheckRadioMsg));
            CustomSerializer.CompactSerializer.RegisterType(86, typeof(PingMsg));
            CustomSerializer.CompactSerializer.RegisterType(87, typeof(PingReplyMsg));
            CustomSerializer.CompactSerializer.RegisterType(88, typeof(UpdateGatewayTimeMsg));
            CustomSerializer.CompactSerializer.RegisterType(89, typeof(ExitClientApplicationMsg));
            CustomSerializer.CompactSerializer.RegisterType(90, typeof(GatewayNameMsg));
            CustomSerializer.CompactSerializer.RegisterType(91, typeof(RadioFirmwareVersMsg));
            CustomSerializer.CompactSerializer.RegisterType(92, typeof(ServerUpgradeMsg));
            // Registered out of numeric order, between 92 and 93; nothing here depends on the
            // calls running in ascending id order.
            CustomSerializer.CompactSerializer.RegisterType(102, typeof(ServerUpgradeReplyMsg));


            CustomSerializer.CompactSerializer.RegisterType(93, typeof(IndicatorsUpdateMsg));
            CustomSerializer.CompactSerializer.RegisterType(94, typeof(RemoteCheckRadioResponseMsg));
            CustomSerializer.CompactSerializer.RegisterType(95, typeof(GatewayRadioIdMsg));
            CustomSerializer.CompactSerializer.RegisterType(96, typeof(ImmediateLocationRequestMsg));
            CustomSerializer.CompactSerializer.RegisterType(97, typeof(ImmediateLocationResponseMsg));

            CustomSerializer.CompactSerializer.RegisterType(98, typeof(ServerConnectMsg));
            CustomSerializer.CompactSerializer.RegisterType(99, typeof(ClientNotifyMsg));
            CustomSerializer.CompactSerializer.RegisterType(105, typeof(TelemetryMsg));
            CustomSerializer.CompactSerializer.RegisterType(106, typeof(LocationMsg));
            CustomSerializer.CompactSerializer.RegisterType(107, typeof(PingDataMsg));
            CustomSerializer.CompactSerializer.RegisterType(108, typeof(SendEmergencyMsg));
            CustomSerializer.CompactSerializer.RegisterType(109, typeof(SetTestParamsMsg));
            CustomSerializer.CompactSerializer.RegisterType(110, typeof(ClearLogFilesMsg));
            CustomSerializer.CompactSerializer.RegisterType(111, typeof(RemoteDebugMsg));
            CustomSerializer.CompactSerializer.RegisterType(112, typeof(SetGPSTestParamsMsg));
            CustomSerializer.CompactSerializer.RegisterType(113, typeof(CallStatsMsg));
            CustomSerializer.CompactSerializer.RegisterType(114, typeof(ARSDataMsg));
            CustomSerializer.CompactSerializer.RegisterType(115, typeof(GPSDataMsg));
            CustomSerializer.CompactSerializer.RegisterType(116, typeof(SetClientModeMsg));

            CustomSerializer.CompactSerializer.RegisterType(119, typeof(PatchUpdateMsg));
            CustomSerializer.CompactSerializer.RegisterType(120, typeof(PatchUpdateReplyMsg));
            CustomSerializer.CompactSerializer.RegisterType(121, typeof(ICUUserAccount));

            CustomSerializer.CompactSerializer.RegisterType(130, typeof(NexedgeZone));
            CustomSerializer.CompactSerializer.RegisterType(131, typeof(NexedgeChannel));

            CustomSerializer.CompactSerializer.RegisterType(132, typeof(RadioDisplay2Msg));
            CustomSerializer.CompactSerializer.RegisterType(133, typeof(RadioDisplayLineMsg));

            //Version 2 Classes
            CustomSerializer.CompactSerializer.RegisterType(200, typeof(GWHistoryEventV2));
            CustomSerializer.CompactSerializer.RegisterType(201, typeof(GWAudioHistoryEventV2));
            CustomSerializer.CompactSerializer.RegisterType(202, typeof(GWTextHistoryEventV2));
            CustomSerializer.CompactSerializer.RegisterType(203, typeof(GWCallAlertHistoryEventV2));
            CustomSerializer.CompactSerializer.RegisterType(204, typeof(GWEmergencyHistoryEventV2));
            CustomSerializer.CompactSerializer.RegisterType(205, typeof(GWGPSHistoryEventV2));
            // After 205 the ids jump to 247 and then run without gaps up to 262.
            CustomSerializer.CompactSerializer.RegisterType(247, typeof(UserAvailabilityStructV2));
            CustomSerializer.CompactSerializer.RegisterType(248, typeof(UserStatusChangeMsgV2));
            CustomSerializer.CompactSerializer.RegisterType(249, typeof(GWTelemetryHistoryEventV2));
            CustomSerializer.CompactSerializer.RegisterType(250, typeof(IndicatorsUpdateMsgV2));
            CustomSerializer.CompactSerializer.RegisterType(251, typeof(IndicatorGaugesUpdateMsg));
            CustomSerializer.CompactSerializer.RegisterType(252, typeof(IndicatorUpdateMsgV2));
            CustomSerializer.CompactSerializer.RegisterType(253, typeof(IndicatorGaugeUpdateMsg));
            CustomSerializer.CompactSerializer.RegisterType(254, typeof(QueryHistoryMsg));
            CustomSerializer.CompactSerializer.RegisterType(255, typeof(QueryHistoryReply));
            CustomSerializer.CompactSerializer.RegisterType(256, typeof(QueryMostRecentHistoryMsg));
            CustomSerializer.CompactSerializer.RegisterType(257, typeof(QueryMostRecentHistoryReply));
            CustomSerializer.CompactSerializer.RegisterType(258, typeof(SendTextMsgV2));
            CustomSerializer.CompactSerializer.RegisterType(259, typeof(CancelTextMsg));
            CustomSerializer.CompactSerializer.RegisterType(260, typeof(RequestAllTextMessages));
            CustomSerializer.CompactSerializer.RegisterType(261, typeof(RequestAllTextMessagesReply));
            CustomSerializer.CompactSerializer.RegisterType(262, typeof(TextMessageStatusUpdate));
        }
    }


    [Serializable]
    public class UserAccount
    {
        //account for the dispatch server usually
        public string user = "";
        public string password = "";
        /// <summary>
        /// The three-argument constructor does not take a priority, so accounts built with it keep
        /// this default.
        /// </summary>
        public byte priority = 5; //0 being the highest and super users priority where 5 is a normal user
        public bool isAdmin = false;

        public UserAccount() { }
        /// <summary>
        /// Leaves priority at its default of 5.
        /// </summary>
        public UserAccount(string user, string password, bool isAdmin)
        {
            this.user = user;
            this.password = password;
            this.isAdmin = isAdmin;
        }
    }

    #region IO Zones and Channels

    [Serializable]
    public class Zone
    {
        public ushort id = 0;
        /// <summary>
        /// Starts as an empty array, so a default-constructed zone can be iterated without a null
        /// check.
        /// </summary>
        public Channel[] channels = new Channel[0];
        public string name = "";
        public bool visible = true;

        public Zone() { }
        /// <summary>
        /// A null channels argument is replaced with an empty array, keeping the never-null rule of
        /// the field.
        /// </summary>
        public Zone(ushort id, string name, bool visible, Channel[] channels)
        {
            this.id = id;
            this.name = name;
            this.channels = channels;
            this.visible = visible;
            if (this.channels == null) this.channels = new Channel[0];
        }

        /// <summary>
        /// Deep copy: each channel is rebuilt through the Channel copy constructor, so editing the
        /// copy's channels leaves the source zone untouched.
        /// </summary>
        public Zone(Zone zone)
        {
            this.id = zone.id;
            this.name = zone.name;
            this.visible = zone.visible;
            List<Channel> list = new List<Channel>();
            foreach (Channel chan in zone.channels)
            {
                list.Add(new Channel(chan));
            }
            channels = list.ToArray();
        }

        /// <summary>
        /// Overlays name and visibility from alias but keeps this zone's id. Channels are matched
        /// by position up to the shorter array: with 5 own channels and 3 alias channels, the first
        /// three are updated and the last two keep their values. A null alias changes nothing.
        /// </summary>
        public void ApplyAliasAndVisibility(Zone alias)
        {
            if (alias != null)
            {
                this.name = alias.name;
                this.visible = alias.visible;
                if (this.channels != null && alias.channels != null)
                {
                    for (int i=0; i<Math.Min(this.channels.Length, alias.channels.Length); i++)
                    {
                        this.channels[i].ApplyAliasAndVisibility(alias.channels[i]);
                    }
                }
            }
        }
    }
    [Serializable]
    public class Channel
    {
        public ushort id = 0;
        public string name = "";
        /// <summary>
        /// Default type keeps the enum member name UKNOWN as written.
        /// </summary>
        public CHANNEL_TYPE type = CHANNEL_TYPE.UKNOWN;
        public bool visible = true;
        public Channel() { }
        public Channel(ushort id, string name, bool visible, CHANNEL_TYPE type)
        {
            this.id = id;
            this.name = name;
            this.type = type;
            this.visible = visible;
        }
        /// <summary>
        /// Field-by-field copy of all four fields.
        /// </summary>
        public Channel(Channel chan)
        {
            this.id = chan.id;
            this.name = chan.name;
            this.type = chan.type;
            this.visible = chan.visible;
        }

        /// <summary>
        /// Only name and visibility are taken from the alias; id and type stay as they are, and a
        /// null alias changes nothing.
        /// </summary>
        public void ApplyAliasAndVisibility(Channel aliasChannel)
        {
            if (aliasChannel != null)
            {
                this.name = aliasChannel.name;
                this.visible = aliasChannel.visible;
            }
        }
    }

    [Serializable]
    public class RadioAlias
    {
        public string name = "";
        public uint mototrboId = 0;
        public uint mdc = 0;
        public bool isGroup = false;

        public RadioAlias() { }

        public RadioAlias(bool isGroup)
        {
            this.isGroup = isGroup;
        }

        public User CreateUser(XCMP_CALLCTRL_REMOTE_ADDR_TYPE type)
        {
            // MOTOROLA uses mototrboId and any other type uses mdc. CreateRadioId then marks the
            // user as MDC whenever the chosen id is 0, so a MOTOROLA alias with mototrboId 0 still
            // becomes an MDC user.
            User user = User.CreateRadioId(type, type == XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA ? mototrboId : mdc, name);
            // CreateRadioId never sets isGroup, so it is copied from the alias afterwards.
            user.isGroup = isGroup;
            return user;
        }
    }
    #endregion

    #region Users
    [Serializable]
    public class User
    {
        /// <summary>
        /// Independent flags; the static factories below set the combinations used by ToString,
        /// GetIdString and the equality checks.
        /// </summary>
        public bool isMDC = false;
        public bool isMototrboRadio = false;
        public bool isClient = false;
        public bool isBase = false;
        public bool isGroup = false;
        public bool isAdmin = false;
        public bool isGateway = false;

        [DBManagerLib.Queryable]
        public ulong id = 0;
        [DBManagerLib.Queryable]
        public string name = "";

        public User() { }

        /// <summary>
        /// Returns id 0, so IsUnknown is true and ToString gives "Unknown".
        /// </summary>
        public static User CreateUnknownId()
        {
            return new User();
        }
        public User(ulong id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public static User CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE type, ulong id, string name)
        {
            User u = new User();
            // A user is treated as MDC if the type is MDC or the id is 0; isMototrboRadio is
            // always the opposite of isMDC.
            u.isMDC = (type == XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MDC || id == 0);
            u.isMototrboRadio = !u.isMDC;
            u.id = id;
            u.name = name;
            return u;
        }

        public static User CreateGroupId(ulong id, string name)
        {
            // Groups are created with the MOTOROLA type, so any nonzero id gives a Mototrbo group;
            // id 0 gives an MDC group through the rule in CreateRadioId.
            User u = CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA, id, name);
            u.isGroup = true;
            return u;
        }

        public static User CreateDigitalGroupId(ulong id, string name)
        {
            return CreateGroupId(id, name);
        }

        public static User CreateMDCGroupId(ulong id, string name)
        {
            User u = CreateRadioId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MDC, id, name);
            u.isGroup = true;
            return u;
        }
        public static User CreateAllCall()
        {
            // With id 0xffffff and group set, the instance IsAllCall returns true for this user.
            return CreateGroupId(0xffffff, "");
        }

        public static User CreateBaseId(XCMP_CALLCTRL_REMOTE_ADDR_TYPE type, ulong id, string name)
        {
            User u = CreateRadioId(type, id, name);
            u.isBase = true;
            return u;
        }

        public static User CreateClientId(ulong id, string name)
        {
            // Client users carry no radio flags: isMDC and isMototrboRadio both stay false.
            return new User() {isClient=true, id=id, name=name };
        }

        public static User CreateGatewayId(NetworkInfo networkInfo, string name)
        {
            User u = new User();
            u.isGateway = true;
            u.name = name;
            u.id = 0;
            int x = 0;
            FileLogLib.FileLog.Debug("CreateGatewayId(): mac = " + networkInfo.MACAddress);
            // Each colon-separated hex part is added shifted 8 bits further than the one before,
            // so the first part becomes the least significant byte: "0A:0B:0C" gives 0x0C0B0A. A
            // part that is not hex makes Convert.ToUInt64 throw FormatException.
            string[] macParts = networkInfo.MACAddress.Split(':');
            foreach (string partsSection in macParts)
            {
                ulong val = Convert.ToUInt64(partsSection, 16);
                u.id += val << (x * 8);
                x++;
            }

            return u;
        }

        /// <summary>
        /// Checks only the number, with no group flag, and accepts both 0xFFFFFF and 0xFF.
        /// </summary>
        public static bool IsAllCall(uint radioId)
        {
            return (radioId == 0xFFFFFF || radioId == 0xFF);
        }

        /// <summary>
        /// Unlike the static overload, this also requires isGroup.
        /// </summary>
        public bool IsAllCall()
        {
            return (this.isGroup && (this.id == 0xFFFFFF || this.id == 0xFF));
        }

        public bool IsUnknown
        {
            get
            {
                // Depends only on id; the flags are not consulted.
                return (this.id == 0);
            }
        }

        public bool IsLocal
        {
            get
            {
                return (this.isBase || this.isClient);
            }
        }

        public string ToDisplayString()
        {
            // Falls back to the id text when name is null or empty.
            string str = String.IsNullOrEmpty(name)?GetIdString():name;
            return str;

            
        }

        public override string ToString()
        {
            // The checks run in order and each later match overrides the earlier ones. In effect,
            // id 0 gives "Unknown" first, then base, then client, then the radio types. For
            // example, a base with id 100 gives "100 <Base>", and a radio with id 200 and an empty
            // name gives "200 ", which Trim turns into "200".
            string s = "Unknown"; // default returned for ToString
            string us = GetIdString();
            if (this.isMDC) s = us + " " + this.name;
            if (this.isMototrboRadio && this.isGroup) s = us + " " + this.name;
            if (this.isMototrboRadio) s = us + " " + this.name;
            if (this.isClient) s = this.name;
            if (this.isBase) s = us + " <Base>";
            if (this.id == 0) s = "Unknown";
            return s.Trim();
        }
        public string GetIdString()
        {
            // For MDC users the id is cut to 32 bits and written as uppercase hex padded to at
            // least 4 digits: id 26 becomes "~001A". Other users get the decimal id.
            if (this.isMDC)
                return "~"+Convert.ToString((UInt32)this.id, 16).PadLeft(4, '0').ToUpper();
            else
                return this.id.ToString();
        }

        public static bool IsEqualTo(User u1, User u2)
        {
            // Two nulls count as equal, and one null against a non-null counts as unequal.
            if (u1 == null && u2 == null) return true;
            else if (u1 != null && u2 != null) return u1.IsEqualTo(u2);
            else return false;
        }

        public override bool Equals(object obj)
        {
            User user = obj as User;
            if (user != null)
            {
                return this.IsEqualTo(user);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Uses only fields that IsEqualTo compares, so equal users always hash alike; each
            // flag adds its own offset of 1, 2, 4 or 8.
            int h = (int)id;
            if (isMDC) h++;
            if (isMototrboRadio) h += 2;
            if (isClient) h += 4;
            if (isGroup) h += 8;

            return h;
        }

        public bool IsEqualTo(User user)
        {
            if (user != null)
            {
                // Name, isBase, isAdmin and isGateway are ignored, so a base and a plain radio
                // with the same id and flags compare equal.
                if (this.id == user.id &&
                   this.isMDC == user.isMDC &&
                   this.isMototrboRadio == user.isMototrboRadio &&
                   this.isClient == user.isClient &&
                   this.isGroup == user.isGroup)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Virtual hook; the base returns an empty string and PCUserEx overrides it.
        /// </summary>
        public virtual string GetToolTipText()
        {
            return "";
        }

        public User Clone()
        {
            // Always creates a plain User, so calling this on a PCUserEx returns an object without
            // the subclass fields.
            return new User()
            {
                id = this.id,
                isAdmin = this.isAdmin,
                isBase = this.isBase,
                isClient = this.isClient,
                isGateway = this.isGateway,
                isGroup=this.isGroup,
                isMDC = this.isMDC,
                isMototrboRadio = this.isMototrboRadio,
                name = this.name
            };
        }
    }

    [Serializable]
    public class PCUserEx : User
    {
        /// <summary>
        /// Defaults to local time at construction unless the constructor supplies one.
        /// </summary>
        public DateTime loginTime = System.DateTime.Now;
        public byte priority = 0;
        public string computerName = "";
        public string computerUser = "";
        public string[] ip = new string[] { };

        public PCUserEx() { }

        /// <summary>
        /// Copies only id, name and isAdmin from user, leaves the radio flags false and forces
        /// isClient true. With a null user, id stays 0 and name stays empty. The ip array is stored
        /// as given.
        /// </summary>
        public PCUserEx(User user, DateTime loginTime, string compName, string compUser, string[] ip, byte priority)
        {
            if (user != null)
            {
                this.id = user.id;
                this.name = user.name;
                this.isAdmin = user.isAdmin;
            }

            this.loginTime = loginTime;
            this.isClient = true;
            this.computerName = compName;
            this.computerUser = compUser;
            this.ip = ip;
            this.priority = priority;
        }

        public override string GetToolTipText()
        {
            string txt = "";
            // Produces one line each for login time, computer user and computer name, then one
            // line per ip entry, all separated by "\n".
            txt += "Login time: " + loginTime.ToLocalTime().ToShortDateString()
                + " " + loginTime.ToLocalTime().ToLongTimeString() + "\n";
            txt += "Computer User: " + this.computerUser + "\n";
            txt += "Computer Name: " + this.computerName + "\n";
            foreach (string s in this.ip)
            {
                txt += s + "\n";
            }
            return txt;
        }

        private string GetElapsedStr(TimeSpan time)
        {
            // Up to 60 seconds reports seconds, up to 180 minutes reports minutes, and anything
            // longer reports hours. Math.Round rounds halves to even: 90 seconds is 1.5 minutes
            // and gives "2 minutes", while 200 minutes gives "3 hours".
            if (time.TotalSeconds <= 60) return Math.Round(time.TotalSeconds).ToString() + " seconds";
            else if (time.TotalMinutes <= 180) return Math.Round(time.TotalMinutes).ToString() + " minutes";
            else return Math.Round(time.TotalHours) + " hours";
        }
    }

    [Serializable]
    public class PCMAudioFormat
    {
        public ushort sampleRate;
        public ushort bitsPerSample;
        public AudioFormatCompression compression;
        public PCMAudioFormat() { }
        public PCMAudioFormat(ushort sampleRate, ushort bitsPerSample, AudioFormatCompression compression)
        {
            this.sampleRate = sampleRate;
            this.bitsPerSample = bitsPerSample;
            this.compression = compression;
        }
    }

    [Serializable]
    public class AudioID
    {
        /// <summary>
        /// SourceMAC, SourceUserId and SourceStreamId together identify one audio stream; IsValid
        /// requires all three to be nonzero.
        /// </summary>
        public ulong SourceMAC = 0;
        public ulong SourceUserId = 0;
        public ushort SourceStreamId = 0;

        public AudioID() { }

        /// <summary>
        /// With a null user all three fields stay 0, including the stream id and MAC that were
        /// passed in, so IsValid returns false.
        /// </summary>
        public AudioID(User SourceUser, ushort SourceStreamId, ulong SourceMAC)
        {
            if (SourceUser != null)
            {
                this.SourceUserId = SourceUser.id;
                this.SourceStreamId = SourceStreamId;
                this.SourceMAC = SourceMAC;
            }
        }

        public AudioID(ulong SourceUserId, ushort SourceStreamId, ulong SourceMAC)
        {
            this.SourceUserId = SourceUserId;
            this.SourceStreamId = SourceStreamId;
            this.SourceMAC = SourceMAC;
        }

        public bool IsValid()
        {
            return (this.SourceMAC != 0 &&
                this.SourceUserId != 0 &&
                this.SourceStreamId != 0);
        }

        public bool IsEqualTo(AudioID a)
        {
            // Dereferences a, so a null argument throws NullReferenceException; use == to compare
            // with null.
            return (
                a.SourceUserId == this.SourceUserId &&
                a.SourceStreamId == this.SourceStreamId &&
                a.SourceMAC == this.SourceMAC);
        }

        public static bool operator ==(AudioID a, AudioID b)
        {
            // The casts to object make the null checks use reference comparison instead of calling
            // this operator again. Two nulls are equal, and exactly one null is unequal.
            if ((object)a != null && (object)b != null)
                return ((a.SourceUserId == b.SourceUserId) &&
                    (a.SourceStreamId == b.SourceStreamId) &&
                    (a.SourceMAC == b.SourceMAC));
            else return (((object)a == null) == ((object)b == null));
        }

        public static bool operator !=(AudioID a, AudioID b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // A null obj fails the is check, so it returns false.
            if (!(obj is AudioID)) return false;
            return (this == (AudioID)obj);
        }

        public override int GetHashCode()
        {
            // Equal triples always hash alike. Different triples with the same sum collide, for
            // example user 1 with stream 2 and user 2 with stream 1 on the same MAC.
            return (this.SourceUserId + this.SourceStreamId + this.SourceMAC).GetHashCode() ;
        }

        public override string ToString()
        {
            // The MAC is left out, so streams that differ only by MAC print the same text.
            return this.SourceUserId.ToString() + "_" + this.SourceStreamId.ToString();
        }
    }
    #endregion

    #region Server Communication Messages (obsolete)
    /// <summary>
    /// Plain public-field messages; this class and the next three are registered as ids 14 to 17 in
    /// Init.
    /// </summary>
    public class ICUProbe
    {
        public UInt16 CTIProtocolId;
        public byte CTIProtocolVersion;
        public ICUProbe() { }
    }
    public class ICUProbeResponse
    {
        public UInt16 CTIProtocolId;
        public byte CTIProtocolVersion;
        public NetworkInfo NetworkInfo;
        public String Name = ""; // CHR-110
        public String SoftwareVersion = "";
        /// <summary>
        /// Default port used unless the sender sets one; ICUGetSettingsResponse uses the same
        /// default.
        /// </summary>
        public UInt16 ServerPort = (UInt16)48222;

        public ICUProbeResponse() { }
    }
    public class ICUGetSettings
    {
        public UInt16 CTIProtocolId;
        public byte CTIProtocolVersion;
        public String DestMac;
        public ICUGetSettings() { }
    }
    public class ICUGetSettingsResponse
    {
        public UInt16 CTIProtocolId;
        public byte CTIProtocolVersion;
        public NetworkInfo NetworkInfo;
        public String NTPServer;
        public UInt16 RandomId;
        public String Name = ""; // CHR-110
        public String UserPassword;
        public String SoftwareVersion = "";
        public UInt32 RadioId;
        public bool GPSEnabled = false;
        public GPS_MODE GPSMode = GPS_MODE.AUTO;
        /// <summary>
        /// Starts as an empty list, so it is never null after default construction.
        /// </summary>
        public List<UInt32> GPSPollList = new List<uint>();
        public byte CAINetwork;
        public byte CAIGroupNetwork;
        public UInt16 ARSPort;
        public UInt16 TMSPort;
        public bool Analog4WireMode=false;
        public UInt16 Analog4WireTOT=60;
        /// <summary>
        /// Has no initializer and stays null unless set, unlike NexedgeZones and Accounts, which
        /// default to empty arrays.
        /// </summary>
        public Zone[] Zones;
        public ICU_ERROR error;
        public DateTime time;

        public byte ARSRefreshRate = 1;
        public ushort GPSMinPollRate = 10;
        public ushort ServerPort = (UInt16)48222;

        //new setting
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

        public NexedgeZone[] NexedgeZones = new NexedgeZone[] { };

        public string LicenseKey = "";

        public ICUUserAccount[] Accounts = new ICUUserAccount[] { };

        public IOActiveState TxActiveState = IOActiveState.Low;
        public IOActiveState RxActiveState = IOActiveState.Low;
        public bool hasSoloLicensesParam = false; // use this to determine if it has the value
        public int SoloLicenses = 0;
        
        public ICUGetSettingsResponse() { }
    }
    #endregion    
}
