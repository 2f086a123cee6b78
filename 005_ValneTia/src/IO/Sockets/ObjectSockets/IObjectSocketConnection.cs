/*
 * One disposable typed-packet connection wrapped around an ISocket, with timestamps of its last
 * receive and last send. Establish takes only the ISocketSerializer that turns packets to and from
 * bytes, while Connect also takes the host and a timeout; decoded packets arrive through
 * MessageReceived.
 */
using ValneTia.Networking;
using System;

namespace ValneTia.IO.Sockets.ObjectSockets
{
    /// <summary>
    /// Connection to an object socket
    /// </summary>
    public interface IObjectSocketConnection<TPacketType> : IDisposable
    {
        event MessageReceivedHandler<TPacketType> MessageReceived;

        ISocket Socket { get; }
        DateTime LastRx { get; }
        DateTime LastTx { get; }
        bool IsClosed { get; }
        void Establish(ISocketSerializer<TPacketType> socketSerializer);

        void Connect(ISocketSerializer<TPacketType> socketSerializer, IPEndPoint host, TimeSpan timeout);
        void Disconnect();
        void Send(TPacketType packet);
    }
}
