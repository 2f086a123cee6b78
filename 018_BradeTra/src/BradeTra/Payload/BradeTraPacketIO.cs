/*
 * Converts between raw packet bytes and payload objects through a PacketIOMap keyed by message
 * type. Parsing reads a SpriteHeader first, then hands the bytes after it to the parser registered
 * for the header's MessageType. Building goes the other way: the object is serialized, and the
 * header wraps that payload.
 */
namespace BradeTra.Payload
{
    public class BradeTraPacketIO
    {
        readonly PacketIOMap packetMap;
        
        public BradeTraPacketIO()
        {
            packetMap = AssemblyProtocolBuilder.CreatePacketIOMap();
        }
        
        /// <summary>
        /// Lets callers supply their own map instead of the one AssemblyProtocolBuilder creates.
        /// </summary>
        public BradeTraPacketIO(PacketIOMap packetMap)
        {
            this.packetMap = packetMap;
        }

        public SpritePacket ParsePacket(byte[] packet)
        {
            uint totalParsedLength = 0;
            uint remainingLength = (uint)packet.Length;
                
            SpriteHeader packetHeader = SpriteHeader.parse(packet, 
                                                           totalParsedLength, 
                                                           remainingLength);            

            // Offset and remaining length move together, so the parser sees exactly the bytes
            // after the header; a 20-byte packet with a 6-byte header gives offset 6 and length
            // 14.
            totalParsedLength += packetHeader.TotalHeaderLength;
            remainingLength -= packetHeader.TotalHeaderLength;
            
            IParser parser = packetMap.GetParserFor(packetHeader.MessageType);
            object messagePayload = parser.unserialize(
                                            packet, 
                                            totalParsedLength, 
                                            remainingLength);
                                                                
            
            SpritePacket spritePacket = 
                     new SpritePacket(packetHeader,
                                      messagePayload);
                                      
            return spritePacket;
        }

        public byte[] CreatePacketFrom(object obj, uint transactionID)
        {
            SpriteHeader header = new SpriteHeader();
            header.TransactionID = transactionID;
            
            ISerializer serializer = 
                packetMap.GetSerializerFor(obj);
            
            // MessageType must be set before createPacketBytes, so the header written matches the
            // serializer chosen above.
            header.MessageType = (byte)packetMap.GetIDFor(obj); 
                                                            
            byte[] payload = serializer.serialize(obj);
                                        
            byte[] completePacket = 
                    header.createPacketBytes(payload);
                
            return completePacket;
        }
    }
}
