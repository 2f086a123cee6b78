/*
 * Queues outgoing audio per gateway and transmits each stream in arrival order. The manager
 * creates one RadioQueue per gateway on first use, and that queue starts a background thread that
 * takes the head stream, requests the channel, transmits chunks as they arrive and then ends the
 * transmit. BeginAudio must come before AddStreamData and EndAudio for the same AudioID, because
 * those only change a stream that is already queued. Each queue's list, the streams in it and the
 * transmit status are guarded by locking the RadioQueue, and every change pulses that monitor to
 * wake the worker.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using TurboVUi;

namespace SelvoRix
{
    public enum NotifyDemodPacketType
    {
        PrimaryPacket
    }

    /// <summary>
    /// A gateway as a target of queued audio; equal for the same client.
    /// </summary>
    public class ClientForAudioQueue
    {
        public ClientForAudioQueue(TurboVUi_Gateway_Client client)
        {
            this.Client = client;
        }

        public TurboVUi_Gateway_Client Client { get; private set; }

        /// <summary>
        /// The wrapped clients are compared with ==, so two wrappers around the same client object
        /// are one dictionary key and share one queue.
        /// </summary>
        public override bool Equals(object obj)
        {
            ClientForAudioQueue other = obj as ClientForAudioQueue;
            return other != null && other.Client == Client;
        }

        /// <summary>
        /// Delegating to the client makes equal wrappers hash alike; the client must not be null
        /// once the wrapper is used as a key.
        /// </summary>
        public override int GetHashCode()
        {
            return Client.GetHashCode();
        }
    }

    /// <summary>
    /// Buffered transmit: each gateway has a queue of audio streams that are sent one after the
    /// other as the gateway grants the channel, with the queue policy of GeneralSettings (streams
    /// per radio, how long a refused request is retried, what an interrupted transmit does).
    /// </summary>
    public class RadioQueueManager
    {
        public static readonly RadioQueueManager Instance = new RadioQueueManager();

        /// <summary>
        /// Guarded by lock(queues); entries are never removed, so each gateway keeps its queue and
        /// thread for the life of the process.
        /// </summary>
        private readonly Dictionary<ClientForAudioQueue, RadioQueue> queues = new Dictionary<ClientForAudioQueue, RadioQueue>();

        /// <summary>
        /// The queue policy; DispatchController sets the settings' one.
        /// </summary>
        public GeneralSettings Policy = new GeneralSettings();

        /// <summary>
        /// The lock makes concurrent first calls for a gateway create one queue, and so one sending
        /// thread.
        /// </summary>
        private RadioQueue GetQueue(ClientForAudioQueue client)
        {
            lock (queues)
            {
                RadioQueue queue;
                if (!queues.TryGetValue(client, out queue))
                {
                    queue = new RadioQueue(this, client.Client);
                    queues[client] = queue;
                }
                return queue;
            }
        }

        public void BeginAudio(ClientForAudioQueue client, AudioID audioId, User user, NotifyDemodPacketType packetType, bool waitForFreeChannel, bool intercom)
        {
            // When the queue is full, Add drops the stream silently, and later data or an end for
            // its AudioID finds nothing to update.
            GetQueue(client).Add(new QueuedStream(audioId, user, waitForFreeChannel, intercom));
        }

        public void AddStreamData(ClientForAudioQueue client, AudioID audioId, byte[] data)
        {
            // Chunks for an AudioID that is not queued (never begun, dropped, or already finished)
            // are discarded.
            GetQueue(client).Update(audioId, s => s.Data.Add(data));
        }

        public void EndAudio(ClientForAudioQueue client, AudioID audioId)
        {
            GetQueue(client).Update(audioId, s => s.Ended = true);
        }

        private class QueuedStream
        {
            public QueuedStream(AudioID audioId, User user, bool waitForFreeChannel, bool intercom)
            {
                AudioId = audioId;
                User = user;
                WaitForFreeChannel = waitForFreeChannel;
                Intercom = intercom;
            }

            public readonly AudioID AudioId;
            public readonly User User;
            public readonly bool WaitForFreeChannel;
            public readonly bool Intercom;
            public readonly List<byte[]> Data = new List<byte[]>();
            public bool Ended;
        }

        /// <summary>
        /// One gateway's streams, sent by a thread of its own.
        /// </summary>
        private class RadioQueue
        {
            private readonly RadioQueueManager manager;
            private readonly TurboVUi_Gateway_Client client;
            private readonly List<QueuedStream> streams = new List<QueuedStream>();
            /// <summary>
            /// The latest transmit status reported by the gateway; null means there is no answer
            /// yet to the current request.
            /// </summary>
            private TRANSMIT_STATUS_CHANGE? status;

            public RadioQueue(RadioQueueManager manager, TurboVUi_Gateway_Client client)
            {
                this.manager = manager;
                this.client = client;
                // IsBackground keeps this endless loop from holding the process open at exit.
                Thread thread = new Thread(Run);
                thread.IsBackground = true;
                thread.Name = "RadioQueue " + client.Host;
                thread.Start();
            }

            public void Add(QueuedStream stream)
            {
                lock (this)
                {
                    // The count includes the stream being transmitted, which stays at the head:
                    // with a limit of 3 and three streams queued, a fourth is ignored.
                    if (streams.Count >= manager.Policy.maxQueuedStreamsPerRadio)
                    {
                        return;
                    }
                    streams.Add(stream);
                    Monitor.PulseAll(this);
                }
            }

            public void Update(AudioID audioId, Action<QueuedStream> change)
            {
                lock (this)
                {
                    QueuedStream stream = streams.Find(s => s.AudioId == audioId);
                    if (stream != null)
                    {
                        change(stream);
                        Monitor.PulseAll(this);
                    }
                }
            }

            private void Run()
            {
                while (true)
                {
                    QueuedStream stream;
                    lock (this)
                    {
                        while (streams.Count == 0) Monitor.Wait(this);
                        // The head stays in the list while it is sent, so Update can still reach
                        // it; it is removed only when finished or dropped.
                        stream = streams[0];
                    }
                    // The deadline is set once, before the first request: with disableQueueTimeout
                    // at 10, refused requests repeat every 500 ms, each adding up to 5 s of
                    // waiting, until 10 s have passed.
                    DateTime retryUntil = DateTime.UtcNow.AddSeconds(manager.Policy.disableQueueTimeout);
                    bool granted = RequestChannel(stream);
                    while (!granted && stream.WaitForFreeChannel && DateTime.UtcNow < retryUntil)
                    {
                        Thread.Sleep(500);
                        granted = RequestChannel(stream);
                    }
                    if (!granted)
                    {
                        // A refused stream is dropped together with its data after an error sound,
                        // and the next stream starts.
                        TurboVUi_Sounds.PlayErrorHonk();
                        Remove(stream);
                    }
                    else if (Send(stream))
                    {
                        client.EndTransmit();
                        Remove(stream);
                    }
                    else
                    {
                        Interrupted(stream);
                    }
                }
            }

            private bool RequestChannel(QueuedStream stream)
            {
                // Intercom takes precedence; otherwise a user id of 0 selects the default target
                // and any other id addresses that user, so id 42 without intercom gives
                // TRANSMIT_RADIO_TO.
                AUDIO_DIRECTION dir = stream.Intercom ? AUDIO_DIRECTION.INTERCOM
                    : stream.User.id == 0 ? AUDIO_DIRECTION.TRANSMIT_RADIO_DEFAULT : AUDIO_DIRECTION.TRANSMIT_RADIO_TO;
                lock (this)
                {
                    // Cleared so that a status left over from the previous transmit is not taken
                    // as this request's answer.
                    status = null;
                    // The callback takes the same lock, so a status arriving on another thread
                    // waits until Monitor.Wait releases the lock and is not missed;
                    // TransmitRequest returning false counts as a refusal.
                    if (!client.TransmitRequest(dir, stream.User, stream.AudioId.SourceStreamId, s => { lock (this) { status = s; Monitor.PulseAll(this); } }))
                    {
                        return false;
                    }
                    // Waits at most 5 seconds for a pulse; afterwards any status but START,
                    // including no answer, is treated as a refusal.
                    Monitor.Wait(this, TimeSpan.FromSeconds(5));
                    if (status != TRANSMIT_STATUS_CHANGE.START)
                    {
                        client.EndTransmit();
                    }
                    return status == TRANSMIT_STATUS_CHANGE.START;
                }
            }

            /// <summary>
            /// Sends the stream's audio as it comes until it has ended; false when the transmit
            /// stopped first.
            /// </summary>
            private bool Send(QueuedStream stream)
            {
                int sent = 0;
                while (true)
                {
                    List<byte[]> data;
                    bool ended;
                    lock (this)
                    {
                        while (sent == stream.Data.Count && !stream.Ended && status == TRANSMIT_STATUS_CHANGE.START) Monitor.Wait(this);
                        // Any status but START means the gateway stopped the transmit, so the
                        // stream counts as interrupted.
                        if (status != TRANSMIT_STATUS_CHANGE.START) return false;
                        // The pending chunks are copied under the lock and transmitted outside it,
                        // so producers are not blocked; with 5 chunks and 3 sent, chunks 3 and 4
                        // are copied.
                        data = stream.Data.GetRange(sent, stream.Data.Count - sent);
                        ended = stream.Ended;
                    }
                    data.ForEach(client.TransmitData);
                    sent += data.Count;
                    // Finishing needs a pass that saw Ended and found no new chunk, so chunks
                    // added just before the end go out in the pass before.
                    if (ended && data.Count == 0) return true;
                }
            }

            private void Remove(QueuedStream stream)
            {
                lock (this)
                {
                    streams.Remove(stream);
                }
            }

            /// <summary>
            /// The gateway stopped the transmit (the connection ended): Nothing drops the queue,
            /// RetryRemainingStream drops this stream, RetryEntireStream sends it again from the start.
            /// </summary>
            private void Interrupted(QueuedStream stream)
            {
                lock (this)
                {
                    // RetryEntireStream has no case: the stream stays at the head and Send starts
                    // again from chunk 0; Nothing also drops the interrupted stream with the rest.
                    switch (manager.Policy.queuedAudioStreamInteruptAction)
                    {
                        case QueuedAudioStreamInteruptAction.Nothing:
                            streams.Clear();
                            break;
                        case QueuedAudioStreamInteruptAction.RetryRemainingStream:
                            streams.Remove(stream);
                            break;
                    }
                }
                Thread.Sleep(500);
            }
        }
    }
}
