namespace AudioCodecManager
{
    /// <summary>
    /// One enumerated ACM format: its index within the tag, the tag and the display name.
    /// </summary>
    public class FormatDetails
    {
        public uint Index;
        public uint Tag;
        public string Name;
    }
}
