/*
 * Wraps an object socket connection as a client. Connect hands the serializer to the connection
 * and dials the host, while Send and Disconnect pass straight through. Every MessageReceived from
 * the connection is raised again as OnPacketReceived, with this client as the sender. Connected
 * reads the connection's closed state, so it follows the connection and not a flag kept here.
 */
using ValneTia.Networking;
using System;

namespace ValneTia.IO.Sockets.ObjectSockets
{
    /// <summary>
    /// Client side of an object socket: dials out through the given connection and passes each
    /// packet it receives to OnPacketReceived.
    /// </summary>
    public class ObjectSocketClient<TPacketType> : IObjectSocketClient<TPacketType>
    {
        public event OnSocketConnectDel<TPacketType> OnConnectAttempt;
        public event OnSocketDisconnectDel<TPacketType> OnDisconnect;
        public event PacketReceivedHandler<TPacketType> OnPacketReceived;

        private readonly IObjectSocketConnection<TPacketType> connection;
        private readonly ISocketSerializer<TPacketType> serializer;

        public ObjectSocketClient(IObjectSocketConnection<TPacketType> connection, ISocketSerializer<TPacketType> serializer)
        {
            this.connection = connection;
            this.serializer = serializer;
            // Subscribed once here, so packets raised by the connection reach OnPacketReceived
            // from construction on, not only after Connect.
            connection.MessageReceived += connection_MessageReceived;
        }

        public bool Connected
        {
            get { return !connection.IsClosed; }
        }

        public void Connect(IPEndPoint host, TimeSpan timeout)
        {
            // OnConnectAttempt fires only after this returns; if Connect throws, no handler runs.
            connection.Connect(serializer, host, timeout);
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a null invocation.
            OnSocketConnectDel<TPacketType> handler = OnConnectAttempt;
            if (handler != null)
                handler(this);
        }

        public void Disconnect()
        {
            connection.Disconnect();
            OnSocketDisconnectDel<TPacketType> handler = OnDisconnect;
            if (handler != null)
                handler(this);
        }

        public void Send(TPacketType packet)
        {
            connection.Send(packet);
        }

        void connection_MessageReceived(IObjectSocketConnection<TPacketType> conn, TPacketType packet)
        {
            PacketReceivedHandler<TPacketType> handler = OnPacketReceived;
            if (handler != null)
                handler(this, packet);
        }
    }
}
