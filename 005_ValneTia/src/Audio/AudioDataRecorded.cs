/*
 * Callback signature that hands a recorder's captured audio bytes to subscribers.
 */
namespace ValneTia.Audio
{
    public delegate void AudioDataRecorded(IAudioRecorder recorder, byte[] audioData);
}
