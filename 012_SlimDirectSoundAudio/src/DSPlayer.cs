using System;
using System.Linq;
using SlimDX;
using SlimDX.Multimedia;
using SlimDX.DirectSound;
using System.Diagnostics;

namespace SlimDirectSoundAudio
{
    /// <summary>
    /// Base for DirectSound playback. It owns the device, one looping sound buffer and its
    /// notification positions, and leaves refilling the buffer to subclasses through
    /// OnNotificationCallback.
    /// </summary>
    public abstract class DSPlayer : IDisposable
    {
        /// <summary>
        /// When this is zero, the process main window handle is used for the cooperative level. A
        /// program without a main window must set it before creating a player, or construction
        /// throws.
        /// </summary>
        public static IntPtr WindowHandle = IntPtr.Zero;

        /// <summary>
        /// Minimal volume, totally silent.
        /// </summary>
        private const int VOLUME_MIN = -10000;
        /// <summary>
        /// Maximal volume - 0dB - full volume.
        /// </summary>
        private const int VOLUME_MAX = 0;
        /// <summary>
        /// Max Value for balance control.
        /// </summary>
        private const int PAN_MAX = 10000;
        /// <summary>
        /// Min value for balance control.
        /// </summary>
        private const int PAN_MIN = -10000;

        protected DirectSound DirectSound { get; private set; }
        protected NotificationPositionCollection NotifyPosCollection { get; private set; }
        protected SoundBuffer SoundBuffer { get; private set; }

        /// <summary>
        /// Runs on a notification thread each time playback passes a notification position.
        /// NotifyCallback drops any exception thrown here.
        /// </summary>
        protected abstract void OnNotificationCallback(NotificationPosition pos);

        /// <summary>
        /// Creates a new instance of DSPlayer.
        /// </summary>
        /// <param name="waveFormat">The wave format of the sound.</param>
        /// <param name="bufferCount">The buffercount.</param>
        /// <param name="bufferLength">The length of the buffer.</param>
        public DSPlayer(WaveFormat waveFormat, int bufferCount, TimeSpan bufferLength)
            : this(new DeviceInformation(), waveFormat, bufferCount, bufferLength, ThreadPoolNotificationManager.Instance)
        {
        }

        bool isDisposed = false;

        /// <summary>
        /// Creates a new instance of DSPlayer.
        /// </summary>
        /// <param name="deviceInfo">DeviceInformation.</param>
        /// <param name="waveFormat">The wave format of the sound.</param>
        /// <param name="bufferCount">The buffercount.</param>
        /// <param name="bufferLength">The length of the buffer.</param>
        /// <param name="notificationManager">The notification manager for the player.</param>
        public DSPlayer(DeviceInformation deviceInfo, WaveFormat waveFormat, int bufferCount,
            TimeSpan bufferLength, INotificationManager notificationManager)
        {
            // The notification collection must exist before Init, because Initialize takes the
            // buffer format, total size and positions from it.
            NotifyPosCollection = new NotificationPositionCollection(waveFormat, bufferCount, bufferLength,
                notificationManager, NotifyCallback);
            Init(deviceInfo, waveFormat);
        }

        /// <summary>
        ///  Creates a new instance of DSPlayer using a single buffer.
        /// </summary>
        /// <param name="deviceInfo">DeviceInformation</param>
        /// <param name="waveFormat">The wave format of the sound.</param>
        /// <param name="bufferSizeInBytes">The size in bytes for the buffer.</param>
        /// <param name="notificationManager">The notification manager for the player.</param>
        public DSPlayer(DeviceInformation deviceInfo, WaveFormat waveFormat,
            int bufferSizeInBytes, INotificationManager notificationManager)
        {
            NotifyPosCollection = new NotificationPositionCollection(waveFormat, 1, bufferSizeInBytes,
                notificationManager, NotifyCallback);
            Init(deviceInfo, waveFormat);
        }

