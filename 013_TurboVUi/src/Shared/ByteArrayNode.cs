namespace Shared
{
	/// <summary>
	/// Wrapper class around an array of bytes
	/// Used in LinkedListStream
	/// </summary>
    class ByteArrayNode
    {
        /// <summary>
        /// Only bytes[offset .. offset+length) are live; Read moves offset forward as it consumes.
        /// </summary>
        public byte[] bytes;
        public int offset;
        public int length;

        public ByteArrayNode(byte[] bytes, int offset, int length)
        {
            this.offset = offset;
            this.length = length;
            this.bytes = bytes;
        }
    }
}
