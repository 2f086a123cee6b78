/*
 * Carries Sprite packets over UDP. Open creates the UDPAsyncSocket on the configured port and
 * subscribes to its receive event. Incoming datagrams go through BradeTraPacketIO.ParsePacket, are
 * stamped with the sender's endpoint and are raised through OnReceived. Outgoing payloads are
 * serialised by the same packet IO object and sent asynchronously. Open must run before Send or
 * Close, since client is only assigned there.
 */
using System;
using System.Net;
using System.Net.Sockets;
using AsyncSocket;

namespace BradeTra
{
    public class SendArgs
    {
        public int bytesSent;
        public bool expectReply;
        public IPEndPoint endpoint;

        public SendArgs(int bytesSent, bool expectReply, IPEndPoint endpoint)
        {
            this.bytesSent = bytesSent;
            this.expectReply = expectReply;
            this.endpoint = endpoint;
        }
    }
    public class SpriteUDPAdapter : INetworkAdapter<SpriteSendPacket, Payload.SpritePacket>
    {
        public event Received<Payload.SpritePacket> OnReceived;
        private UDPAsyncSocket client;
        private int port;

        private readonly Payload.BradeTraPacketIO packetIO;

        public SpriteUDPAdapter(int port)
        {
            packetIO = new Payload.BradeTraPacketIO();
            this.port = port;
        }

        public void Open()
        {
            client = new UDPAsyncSocket(port);
            client.OnReceiveData += client_OnReceiveData;
        }

        private void client_OnReceiveData(UDPAsyncSocket asyncSocket, byte[] data, IPEndPoint remoteEndPoint, IPAddress interfaceIP)
        {
            // Null data is ignored, so no parse or event follows.
            if (data != null)
            {
                Console.WriteLine("Received " + data.Length + " from " + remoteEndPoint );
                parsePacket(data, remoteEndPoint);
            }
        }

        public void Close()
        {
            client.Close();
        }

        public void Send( SpriteSendPacket packet )
        {
            if (packet == null)
                throw new ArgumentNullException("Cannot send null packet");

            // A packet without a transaction ID is sent with ID 0.
            uint transactionID = (uint) (packet.TransactionID.HasValue ? packet.TransactionID.Value : 0);
            Send(packet.Payload, packet.EndPoint, transactionID, packet.ExpectReply);
        }

        public void Send( object obj, IPEndPoint endpoint, uint transactionID, bool expectReply )
        {
            Console.WriteLine("Sending " + obj + " to " + endpoint );
            // Serialises obj together with transactionID into the datagram bytes.
            byte[] data = packetIO.CreatePacketFrom( obj, transactionID );
            SendArgs args = new SendArgs(data.Length, expectReply, endpoint);
            client.SendAsync(data, endpoint);
        }

        public void SendPacket(object obj, IPEndPoint endpoint, bool expectReply)
        {
            this.Send(obj, endpoint, 0u, expectReply);
        }

        private void BeginReceiveCallback(IAsyncResult result)
        {
        }

        // Private Functions //
        private void parsePacket( byte[] bytes, IPEndPoint endpoint )
        {


            if ( bytes != null )
            {
                Payload.SpritePacket packet = packetIO.ParsePacket( bytes );
                // Stamping the endpoint lets a handler send back to the sender.
                packet.EndPoint = endpoint;
                // The event is raised only when a handler is attached; otherwise the parsed packet
                // is dropped.
                if (this.OnReceived != null)
                    this.OnReceived(this, packet);
            }
        }
    }
}
