/*
 * Callback signature reporting a connection attempt by a client-side object socket.
 */
namespace ValneTia.IO.Sockets.ObjectSockets
{
    public delegate void OnSocketConnectDel<TPacketType>(IObjectSocketClient<TPacketType> client);
}
