/*
 * Records 16-bit PCM from a capture device into a looping capture buffer and hands each filled
 * block to OnRecordData subscribers. The constructor creates the device, then a
 * NotificationPositionCollection sized from bufferCount and bufferLength, then a capture buffer of
 * the combined size, and registers the collection's positions on it. Capture begins only after
 * Start. When the notification manager signals a position, NotifyCallback copies the block that
 * ends there into a new array and raises the event with it. Start, Stop, Dispose and the callback
 * all lock on the instance, so a callback that arrives after Dispose reads nothing.
 */
using System;
using System.Linq;
using SlimDX;
using SlimDX.Multimedia;
using SlimDX.DirectSound;

namespace SlimDirectSoundAudio
{
    /// <summary>
    /// Delegate used to provide data after the record was made.
    /// </summary>
    /// <param name="data">The raw PCM data.</param>
    public delegate void OnRecordDataDel(byte[] data);

     /// <summary>
    /// Describes a recorder for recording raw PCM data from a sound input device.
    /// </summary>
    public class DSRecorder : IDisposable
    {
        /// <summary>
        /// Invoked every time the buffer is filled on recording.
        /// </summary>
        public event OnRecordDataDel OnRecordData;

        /// <summary>
        /// SlimDX DirectSoundCapture instance.
        /// </summary>
        DirectSoundCapture device;

        /// <summary>
        /// SlimDX DirectSoundCapture.CaptureBufferDescriptor instance.
        /// </summary>
        CaptureBufferDescription bufferDescription;

        /// <summary>
        /// SlimDX DirectSoundCapture.CaptureBuffer instance.
        /// </summary>
        CaptureBuffer captureBuffer = null;

        /// <summary>
        /// Set under the lock by Dispose. Start and Stop check it through CheckForDisposed, and
        /// NotifyCallback checks it to skip reading from a buffer that is already released.
        /// </summary>
        bool isDisposed = false;

        NotificationPositionCollection notifyPosCollection = null;

        public DSRecorder(WaveFormat waveFormat, int bufferCount, TimeSpan bufferLength)
            : this(new DeviceInformation(), waveFormat, bufferCount, bufferLength,
            ThreadPoolNotificationManager.Instance)
        {
        }

        public DSRecorder(DeviceInformation deviceInfo, WaveFormat waveFormat,
            int bufferCount, TimeSpan bufferLength, INotificationManager notificationManager)
        {
            if (deviceInfo == null)
            {
                throw new NullReferenceException("Device");
            }
            if (waveFormat.BitsPerSample != 16)
            {
                throw new Exception("16 BitsPerSample only supported");
            }

            device = new DirectSoundCapture(deviceInfo.DriverGuid);
            notifyPosCollection = new NotificationPositionCollection(waveFormat, bufferCount,
                bufferLength, notificationManager, NotifyCallback);

            // WaveMapped is fixed to false here. The buffer size comes from the collection's
            // combined size, so notification offsets always fall inside it.
            bufferDescription = InitBufferDescription(notifyPosCollection, false);
            captureBuffer = new CaptureBuffer(device, bufferDescription);
            // The positions must be set before Start, because the notification manager only sees
            // the events that are registered here.
            captureBuffer.SetNotificationPositions(notifyPosCollection.NotificationPositions);
        }

        ~DSRecorder()
        {
            Dispose();
        }

        #region IDisposable Members


        /// <summary>
        /// Stop runs first and swallows its own exceptions, so calling Dispose again, after the
        /// fields are nulled and isDisposed is set, does not throw.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Stop();
            // Holding the lock stops a NotifyCallback that is running from reading captureBuffer
            // while it is being disposed.
            lock(this)
            {
                isDisposed = true;

                if (notifyPosCollection != null)
                {
                    notifyPosCollection.Dispose();
                    notifyPosCollection = null;
                }
                if (captureBuffer != null)
                {
                    captureBuffer.Dispose();
                    captureBuffer = null;
                }
                if (device != null)
                {
                    device.Dispose();
                    device = null;
                }
            }
        }

        #endregion

        private CaptureBufferDescription InitBufferDescription(NotificationPositionCollection notifyCollection, bool waveMapped)
        {
            return new CaptureBufferDescription()
            {
                BufferBytes = notifyCollection.GetCombinedBufferSizeInBytes(),
                Format = notifyCollection.WaveFormat,
                WaveMapped = waveMapped
            };
        }

        /// <summary>
        /// Gets a list of available capture devices.
        /// </summary>
        /// <returns>Collection of DeviceInformation.</returns>
        public static DeviceCollection GetDevices()
        {
            return DirectSoundCapture.GetDevices();
        }

        /// <summary>
        /// Starts the record.
        /// </summary>
        public void Start()
        {
            lock(this)
            {
                CheckForDisposed();
                // The looping flag makes capture wrap around the buffer, so notifications keep
                // firing until Stop is called.
                captureBuffer.Start(true);
            }
        }

        public void Stop()
        {
            // Every exception is swallowed, including the one CheckForDisposed throws after
            // Dispose, so Stop never fails.
            try
            {
                lock (this)
                {
                    CheckForDisposed();
                    if (captureBuffer.Capturing)
                    {
                        captureBuffer.Stop();
                    }
                }
            }catch{
            }
        }

        private void CheckForDisposed()
        {
            if (isDisposed)
            {
                throw new Exception("Operation cannot be performed after dispose.");
            }
        }

        /// <summary>
        /// Runs on the notification manager's thread, not on the caller's thread.
        /// </summary>
        private void NotifyCallback(NotificationPosition pos)
        {
            byte[] dataArray = null;
            lock (this)
            {
                if (!isDisposed)
                {
                    dataArray = new byte[notifyPosCollection.GetBufferSizeInBytes()];
                    // The notification offset is treated as the last byte of the block just
                    // filled. For example, with a block size of 4410 and pos.Offset 4409, the read
                    // starts at 0 and covers bytes 0 to 4409.
                    captureBuffer.Read(dataArray, 0, dataArray.Length, pos.Offset - dataArray.Length + 1);
                }
            }
            // The event is raised outside the lock, so a slow handler does not block Stop or
            // Dispose. Each call hands the handler a newly allocated array.
            if (dataArray != null)
            {
                if (OnRecordData != null)
                {
                    OnRecordData(dataArray);
                }
            }
        }
    }
}
