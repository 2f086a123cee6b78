namespace Shared.GlobalAudioSettings
{
    /// <summary>
    /// The one PCM format every audio path of the suite uses: 11025 samples/s, 16-bit mono (the
    /// rate 007's audio export requires and 020's file streamer decodes to). BufferSize is in
    /// bytes (0.2 s).
    /// </summary>
    public static class AudioSettings
    {
        public static int SamplesPerSecond = 11025;
        public static int BitsPerSample = 16;
        public static int BufferSize = 4410;
    }
}
