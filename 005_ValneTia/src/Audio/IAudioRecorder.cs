/*
 * Disposable audio capture source whose captured bytes reach subscribers through
 * AudioDataRecordedEvent.
 */
using System;

namespace ValneTia.Audio
{
    public interface IAudioRecorder : IDisposable
    {
        event AudioDataRecorded AudioDataRecordedEvent;

        PCMFormat PCMFormat { get; }

        void Start();
        void Stop();
    }
}
