/*
 * Declares the accept and removal callbacks, and a listener that wraps each accepted socket in a
 * TCPAsyncSocket with a 10000-byte buffer and its own LinkedListStream. The next accept is posted
 * from inside the accept callback, so connections are accepted one at a time. This chain continues
 * until the listener is closed.
 */
using System.Windows.Forms;
using System.Net.Sockets;

namespace AsyncSocket {
    public delegate void OnSocketAcceptDel(TCPAsyncSocket socket);
    public delegate void OnSocketRemovalDel(TCPAsyncSocket socket);
}

namespace AsyncSocket {
    /// <summary>
    /// Listens on an endpoint and hands each accepted connection out as a receiving
    /// TCPAsyncSocket through OnSocketAccept; OnSocketRemoval tells when that socket closes.
    /// </summary>
    public class TCPAcceptSocket : System.IDisposable {
        public event OnSocketAcceptDel OnSocketAccept = null;
        public event OnSocketRemovalDel OnSocketRemoval = null;

        Socket listener;

        public TCPAcceptSocket(System.Net.IPEndPoint bindEndPoint) {
            listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            listener.Bind(bindEndPoint);
            // Up to 100 connections can wait in the backlog while an earlier accept is being
            // handled.
            listener.Listen(100);
            listener.BeginAccept(new System.AsyncCallback(AcceptCallback), null);
        }

        public System.Net.IPEndPoint LocalEndPoint {
            get {
                return (System.Net.IPEndPoint)listener.LocalEndPoint;
            }
        }

        void AcceptCallback(System.IAsyncResult res) {
            Socket socket;
            try {
                socket = listener.EndAccept(res);
            }
            catch (System.Exception) {
                // The listener was closed.
                return;
            }

            // The socket is already connected, so receiving starts in this constructor, before any
            // OnSocketAccept handler runs.
            TCPAsyncSocket asyncSocket = new TCPAsyncSocket(socket, 10000, new LinkedListStream());
            // The OnClose handler is attached before the socket is handed out, so a close that
            // happens during OnSocketAccept still raises OnSocketRemoval.
            asyncSocket.OnClose += new OnAsyncSocketEventDel(asyncSocket_OnClose);
            if (OnSocketAccept != null) {
                OnSocketAccept(asyncSocket);
            }

            // The next accept is posted only after OnSocketAccept returns. If posting fails
            // because the listener was closed meanwhile, accepting stops.
            try {
                listener.BeginAccept(new System.AsyncCallback(AcceptCallback), null);
            }
            catch (System.Exception) {
            }
        }

        void asyncSocket_OnClose(TCPAsyncSocket asyncSocket) {
            if (OnSocketRemoval != null) {
                OnSocketRemoval(asyncSocket);
            }
        }

        /// <summary>
        /// Closing the listener makes the pending EndAccept throw, which ends the accept chain;
        /// sockets that were already accepted stay open.
        /// </summary>
        public void Close() {
            listener.Close();
        }

        public void Dispose() {
            Close();
        }
    }
}
