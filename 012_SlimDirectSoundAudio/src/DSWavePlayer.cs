using System;
using SlimDX.Multimedia;
using SlimDX.DirectSound;
using System.Threading;

namespace SlimDirectSoundAudio
{
    /// <summary>
    /// Plays all types of wave formats except MP3.
    /// To get the length of the wave, call GetLength
    /// </summary>
    public class DSWavePlayer : DSPlayer, IDisposable
    {
        private DSPlayer player = null;
        private bool isLooping = false;
        private ManualResetEvent waitForStopEvent = new ManualResetEvent(false);

        /// <summary>
        /// The whole stream is read into memory and written once, with the thread pool manager
        /// watching the end markers. Sound is never streamed in chunks.
        /// </summary>
        public DSWavePlayer(DeviceInformation deviceInfo, WaveStream waveStream) : base(deviceInfo, waveStream.Format, (int)waveStream.Length, ThreadPoolNotificationManager.Instance)
        {
            byte[] data = new byte[waveStream.Length];
            waveStream.Read(data, 0, data.Length);
            Init(deviceInfo, data, waveStream.Format);
        }

        public DSWavePlayer(DeviceInformation deviceInfo, byte[] data, WaveFormat format) : base(deviceInfo, format, data.Length, ThreadPoolNotificationManager.Instance)
        {
            Init(deviceInfo, data, format);
        }

        private void Init(DeviceInformation deviceInfo, byte[] data, WaveFormat format)
        {
            SoundBuffer.Write(data, 0, LockFlags.None);
        }

        ~DSWavePlayer() { Dispose(); }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            base.Dispose();
        }
       
        /// <summary>
        /// Gets the duration of the wave.
        /// </summary>
        /// <returns></returns>
        public TimeSpan GetLength()
        {
            // Length is total frames divided by frames per second. For example, 88200 samples at
            // 44100 Hz gives 2 seconds.
            float len = (float)NotifyPosCollection.GetCombinedBufferSizeInSamples() / (float)NotifyPosCollection.WaveFormat.SamplesPerSecond;
            return TimeSpan.FromSeconds(len);
        }

        /// <summary>
        /// Gets the position of the wave in seconds.
        /// </summary>
        /// <returns></returns>
        public TimeSpan GetPositionTime()
        {
            // Position scales the length by the played fraction. For example, 2 s at 0.25 gives
            // 0.5 s.
            return TimeSpan.FromSeconds(GetLength().TotalSeconds * CurrentPositionInPercent());
        }

        /// <summary>
        /// Plays the wave once.
        /// </summary>
        public void Play()
        {
            Play(0);
        }

        /// <summary>
        /// Plays the audio and doesn't return until played is finished.
        /// </summary>
        public void PlayAndWait(TimeSpan timeout)
        {
            // Reset before playing so a signal left over from an earlier playback does not release
            // this wait at once. WaitOne returns when the timeout expires even if playback is
            // still running.
            waitForStopEvent.Reset();
            Play(0);
            waitForStopEvent.WaitOne(timeout);
        }

        /// <summary>
        /// Plays the audio from a starting point in percent. 1.0 is the end of the wave, and 0.0 is the beginning.
        /// Invalid values are clamped.
        /// </summary>
        public void Play(float startPosition)
        {
            PlayInternal(startPosition, false);
        }
       
        /// <summary>
        /// Plays the wave over and over.
        /// </summary>
        public void PlayLooping()
        {
            PlayInternal(0, true);
        }
        
        private void PlayInternal(float startPosition, bool loop)
        {
            // Stopping first makes a replay restart from the requested point instead of continuing
            // the current pass.
            SoundBuffer.Stop();
            // The fraction is scaled to bytes and clamped to the buffer. With 100000 bytes, 0.5
            // gives 50000, 1.5 gives 99999 and -0.2 gives 0.
            int pos = (int)(NotifyPosCollection.GetCombinedBufferSizeInBytes() * startPosition);
            if (pos > NotifyPosCollection.GetCombinedBufferSizeInBytes() - 1)
            {
                pos = NotifyPosCollection.GetCombinedBufferSizeInBytes() - 1;
            }
            if (pos < 0)
            {
                pos = 0;
            }
            SoundBuffer.CurrentPlayPosition = pos;
            if (loop)
            {
                SoundBuffer.Play(0, PlayFlags.Looping);
            }
            else
            {
                SoundBuffer.Play(0, PlayFlags.None);
            }
        }
        
        /// <summary>
        /// Stops the wave.
        /// </summary>
        public void Stop()
        {
            SoundBuffer.Stop();
        }

        protected override void OnNotificationCallback(NotificationPosition pos)
        {
            // End markers fire on every pass while looping, so only non-looping playback releases
            // a waiting PlayAndWait.
            if (!isLooping)
            {
                waitForStopEvent.Set();
            }
        }
    }
}
