/*
 * Wraps one DirectSound stream player for a single audio stream, tagged with its AudioId and
 * DeviceInfo. Data writes, end-of-stream requests and volume changes go to the player under a lock
 * on the holder. When the player reports it has stopped, the holder disposes itself and raises the
 * shared OnAudioStopped event. Once disposed, the player reference is null, so later calls do
 * nothing and HasDataToPlay returns false.
 */
using System;
using SlimDirectSoundAudio;
using TurboVUi;

namespace TurboVUiAudioLib
{
    class DSAudioHolder : IDisposable
    {
        /// <summary>
        /// Static, so one set of handlers hears stops from every holder; the holder passed in tells
        /// which stream ended.
        /// </summary>
        public static event OnAudioStoppedDel OnAudioStopped;
        private DSStreamPlayer player;
        public AudioID AudioId { get; private set; }
        public DeviceInfo DeviceInfo { get; private set; }

        public DSAudioHolder(AudioID aid, DeviceInfo devInfo, DSStreamPlayer player, bool muted)
        {
            this.AudioId = aid;
            this.DeviceInfo = devInfo;
            this.player = player;
            player.OnPlayerStopped += new PlayerStopped(player_OnPlayerStopped);
            // Pushes the starting volume at once: muted sends 0/0, otherwise the default 1.0 on
            // both channels.
            SetMute(muted);
        }

        ~DSAudioHolder()
        {
            Dispose();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            lock (this)
            {
                // Setting player to null inside the lock marks the holder disposed; a second
                // Dispose finds null and does nothing.
                if (player != null)
                {
                    try
                    {
                       player.Dispose();
                        player.OnPlayerStopped -= new PlayerStopped(player_OnPlayerStopped);
                       player = null;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public bool IsDisposed()
        {
            lock (this)
            {
                return player == null;
            }
        }

        public void WriteData(byte[] data)
        {
            lock (this)
            {
                if (player != null)
                {
                    player.Write(data);
                }
            }
        }

        public void EndAudioWhenFinished()
        {
            lock (this)
            {
                if (player != null)
                {
                    player.StopWhenEmpty();
                }
            }
        }

        float leftVol = 1.0f;
        float rightVol = 1.0f;
        /// <summary>
        /// Levels are kept apart from the mute flag so unmuting restores them: set 0.5/0.8, mute
        /// sends 0/0, unmute sends 0.5/0.8 again.
        /// </summary>
        bool muted = false;
        public void SetLeftRightVolume(float left, float right)
        {
            leftVol = left;
            rightVol = right;
            UpdateAudioVolume();
        }

        public void SetMute(bool mute)
        {
            muted = mute;
            UpdateAudioVolume();
        }

        private void UpdateAudioVolume()
        {
            lock (this)
            {
                if (player != null)
                {
                    if (muted)
                    {
                        player.SetLeftRightVolume(0, 0);
                    }
                    else
                    {
                        player.SetLeftRightVolume(leftVol, rightVol);
                    }
                }
            }
        }

        void player_OnPlayerStopped(SlimDirectSoundAudio.DSPlayer player)
        {
            // Disposing before raising the event means handlers already see IsDisposed return
            // true.
            Dispose();
            if (OnAudioStopped != null)
            {
                OnAudioStopped(this);
            }
        }

        public bool HasDataToPlay()
        {
            lock (this)
            {
                if (player != null)
                {
                    return player.HasDataToPlay();
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
