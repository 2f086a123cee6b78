using System;
using System.Collections.Generic;
using System.Threading;
using SlimDX.DirectSound;
using SlimDX.Multimedia;

namespace SlimDirectSoundAudio
{
    /// <summary>
    /// Encapsulates a collection of notification positions that are registered with another thread.
    /// Notification positions are wait handles that immediately return once a certain point in a SoundBuffer is reached. 
    /// This class can be instantiated by passing in a WaveFormat and calculating buffer sizes, or manually calculating buffer sizes.
    /// This class will automatically create notificationpositions and add it to the passed in INotificationManager. 
    /// If not all notification positions can be registered, the ones already registered are removed again.
    /// </summary>
    public class NotificationPositionCollection : IDisposable
    {
        private INotificationManager notificationManager = null;
        /// <summary>
        /// Accessible list of notificationpositions. Each Notification is registered to the pass in INotificationManager
        /// </summary>
        public NotificationPosition[] NotificationPositions { get; private set; }
        public WaveFormat WaveFormat { get; private set; }
        /// <summary>
        /// The number of buffers
        /// </summary>
        public int BufferCount { get; private set; }
        /// <summary>
        /// The length of each buffer
        /// </summary>
        public int BufferLength { get; private set; }

        /// <summary>
        /// Notificationpositions are created given a number a bufferlength. Buffer size in bytes are caluclated by multiplying by the sample rate.
        /// </summary>
        public NotificationPositionCollection(WaveFormat waveFormat, int bufferCount, TimeSpan bufferLength, INotificationManager notificationManager, NotifcationCallbackDel callback)
        {
            // Seconds are truncated to whole frames before multiplying by BlockAlignment, so the
            // result is always a multiple of it and passes the check in Init. For example, 0.5 s
            // at 44100 Hz with BlockAlignment 4 gives 22050 × 4 = 88200 bytes.
            int bufferSizeInBytes = (int)(bufferLength.TotalSeconds * waveFormat.SamplesPerSecond) * waveFormat.BlockAlignment;
            Init(waveFormat, bufferCount, bufferSizeInBytes, notificationManager, callback);
        }

        /// <summary>
        /// Notificationpositions are created given a bufferCount and length in bytes for each buffer.
        /// </summary>
        public NotificationPositionCollection(WaveFormat waveFormat, int bufferCount, int bufferLengthInBytes, INotificationManager notificationManager, NotifcationCallbackDel callback)
        {
            Init(waveFormat, bufferCount, bufferLengthInBytes, notificationManager, callback);
        }

        private void Init(WaveFormat waveFormat, int bufferCount, int bufferLengthInBytes, INotificationManager notificationManager, NotifcationCallbackDel callback)
        {
            // A buffer size that splits a frame would place markers in the middle of a frame.
            if (bufferLengthInBytes % waveFormat.BlockAlignment != 0)
            {
                throw new Exception("bufferLengthInBytes is wrong size for the waveformat");
            }
            this.WaveFormat = waveFormat;
            this.BufferCount = bufferCount;
            this.BufferLength = bufferLengthInBytes;
            this.notificationManager = notificationManager;

            NotificationPositions = TryCreateNotificationPositions(callback);
        }

        private NotificationPosition[] TryCreateNotificationPositions(NotifcationCallbackDel callback)
        {
            //Will contain the notifications if succeeded, otherwise we remove what has been added.
            List<NotificationPosition> list = new List<NotificationPosition>();
            try
            {
                // Counting from 1 puts each marker on the last byte of buffer i. For example, 3
                // buffers of 88200 bytes give offsets 88199, 176399 and 264599.
                for (int i = 1; i <= BufferCount; i++)
                {
                    NotificationPosition notifyPos = new NotificationPosition();
                    //The last sample in relative to the buffer we want to be notified of
                    notifyPos.Offset = GetBufferSizeInBytes() * i - 1;
                    notifyPos.Event = new AutoResetEvent(false);
                    // A marker is added to the list only after the manager accepts it, so a
                    // failure undoes just the registrations that succeeded.
                    notificationManager.AddNotification(notifyPos, callback);
                    list.Add(notifyPos);
                }

                return list.ToArray();
            }
            catch (Exception)
            {
                RemoveNotifications(list.ToArray());
                // A failed registration does not throw. The caller gets an empty array and no
                // markers.
                return new NotificationPosition[0];
            }
        }

        #region IDisposable
        ~NotificationPositionCollection() { Dispose(); }
        public void Dispose()
        {
            // The null check and the reset to null let Dispose run more than once, including from
            // the finalizer, without removing markers twice.
            GC.SuppressFinalize(this);
            if (NotificationPositions != null)
            {
                RemoveNotifications(NotificationPositions);
                NotificationPositions = null;
            }
        }

        private void RemoveNotifications(NotificationPosition[] list)
        {
            foreach (NotificationPosition notifyPos in list)
            {
                // Errors are swallowed per marker so one removal the manager rejects does not stop
                // the rest from being removed.
                try
                {
                    notificationManager.RemoveNotification(notifyPos);
                }
                catch { }
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The size of each buffer created in bytes
        /// </summary>
        /// <returns></returns>
        public int GetBufferSizeInBytes()
        {
            return BufferLength;
        }

        /// <summary>
        /// The size of each buffer created measured in multichannel singled samples.
        /// </summary>
        /// <returns></returns>
        public int GetBufferSizeInSamples()
        {
            return GetBufferSizeInBytes() / WaveFormat.BlockAlignment;
        }

        /// <summary>
        /// The size of all buffers combined in multichannel samples.
        /// </summary>
        /// <returns></returns>
        public int GetCombinedBufferSizeInSamples()
        {
            // This counts multichannel frames, not individual channel samples. For example, 22050
            // frames per buffer × 3 buffers = 66150.
            return GetBufferSizeInSamples() * BufferCount;
        }

        /// <summary>
        /// The size of all buffers combined in bytes.
        /// </summary>
        /// <returns></returns>
        public int GetCombinedBufferSizeInBytes()
        {
            return GetBufferSizeInBytes() * BufferCount;
        }
        #endregion
    }    
}
