using System.Threading;
using DSPUtility;
using SlimDirectSoundAudio;
using SlimDX.DirectSound;

namespace TurboVUi
{
    /// <summary>
    /// The console's feedback sounds on the default output device. The product's sound files are
    /// not in the tree: plain sine tones stand in for them.
    /// </summary>
    public static class TurboVUi_Sounds
    {
        public static void PlayErrorHonk()
        {
            Play(400, 0.4f);
        }

        /// <summary>
        /// The key-up (start) or key-down chirp.
        /// </summary>
        public static void PlayPTT(bool start)
        {
            Play(start ? 1200 : 800, 0.1f);
        }

        private static void Play(int frequency, float seconds)
        {
            byte[] tone = AudioUtil.NormToRaw(new WaveGenerator().Create(frequency, 0.5f, 11025, seconds), 16);
            ThreadPool.QueueUserWorkItem(state =>
            {
                using (DSWavePlayer player = new DSWavePlayer(new DeviceInformation(), tone, new PCMWaveFormat(11025, 16, 1)))
                {
                    player.PlayAndWait(System.TimeSpan.FromSeconds(seconds + 1));
                }
            });
        }
    }
}
