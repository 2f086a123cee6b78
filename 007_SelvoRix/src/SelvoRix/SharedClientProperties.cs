/*
 * Keeps one properties object per gateway client in a static dictionary, created on first lookup.
 * Each object passes mute, text and audio permissions through to the client, and stores volume,
 * recording permission and a list of incoming alerts itself. Each setter raises a per-instance
 * change event, and also a static "any" event unless a bulk refresh is running. Transmitting runs
 * in stages. Transmit asks the client for a slot and starts a 500 ms polling timer. The client's
 * START status opens the microphone and streams recorded buffers to the client. A failed check,
 * any other status or a recorder error ends the transmission through EndTransmit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Shared.GlobalAudioSettings;
using TurboVUi;
using SlimDirectSoundAudio;
using FileLogLib;
using System.Windows.Forms;
using TurboVUiAudioLib;

namespace SelvoRix
{
    /// <summary>
    /// Shared properties for the clients.
    /// </summary>
    public class SharedClientProperties
    {
        public static Color SelectedTitlebarColor = Color.FromArgb(200, 200, 235);
        public static Color UnselectedTitlebarColor = Color.FromArgb(200, 200, 200);

        /// <summary>
        /// Maps each client object to its single properties instance. Entries are added only by
        /// GetProperties(client) and dropped only by RemoveClient or ClearAllClients.
        /// </summary>
        private static Dictionary<TurboVUi_Gateway_Client, SharedClientProperties> hash = new Dictionary<TurboVUi_Gateway_Client, SharedClientProperties>();
        /// <summary>
        /// Set during RaiseOnAllSharedPropertiesChanged so that per-instance raises skip the static
        /// event, which then fires once at the end instead of once per client.
        /// </summary>
        private static bool ignoreOnSharedPropertiesChangedEvent = false;

        public static void ClearAllClients()
        {
            lock (hash)
            {
                hash.Clear();
            }
        }

        /// <summary>
        /// Only the registry entry is dropped. A later GetProperties for the same client builds a
        /// new instance, whose constructor writes default settings back to the client.
        /// </summary>
        public static void RemoveClient(TurboVUi_Gateway_Client client)
        {
            lock (hash)
            {
                hash.Remove(client);
            }
        }

        /// <summary>
        /// Gets the shared properties for the provided client.
        /// </summary>
        /// <param name="client">The client to obtain properties for</param>
        public static SharedClientProperties GetProperties(TurboVUi_Gateway_Client client)
        {
            lock (hash)
            {
                if (client != null)
                {
                    // Creation happens inside the lock, so concurrent callers asking for the same
                    // client get the same instance. A null client returns null without touching
                    // the dictionary.
                    if (!hash.ContainsKey(client)) { hash[client] = new SharedClientProperties(client); }
                    return hash[client];
                }
            }
            return null;
        }

        public static SharedClientProperties[] GetProperties()
        {
            SharedClientProperties[] properties = new SharedClientProperties[hash.Count];
            lock(hash)
            {
                // Callers get a copy of the values, so they can iterate it while clients are added
                // or removed.
                hash.Values.CopyTo(properties, 0);
            }
            return properties;
        }

        public static event OnAnyVolumeChangedDel OnAnyVolumeChanged;
        private void RaiseOnAnyVolumeChanged()
        {
            if (OnAnyVolumeChanged != null)
            {
                OnAnyVolumeChanged();
            }
        }

        public static event OnSharedPropertiesChangedDel OnAnySharedPropertiesChanged;
        public static void RaiseOnAllSharedPropertiesChanged()
        {
            // Subscriber code runs on a snapshot taken under the lock, so the registry is not held
            // while handlers execute.
            SharedClientProperties[] properties = new SharedClientProperties[0];
            lock (hash)
            {
                properties = new SharedClientProperties[hash.Count];
                hash.Values.CopyTo(properties, 0);
            }

            // Repeat the event and ignore the individual ones.
            if (properties != null)
            {
                // Each client's own OnSharedPropertiesChanged still fires, but the static event is
                // held back until the single raise below. For example, three clients give three
                // instance events and one static event.
                ignoreOnSharedPropertiesChangedEvent = true;

                foreach (SharedClientProperties p in properties)
                {
                    p.RaiseOnSharedPropertiesChanged();
                }

                ignoreOnSharedPropertiesChangedEvent = false;
            }

            if (OnAnySharedPropertiesChanged != null) { OnAnySharedPropertiesChanged(); }
        }

        public static event OnBeforeTransmitDel OnAnyBeforeTransmit;
        public static event OnEndTransmitDel OnAnyEndTransmit;
        public static event OnRecordDataDel OnRecordData;

        public event OnSharedPropertiesChangedDel OnSharedPropertiesChanged;
        private void RaiseOnSharedPropertiesChanged()
        {
            // Instance subscribers are notified first; static subscribers hear it only outside a
            // bulk refresh.
            if (OnSharedPropertiesChanged != null) { OnSharedPropertiesChanged(); }
            if (!ignoreOnSharedPropertiesChangedEvent)
            {
                if (OnAnySharedPropertiesChanged != null) { OnAnySharedPropertiesChanged(); }
            }
        }

        public event OnEndTransmitDel OnEndTransmit;

        /// <summary>
        /// Volume is only stored here and reported through GetSettings; unlike mute, it is not
        /// written to the client.
        /// </summary>
        private int volume = 100;
        private bool allowRecording = true;

        public TurboVUi_Gateway_Client client = null;

        /// <summary>
        /// Alerts are identified by type plus sender user id, and AddAlert keeps at most one per
        /// pair.
        /// </summary>
        private List<AlertData> alertList = new List<AlertData>();

        /// <summary>
        /// Each instance gets its own recorder, built from the global audio settings. Its input
        /// device is chosen only when a transmission actually starts.
        /// </summary>
        private TurboVUiAudioLib.TurboVUiRecorder voiceRecorder = new TurboVUiRecorder(new PCMAudioFormat((ushort)AudioSettings.SamplesPerSecond, (ushort)AudioSettings.BitsPerSample, AudioFormatCompression.NONE), AudioSettings.BufferSize, false);
        private string waveInDevName = "";
        private bool isTransmitting = false;
        private System.Threading.Timer transmitCheckTimer = null;
        private TransmitCheckCallbackDel transmitCheckCallback = null;
        /// <summary>
        /// Audio sent to the client ahead of live microphone data once the transmission is granted.
        /// </summary>
        private byte[] preAudioData = null;

        /// <summary>
        /// Setting the defaults through the properties writes them to the client and raises change
        /// events; static subscribers hear these even though nobody can yet be attached to this
        /// instance. AllowAudio is left as the client has it.
        /// </summary>
        public SharedClientProperties(TurboVUi_Gateway_Client client)
        {
            this.client = client;
            AllowRecording = true;
            AllowTexts = true;
            VolumeMuted = false;
            Volume = 100;

            client.OnCallAlert += client_OnCallAlert;
            client.OnEmergencyReceive += client_OnEmergencyReceive;

            voiceRecorder.OnRecorderStateChange += voiceRecorder_OnRecorderStateChange;
            voiceRecorder.OnRecordNewData += voiceRecorder_OnRecordNewData;
        }

        /// <summary>
        /// Sets both values and raises a single change event, where separate Volume and VolumeMuted
        /// sets would raise two.
        /// </summary>
        public void SetVolumeAndMute(int vol, bool mute)
        {
            volume = vol;
            client.PlayAudio = !mute;
            RaiseOnSharedPropertiesChanged();
        }

        public bool VolumeMuted
        {
            // Mute is the inverse of the client's PlayAudio flag, so it also reflects changes made
            // directly on the client.
            get { return !client.PlayAudio; }
            set
            {
                client.PlayAudio = !value;
                RaiseOnSharedPropertiesChanged();
            }
        }

        public bool AllowTexts
        {
            get { return client.AllowTexts; }
            set
            {
                client.AllowTexts = value;
                RaiseOnSharedPropertiesChanged();
            }
        }

        public bool AllowAudio
        {
            get { return client.AllowAudio; }
            set
            {
                client.AllowAudio = value;
                RaiseOnSharedPropertiesChanged();
            }
        }

        public bool AllowRecording
        {
            get { return allowRecording; }
            set
            {
                allowRecording = value;
                RaiseOnSharedPropertiesChanged();
            }
        }

        public int Volume
        {
            get { return volume; }
            set
            {
                volume = value;
                RaiseOnSharedPropertiesChanged();
            }
        }

        /// <summary>
        /// AllowAudio is not part of the stored record. Applying a record raises three change
        /// events: one from SetVolumeAndMute and one each for texts and recording.
        /// </summary>
        public void SetSettings(SharedProperties properties)
        {
            SetVolumeAndMute(properties.radioVolume, properties.radioMute);
            AllowTexts = properties.allowTexts;
            AllowRecording = properties.allowRecording;
        }

        public SharedProperties GetSettings()
        {
            SharedProperties properties = new SharedProperties();
            properties.radioVolume = Volume;
            properties.radioMute = VolumeMuted;
            properties.allowTexts = AllowTexts;
            properties.allowRecording = AllowRecording;
            return properties;
        }

        private void client_OnEmergencyReceive(TurboVUi_Gateway_Client sender, User user)
        {
            AddAlert(new AlertData(ALERT_TYPE.EMERGENCY, sender, user));
        }

        private void client_OnCallAlert(TurboVUi_Gateway_Client sender, User user)
        {
            AddAlert(new AlertData(ALERT_TYPE.CALL_ALERT, sender, user));
        }

        private void AddAlert(AlertData alert)
        {
            lock (alertList)
            {
                foreach (AlertData a in alertList)
                {
                    // A duplicate (same type, same user id) returns without raising an event, so a
                    // repeated call alert from one user keeps the first entry.
                    if (alert.type == a.type && alert.fromUser.id == a.fromUser.id) return;
                }
                alertList.Add(alert);
            }
            RaiseOnSharedPropertiesChanged();
        }

        public AlertData[] GetAlerts(ALERT_TYPE type)
        {
            List<AlertData> list = new List<AlertData>();
            lock (alertList)
            {
                foreach (AlertData a in alertList)
                {
                    if (a.type == type) list.Add(a);
                }
            }
            return list.ToArray();
        }

        public bool RemoveAlert(AlertData alert)
        {
            List<AlertData> list = new List<AlertData>();
            lock (alertList)
            {
                foreach (AlertData a in alertList)
                {
                    // Matching is by type and user id rather than by reference, so a freshly built
                    // AlertData removes the stored one. Matches are collected first because
                    // removing inside the foreach would throw.
                    if (alert.type == a.type && alert.fromUser.id == a.fromUser.id) list.Add(a);
                }
                foreach (AlertData a in list)
                {
                    alertList.Remove(a);
                }
            }
            // The change event fires and true is returned only when at least one alert was
            // actually removed.
            if (list.Count > 0)
            {
                RaiseOnSharedPropertiesChanged();
                return true;
            }
            return false;
        }

        public bool HasEmergency()
        {
            return GetAlerts(ALERT_TYPE.EMERGENCY).Length > 0;
        }

        public bool HasCallAlert()
        {
            return GetAlerts(ALERT_TYPE.CALL_ALERT).Length > 0;
        }

        public bool Transmit(string waveInDevName, User user, TransmitCheckCallbackDel transmitCheckCallback, byte[] preAudioData, bool intercom)
        {
            // A call while already transmitting ends the current transmission and then falls
            // through to the error sound and false, so a second press acts as a stop.
            if (!isTransmitting)
            {
                // Stops any recorder still running before a new request is made.
                voiceRecorder.ForceStop();
                isTransmitting = true;
                this.preAudioData = preAudioData;

                AUDIO_DIRECTION dir = AUDIO_DIRECTION.TRANSMIT_RADIO_DEFAULT;
                // Intercom takes precedence. Otherwise user id 0 selects the default radio target
                // and any other id a directed transmit; for example, id 0 gives
                // TRANSMIT_RADIO_DEFAULT.
                if (intercom)
                {
                    dir = AUDIO_DIRECTION.INTERCOM;
                }
                else
                {
                    if (user.id == 0)
                    {
                        dir = AUDIO_DIRECTION.TRANSMIT_RADIO_DEFAULT;
                    }
                    else
                    {
                        dir = AUDIO_DIRECTION.TRANSMIT_RADIO_TO;
                    }
                }

                // The request only asks for a slot; recording waits until OnTransmitStatusChange
                // reports START.
                bool ret = client.TransmitRequest(dir, user, AudioStreamCounter.GetUniqueAudioStreamId(), new OnTransmitStatusChangeDel(OnTransmitStatusChange));

                if (ret)
                {
                    FileLog.Debug("SharedRadioProperties.Transmit(): Success");
                    this.waveInDevName = waveInDevName;
                    this.transmitCheckCallback = transmitCheckCallback;
                    // The timer's due time is 0, so Callback runs immediately and then every 500
                    // ms until EndTransmit disposes the timer.
                    transmitCheckTimer = new System.Threading.Timer(new System.Threading.TimerCallback(Callback), null, 1000 * 0, 500);

                    return true;
                }
                else
                {
                    FileLog.Debug("SharedRadioProperties.Transmit(): TransmitRequest Failed");
                    // Clearing the flag lets the next call try again.
                    isTransmitting = false;
                }
            }
            else
            {
                FileLog.Debug("SharedRadioProperties.Transmit(): already transmitting.");
                EndTransmit();
            }
            // Reached after a refused request or a repeat call.
            TurboVUi_Sounds.PlayErrorHonk();
            return false;
        }

        private void Callback(object state)
        {
            bool end = false;
            // The field is copied because EndTransmit may null it from another thread. The
            // callback reports through its out parameter whether to keep going; false, or no
            // callback at all, ends the transmission.
            TransmitCheckCallbackDel checkCallback = transmitCheckCallback;
            if (checkCallback != null) checkCallback(out end);
            if (!end)
            {
                EndTransmit();
            }
        }

        /// <summary>
        /// Teardown order: check callback and timer, recorder, local flag, client, then the static
        /// and instance end events. Each call repeats the whole sequence, including both events.
        /// </summary>
        public void EndTransmit()
        {
            transmitCheckCallback = null;
            if (transmitCheckTimer != null) transmitCheckTimer.Dispose();
            transmitCheckTimer = null;
            voiceRecorder.StopRecording();
            isTransmitting = false;
            client.EndTransmit();
            if (OnAnyEndTransmit != null) OnAnyEndTransmit();
            if (OnEndTransmit != null) OnEndTransmit();
        }

        private void OnTransmitStatusChange(TRANSMIT_STATUS_CHANGE status)
        {
            FileLog.Debug("SharedRadioProperties.OnTransmitStatusChange(): status = " + status);

            // On START the steps are: the before-transmit event, the PTT sound, choosing the input
            // device by its stored name, sending the pre-audio, then recording. This order puts
            // the pre-audio ahead of live data.
            if (status == TRANSMIT_STATUS_CHANGE.START)
            {
                try
                {
                    if (OnAnyBeforeTransmit != null) OnAnyBeforeTransmit();
                    TurboVUi_Sounds.PlayPTT(true);

                    // Get the correct input device for recording.
                    voiceRecorder.DeviceId = WaveDeviceLookup.GetInputDeviceInfo(waveInDevName).DirectSoundId;

                    if (preAudioData != null && preAudioData.Length > 0)
                    {
                        client.TransmitData(preAudioData);
                    }
                    voiceRecorder.StartRecording(new AudioID());
                    FileLog.Debug("SharedRadioProperties.OnTransmitStatusChange(): voiceRecorder.StartRecording()");
                }
                catch (Exception e)
                {
                    // The failure is logged and shown, but transmit state is not reset here. It
                    // ends through the check timer or a later status change.
                    FileLog.Debug("SharedRadioProperties.OnTransmitStatusChange(): " + e.ToString());
                    MessageBox.Show("Could not open microphone.");
                }
            }
            else
            {
                // Any status other than START ends the transmission. The error sound plays only
                // while isTransmitting is still set, so a status arriving after a local
                // EndTransmit stays silent.
                if (isTransmitting)
                {
                    TurboVUi_Sounds.PlayErrorHonk();
                }
                EndTransmit();
            }
        }

        private void voiceRecorder_OnRecordNewData(object sender, AudioID aid, byte[] data, int pNum)
        {
            // Buffers are forwarded to the client and to OnRecordData only while transmitting. A
            // buffer that arrives after EndTransmit stops the recorder instead.
            if (isTransmitting)
            {
                client.TransmitData(data);
                if (OnRecordData != null) OnRecordData(data);
            }
            else
            {
                if (voiceRecorder.IsRecording)
                {
                    voiceRecorder.StopRecording();
                }
            }
        }

        private void voiceRecorder_OnRecorderStateChange(RECORDERSTATE state, AudioID aid)
        {
            // Only an error state matters here. Clearing the flag before EndTransmit makes the
            // data handler stop forwarding at once.
            if (state == RECORDERSTATE.RECORDING_ERROR)
            {
                isTransmitting = false;
                EndTransmit();
            }
        }
    }
}
