/*
 * Disposable audio output contract: feed raw bytes with Write, adjust Volume, Start or Stop
 * playback.
 */
using System;

namespace ValneTia.Audio
{
    public interface IAudioPlayer : IDisposable
    {
        PCMFormat PCMFormat { get; }
        double Volume { get; set; }

        void Write(byte[] audio);
        void Start();
        void Stop();
    }
}
