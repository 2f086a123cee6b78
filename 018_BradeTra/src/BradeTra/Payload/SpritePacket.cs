/*
 * Pairs a header with its payload object, both fixed at construction; only EndPoint can be
 * assigned later, and it stays null until someone does.
 */
using System.Net;

namespace BradeTra.Payload {
    public class SpritePacket {
        SpriteHeader header;
        public SpriteHeader Header { get { return header; } private set { header = value; } }
        object payload;
        public object Payload { get { return payload; } private set { payload = value; } }
        private IPEndPoint endPoint;
        public IPEndPoint EndPoint { get { return endPoint; } set { endPoint = value; } }

        public SpritePacket(SpriteHeader header, object payload) {
            this.Header = header;
            this.Payload = payload;
        }
    }
}
