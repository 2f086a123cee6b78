namespace SlimDirectSoundAudio
{
    /// <summary>
    /// Holds a byte array with an offset, length combination.
    /// </summary>
    internal class ByteArrayNode
    {
        /// <summary>
        /// Fields are mutable because a partial read advances offset and shrinks length in place.
        /// </summary>
        public byte[] bytes;
        public int offset, length;

        public ByteArrayNode(byte[] bytes, int offset, int length)
        {
            this.offset = offset;
            this.length = length;
            this.bytes = bytes;
        }
    }
}
