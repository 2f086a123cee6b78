/*
 * Client end of an object-message connection. It wraps a SocketConnection around a new
 * TCPAsyncSocket and raises OnConnect and OnDisconnect from the socket's connect-attempt and close
 * events, each passing this client.
 */
using System;
using System.Net;

namespace AsyncSocket {
    /// <summary>
    /// Client end of an object-message connection: dials a TCPAcceptSocket and reports connect
    /// and disconnect.
    /// </summary>
    public class SocketClient : SocketConnection {
        public event OnSocketConnectDel OnConnect = null;
        public event OnSocketDisconnectDel OnDisconnect = null;

        public SocketClient()
            : base(new TCPAsyncSocket(10000, new LinkedListStream())) {
            // The handlers are attached in the constructor, before ConnectAsync can run, so no
            // connect or close event is missed.
            Socket.OnConnectAttempt += new OnAsyncSocketEventDel(Socket_OnConnectAttempt);
            Socket.OnClose += new OnAsyncSocketEventDel(Socket_OnClose);
        }

        public void ConnectAsync(IPAddress ip, int port, TimeSpan timeout) {
            Socket.ConnectAsync(ip, port, timeout);
        }

        public void Close() {
            Socket.Close();
        }

        void Socket_OnConnectAttempt(TCPAsyncSocket asyncSocket) {
            // A failed attempt raises nothing here; OnConnect fires only when the attempt left the
            // socket connected.
            if (asyncSocket.Connected && OnConnect != null) {
                OnConnect(this);
            }
        }

        void Socket_OnClose(TCPAsyncSocket asyncSocket) {
            if (OnDisconnect != null) {
                OnDisconnect(this);
            }
        }
    }
}
