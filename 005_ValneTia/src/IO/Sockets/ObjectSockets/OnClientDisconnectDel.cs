/*
 * Callback signature reporting the server-side connection of a departing client.
 */
namespace ValneTia.IO.Sockets.ObjectSockets
{
    public delegate void OnClientDisconnectDel<TPacketType>(IObjectSocketConnection<TPacketType> connection);
}
