using System;
using System.Linq;
using SlimDX;
using SlimDX.Multimedia;
using SlimDX.DirectSound;

namespace SlimDirectSoundAudio
{
    /// <summary>
    /// Delegate that is invoked when the DSStreamPlayer instance needs data to play.
    /// </summary>
    /// <param name="player">The DSStreamPlayer that is invoking this delegate.</param>
    /// <param name="bytesToWrite">The data size needed by the DSStreamPlayer. If this data size is not met,
    /// silence will be played.</param>
    public delegate void BufferNeedsData(DSStreamPlayer player, int bytesToWrite);

    /// <summary>
    /// Invoked when the player has been stopped. Needed for instance when
    /// the BufferNeedsData-delegate calls the Stop-method and there is markUp needed.
    /// </summary>
    /// <param name="player">The player being stopped.</param>
    public delegate void PlayerStopped(DSStreamPlayer player);

    /// <summary>
    /// A streaming soundplayer that uses the given WaveFormat, BufferSize and BufferCount specified in
    /// the constructor. The BufferNeedsData-event is invoked when data is needed for playback. Within
    /// the event handler, the developer should write PCM audio data into this instance.
    /// </summary>
    public class DSStreamPlayer : DSPlayer, IDisposable
    {
        /// <summary>
        /// Invoked when the playback needs more data. Sum up the incoming data count to the current stream count.
        /// At the end of an sound data stream with for example 5 bytes, we have 5-(BufferSizeInBytes) bytes with zeros written
        /// into the buffer. To know the byte position of the last byte steam, we need to store the position at this point
        /// to check in the next notification if there is new data.
        /// </summary>
        bool stopWhenStreamEmpty = false;
        /// <summary>
        /// Offset of the last notification that received data. If the loop comes back to that same
        /// offset with nothing new, every segment has since been filled with silence, so the stream
        /// counts as drained.
        /// </summary>
        int lastPositionWithData = 0;

        /// <summary>
        /// Raised when there is requested for more data to play.
        /// </summary>
        public event BufferNeedsData OnBufferNeedsData;

        /// <summary>
        /// Raised when the playback was stopped.
        /// </summary>
        public event PlayerStopped OnPlayerStopped;

        /// <summary>
        /// Makes OnPlayerStopped fire once per Start, even if Stop is called again.
        /// </summary>
        bool isPlaying = false;

        /// <summary>
        /// Holds the data intended for playback.
        /// </summary>
        private LinkedListStream outputStream = new LinkedListStream();

        private bool hasDataToPlay = false;

        /// <summary>
        /// Creates an instance of a DSStreamPlayer using the default sound device and a new ThreadPoolNotificationManager.
        /// </summary>
        /// <param name="waveFormat">PCM-Waveformat.</param>
        /// <param name="bufferCount">The number of buffers to use.</param>
        /// <param name="bufferLength">The length of one individual buffer.</param>
        public DSStreamPlayer(WaveFormat waveFormat, int bufferCount, TimeSpan bufferLength)
            : base(waveFormat, bufferCount, bufferLength)
        { 
        }

        /// <summary>
        /// Creates an instance of a DSStreamPlayer specifying all attributes.
        /// </summary>
        /// <param name="devInfo">The sound device to play.</param>
        /// <param name="waveFormat">PCM-Waveformat.</param>
        /// <param name="bufferCount">The number of buffers to use.</param>
        /// <param name="bufferLength">The length of one individual buffer.</param>
        /// <param name="notifyMan">The NotificationManager to use.</param>
        public DSStreamPlayer(DeviceInformation devInfo, WaveFormat waveFormat, int bufferCount,
            TimeSpan bufferLength, INotificationManager notifyMan)
            : base(devInfo, waveFormat, bufferCount, bufferLength, notifyMan)
        {
        }

        ~DSStreamPlayer()
        {
            Dispose();
        }

        /// <summary>
        /// Releases all unmanaged resources.
        /// </summary>
        public new void Dispose()
        {
            GC.SuppressFinalize(this);
            base.Dispose();
        }

        /// <summary>
        /// Write byte array to the playback.
        /// </summary>
        /// <param name="data"></param>
        public void Write(byte[] data)
        {
            // Data is only queued here and reaches the device at the next notification. This may
            // be called from inside the OnBufferNeedsData handler.
            outputStream.Write(data);
        }

