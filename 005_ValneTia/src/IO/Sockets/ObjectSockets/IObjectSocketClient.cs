/*
 * Client-side contract for exchanging typed packets over a socket: Connect with a timeout, Send
 * packets, and observe connect attempts, disconnects and received packets through its three
 * events.
 */
using ValneTia.Networking;
using System;

namespace ValneTia.IO.Sockets.ObjectSockets
{
    public interface IObjectSocketClient<TPacketType>
    {
        event OnSocketConnectDel<TPacketType> OnConnectAttempt;
        event OnSocketDisconnectDel<TPacketType> OnDisconnect;
        event PacketReceivedHandler<TPacketType> OnPacketReceived;

        bool Connected { get; }
        void Connect(IPEndPoint host, TimeSpan timeout);
        void Disconnect();
        void Send(TPacketType packet);
    }
}
