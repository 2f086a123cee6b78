/*
 * Routes microphone input straight to playback. A DSRecorder with three blocks and a
 * DSStreamPlayer with two blocks share the same format, block length and notification manager.
 * Each recorded block is written into the player's queue, and the player drains that queue at its
 * own notifications. Both devices start running inside the constructor.
 */
using System;
using SlimDX.DirectSound;
using SlimDX.Multimedia;

namespace SlimDirectSoundAudio
{
    public class MicPlayback
    {
        private DSRecorder recorder;
        private DSStreamPlayer player;

        public MicPlayback(WaveFormat waveFormat)
            : this(waveFormat, TimeSpan.FromMilliseconds(100), ThreadPoolNotificationManager.Instance)
        {
        }

        public MicPlayback(WaveFormat waveFormat, TimeSpan bufferLen, INotificationManager notifyMan)
        {
            recorder = new DSRecorder(new DeviceInformation(), waveFormat, 3, bufferLen, notifyMan);
            recorder.OnRecordData += new OnRecordDataDel(rec_OnRecordData);
            player = new DSStreamPlayer(new DeviceInformation(), waveFormat, 2, bufferLen, notifyMan);

            recorder.Start();
            player.Start();
        }

        public MicPlayback(DeviceInformation deviceInfo, WaveFormat waveFormat, TimeSpan bufferLen, INotificationManager notifyMan)
        {
            recorder = new DSRecorder(new DeviceInformation(), waveFormat, 3, bufferLen, notifyMan);
            recorder.OnRecordData += new OnRecordDataDel(rec_OnRecordData);

            // Here deviceInfo selects only the playback device, while the recorder above uses a
            // new DeviceInformation.
            player = new DSStreamPlayer(deviceInfo, waveFormat, 2, bufferLen, notifyMan);
            recorder.Start();
            player.Start();
        }

        public double Volume
        {
            get
            {
                return player.Volume;
            }
            set
            {
                player.Volume = value;
            }
        }

        /// <summary>
        /// Called on the recorder's notification thread. The player's queue copies the array before
        /// storing it.
        /// </summary>
        void rec_OnRecordData(byte[] data)
        {
            player.Write(data);
        }
    }
}
