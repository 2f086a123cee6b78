/*
 * A Windows Forms user control that plays one audio file through a DirectSound wave player, with a
 * play/stop button, a seek track bar, an elapsed-time label and a volume button that opens a popup
 * volume control. OpenFile stops any playback and builds the player. Play starts it at a fraction
 * of the file and enables the progress timer, whose ticks move the bar and label and stop playback
 * at the end. Dragging the bar halts the timer, and releasing it replays from the chosen fraction.
 * Volume is kept in step between the property, the popup control and the player.
 */
using ComponentFactory.Krypton.Toolkit;
using DispatchCore;
using Shared;
using SlimDirectSoundAudio;
using SlimDX.DirectSound;
using SlimDX.Multimedia;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SelvoRix
{
    public partial class AudioFilePlayer : UserControl
    {
        #region fields
        /// <summary>
        /// Stays null until OpenFile succeeds; every method here that uses it checks for null
        /// first, so the buttons still work without a file.
        /// </summary>
        DSWavePlayer wavePlayer = null;
        /// <summary>
        /// The constructor sets Volume to 0.8, which differs from this 0.5, so the setter's change
        /// check passes and the popup, player and icon all get initialised.
        /// </summary>
        float volume = 0.5f;
        DeviceInformation deviceId = new DeviceInformation();
        /// <summary>
        /// Set only by Play and Stop when a player exists; playButton_Click reads it to choose
        /// between stopping and playing.
        /// </summary>
        bool isPlaying = false;
        RadioVolumeCtrl volumeCtrl = new RadioVolumeCtrl();
        CustomPopupMenu volumePopup = null;
        #endregion

        #region constructor
        public AudioFilePlayer()
        {
            InitializeComponent();
            volumePopup = new CustomPopupMenu(volumeCtrl);
            // Popup changes flow back through Volume; because the setter ignores an unchanged
            // value, writing volumeCtrl.Volume there does nothing more when the value came from
            // the popup.
            volumeCtrl.OnVolumeChange += volumeCtrl_OnVolumeChange;
            Volume = 0.8f;
            DispatchCore.KryptonUtil.StyleAsRibbonButton(playButton);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Halts playback and shows 00:00 with the bar at zero, but keeps the loaded file so Play
        /// can start again.
        /// </summary>
        public void ResetPlaybackPosition()
        {
            Stop();
            ResetTrackbarPosition();
        }

        void volumeCtrl_OnVolumeChange()
        {
            Volume = volumeCtrl.Volume;
            UpdateVolumeButtonProperties();
        }
        #endregion

        #region private methods
        public float Volume
        {
            get
            {
                return volume;
            }
            set
            {
                // Clamps to the range 0 to 1, for example 1.3 becomes 1 and -0.2 becomes 0, before
                // comparing with the stored value.
                if (value > 1) value = 1;
                if (value < 0) value = 0;
                if (value != volume)
                {
                    volume = value;
                    volumeCtrl.Volume = value;
                    SetWavePlayerProperties();
                    UpdateVolumeButtonProperties();
                }
            }
        }

        public DeviceInformation DeviceId
        {
            get
            {
                return deviceId;
            }
            set
            {
                // A null is replaced by a new default instance, so the getter never returns null.
                if (value == null)
                {
                    deviceId = new DeviceInformation();
                }
                else
                {
                    deviceId = value;
                }


                SetWavePlayerProperties();
            }
        }

        private void SetWavePlayerProperties()
        {
            if (wavePlayer != null)
            {
                wavePlayer.Volume = Volume;
            }
        }

        /// <summary>
        /// The Stop call comes before the try block, so the current file is halted even when the
        /// new path fails; on any failure the control is disabled and the exception is rethrown to
        /// the caller.
        /// </summary>
        public void OpenFile(string filePath)
        {
            Stop();
            try
            {
                if (System.IO.File.Exists(filePath))
                {
                    // The player is built from DeviceId as it is now, so a later DeviceId change
                    // only reapplies volume. DirectSound's cooperative level needs a window: with none
                    // set by the program (Mono has no main-window handle), the player lends its own.
                    if (DSPlayer.WindowHandle == IntPtr.Zero) DSPlayer.WindowHandle = Handle;
                    wavePlayer = new DSWavePlayer(DeviceId, new WaveStream(filePath.ToString()));
                    SetWavePlayerProperties();
                    Enabled = true;
                }
                else
                {
                    throw new FileNotFoundException("AudioFilePlayer", filePath);
                }
            }
            catch (Exception e)
            {
                Enabled = false;
                throw e;
            }
        }
        
        /// <summary>
        /// The position is a fraction of the file from 0 to 1, as computed by playButton_Click or
        /// read from the track bar.
        /// </summary>
        public void Play(float position)
        {
            if (wavePlayer != null)
            {
                wavePlayer.Play(position);
                progressTimer.Enabled = true;
                isPlaying = true;
                playButton.Values.Image = DispatchCoreGUI.Properties.Resources.stop;
            }
            else
            {
                // With no player loaded this only resets the button image to the play icon.
                Stop();
            }
        }

        public void Stop()
        {
            if (wavePlayer != null)
            {
                wavePlayer.Stop();
                progressTimer.Enabled = false;
                isPlaying = false;
            }
            playButton.Values.Image = DispatchCoreGUI.Properties.Resources.play;
        }


        /// <summary>
        /// The position is refreshed first, and playback stops once the player reports 1 or more,
        /// which also turns the timer off.
        /// </summary>
        private void progressTimer_Tick(object sender, EventArgs e)
        {
            UpdateTrackbarWithCurrentPosition();
            if (wavePlayer != null)
            {
                float progress = wavePlayer.CurrentPositionInPercent();
                if (progress >= 1)
                {
                    Stop();
                }
            }
        }

        private void ResetTrackbarPosition()
        {
            timeLbl.Text = FormatTimePosition(TimeSpan.Zero);
            TrackbarHelper.SetTrackbarFromPercent(progressTrackBar, 0);
        }

        private void UpdateTrackbarWithCurrentPosition()
        {
            if (wavePlayer != null)
            {
                float progress = wavePlayer.CurrentPositionInPercent();
                // A reported position of exactly 0 stops playback as well.
                if (progress == 0) Stop();
                timeLbl.Text = FormatTimePosition(wavePlayer.GetPositionTime());
                TrackbarHelper.SetTrackbarFromPercent(progressTrackBar, progress);
            }

        }

        /// <summary>
        /// Builds an MM:SS string; for example 125 seconds gives "02:05", and because TotalMinutes
        /// is used, 75 minutes shows "75:00" instead of wrapping at the hour.
        /// </summary>
        private string FormatTimePosition(TimeSpan time)
        {
            string seconds = time.Seconds.ToString().PadLeft(2, '0');
            string minutes = ((int)time.TotalMinutes).ToString().PadLeft(2, '0');
            return minutes + ":" + seconds;
        }
        #endregion

        private void playButton_Click(object sender, EventArgs e)
        {
            if (isPlaying)
            {
                Stop();
            }
            else
            {
                // Converts the bar value to a fraction: with the designer range 0 to 100 and value
                // 40, progress is 0.4; a bar at 100 gives 1, which restarts from 0; an empty range
                // plays from 0.
                decimal range = progressTrackBar.Maximum - progressTrackBar.Minimum;
                decimal value = progressTrackBar.Value - progressTrackBar.Minimum;
                float progress = 0;
                if (range > 0)
                {
                    progress = (float)(float)(value / range);
                    if (progress >= 1)
                    {
                        progress = 0;
                    }
                }



                Play(progress);

            }

        }

        private void trackBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The timer is stopped so its ticks do not move the thumb while the user drags it;
                // Play re-enables it on release.
                progressTimer.Stop();
                SetTrackbarPosition(e.X);
            }
        }

        private void trackBar_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                SetTrackbarPosition(e.X);
            }
        }

        /// <summary>
        /// Any button release replays from the bar position whenever a file is loaded, even if
        /// playback was stopped before the drag.
        /// </summary>
        private void trackBar_MouseUp(object sender, MouseEventArgs e)
        {
            if (wavePlayer != null)
            {
                Play(TrackbarHelper.GetPercentFromTrackbar(progressTrackBar));
            }
        }

        private void SetTrackbarPosition(int mouseX)
        {
            // Maps the mouse x into a fraction with 13 pixels trimmed at each end; with Width 330
            // the usable span is 304, so x 165 gives 0.5, and x 5 falls below 0 and is clamped.
            int offset = 13;
            float percent = (float)(mouseX - offset) / ((progressTrackBar.Width - (offset * 2)));
            if (percent < 0) percent = 0;
            if (percent > 1) percent = 1;
            TrackbarHelper.SetTrackbarFromPercent(progressTrackBar, percent);
        }

        private void UpdateVolumeButtonProperties()
        {
            UpdateVolumeButtonIcon();
            UpdateVolumeButtonTooltip();
        }

        /// <summary>
        /// Picks the icon by thresholds: 0 is mute, 0.2 is low, 0.5 is mid and 0.7 is high.
        /// </summary>
        private void UpdateVolumeButtonIcon()
        {
            float volume = Volume;
            if (volume == 0)
            {
                volumeButton.Values.Image = DispatchCoreGUI.Properties.Resources.volume_mute;
            }
            else if (volume < .33)
            {
                volumeButton.Values.Image = DispatchCoreGUI.Properties.Resources.volume_low;
            }
            else if (volume < .66)
            {
                volumeButton.Values.Image = DispatchCoreGUI.Properties.Resources.volume_mid;
            }
            else
            {
                volumeButton.Values.Image = DispatchCoreGUI.Properties.Resources.volume_high;
            }
        }

        public void UpdateVolumeButtonTooltip()
        {
            float volume = Volume;
            if (volume == 0)
            {

            }
            else
            {
                int percent = (int)(volume * 100);
            }
        }

         

        private void volumeButton_Click(object sender, EventArgs e)
        {
            // Opens the popup at the control's right edge and top, in this control's coordinates.
            volumePopup.Show(this, Width, 0); 
        }
    }
}
