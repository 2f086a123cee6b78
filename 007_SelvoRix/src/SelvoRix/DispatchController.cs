using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DBManagerLib;
using DispatchCore;
using DispatchCore.Gateways;
using DispatchCore.UserManager;
using FileLogLib;
using GPSHandler;
using Shared;
using TMSBackend;
using TurboVUi;
using TurboVUiAudioLib;

namespace SelvoRix
{
    /// <summary>
    /// The dispatch console's core: one ClientHolder per gateway of the settings (connected and
    /// reconnected while the licence allows), the subscribers they report, the selected gateways
    /// and user, transmit, received audio (played, and recorded into the archive), missed calls,
    /// GPS fixes into the GPS engine with its fences, immediate locates, and the history archive;
    /// the actions of the settings, fence alert mail, system warnings and the text history.
    /// </summary>
    public class DispatchController : IDisposable
    {
        private const string DATA_FOLDER = "SelvoRix";
        private const double KmPerMile = 1.609344;

        private readonly DispatchFileSettings settings;
        private readonly DispatchLicenseSettings license;
        private readonly GatewaySubscriberList gatewaySubscribers = new GatewaySubscriberList();
        private readonly TurboVUiAudioManager audioManager = new TurboVUiAudioManager(true);
        private readonly Dictionary<TurboVUi_Gateway_Client, bool> radioConnected = new Dictionary<TurboVUi_Gateway_Client, bool>();
        private readonly Dictionary<string, DBObject> storedConditions = new Dictionary<string, DBObject>();
        private readonly Dictionary<AudioID, User> receiving = new Dictionary<AudioID, User>();
        private readonly Dictionary<uint, ActionActivator> actions = new Dictionary<uint, ActionActivator>();
        private readonly System.Threading.Timer connectTimer;
        private SharedClientProperties[] selectedClients = new SharedClientProperties[0];
        private User selectedUser;
        private User transmitTo, transmitting;

        public event OnRadioConnectionChangeDel OnRadioConnectionChange;
        public event OnConnectDel OnClientConnectionChange;
        public event OnSelectedChannelsChangedDel OnSelectedChannelsChanged;
        public event OnSelectedUserChangedDel OnSelectedUserChanged;
        public event OnFenceConditionMetDel OnFenceConditionMet;
        public event ConditionFinished OnConditionFinished;

        public DispatchController(DispatchFileSettings settings, DispatchLicenseSettings license, string allUsersDataDir)
        {
            this.settings = settings;
            this.license = license;
            RadioQueueManager.Instance.Policy = settings.settings;
            AudioSettings = new AudioFileSettings(Path.Combine(allUsersDataDir, "AudioSettings.ndx"));
            AudioSettings.LoadSettings();

            DispatchSubscriberList = new DispatchSubscriberList(gatewaySubscribers);
            MissedCallManager = new MissedCallManager();
            GPSImmediateLocationRequester = new GPSImmediateLocationRequester();
            GPSLicenseManager = new GPSLicenseManager(settings.gpsSettings);
            GPSController = new DefaultGPSControl(settings.gpsSettings, DispatchSubscriberList, new CloudMadeReverseGeocoder(), allUsersDataDir);
            GPSController.OnGeofenceConditionMet += GPSController_OnGeofenceConditionMet;
            GPSController.OnGeofenceConditionFinished += GPSController_OnGeofenceConditionFinished;
            GPSController.SubscriberGPSStatusManager.OnEnterStopState += SubscriberGPSStatusManager_OnEnterStopState;

            if (settings.settings.HistoryLogging.Enabled)
            {
                DBHistoryPath = settings.settings.HistoryLogging.Path;
                Directory.CreateDirectory(DBHistoryPath);
                DBManager = new DBManager(DBHistoryPath, new SQLiteDBFileFactory());
                DriveSizeMonitor = new DriveSizeMonitor(Path.GetPathRoot(Path.GetFullPath(DBHistoryPath)), Path.Combine(allUsersDataDir, "drive_monitor.dat"), DriveSizeMonitor.DEFAULT_CHECK_FREQUENCY);
            }

            ClientManager = new ClientManager(license.MaxConnections);
            foreach (GatewayConnectionSettings gateway in settings.gateways ?? new List<GatewayConnectionSettings>())
            {
                AddGateway(gateway);
            }
            TMSHistory = new TMSHistory();
            if (DBManager != null)
            {
                new TMSHistoryPopulator(DBManager, TMSHistory, DispatchSubscriberList).PopulateTMSHistory();
            }
            AlertMailManager = new AlertMailManager(this, CreateMailClient(), settings.ContactSettings);
            SystemWarningList = new SystemWarningList();
            SystemWarningUpdater = new SystemWarningUpdater(this, SystemWarningList);
            connectTimer = new System.Threading.Timer(state => ConnectAndWatch(), null, TimeSpan.Zero, TimeSpan.FromSeconds(5));
            RadioTransmit.OnBeforeTransmit += RadioTransmit_OnBeforeTransmit;
            RadioTransmit.OnEndTransmit += RadioTransmit_OnEndTransmit;
        }

