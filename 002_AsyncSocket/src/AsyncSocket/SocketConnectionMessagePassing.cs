/*
 * Dispatches received, already deserialized messages to typed callbacks. MessageHandle<T> casts
 * the object to T and wraps it in a ReceiveMessageData<T>, which keeps the connection and packet
 * header so that the handler can Reply. Call picks one of four delivery modes: posted or blocking
 * on a Control's UI thread, or on a thread-pool thread or inline.
 */
using System.Windows.Forms;
using System.Net.Sockets;

namespace AsyncSocket {
    public delegate void OnReceiveMessageDel(SocketConnection sockconn, object obj, PacketHeader packetHeader);

    public class ReceiveMessageData<T> {
        public SocketConnection SocketConnection { get; private set; }
        public T Msg { get; private set; }
        PacketHeader header;

        public ReceiveMessageData(SocketConnection sockconn, T msg, PacketHeader header) {
            this.SocketConnection = sockconn;
            this.Msg = msg;
            this.header = header;
        }

        /// <summary>
        /// Does nothing when there is no connection or nothing to send; otherwise sends back with
        /// the received header's uid and true.
        /// </summary>
        public void Reply(object replyObj) {
            if (this.SocketConnection != null && replyObj != null) {
                this.SocketConnection.SendObject(replyObj, header.uid, true);
            }
        }
    }

    public delegate void OnReceiveMessageDel<T>(SocketConnection sockconn, T msg, ReceiveMessageData<T> data);

    public abstract class MessageHandleAbs {
        public abstract void Call(SocketConnection sockconn, object msg, PacketHeader header);
    }

    public class MessageHandle<T> : MessageHandleAbs {
        OnReceiveMessageDel<T> callback;
        Control control;
        bool callAsync = true;

        public MessageHandle(OnReceiveMessageDel<T> callback)
            : this(null, callback, true) { }

        public MessageHandle(Control control, OnReceiveMessageDel<T> callback)
            : this(control, callback, true) { }

        public MessageHandle(OnReceiveMessageDel<T> callback, bool callAsync)
            : this(null, callback, callAsync) { }

        public MessageHandle(Control control, OnReceiveMessageDel<T> callback, bool callAsync) {
            this.callback = callback;
            this.control = control;
            this.callAsync = callAsync;
        }

        /// <summary>
        /// The cast throws InvalidCastException when msg is not a T; it happens before the callback
        /// check, so it throws even when callback is null.
        /// </summary>
        public override void Call(SocketConnection sockconn, object msg, PacketHeader header) {
            ReceiveMessageData<T> data = new ReceiveMessageData<T>(sockconn, (T)msg, header);

            if (callback != null) {
                // With a Control that needs marshalling, BeginInvoke posts to its UI thread
                // without waiting, while Invoke blocks until the callback returns.
                if (control != null && control.InvokeRequired) {
                    if (callAsync)
                        control.BeginInvoke(callback, sockconn, (T)msg, data);
                    else
                        control.Invoke(callback, sockconn, (T)msg, data);
                }
                else {
                    // Without marshalling, the callback either runs on a thread-pool thread
                    // through the delegate's BeginInvoke or runs inline on the calling thread.
                    if (callAsync)
                        callback.BeginInvoke(sockconn, (T)msg, data, null, null);
                    else
                        callback.Invoke(sockconn, (T)msg, data);
                }
            }
        }
    }
}