        /// <summary>
        /// Starts the playback. The BufferNeedsData-event is invoked afterwards.
        /// </summary>
        public void Start()
        {
            // Playback loops over the whole buffer from offset 0. Clearing stopWhenStreamEmpty
            // keeps an earlier StopWhenEmpty from affecting a new start.
            lock (this)
            {
                this.SoundBuffer.Play(0, PlayFlags.Looping);
                isPlaying = true;
                stopWhenStreamEmpty = false;
            }
        }

        /// <summary>
        /// Stop requested playback when sum of written byte count is &lt; bufferSizeInBytes.
        /// If the sum is &gt; bufferSizeInBytes, playback stops at the next notification.
        /// OnPlayerStopped is invoked after this.
        /// NOTE: There is no synchronicity between Data written to the playback an the noties. This means
        /// that the OnPlayerStopped may be invoked to early when the BufferBytes is too small. If you want to make
        /// sure that all data is played, don't use this method. Instead use the Stop-Method from outside when wanting to stop.
        /// </summary>
        public void StopWhenEmpty()
        {
            // From now on RequestData no longer raises OnBufferNeedsData, so only data already
            // queued gets played.
            stopWhenStreamEmpty = true;
        }

        /// <summary>
        /// Stops the playback and invokes the OnPlayerStopped - event afterwards.
        /// </summary>
        public void Stop()
        {
            try
            {
                this.SoundBuffer.Stop();
            }
            catch (Exception)
            {
            }
            
            // A failed buffer Stop is ignored. The event fires only on the change from playing to
            // stopped.
            if(isPlaying)
            {
                isPlaying = false;
                if (OnPlayerStopped != null)
                {
                    OnPlayerStopped(this);
                }
            }
        }

        /// <summary>
        /// Indicates wether the buffer is playing and has data to play.
        /// </summary>
        /// <returns>true if the player is playing and data is available.</returns>
        public bool HasDataToPlay()
        {
            return hasDataToPlay && isPlaying;
        }
        
        int RequestData(out byte[] data, int dataLen)
        {
            // The handler is asked only for the shortfall, and only while no stop-on-empty is
            // pending.
            if (outputStream.Length < dataLen && !stopWhenStreamEmpty)
            {
                if (OnBufferNeedsData != null)
                {
                    OnBufferNeedsData(this, (int)(dataLen - outputStream.Length));
                }
            }
            // The array always has the full segment size. Bytes past what Read returns stay zero,
            // which is silence for 16-bit PCM.
            data = new byte[dataLen];
            int read = outputStream.Read(data, 0, dataLen);
            return read;
        }

        /// <summary>
        /// Called within internal notifcation-callback.
        /// </summary>
        /// <param name="pos">The invoking notification.</param>
        protected override void OnNotificationCallback(NotificationPosition pos)
        {
            // Any failure is dropped, and the segment keeps what it held before.
            try
            {
                WriteNewDataToBuffer(pos);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Refills the segment that ends at this notification. The offset is treated as the
        /// segment's last byte: with 4410-byte segments and offset 8819, writing starts at 4410.
        /// </summary>
        void WriteNewDataToBuffer(NotificationPosition pos)
        {
            int bufferSize = NotifyPosCollection.GetBufferSizeInBytes();

            byte[] data = null;
            int dataLen = RequestData(out data, bufferSize);

            //Check if there is data.
            if (dataLen > 0)
            {
                // Remembers where data was last written for the drain check below.
                lastPositionWithData = pos.Offset;
                hasDataToPlay = true;
            }
            else
            {
                //If there is no data, check if there was last notification data written.
                if (lastPositionWithData == pos.Offset)
                {
                    // Returning to the last offset that had data, still with no data, means one
                    // full loop has been silence.
                    hasDataToPlay = false;
                    //Finish playback
                    if (stopWhenStreamEmpty)
                    {
                        // Runs on the notification thread, so OnPlayerStopped is raised there too.
                        Stop();
                    }
                }
            }
            // Written even when empty, so stale audio is overwritten with silence instead of being
            // replayed on the next loop.
            SoundBuffer.Write(data, pos.Offset - bufferSize + 1, LockFlags.None);
        }
    }
}
