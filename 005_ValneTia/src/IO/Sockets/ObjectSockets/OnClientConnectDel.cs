/*
 * Callback signature reporting the server-side connection of a newly connected client.
 */
namespace ValneTia.IO.Sockets.ObjectSockets
{
    public delegate void OnClientConnectDel<TPacketType>(IObjectSocketConnection<TPacketType> connection);
}