        /// <summary>
        /// Only 16-bit samples are accepted. Any other depth throws before a device is opened.
        /// </summary>
        private void Init(DeviceInformation deviceInfo, WaveFormat waveFormat)
        {
            if (deviceInfo == null)
            {
                throw new NullReferenceException("Device");
            }
            if (waveFormat.BitsPerSample != 16)
            {
                throw new Exception("16 BitsPerSample only supported");
            }
            DirectSound = new DirectSound(deviceInfo.DriverGuid);

            IntPtr handle = GetWindowHandle();
            if (handle == IntPtr.Zero)
            {
                throw new Exception("WindowHandle is 0");
            }

            // If the buffer cannot be built, everything created so far is released before the
            // exception is rethrown.
            try
            {
                Initialize(deviceInfo, waveFormat, handle);
            }
            catch (Exception ex)
            {
                Dispose();
                throw ex;
            }
            // Volume and Pan write straight to SoundBuffer, so they can only be set after
            // Initialize. A new player starts at full volume, centred.
            Volume = 1.0;
            Pan = 0.0;
        }

        ~DSPlayer()
        {
            Dispose();
        }


        /// <summary>
        ///  Releases all unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);

            // Playback is stopped before anything is released, and a failed Stop is ignored so the
            // rest of the teardown still runs.
            if (SoundBuffer != null)
            {
                try
                {
                    SoundBuffer.Stop();
                }
                catch 
                { 
                }
            }
            // Set before release so later position queries throw instead of using a freed buffer.
            isDisposed = true;

            // Each member is nulled after release, so a repeated call skips what is already gone.
            if (NotifyPosCollection != null)
            {
                NotifyPosCollection.Dispose();
                NotifyPosCollection = null;
            }
            if (SoundBuffer != null)
            {
                SoundBuffer.Dispose();
                SoundBuffer = null;
            }
            if (DirectSound != null)
            {
                DirectSound.Dispose();
                DirectSound = null;
            }

        }

        private IntPtr GetWindowHandle()
        {
            if (WindowHandle != IntPtr.Zero)
            {
                return WindowHandle;
            }
            else
            {
                return Process.GetCurrentProcess().MainWindowHandle;
            }
        }

        private void Initialize(DeviceInformation deviceInfo, WaveFormat waveFormat, IntPtr winPtr)
        {
            DirectSound.SetCooperativeLevel(winPtr, CooperativeLevel.Priority);
            // ControlPositionNotify is needed for SetNotificationPositions, and ControlVolume and
            // ControlPan are needed for the Volume and Pan setters. GlobalFocus keeps the sound
            // audible when the window loses focus.
            var desc = new SoundBufferDescription()
            {
                Format = NotifyPosCollection.WaveFormat,
                Flags = BufferFlags.GlobalFocus | BufferFlags.ControlPositionNotify |
                    BufferFlags.ControlPan | BufferFlags.ControlVolume |
                    BufferFlags.ControlFrequency | BufferFlags.Software | BufferFlags.GetCurrentPosition2,
                SizeInBytes = NotifyPosCollection.GetCombinedBufferSizeInBytes()
            };
            SoundBuffer = new SecondarySoundBuffer(DirectSound, desc);
            SoundBuffer.SetNotificationPositions(NotifyPosCollection.NotificationPositions);
        }

        /// <summary>
        /// Gets a list of available playback devices.
        /// </summary>
        /// <returns>Collection of DeviceInformation.</returns>
        public static DeviceCollection GetDevices()
        {
            return DirectSound.GetDevices();
        }

        /// <summary>
        /// Gets or sets the playback volume of the instance. 1 is full volume, 0 totally silent.
        /// </summary>
        public double Volume
        {
            get
            {
                return volume;
            }
            set
            {
                // Out-of-range values are clamped, not rejected, and the getter returns the
                // clamped value.
                value = Clamp(value, 0.0, 1.0);
                volume = value;
                SoundBuffer.Volume = FloatToLog(value);
            }
        }

        private double volume = 0.0;

