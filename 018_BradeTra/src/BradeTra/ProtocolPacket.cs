using System;

namespace BradeTra
{
    /// <summary>
    /// This attribute is added by users to add additional information to their protocol packets
    /// about how they should function.  
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ProtocolPacket : Attribute
    {
        /// <summary>
        /// This tags the class with its packet id. For example, LogRetrievalReport is tagged 5 and
        /// ConfigurationGet is tagged 10.
        /// </summary>
        public ProtocolPacket(UInt32 packetId)
        {
            this.PacketId = packetId;
        }

        /// <summary>
        /// The Id used to uniquely identify this protocol packet.
        /// </summary>
        public UInt32 PacketId { get; private set; }
    }

    /// <summary>
    /// This exception is used for exceptions that happen during the
    /// parsing of communication protocol packets.
    /// </summary>
    public class SpriteProtocolException : Exception
    {
        /// <summary>
        /// Parsers throw this when a field cannot be read, and the message names that field.
        /// </summary>
        public SpriteProtocolException(string message)
            : base(message)
        {
        }
    }
}
