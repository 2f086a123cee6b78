/*
 * Runs push-to-talk transmission from the console to one or more radio clients, with all state
 * held in static fields. BeginCall picks one of two modes. In Direct mode, a single client with no
 * transmit-after-call carries its own audio, and its end event finishes the call. In Buffered
 * mode, the recorder captures the microphone and AddAudioData either streams each chunk into a
 * RadioQueueManager stream per client or holds the chunks for replay at the end. EndCall does not
 * stop the call immediately: it arms a debounce timer, and a matching BeginCall before the timer
 * fires cancels it so the call continues. ForceEndCall tears the call down according to the mode
 * and raises OnEndTransmit. CALLLOCK guards the call lifecycle and TXLOCK guards the client list,
 * and they are taken in that order.
 */
using System;
using System.Collections.Generic;
using TurboVUi;
using TurboVUiAudioLib;
using SlimDirectSoundAudio;
using System.Threading;
using System.Windows.Forms;

namespace SelvoRix
{
    /// <summary>
    /// A class which handles the Dispatch console transmit logic
    /// </summary>
    public class RadioTransmit
    {
        /// <summary>
        /// This is the delay between EndCall and the actual end of the call. A value of 0 ends the
        /// call synchronously inside EndCall.
        /// </summary>
        public static int DebounceTimeMs = 500;

        public static event OnBeforeTransmitDel OnBeforeTransmit;
        public static event OnEndTransmitDel OnEndTransmit;
        /// <summary>
        /// Raised for data forwarded from SharedClientProperties and for microphone chunks in
        /// Buffered mode, but not for preAudioData.
        /// </summary>
        public static event OnRecordDataDel OnRecordData;

        /// <summary> The clients selected for transmit </summary>
        private static List<ClientAudioStruct> selectedTxClientList = new List<ClientAudioStruct>();

        /// <summary> The buffered audio ids </summary>
        private static List<byte[]> delayedTransmitDataList = new List<byte[]>();

        /// <summary>
        /// A single recorder is built from the global audio settings and reused for every call, and
        /// BeginCall sets its input device before each recording.
        /// </summary>
        private static TurboVUiRecorder recorder = new TurboVUiRecorder(new PCMAudioFormat((ushort)Shared.GlobalAudioSettings.AudioSettings.SamplesPerSecond, (ushort)Shared.GlobalAudioSettings.AudioSettings.BitsPerSample, AudioFormatCompression.NONE), Shared.GlobalAudioSettings.AudioSettings.BufferSize, false);

        /// <summary>
        /// These hold copies of the current call's BeginCall arguments, which ForceEndCall and
        /// AddAudioData read later.
        /// </summary>
        private static bool transmitAfterCall = false;
        private static bool waitForFreeChannel = true;
        private static byte[] preAudioData = null;
        private static bool intercom = false;

        /// <summary>
        /// True while a call is active. EndCall and ForceEndCall do nothing while it is false,
        /// which makes a repeated end harmless.
        /// </summary>
        private static bool callLock = false;
        private static RadioTransmitMode radioTransmitMode;
        /// <summary>
        /// Set when a call starts and cleared by ForceEndCall. It is what a later BeginCall
        /// compares against to decide between debouncing and a new call.
        /// </summary>
        private static BeginCallState beginCallState = null;
        private static System.Threading.Timer endCallTimer = null;
        /// <summary>
        /// Each armed timer gets a fresh object as its token. The callback acts only if its token
        /// is still the current one, because disposing a timer does not cancel a callback that is
        /// already waiting on CALLLOCK.
        /// </summary>
        private static object endCallTimerState = null;

        /// <summary>
        /// Serialises BeginCall, EndCall and the end-call timer callback.
        /// </summary>
        private static object CALLLOCK = new object();

        /// <summary>
        /// The same delegate instance is used for both += in BeginCall and -= in ForceEndCall.
        /// </summary>
        private static OnEndTransmitDel OnEndTransmitCallback = new OnEndTransmitDel(SharedClientProperties_OnEndTransmit);

        /// <summary>
        /// Guards selectedTxClientList. Log also takes it, which works inside other TXLOCK blocks
        /// because monitors are re-entrant.
        /// </summary>
        private static object TXLOCK = new object();

        /// <summary>
        /// Wires the static event forwarding and the recorder's data callback once, before the
        /// class is first used.
        /// </summary>
        static RadioTransmit()
        {
            SharedClientProperties.OnRecordData += new OnRecordDataDel(SharedClientProperties_OnRecordData);
            recorder.OnRecordNewData += new OnRecordNewDataDel(recorder_OnRecordNewData);
        }