        /// <summary>
        /// The alert mail client for the SMTP settings as they stand now (none when no server is set).
        /// </summary>
        public IAlertMailClient CreateMailClient()
        {
            SMTPClientSettings smtp = settings.ContactSettings.smtpClientSettings;
            return smtp.mailServer == "" ? (IAlertMailClient)new NullEmailClient() : new SmtpEmailClient(smtp);
        }

        /// <summary>
        /// The folder for all users' data (placemarkers, the drive monitor, recent archives).
        /// </summary>
        public static string GetAllUsersAppDataDir()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), DATA_FOLDER);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The recording of an archived call: it is kept in the archive's folder of the call's day.
        /// </summary>
        public static string GetDBPathFromAudioEvent(DBManager manager, AudioHistoryEventV2 audio)
        {
            return Path.Combine(manager.GetDayDirectory(audio.timestamp), audio.audio_id + ".wav");
        }

        public DispatchFileSettings Settings { get { return settings; } }
        /// <summary>
        /// The audio presets; the selected one's input device is the transmit microphone.
        /// </summary>
        public AudioFileSettings AudioSettings { get; set; }
        public ClientManager ClientManager { get; private set; }
        public DispatchSubscriberList DispatchSubscriberList { get; private set; }
        public MissedCallManager MissedCallManager { get; private set; }
        public GPSImmediateLocationRequester GPSImmediateLocationRequester { get; private set; }
        public GPSLicenseManager GPSLicenseManager { get; private set; }
        public IGPSControl GPSController { get; private set; }
        /// <summary>
        /// The history archive; null when the settings keep none.
        /// </summary>
        public DBManager DBManager { get; private set; }
        public string DBHistoryPath { get; private set; }
        public DriveSizeMonitor DriveSizeMonitor { get; private set; }
        /// <summary>
        /// Mails the contact groups of a met fence condition (no mail without an SMTP server).
        /// </summary>
        public AlertMailManager AlertMailManager { get; private set; }
        public SystemWarningList SystemWarningList { get; private set; }
        public SystemWarningUpdater SystemWarningUpdater { get; private set; }
        /// <summary>
        /// The texts of the archive's last 30 days, then those sent and received.
        /// </summary>
        public TMSHistory TMSHistory { get; private set; }

        public DispatchLicenseSettings GetLicense()
        {
            return license;
        }

        public SharedClientProperties[] GetAllClients()
        {
            return ClientManager.GetAllClients().Select(SharedClientProperties.GetProperties).ToArray();
        }

        public SharedClientProperties[] GetSelectedClients()
        {
            return selectedClients;
        }

        public void SetSelectedClients(SharedClientProperties[] clients)
        {
            selectedClients = clients;
            if (OnSelectedChannelsChanged != null) OnSelectedChannelsChanged();
        }

        public User SelectedUser
        {
            get { return selectedUser; }
            set
            {
                selectedUser = value;
                if (OnSelectedUserChanged != null) OnSelectedUserChanged(value, value == null ? null : GetClientFromUser(value));
            }
        }

        /// <summary>
        /// A connected gateway that reports the user, or null.
        /// </summary>
        public SharedClientProperties GetClientFromUser(User user)
        {
            DispatchSubscriberStatus status = DispatchSubscriberList.GetUserStatus(user);
            TurboVUi_Gateway_Client client = status == null ? null
                : ClientManager.GetAllClients().FirstOrDefault(c => c.IsConnected() && status.GroupNames.Contains(NameOf(c)));
            return SharedClientProperties.GetProperties(client);
        }

        /// <summary>
        /// Transmits to the user on the gateways with the selected preset's microphone (see
        /// RadioTransmit.BeginCall); calling a user back answers their missed call. The user shows
        /// transmitting while the transmit lasts.
        /// </summary>
        public void BeginCall(SharedClientProperties[] clients, User user, bool transmitAfterDekey, bool waitForFreeChannel, byte[] preAudio, bool intercom = false)
        {
            AudioPresetSettings preset = AudioSettings.AudioPresets.ElementAtOrDefault(AudioSettings.LastSelectedPreset) ?? new AudioPresetSettings();
            if (user != null) MissedCallManager.RemoveMissedCall(user);
            transmitTo = user;
            RadioTransmit.BeginCall(preset.InputDevice, clients, user, transmitAfterDekey, waitForFreeChannel, preAudio, intercom);
            transmitTo = null;
        }

        /// <summary>
        /// A transmit begins within this controller's BeginCall only (transmitTo is set meanwhile).
        /// </summary>
        private void RadioTransmit_OnBeforeTransmit()
        {
            if (transmitTo == null) return;
            transmitting = transmitTo;
            DispatchSubscriberList.UpdateStatus(transmitting, s => s.IsTransmitting = true);
        }

        private void RadioTransmit_OnEndTransmit()
        {
            User user = transmitting;
            transmitting = null;
            if (user != null) DispatchSubscriberList.UpdateStatus(user, s => s.IsTransmitting = false);
        }

        public void EndCall()
        {
            RadioTransmit.EndCall();
        }

        /// <summary>
        /// The activator of the settings' action with this id (toolbar and USB buttons name
        /// actions by id), made once; an id the settings do not hold gives an EmptyAction.
        /// </summary>
        public ActionActivator GetAction(uint id)
        {
            lock (actions)
            {
                ActionActivator action;
                if (!actions.TryGetValue(id, out action))
                {
                    action = ActionActivator.FromSettings(settings.Actions.GetActionControlSettingsById(id) ?? new ActionControlSettings(), this);
                    actions[id] = action;
                }
                return action;
            }
        }

        /// <summary>
        /// Connects a gateway of the settings, after the others (also one added to the settings
        /// while the console runs), with its saved shared properties (the client keeps them
        /// across reconnects).
        /// </summary>
        public void AddGateway(GatewayConnectionSettings gateway)
        {
            ClientHolder holder = new ClientHolder(TurboVUiEndPoint.Parse(gateway.address), TurboVUiEndPoint.Parse(gateway.secondaryAddress), "Dispatch", gateway.password, ClientManager.GetAllClientHolders().Length);
            lock (radioConnected) radioConnected[holder.Client] = false;
            AddClientHandlers(holder.Client);
            SharedClientProperties.GetProperties(holder.Client).SetSettings(gateway.properties);
            ClientManager.Add(holder);
        }

        /// <summary>
        /// Sends the text to the user through each gateway (SendTextMsgV2); each goes into the text
        /// history as sent from the console's user at that gateway.
        /// </summary>
        public void SendText(SharedClientProperties[] clients, User user, string text)
        {
            foreach (SharedClientProperties c in clients)
            {
                c.client.SendText(user, text);
                AddText(text, user, c.client.LoginReply.user, TextMessageStatus.Sent, DateTime.UtcNow);
            }
        }

        private void AddText(string text, User to, User from, TextMessageStatus status, DateTime time)
        {
            TextMessageImpl message = new TextMessageImpl(DispatchSubscriberList, text, to, from, status == TextMessageStatus.Received);
            message.SentTimestamp = message.CreationTimestamp = time;
            TMSHistory.AddOrUpdate(new TextMessageWithStatus[] { new TextMessageWithStatus(message, status) });
        }

        private static string NameOf(TurboVUi_Gateway_Client client)
        {
            return client.GatewayName != "" ? client.GatewayName : client.Host.ToString();
        }

        private void ConnectAndWatch()
        {
            foreach (ClientHolder holder in ClientManager.GetAllClientHolders())
            {
                if (holder.AllowToConnect && !holder.IsConnected() && !holder.IsConnecting())
                {
                    holder.Connect();
                }
                bool radio = holder.IsConnected() && holder.Client.IsRadioConnected;
                bool changed;
                lock (radioConnected)
                {
                    changed = radioConnected[holder.Client] != radio;
                    radioConnected[holder.Client] = radio;
                }
                if (changed && OnRadioConnectionChange != null) OnRadioConnectionChange();
            }
        }

        private void AddClientHandlers(TurboVUi_Gateway_Client client)
        {
            // The gateway's shared properties take its alerts before UpdateAlerts reads them.
            SharedClientProperties.GetProperties(client);
            client.OnConnect += client_OnConnect;
            client.OnDisconnect += client_OnDisconnect;
            client.OnUserStatusChange += (c, msg) => gatewaySubscribers.Update(NameOf(c), msg);
            client.OnAudioStreamBegin += client_OnAudioStreamBegin;
            client.OnAudioStreamData += (c, msg) => audioManager.AddToPlaybackStream(msg.aid, ConvertAudio.Decode(msg.aid, msg.data, audioManager.GetAudioFormat(msg.aid).compression), msg.idx);
            client.OnAudioStreamEnd += client_OnAudioStreamEnd;
            client.OnEmergencyReceive += (c, user) => UpdateAlerts(user);
            client.OnCallAlert += (c, user) => UpdateAlerts(user);
            client.OnGPSData += client_OnGPSData;
            client.OnReceiveText += (c, msg) => AddText(msg.text, c.LoginReply.user, msg.user, TextMessageStatus.Received, msg.dateTime);
            client.OnHistoryEvent += client_OnHistoryEvent;
        }

        private void client_OnConnect(TurboVUi_Gateway_Client client, LoginReply reply)
        {
            if (OnClientConnectionChange != null) OnClientConnectionChange(client, reply);
        }

        private void client_OnDisconnect(TurboVUi_Gateway_Client client, bool trialExpired)
        {
            gatewaySubscribers.RemoveGateway(NameOf(client));
            if (OnClientConnectionChange != null) OnClientConnectionChange(client, client.LoginReply);
        }

        /// <summary>
        /// Received audio (in the compression the login asked for, decoded as it comes) is played
        /// unless the gateway is muted and, with an archive that the gateway may record into,
        /// written to the archive's day folder.
        /// </summary>
        private void client_OnAudioStreamBegin(TurboVUi_Gateway_Client client, AudioStreamBeginMsg msg)
        {
            lock (audioManager)
            {
                audioManager.AudioLogPath = "";
                if (DBManager != null && SharedClientProperties.GetProperties(client).AllowRecording)
                {
                    audioManager.AudioLogPath = DBManager.GetDayDirectory(DateTime.UtcNow);
                    Directory.CreateDirectory(audioManager.AudioLogPath);
                }
                audioManager.BeginAudio(msg.aid, msg.audioFormat, client.PlayAudio, null, msg.crossMuteId, (uint)msg.fromUser.id, msg.type == AudioStreamType.INTERCOM);
            }
            lock (receiving) receiving[msg.aid] = msg.fromUser;
            DispatchSubscriberList.UpdateStatus(msg.fromUser, s => s.IsReceiving = true);
        }

        private void client_OnAudioStreamEnd(TurboVUi_Gateway_Client client, AudioStreamEndMsg msg)
        {
            audioManager.EndAudio(msg.aid);
            User user;
            lock (receiving)
            {
                if (receiving.TryGetValue(msg.aid, out user)) receiving.Remove(msg.aid);
            }
            if (user != null) DispatchSubscriberList.UpdateStatus(user, s => s.IsReceiving = false);
        }

        /// <summary>
        /// Clears the user's alert of this type from every gateway that holds it.
        /// </summary>
        public void RemoveAlert(User user, ALERT_TYPE type)
        {
            foreach (SharedClientProperties client in GetAllClients()) client.RemoveAlert(new AlertData(type, client.client, user));
            UpdateAlerts(user);
        }

        /// <summary>
        /// A subscriber has an emergency or a call alert while any gateway's alert list holds one.
        /// </summary>
        private void UpdateAlerts(User user)
        {
            SharedClientProperties[] clients = GetAllClients();
            DispatchSubscriberList.UpdateStatus(user, s =>
            {
                s.HasEmergency = clients.Any(c => c.GetAlerts(ALERT_TYPE.EMERGENCY).Any(a => a.fromUser.IsEqualTo(user)));
                s.HasCallAlert = clients.Any(c => c.GetAlerts(ALERT_TYPE.CALL_ALERT).Any(a => a.fromUser.IsEqualTo(user)));
            });
        }

        /// <summary>
        /// A fix goes to the GPS engine (the gateway reports mph, the engine takes km/h) and to a
        /// waiting immediate locate.
        /// </summary>
        private void client_OnGPSData(TurboVUi_Gateway_Client client, GPSDataMsg msg)
        {
            DateTime time = DateTime.SpecifyKind(msg.DateTime, DateTimeKind.Utc);
            GPSController.UpdateUserLocation(msg.User, time, msg.Lat, msg.Lon, (float)(msg.SpeedMph * KmPerMile), true);
            GPSImmediateLocationRequester.SetResponse(new GPSHistoryEventV2(time, msg.User, 0, 0, msg.Lat, msg.Lon, msg.SpeedMph));
        }

        /// <summary>
        /// The gateway's history events are archived as the console's events of the same name
        /// (GWAudioHistoryEventV2 as AudioHistoryEventV2, ...); a call received from a subscriber
        /// is a missed call until the subscriber is called back.
        /// </summary>
        private void client_OnHistoryEvent(TurboVUi_Gateway_Client client, GWHistoryEventV2 gatewayEvent)
        {
            Type type = typeof(HistoryEventV2).Assembly.GetType("TurboVUi." + gatewayEvent.GetType().Name.Substring(2));
            if (type == null)
            {
                return;
            }
            HistoryEventV2 evt = (HistoryEventV2)Activator.CreateInstance(type);
            ObjectCloner.CopyFieldsByName(gatewayEvent, evt);
            evt.timestamp = DateTime.SpecifyKind(evt.timestamp, DateTimeKind.Utc);
            Store(evt);
            AudioHistoryEventV2 audio = evt as AudioHistoryEventV2;
            if (audio != null && (audio.audio_dir == AUDIOEVENT_DIR.RX_GROUP || audio.audio_dir == AUDIOEVENT_DIR.RX_PRIVATE))
            {
                MissedCallManager.AddMissedCall(audio.user, audio);
            }
        }

        private DBObject Store(HistoryEventV2 evt)
        {
            return DBManager == null ? null : DBManager.Insert(evt.timestamp, evt);
        }

        private void SubscriberGPSStatusManager_OnEnterStopState(SubscriberGPSStatusEventArgs status)
        {
            Store(new StopHistoryEvent(DateTime.UtcNow, status.User, status.Lat, status.Lon));
        }

        /// <summary>
        /// The engine repeats a met condition with each fix while it holds: it is archived once.
        /// </summary>
        private void GPSController_OnGeofenceConditionMet(FenceConditionState state)
        {
            DBObject stored;
            lock (storedConditions)
            {
                if (!storedConditions.TryGetValue(state.UniqueID, out stored))
                {
                    GeoFenceConditionHistoryEvent evt = new GeoFenceConditionHistoryEvent(DateTime.UtcNow, state.Users[0]);
                    evt.Name = state.FenceLogic.Fence.Name;
                    evt.userNames = string.Join(", ", state.Users.Select(u => u.ToString()));
                    evt.CondionMetFor = state.ConditionMetFor;
                    evt.Region = new GeoRegion() { Lat1 = state.lat1, Lng1 = state.lon1, Lat2 = state.lat2, Lng2 = state.lon2 };
                    stored = Store(evt);
                    storedConditions[state.UniqueID] = stored;
                }
            }
            if (OnFenceConditionMet != null) OnFenceConditionMet(state, stored);
        }

        private void GPSController_OnGeofenceConditionFinished(FenceConditionState state)
        {
            lock (storedConditions)
            {
                storedConditions.Remove(state.UniqueID);
            }
            if (OnConditionFinished != null) OnConditionFinished(state);
        }

        public void Dispose()
        {
            connectTimer.Dispose();
            RadioTransmit.OnBeforeTransmit -= RadioTransmit_OnBeforeTransmit;
            RadioTransmit.OnEndTransmit -= RadioTransmit_OnEndTransmit;
            AlertMailManager.Dispose();
            lock (actions)
            {
                foreach (ActionActivator action in actions.Values) action.Dispose();
            }
            foreach (ClientHolder holder in ClientManager.GetAllClientHolders())
            {
                holder.AllowToConnect = false;
                holder.Dispose();
                SharedClientProperties.RemoveClient(holder.Client);
            }
            GPSController.Dispose();
            if (DBManager != null) DBManager.Dispose();
            if (DriveSizeMonitor != null) DriveSizeMonitor.Dispose();
        }
    }
}
