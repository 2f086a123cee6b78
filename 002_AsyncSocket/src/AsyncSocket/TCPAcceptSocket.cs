using System.Windows.Forms;
using System.Net.Sockets;

namespace AsyncSocket {
    /// <summary>
    /// Both delegates take the TCPAsyncSocket concerned as their only argument.
    /// </summary>
    public delegate void OnSocketAcceptDel(TCPAsyncSocket socket);
    public delegate void OnSocketRemovalDel(TCPAsyncSocket socket);
}
