namespace ValneTia.IO.Sockets
{
    using ValneTia.Networking;
    using System;
    using System.IO;

    /// <summary>
    /// Asynchronous Socket event delegate
    /// </summary>
    /// <param name="socket">socket the event occured on</param>
    public delegate void OnAsyncSocketEventDel(ISocket socket);

    /// <summary>
    /// Interface for a socket
    /// </summary>
    public interface ISocket : IDisposable
    {
        /// <summary>
        /// Not raised when the connect attempt throws.
        /// </summary>
        event OnAsyncSocketEventDel ConnectionAttempted; // Called when Accept, Connect, or BeginConnect are called AND it does not throw an exception
        event OnAsyncSocketEventDel DataReceived; // Called when data is received
        /// <summary>
        /// A read of zero bytes means the peer closed, so Closed fires for that as well as for
        /// Close().
        /// </summary>
        event OnAsyncSocketEventDel Closed; // Called if close() was called OR when the socket receives 0 bytes

        //Attributes
        IPEndPoint RemoteEndPoint { get; } // Internet endpoint of this socket
        /// <summary>
        /// Received bytes are read from this stream after DataReceived fires.
        /// </summary>
        Stream ReceiveStream { get; } // Stream that contains the received data

        //Methods
        bool Connected { get; } // True if this socket is connected
        void Connect(IPEndPoint ip, TimeSpan timeout); // Connects to the IP endpt
        void Close(); // Closes the socket
        void Send(byte[] data); // Sends the data to the remote endpt
    }
}
