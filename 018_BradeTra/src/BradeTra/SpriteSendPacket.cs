/*
 * Holds one outgoing message: its endpoint, an untyped payload, an optional transaction ID and a
 * reply flag. The shorter constructors chain to the full one, defaulting to no transaction ID and
 * no expected reply.
 */
using System.Net;

namespace BradeTra
{
	public class SpriteSendPacket
	{
		public IPEndPoint EndPoint { get; private set; }
		public object Payload { get; private set; }
		public uint? TransactionID { get; private set; }
		public bool ExpectReply { get; private set; }

		public SpriteSendPacket(IPEndPoint endpoint, object payload) : this(endpoint, payload, false)
		{
		}

		public SpriteSendPacket(IPEndPoint endpoint, object payload, bool expectReply) : this(endpoint, payload, null, expectReply)
		{
		}

		public SpriteSendPacket(IPEndPoint endpoint, object payload, uint? transactionID, bool expectReply)
		{
			this.EndPoint = endpoint;
			this.Payload = payload;
			this.TransactionID = transactionID;
			this.ExpectReply = expectReply;
		}

		public override string ToString()
		{
			// A null TransactionID is written as empty text.
			return "[endpoint=" + this.EndPoint + ", transactionID=" + this.TransactionID + ", payload=" + this.Payload + "]";
		}
	}
}