        /// <summary>
        /// Gets or sets the balance between the speakers. Full left to full right.
        /// </summary>
        public double Pan
        {
            get
            {
                return pan;
            }
            set
            {
                value = Clamp(value, -1.0, 1.0);
                pan = value;
                // Negative values attenuate the right channel and positive values the left, by
                // FloatToLog of the remaining share. For example, -0.5 gives FloatToLog(0.5) =
                // -752, and at -1 the right channel is fully silent (-10000).
                double val2 = 1.0 - Math.Abs(value);
                if (value == 0.0)
                    SoundBuffer.Pan = 0;
                else if (value < 0.0)
                    SoundBuffer.Pan = FloatToLog(val2);
                else if (value > 0.0)
                    SoundBuffer.Pan = -FloatToLog(val2);
            }
        }

        private double pan = 0.0;

        /// <summary>
        /// Maps 0..1 to -10000..0 hundredths of a dB as 2500·log10(v): 1 gives 0, 0.1 gives -2500
        /// and 0.5 gives -752 after truncation. Zero gives log10(0) = -infinity, which clamps to
        /// -10000.
        /// </summary>
        private int FloatToLog(double value)
        {
            double val1 = 10000.0;
            value = Clamp(value, 0, 1);
            double logVal = -10000 + (10000 / Math.Log10(val1) * Math.Log10(val1 * value));
            return (int)Clamp(logVal, VOLUME_MIN, VOLUME_MAX);
        }

        /// <summary>
        /// Sets left- and Right Channels volume separately. Volume must be a float between 0 and 1.
        /// </summary>
        /// <param name="left">Left Channel volume.</param>
        /// <param name="right">Right Channel volume.</param>
        public void SetLeftRightVolume(double left, double right)
        {
            left = Clamp(left, 0, 1);
            right = Clamp(right, 0, 1);
            // The louder channel sets the overall volume and the quieter one becomes a pan ratio.
            // Left 0.5 and right 1.0 give Volume 1 and Pan 0.5, so the left channel is attenuated
            // by FloatToLog(0.5). Two zeros take the equal branch and never divide.
            Volume = Math.Max(left, right);
            if (left == right)
                Pan = 0;
            else if (left < right)
                Pan = 1.0 - left / right;
            else
                Pan = right / left - 1.0;
        }


        private static T Clamp<T>(T value, T min, T max)
            where T : System.IComparable<T>
        {
            T result = value;
            if (value.CompareTo(max) > 0)
                result = max;
            if (value.CompareTo(min) < 0)
                result = min;
            return result;
        }

        private void CheckForDisposed()
        {
            if (isDisposed)
            {
                throw new Exception("Operation cannot be performed after dispose.");
            }
        }

        /// <summary>
        /// The current read pointer of the sound buffer in bytes.
        /// </summary>
        /// <returns>Pointer position in bytes</returns>
        public int CurrentPositionInBytes()
        {
            CheckForDisposed();
            return SoundBuffer.CurrentPlayPosition;
        }

        /// <summary>
        /// The current read pointer of the sound buffer in samples.
        /// </summary>
        /// <returns>Pointer position in samples</returns>
        public int CurrentPositionInSamples()
        {
            // Bytes are divided by BlockAlignment, so this counts frames across all channels. With
            // 4-byte stereo frames, byte 400 is frame 100.
            return this.CurrentPositionInBytes() / NotifyPosCollection.WaveFormat.BlockAlignment;
        }

        /// <summary>
        /// The current read pointer of the sound buffer in percent.
        /// </summary>
        /// <returns>Pointer position in percent</returns>
        public float CurrentPositionInPercent()
        {
            // Returns a fraction of the whole buffer, from 0 up to just below 1.
            return (float)CurrentPositionInBytes() / NotifyPosCollection.GetCombinedBufferSizeInBytes();
        }

        /// <summary>
        /// Subclass exceptions stop here so they never reach the notification manager's thread-pool
        /// callback.
        /// </summary>
        private void NotifyCallback(NotificationPosition pos)
        {
            try
            {
                this.OnNotificationCallback(pos);
            }
            catch
            {
            }
        }


    }
}
