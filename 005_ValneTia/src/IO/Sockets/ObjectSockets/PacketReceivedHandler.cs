/*
 * Callback carrying a received packet and the concrete ObjectSocketClient, not its interface.
 */
namespace ValneTia.IO.Sockets.ObjectSockets
{
    public delegate void PacketReceivedHandler<TPacketType>(ObjectSocketClient<TPacketType> client, TPacketType packet);
}
