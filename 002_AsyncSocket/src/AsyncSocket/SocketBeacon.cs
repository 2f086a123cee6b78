/*
 * Declares callbacks that report a SocketClient connecting or disconnecting.
 */
using System.Net.Sockets;
using AsyncSocket;
using System.Windows.Forms;

namespace AsyncSocket {
    public delegate void OnSocketConnectDel(SocketClient client);
    public delegate void OnSocketDisconnectDel(SocketClient client);
}
