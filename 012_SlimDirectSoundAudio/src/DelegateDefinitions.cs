namespace SlimDirectSoundAudio
{
    /// <summary>
    /// MP3 audio uses this to pass in raw waveform data to an AudioPlayer when it is Decoding the MP3 file
    /// </summary>
    /// <param name="player"></param>
    /// <param name="bytesToFillBuffer"></param>
    public delegate void BufferNeedsData(DSPlayer player, int bytesToFillBuffer);

    /// <summary>
    /// Raised whenever a chunk of data is recorded by the microphone
    /// </summary>
    /// <param name="data"></param>
    public delegate void OnRecordDataDel(byte[] data);

    /// <summary>
    /// Raised when the SoundBuffer for a AudioPlayer has stopped reproducing.
    /// </summary>
    /// <param name="player"></param>
    public delegate void PlayerStopped(DSPlayer player);
}
