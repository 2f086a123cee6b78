/*
 * Receives and sends UDP datagrams on a bound port and recovers from socket failures by binding
 * again. A 5-second timer, also run once in the constructor, tries to bind a new socket; that bind
 * only succeeds once the previous socket has been torn down, and Init then rebuilds the receive
 * and send loops. Any socket error or exception calls CleanupSocket, which leaves the next tick to
 * rebind. Sends go through a queue of up to 1000 datagrams, drained one per SendToAsync by the
 * send loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Timers;

namespace AsyncSocket
{
    /// <summary>
    /// interfaceIP would be the local address that received the datagram, read from the packet
    /// information; the receive uses ReceiveFromAsync (Mono has no ReceiveMessageFromAsync), which
    /// gives no packet information, so it is null.
    /// </summary>
    public delegate void OnUDPAsyncSocketReceiveDataDel(UDPAsyncSocket asyncSocket, byte[] data, IPEndPoint remoteEndPoint, IPAddress interfaceIP);

    public class UDPAsyncSocket : IDisposable
    {
        public event OnUDPAsyncSocketReceiveDataDel OnReceiveData = null;
        /// <summary>
        /// Used both as the bind address and as the placeholder endpoint that each ReceiveFromAsync
        /// needs.
        /// </summary>
        EndPoint receiveEndPoint;

        public Socket Socket { get; private set; }

        public UDPAsyncSocket(int receivePort)
            : this(new IPEndPoint(IPAddress.Any, receivePort)) { }

        public UDPAsyncSocket(IPEndPoint bindEndPoint)
            : this(bindEndPoint, 65000) { }

        AsyncSocketOp recvAsyncOp = null;
        AsyncSocketOp sendAsyncOp = null;
        /// <summary>
        /// Guarded by locking on itself; the send loop dequeues from it while callers enqueue.
        /// </summary>
        Queue<SendDataTo> sendQueue = new Queue<SendDataTo>();
        int bufferSize = 0;

        System.Timers.Timer reconnectTimer = new System.Timers.Timer();
        object connectTimerLock = new object();

        public UDPAsyncSocket(IPEndPoint bindEndPoint, int bufferSize)
        {
            this.receiveEndPoint = bindEndPoint;
            this.bufferSize = bufferSize;
            
            // Binds once at once rather than waiting 5 seconds for the first tick.
            reconnectTimer_Elapsed(null, null);

            reconnectTimer.Interval = 5000;
            reconnectTimer.Elapsed += new ElapsedEventHandler(reconnectTimer_Elapsed);
            reconnectTimer.Start();
        }

        void reconnectTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A zero timeout skips the tick if the previous attempt still holds the lock, since
            // timer ticks can overlap on thread-pool threads.
            bool isGetLock = Monitor.TryEnter(connectTimerLock, TimeSpan.FromSeconds(0));
            if (isGetLock)
            {
                try
                {
                    TryReconnect();
                }
                finally
                {
                    Monitor.Exit(connectTimerLock);
                }
            }
        }

        /// <summary>
        /// Runs every tick. While the live socket holds the port, the new Bind fails and nothing
        /// changes; after a cleanup the port is free and Init swaps in the new socket.
        /// </summary>
        void TryReconnect()
        {
            Socket socket = null;
            socket = TryConnnect();
            if (socket != null)
            {
                try
                {
                    Init(socket, bufferSize);
                }
                catch (Exception)
                {
                }
            }
        }

        Socket TryConnnect()
        {
            Socket socket = null;

            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Packet information (the local destination address) is only given to
            // ReceiveMessageFromAsync, which the receive no longer uses.
            socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.PacketInformation, true);
            // Mono turns SO_REUSEADDR on for new sockets; with it a tick would bind the port a
            // second time and replace the live socket every 5 seconds.
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);

            try
            {
                // Fails with ReuseAddress off while the current socket is still bound to this
                // endpoint.
                socket.Bind(receiveEndPoint);
                Console.WriteLine("UDPAsyncSocket Connecting: " + receiveEndPoint);
                return socket;
            }
            catch (Exception)
            {
                // An unbound socket is only closed: Shutdown would throw, as it is not connected.
                socket.Close();
                socket = null;
            }

            return null;
        }

        /// <summary>
        /// CleanupSocket runs before Socket is reassigned, so it closes the previous socket and
        /// disposes the previous ops. New ops are then built with this bufferSize, which is 65000
        /// by default.
        /// </summary>
        void Init(Socket socket, int bufferSize)
        {
            CleanupSocket();

            this.Socket = socket;

            recvAsyncOp = new AsyncSocketOp(bufferSize);
            sendAsyncOp = new AsyncSocketOp(bufferSize);

            recvAsyncOp.OnAsyncOpAction += new OnAsyncOpActionDel(recvAsyncOp_OnAsyncOpAction);
            recvAsyncOp.OnAsyncOpActionComplete += new OnAsyncOpActionCompleteDel(recvAsyncOp_OnAsyncOpActionComplete);
            sendAsyncOp.OnAsyncOpAction += new OnAsyncOpActionDel(sendAsyncOp_OnAsyncOpAction);
            sendAsyncOp.OnAsyncOpActionComplete += new OnAsyncOpActionCompleteDel(sendAsyncOp_OnAsyncOpActionComplete);

            recvAsyncOp.DebugStr = "Recv";
            sendAsyncOp.DebugStr = "Tran";

            // Only receiving starts here; the send loop starts when SendAsync queues data.
            recvAsyncOp.Start();
        }

        ~UDPAsyncSocket()
        {
            Dispose();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);

            Close();
        }

        public void Close()
        {
            // Stopping the timer first means that no later tick binds a new socket after this
            // cleanup.
            reconnectTimer.Stop();
            CleanupSocket();
        }

        public void Test_CleanupSocket()
        {
            CleanupSocket();
        }

        /// <summary>
        /// The Socket, recvAsyncOp and sendAsyncOp fields keep pointing at the closed socket and
        /// disposed ops until the next Init replaces them.
        /// </summary>
        void CleanupSocket()
        {
            Socket socket = this.Socket;
            try
            {
                if (socket != null)
                {
                    // Throws on a socket that is not connected, as a bound UDP socket is; the
                    // handle is released either way.
                    socket.Shutdown(SocketShutdown.Both);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (socket != null) socket.Close();
            }

            lock (sendQueue)
            {
                sendQueue.Clear();
            }

            // Each op is read into a local once, so the null check, the detaches and the Dispose
            // all act on the same instance.
            AsyncSocketOp recv = this.recvAsyncOp;
            if (recv != null)
            {
                recv.OnAsyncOpAction                  -= new OnAsyncOpActionDel(recvAsyncOp_OnAsyncOpAction);
                recv.OnAsyncOpActionComplete          -= new OnAsyncOpActionCompleteDel(recvAsyncOp_OnAsyncOpActionComplete);
                recv.Dispose();
            }

            AsyncSocketOp send = this.sendAsyncOp;
            if (send != null)
            {
                send.OnAsyncOpAction                  -= new OnAsyncOpActionDel(sendAsyncOp_OnAsyncOpAction);
                send.OnAsyncOpActionComplete          -= new OnAsyncOpActionCompleteDel(sendAsyncOp_OnAsyncOpActionComplete);
                send.Dispose();
            }
        }

        void recvAsyncOp_OnAsyncOpAction(SocketAsyncEventArgs eventArgs, ref bool willRaiseEvent, ref bool wasOpPerformed)
        {
            try
            {
                // ReceiveFromAsync needs an endpoint of the socket's address family; on completion
                // RemoteEndPoint holds the sender.
                eventArgs.RemoteEndPoint = receiveEndPoint;
                // If this throws, wasOpPerformed stays false and the receive loop ends after the
                // cleanup.
                willRaiseEvent = this.Socket.ReceiveFromAsync(eventArgs);
                wasOpPerformed = true;
            }
            catch (Exception ex)
            {
                OnSocketException(ex);
            }
        }

        /// <summary>
        /// The bytes are copied out because the same buffer is reused by the next receive. A
        /// zero-length datagram gives an empty array.
        /// </summary>
        void recvAsyncOp_OnAsyncOpActionComplete(SocketAsyncEventArgs eventArgs)
        {
            if (eventArgs.SocketError == SocketError.Success)
            {
                byte[] data = new byte[eventArgs.BytesTransferred];
                Buffer.BlockCopy(eventArgs.Buffer, 0, data, 0, data.Length);

                try
                {
				    if(OnReceiveData != null)
				    {
                        OnReceiveData(this, data, (IPEndPoint)eventArgs.RemoteEndPoint, eventArgs.ReceiveMessageFromPacketInfo.Address);
				    }
                }
                catch
                {
                }
            }
            else
            {
                // After cleanup the receive loop ends, and receiving resumes only after a timer
                // tick binds again.
                OnSocketError(eventArgs.SocketError, eventArgs.BytesTransferred);
            }
        }

        /// <summary>
        /// Does nothing until a socket has been bound at least once. Over-long data throws before
        /// being queued; with the default buffer, 70000 bytes is more than 65000 and throws.
        /// </summary>
        public void SendAsync(byte[] data, EndPoint remoteEndPoint)
        {
            if (sendAsyncOp != null)
            {
                if (data.Length > sendAsyncOp.BufferSize)
                {
                    throw new Exception("Send data too large. Max is " + sendAsyncOp.BufferSize);
                }

                // Once 1000 datagrams are waiting, the socket is torn down and the call throws
                // instead of queueing more.
                if (sendQueue.Count < 1000)
                {
                    lock (sendQueue)
                    {
                        sendQueue.Enqueue(new SendDataTo(data, remoteEndPoint));
                    }

                    sendAsyncOp.Start();
                }
                else
                {
                    Exception ex = new Exception("UDP Socket send queue too large. Closing.");
                    OnSocketException(ex);
                    throw ex;
                }
            }
        }

        void sendAsyncOp_OnAsyncOpAction(SocketAsyncEventArgs eventArgs, ref bool willRaiseEvent, ref bool wasOpPerformed)
        {
            try
            {
                SendDataTo sendData = GetNextDataToSend();
                if (sendData != null)
                {
                    // The data is copied into the op's own buffer, and SetBuffer narrows the
                    // count. For example, 1200 bytes gives offset 0 and count 1200, and the next
                    // send sets its own count.
                    Buffer.BlockCopy(sendData.Data, 0, eventArgs.Buffer, 0, sendData.Data.Length);
                    eventArgs.SetBuffer(0, sendData.Data.Length);
                    eventArgs.RemoteEndPoint = sendData.RemoteEndPoint;

                    willRaiseEvent = Socket.SendToAsync(eventArgs);
                    wasOpPerformed = true;
                }
            }
            catch (Exception ex)
            {
                OnSocketException(ex);
            }
        }

        SendDataTo GetNextDataToSend()
        {
            lock (sendQueue)
            {
                // A null result tells the send action that nothing is queued; the op is then not
                // performed and the send loop stops.
                if (sendQueue.Count > 0)
                {
                    return sendQueue.Dequeue();
                }

                return null;
            }
        }

        void sendAsyncOp_OnAsyncOpActionComplete(SocketAsyncEventArgs eventArgs)
        {
            // An error is reported only when the send both failed and transferred no bytes.
            if (eventArgs.SocketError != SocketError.Success && eventArgs.BytesTransferred <= 0)
            {
                OnSocketError(eventArgs.SocketError, eventArgs.BytesTransferred);
            }
        }

        /// <summary>
        /// Both error paths only tear the socket down and rely on the reconnect timer to bind
        /// again.
        /// </summary>
        void OnSocketException(Exception ex)
        {
            CleanupSocket();
        }

        void OnSocketError(SocketError error, int bytesTransferred)
        {
            CleanupSocket();
        }
    }

    /// <summary>
    /// Holds the caller's array itself, not a copy; its bytes are copied into the op buffer only
    /// when the datagram is sent.
    /// </summary>
    class SendDataTo
    {
        public byte[] Data { get; private set; }
        public EndPoint RemoteEndPoint { get; private set; }

        public SendDataTo(byte[] data, EndPoint ep)
        {
            Data = data;
            RemoteEndPoint = ep;
        }
    }
}
