/*
 * Wraps one IPv4 TCP socket with event-driven connect, receive and send. Two AsyncSocketOp loops
 * do the I/O: the receive loop appends each received chunk to ReceiveStream and raises
 * OnReceiveData, and the send loop empties sendBuffer in chunks of at most 10000 bytes.
 * ConnectAsync races the real connect against a timeout, and whichever reaches
 * BeginConnectCallback first settles the attempt and raises OnConnectAttempt. Every failure in
 * connect, receive or send ends in Close, which raises OnClose once per connected period, as
 * tracked by lastConnectState.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
using System.IO;
using Shared;

namespace AsyncSocket {
    public delegate void OnAsyncSocketEventDel(TCPAsyncSocket asyncSocket);

    public class TCPAsyncSocket : IDisposable {
        public event OnAsyncSocketEventDel OnConnectAttempt = null;
        public event OnAsyncSocketEventDel OnReceiveData = null;
        public event OnAsyncSocketEventDel OnClose = null;

        public Socket Socket { get; private set; }
        public Stream ReceiveStream { get; private set; }

        /// <summary>
        /// Each op owns a 10000-byte buffer, so outgoing data is cut into chunks of at most that
        /// size.
        /// </summary>
        AsyncSocketOp recvAsyncOp = new AsyncSocketOp(10000);
        AsyncSocketOp sendAsyncOp = new AsyncSocketOp(10000);
        /// <summary>
        /// Holds bytes queued but not yet given to the socket; SendAsync (caller thread) and
        /// GetNextDataToSend (send loop) both lock on it.
        /// </summary>
        LinkedListStream sendBuffer = new LinkedListStream();

        /// <summary>
        /// True while connected and OnClose has not yet been raised; Close clears it, so OnClose
        /// fires once per connection.
        /// </summary>
        bool lastConnectState = false;
        DelayedCallback connectCallback = null;
        /// <summary>
        /// Set by ConnectAsync and cleared by whichever of the two connect callbacks runs first.
        /// </summary>
        bool isWaitingForConnectCallback = false;

        public TCPAsyncSocket(int bufferSize, Stream receiveStream) {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            Init(socket, bufferSize, receiveStream);
        }

        public TCPAsyncSocket(Socket socket, int bufferSize, Stream receiveStream) 
        {
            Init(socket, bufferSize, receiveStream);
        }

        void Init(Socket socket, int bufferSize, Stream receiveStream) {
            this.Socket = socket;
            this.ReceiveStream = receiveStream;

            // An accepted socket starts true, so its first Close raises OnClose; a new unconnected
            // socket starts false, so closing it raises nothing.
            lastConnectState = Connected;

            recvAsyncOp.OnAsyncOpAction += new OnAsyncOpActionDel(recvAsyncOp_OnAsyncOpAction);
            recvAsyncOp.OnAsyncOpActionComplete += new OnAsyncOpActionCompleteDel(recvAsyncOp_OnAsyncOpActionComplete);
            sendAsyncOp.OnAsyncOpAction += new OnAsyncOpActionDel(sendAsyncOp_OnAsyncOpAction);

            recvAsyncOp.DebugStr = "Recv";
            sendAsyncOp.DebugStr = "Tran";

            // Only a socket that is already connected, such as an accepted one, starts receiving
            // here; a new socket starts in BeginConnectCallback.
            if (Socket.Connected) {
                // 监听接受数据
                recvAsyncOp.Start();
            }
        }

        ~TCPAsyncSocket() {
            Dispose();
        }

        /// <summary>
        /// Close runs first and may raise OnClose; then the handlers are detached and both ops
        /// disposed. The finalizer also comes here.
        /// </summary>
        public void Dispose() {
            GC.SuppressFinalize(this);

            Close();

            recvAsyncOp.OnAsyncOpAction -= new OnAsyncOpActionDel(recvAsyncOp_OnAsyncOpAction);
            recvAsyncOp.OnAsyncOpActionComplete -= new OnAsyncOpActionCompleteDel(recvAsyncOp_OnAsyncOpActionComplete);
            sendAsyncOp.OnAsyncOpAction -= new OnAsyncOpActionDel(sendAsyncOp_OnAsyncOpAction);

            recvAsyncOp.Dispose();
            sendAsyncOp.Dispose();
        }

        public void ConnectAsync(IPAddress ip, int port, TimeSpan timeout) {
            try {
                lock (this) {
                    isWaitingForConnectCallback = true;
                    Socket.BeginConnect(ip, port, new AsyncCallback(BeginConnectCallback), null); // 建立连接
                    // BeginConnectCallback judges the outcome only from Socket.Connected, not from
                    // res, so the timeout call with a null result is handled the same way as the
                    // real completion.
                    connectCallback = DelayedCallback.Invoke(timeout, new AsyncCallback(BeginConnectCallback), (object)null); // 设置超时时间，无论连接没连接机子都调用回调函数
                }
            }
            catch (Exception) { //其他异常放弃连接
                Close();
            }
        }

        private void BeginConnectCallback(IAsyncResult res) {
            // Example with a 5 s timeout: the connect succeeds at 200 ms, so this call clears the
            // flag and stops the timer. If the timeout fires first instead, Connected is false and
            // Close runs; the connect completion that follows returns here.
            if (!isWaitingForConnectCallback) 
            { //如果已经回调超时时间了，就剩下另一次回调了；如果已经回调确定了socket连接建立成功，就不回调了。
                return;
            }
            isWaitingForConnectCallback = false;

            lock (this) {
                if (connectCallback != null) {
                    connectCallback.Stop();
                }
                lastConnectState = Connected;
            }

            // Receiving starts before OnConnectAttempt is raised, so data sent by the peer right
            // after the handshake is not missed.
            if (Connected) {
                recvAsyncOp.Start();
            }

            try {
                // Handler exceptions are swallowed so that the Close below still runs after a
                // failed attempt.
                if (OnConnectAttempt != null) {
                    OnConnectAttempt(this);
                }
            }
            catch {
            }

            // After a failed attempt lastConnectState is still false, so this Close raises no
            // OnClose; the failure is reported only through OnConnectAttempt.
            if (!Connected) { // 连接不成功Close
                Close();
            }
        }

        public bool Connected {
            get {
                return Socket.Connected;
            }
        }

        #region Close

        /// <summary>
        /// Can be reached from the caller, the connect callback, the receive loop or the send loop,
        /// and it can run more than once.
        /// </summary>
        public void Close() {
            try {
                // These throw on an unconnected or already closed socket; the catch lets Close run
                // any number of times, and the handle is released either way.
                Socket.Shutdown(SocketShutdown.Both);
                Socket.Disconnect(false); // 关闭不重用socket
            }
            catch (Exception) {
            }
            finally {
                Socket.Close();
            }

            // Bytes queued but not yet sent are dropped.
            sendBuffer.Clear();

            // Reads ReceiveStream.Length bytes from ReceiveStream into an array that is then
            // dropped.
            byte[] receiveByts = new byte[ReceiveStream.Length];
            ReceiveStream.Read(receiveByts, 0, receiveByts.Length);

            // If the socket was never connected or was already closed, OnClose is not raised
            // again.
            if (lastConnectState == false) {
                return;
            }
            lastConnectState = false;
            
            if (OnClose != null) {
                try {
                    OnClose(this);
                }
                catch {
                }
            }
        }

        #endregion

        #region recvAsyncOp_asyncOp

        /// <summary>
        /// If the call throws, for example on a closed socket, wasOpPerformed stays false and the
        /// receive loop ends after Close.
        /// </summary>
        void recvAsyncOp_OnAsyncOpAction(SocketAsyncEventArgs eventArgs, ref bool willRaiseEvent, ref bool wasOpPerformed) {
            try {
                willRaiseEvent = Socket.ReceiveAsync(eventArgs);
                wasOpPerformed = true;
            }
            catch (Exception) {
                Close();
            }
        }

        void recvAsyncOp_OnAsyncOpActionComplete(SocketAsyncEventArgs eventArgs) {
            // A successful receive of zero bytes means the peer shut down its side; that case and
            // any socket error both close the connection.
            if (eventArgs.SocketError == SocketError.Success && eventArgs.BytesTransferred > 0) {
                ReceiveStream.Write(eventArgs.Buffer, eventArgs.Offset, eventArgs.BytesTransferred);
                if (OnReceiveData != null) {
                    try {
                        OnReceiveData(this);
                    }
                    catch {
                    }
                }
            }
            else {
                Close();
            }
        }

        #endregion

        #region sendAsyncOp

        /// <summary>
        /// When not connected the data is dropped without an error. Start either begins the send
        /// loop or marks it pending, so concurrent callers share one loop.
        /// </summary>
        public void SendAsync(byte[] data) {
            if (Connected) {
                lock (sendBuffer) {
                    sendBuffer.Write(data);
                }

                sendAsyncOp.Start();
            }
        }

        void sendAsyncOp_OnAsyncOpAction(SocketAsyncEventArgs eventArgs, ref bool willRaiseEvent, ref bool wasOpPerformed) {
            try {
                byte[] data = GetNextDataToSend();
                // An empty array means nothing is queued. The op is then not performed and the
                // loop stops, unless a Start arrived meanwhile.
                if (data != null && data.Length > 0) {
                    Buffer.BlockCopy(data, 0, eventArgs.Buffer, 0, data.Length);
                    eventArgs.SetBuffer(0, data.Length);
                    willRaiseEvent = Socket.SendAsync(eventArgs);
                    wasOpPerformed = true;
                }
            }
            catch (Exception) {
                Close();
            }
        }

        byte[] GetNextDataToSend() {
            lock (sendBuffer) {
                // Example: with 25000 bytes queued, successive calls return 10000, 10000 and 5000
                // bytes, then an empty array.
                byte[] buffer = new byte[Math.Min(sendBuffer.Length, sendAsyncOp.BufferSize)];
                sendBuffer.Read(buffer);
                return buffer;
            }
        }//把原有数据按照buf大小分包

        #endregion
    }
}
