/*
 * Declares the callback signatures the audio library raises for playback stops, property updates,
 * file-streamer data and state changes, finished streams and recorder data and state changes. It
 * also defines the recorder's reported states and the internal start and force-stop commands.
 */
using TurboVUi;

namespace TurboVUiAudioLib
{
    internal delegate void OnAudioStoppedDel(DSAudioHolder audioHolder);
    public delegate void OnSetAudioPropertiesDel(PlayerData playerData);
    public delegate void OnFileStreamerNewDataDel(VOIP_FileStreamer sender, AudioID aid, byte[] data, int pNum, float pos);
    public delegate void OnFileStreamerStateChangeDel(VOIP_FileStreamer sender, AudioID aid, FILESTREAMERSTATE state);
    public delegate void OnAudioStreamFinishedPlayingDel(AudioID audioId, DeviceInfo deviceId);
    public delegate void OnInvokeDel();

    public delegate void OnRecordNewDataDel(object sender, AudioID aid, byte[] data, int pNum);
    public delegate void OnRecorderStateChangeDel(RECORDERSTATE state, AudioID aid);

    public enum RECORDERSTATE
    {
        RECORDING,
        IDLE,
        RECORDING_ERROR,
    }

    internal enum RecorderControlCmd
    {
        Start,
        ForceStop,
    }
}
