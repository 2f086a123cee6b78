/*
 * Callback signature reporting that a client-side object socket has disconnected.
 */
namespace ValneTia.IO.Sockets.ObjectSockets
{
    public delegate void OnSocketDisconnectDel<TPacketType>(IObjectSocketClient<TPacketType> client);
}