        private static void SharedClientProperties_OnRecordData(byte[] data)
        {
            if (OnRecordData != null) OnRecordData(data);
        }

        public static int TransmittingClientCount()
        {
            lock (TXLOCK)
            {
                if (selectedTxClientList != null)
                {
                    return selectedTxClientList.Count;
                }
            }
            return 0;
        }

        /// <summary>
        /// Invalid arguments or a missing input device produce only an error sound or a message
        /// box, with no state change. Otherwise, a repeat call with the same clients, user and
        /// transmitAfterCall counts as a debounce. For example, with the 500 ms default, if PTT is
        /// released and EndCall runs at t=0, then pressed again at t=200, the pending end is
        /// cancelled and the call never stops. Any other arguments end the current call first. The
        /// comparison ignores waitForFreeChannel, preAudioData and intercom.
        /// </summary>
        public static void BeginCall(string inputDevice, SharedClientProperties[] sharedClientProperties, User user, bool transmitAfterCall, bool waitForFreeChannel, byte[] preAudioData, bool intercom)
        {
            if (sharedClientProperties == null || sharedClientProperties.Length == 0 || user == null)
            {
                Log("RadioTransmit.BeginCall: Error");
                TurboVUi.TurboVUi_Sounds.PlayErrorHonk();
            }
            else if (!WaveDeviceLookup.HasInputDevice(inputDevice))
            {
                Log("RadioTransmit.BeginCall: Mic not available");
                MessageBox.Show("Input device \"" + inputDevice + "\" not found.", "Transmit Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            lock (CALLLOCK)
            {
                // Handle repeat Call Begin calls IF the data is the same as previous
                if (beginCallState != null)
                {
                    if (beginCallState.HasSameState(sharedClientProperties, user, transmitAfterCall))
                    {
                        Log("RadioTransmit.BeginCall: Debounce");
                        DestroyEndCallTimer();
                        return;
                    }
                    else
                    {
                        Log("RadioTransmit.BeginCall: New call, ForceEnd");
                        ForceEndCall();
                    }
                }

                // Handle call lock
                if (!callLock)
                {
                    callLock = true;
                    DestroyEndCallTimer();

                    beginCallState = new BeginCallState(sharedClientProperties, user, transmitAfterCall);

                    RadioTransmit.transmitAfterCall     = transmitAfterCall;
                    RadioTransmit.waitForFreeChannel    = waitForFreeChannel;
                    RadioTransmit.preAudioData          = preAudioData;
                    RadioTransmit.intercom              = intercom;

                    lock (TXLOCK)
                    {
                        selectedTxClientList.Clear();
                    }
                    delayedTransmitDataList.Clear();

                    // Raised before any audio starts, while CALLLOCK is still held.
                    if (OnBeforeTransmit != null) OnBeforeTransmit();

                    // One client without transmit-after-call uses the client's own transmit path.
                    // Its audio id and user stay null because the queue manager is not involved.
                    if (sharedClientProperties.Length == 1 && !transmitAfterCall)
                    {
                        Log("RadioTransmit.BeginCall: Init Direct");
                        radioTransmitMode = RadioTransmitMode.Direct;

                        if (sharedClientProperties[0].Transmit(inputDevice, user, TransmitCheckCallback, preAudioData, intercom))
                        {
                            Log("RadioTransmit.BeginCall: Call Success");
                            lock (TXLOCK)
                            {
                                selectedTxClientList.Add(new ClientAudioStruct(sharedClientProperties[0], null, null));
                                // Subscribing lets the client's own end of transmission end the
                                // whole call through ForceEndCall.
                                sharedClientProperties[0].OnEndTransmit += OnEndTransmitCallback;
                            }
                        }
                        else
                        {
                            Log("RadioTransmit.BeginCall: Call Fail");
                            // callLock is already true here, so ForceEndCall runs the Direct
                            // teardown on an empty list and still raises OnEndTransmit.
                            ForceEndCall();
                        }
                    }
                    else
                    {
                        Log("RadioTransmit.BeginCall: Init Buffered");
                        radioTransmitMode = RadioTransmitMode.Buffered;

                        // start flow of audio data
                        TurboVUi.TurboVUi_Sounds.PlayPTT(true);
                        recorder.DeviceId = WaveDeviceLookup.GetInputDeviceInfo(inputDevice).DirectSoundId;
                        recorder.StartRecording(new TurboVUi.AudioID());

                        // Each client gets its own unique stream id and AudioID. Without
                        // transmit-after-call, each client's queue stream opens immediately, so
                        // microphone chunks can be forwarded to it at once.
                        foreach (SharedClientProperties scp in sharedClientProperties)
                        {
                            // init buffered audio id
                            ushort audioStreamId = AudioStreamCounter.GetUniqueAudioStreamId();
                            AudioID AudioId = scp.client.GetAudioID(audioStreamId);
                            ClientAudioStruct cas = new ClientAudioStruct(scp, AudioId, user);

                            lock (TXLOCK)
                            {
                                selectedTxClientList.Add(cas);
                            }

                            if (!transmitAfterCall)
                            {
                                RadioQueueManager.Instance.BeginAudio(new ClientForAudioQueue(cas.sharedClient.client), cas.audioId, user,
                                    NotifyDemodPacketType.PrimaryPacket, waitForFreeChannel, intercom);
                            }
                        }

                        // Pre-audio is routed like microphone data, either buffered or streamed,
                        // but it is flagged as non-microphone data so OnRecordData is not raised
                        // for it.
                        AddAudioData(preAudioData, false);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless a call is active. Any pending timer is replaced, so only the last
        /// EndCall counts. The timer is one-shot (period 0) and fires once, after DebounceTimeMs,
        /// on a thread-pool thread.
        /// </summary>
        public static void EndCall()
        {
            lock (CALLLOCK)
            if (callLock)
            {
                Log("RadioTransmit.EndCall: Debounce timer started");
                DestroyEndCallTimer();

                if (DebounceTimeMs == 0)
                    EndCallTimerCallback(null);
                else
                {
                    endCallTimerState = new object();
                    endCallTimer = new System.Threading.Timer(EndCallTimerCallback, endCallTimerState, DebounceTimeMs, 0);
                }
            }
        }

        /// <summary>
        /// End the call
        /// </summary>
        /// <param name="obj">The timer state, or null when called directly.</param>
        private static void EndCallTimerCallback(object obj)
        {
            // obj is null only when EndCall calls this directly because DebounceTimeMs is 0.
            lock (CALLLOCK)
            {
                // A timer that was cancelled or replaced while this callback waited does nothing.
                if (obj != null && obj != endCallTimerState) return;
                Log("RadioTransmit.EndCallTimerCallback()");
                DestroyEndCallTimer();
                ForceEndCall();
            }
        }

        private static void DestroyEndCallTimer()
        {
            if (endCallTimer != null)
            {
                endCallTimer.Dispose();
                endCallTimer = null;
            }
            endCallTimerState = null;
        }

        /// <summary>
        /// Force ending the call, regardless of locks.
        /// This is called only when a call request is swapped from 
        /// one PTT to another, or a second button is pressed during
        /// a call.
        /// </summary>
        private static void ForceEndCall()
        {
            // Runs its teardown only once per call, because callLock is cleared first.
            if (callLock) // only end call if there is currently a call
            {
                Log("RadioTransmit.ForceEndCall()");
                callLock = false;
                DestroyEndCallTimer();
                beginCallState = null;

                if (radioTransmitMode == RadioTransmitMode.Direct)
                {
                    lock (TXLOCK)
                    {
                        foreach (ClientAudioStruct casp in selectedTxClientList)
                        {
                            casp.sharedClient.OnEndTransmit -= OnEndTransmitCallback;
                            casp.sharedClient.EndTransmit();
                        }
                        selectedTxClientList.Clear();
                    }
                }
                else if (radioTransmitMode == RadioTransmitMode.Buffered)
                {
                    // Recording stops before the streams are handled, so no chunk is added to the
                    // buffer or to a stream after they are ended.
                    recorder.StopRecording();

                    lock (TXLOCK)
                    {
                        // For transmit-after-call, each client's stream opens only now and
                        // receives the whole buffer in order. For example, two radios and 30
                        // buffered chunks give each radio one BeginAudio, 30 AddStreamData calls
                        // and one EndAudio. The buffer itself is cleared by the next BeginCall,
                        // not here.
                        if (transmitAfterCall)
                        {
                            foreach (ClientAudioStruct casp in selectedTxClientList)
                            {
                                ClientForAudioQueue caqProps = new ClientForAudioQueue(casp.sharedClient.client);
                                RadioQueueManager.Instance.BeginAudio(caqProps, casp.audioId, casp.user,
                                    NotifyDemodPacketType.PrimaryPacket, waitForFreeChannel, intercom);

                                // add buffered data
                                foreach (byte[] data in delayedTransmitDataList.ToArray())
                                {
                                    RadioQueueManager.Instance.AddStreamData(caqProps, casp.audioId, data);
                                }
                            }
                        }

                        // end buffered transmit
                        foreach (ClientAudioStruct casp in selectedTxClientList)
                        {
                            ClientForAudioQueue caqProps = new ClientForAudioQueue(casp.sharedClient.client);
                            RadioQueueManager.Instance.EndAudio(caqProps, casp.audioId);
                        }

                        selectedTxClientList.Clear();
                    }
                }

                // inform anyone who cares about the end transmit
                if (OnEndTransmit != null) OnEndTransmit();
            }
        }

        /// <summary>
        /// Raised by the Direct-mode client when its transmission ends, so the whole call is ended
        /// with it.
        /// </summary>
        private static void SharedClientProperties_OnEndTransmit()
        {
            Log("RadioTransmit.SharedClientProperties_OnEndTransmit(): Forcing End Call");

            ForceEndCall();
        }

        /// <summary>
        /// The audio id and packet number from the recorder are ignored, because each chunk goes to
        /// every selected client's own stream.
        /// </summary>
        private static void recorder_OnRecordNewData(object sender, AudioID aid, byte[] data, int pNum)
        {
            AddAudioData(data, true);
        }

        /// <summary>
        /// Null or empty chunks are dropped entirely and raise no event. Data is buffered or
        /// streamed according to the current call's transmitAfterCall.
        /// </summary>
        private static void AddAudioData(byte[] data, bool isMicData)
        {
            if (data != null && data.Length > 0)
            {
                // toss it in a buffer if we are transmitting after a call,
                // otherwise send into queue
                if (transmitAfterCall)
                {
                    delayedTransmitDataList.Add(data);
                }
                else
                {
                    lock (TXLOCK)
                    {
                        foreach (ClientAudioStruct casp in selectedTxClientList)
                        {
                            //this sends our audio into the Radio Queue
                            RadioQueueManager.Instance.AddStreamData(new ClientForAudioQueue(casp.sharedClient.client), casp.audioId, data);
                        }
                    }
                }

                if (isMicData)
                {
                    if (OnRecordData != null) OnRecordData(data);
                }
            }
        }

        /// <summary>
        /// Always allows the Direct-mode client to transmit.
        /// </summary>
        private static void TransmitCheckCallback(out bool transmit)
        {
            transmit = true;
        }

        /// <summary>
        /// Appends the current clients' gateway names. For example, "X:  (A, B, )" for two clients.
        /// It writes the result to both the file log and the console.
        /// </summary>
        private static void Log(string log)
        {
            lock (TXLOCK)
            {
                string s = log + ":  ";
                if (selectedTxClientList.Count > 0)
                {
                    s += "(";
                    foreach (var l in selectedTxClientList)
                    {
                        s += l.sharedClient.client.GatewayName + ", ";
                    }
                    s += ")";
                }

                FileLogLib.FileLog.Debug(s);
                Console.WriteLine(s);
            }
        }
    }

    /// <summary>
    /// Holder for client/audio id pairs, for the RadioTransmit logic
    /// </summary>
    class ClientAudioStruct
    {
        public SharedClientProperties    sharedClient;
        /// <summary>
        /// Null in Direct mode, and it is only used by the queue-manager calls in Buffered mode.
        /// </summary>
        public TurboVUi.AudioID             audioId;
        public TurboVUi.User                user;

        public ClientAudioStruct(SharedClientProperties sharedClient, TurboVUi.AudioID audioId, TurboVUi.User user)
        {
            this.sharedClient       = sharedClient;
            this.audioId            = audioId;
            this.user               = user;
        }
    }

    /// <summary>
    /// Holder for the previous call operation's start-call state
    /// </summary>
    class BeginCallState
    {
        /// <summary>
        /// Keeps the caller's array reference, not a copy.
        /// </summary>
        private SharedClientProperties[] sharedClientProperties;
        private User user;
        private bool transmitAfterCall;

        public BeginCallState(SharedClientProperties[] sharedClientProperties, User user, bool transmitAfterCall)
        {
            this.sharedClientProperties = sharedClientProperties;
            this.user                   = user;
            this.transmitAfterCall      = transmitAfterCall;
        }

        /// <summary>
        /// Says if the given values are representant of the same state as this one
        /// </summary>
        public bool HasSameState(SharedClientProperties[] scp, User u, bool tac)
        {
            // Arrays are compared element by element in order, so the same radios given in a
            // different order count as a new call.
            if (scp == null || u == null) return false;
            if (sharedClientProperties.Length != scp.Length) return false;
            for (int i = 0; i < sharedClientProperties.Length; i++)
            {
                if (sharedClientProperties[i] != scp[i]) return false;
            }

            if (!user.IsEqualTo(u)) return false;
            if (transmitAfterCall != tac) return false;

            return true;
        }
    }
}
