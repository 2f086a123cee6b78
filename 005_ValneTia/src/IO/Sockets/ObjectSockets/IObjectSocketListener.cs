/*
 * Server-side contract for typed-packet connections: StartListening takes the endpoint and the
 * serializer for packets, and clients then appear through OnClientConnect and leave through
 * OnClientDisconnect. A packet can go to one connection, an array of connections or every active
 * one, and the two Allow methods answer per connection and message with a bool.
 */
using ValneTia.Networking;

namespace ValneTia.IO.Sockets.ObjectSockets
{
    public interface IObjectSocketListener<TPacketType>
    {
        event OnClientConnectDel<TPacketType> OnClientConnect;
        event OnClientDisconnectDel<TPacketType> OnClientDisconnect;

        void StartListening(ISocketSerializer<TPacketType> socketSerializer, IPEndPoint endpoint);
        void StopListening();
        IObjectSocketConnection<TPacketType>[] GetActiveConnections();
        void SendObjectTo(IObjectSocketConnection<TPacketType> sockconn, TPacketType packet);
        void SendObjectTo(IObjectSocketConnection<TPacketType>[] sockconn, TPacketType packet);
        void SendObjectToAll(TPacketType packet);
        bool AllowReceiveObject(IObjectSocketConnection<TPacketType> sockconn, object msg);
        bool AllowSendObject(IObjectSocketConnection<TPacketType> sockconn, object msg);
        void CloseClientSocket(IObjectSocketConnection<TPacketType> sockconn);
    }
}
