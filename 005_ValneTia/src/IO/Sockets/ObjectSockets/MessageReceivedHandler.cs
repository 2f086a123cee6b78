/*
 * Callback carrying a decoded packet with the connection that received it.
 */
namespace ValneTia.IO.Sockets.ObjectSockets
{
    public delegate void MessageReceivedHandler<TPacketType>(IObjectSocketConnection<TPacketType> connection, TPacketType packet);
}
