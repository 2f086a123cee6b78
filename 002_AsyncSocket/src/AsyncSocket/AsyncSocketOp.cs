using System.Net.Sockets;

namespace AsyncSocket {
    /// <summary>
    /// opWasPerformed is set only when an operation was issued; willRaiseEvent carries the Async
    /// call's result.
    /// </summary>
    public delegate void OnAsyncOpActionDel(SocketAsyncEventArgs eventArgs, ref bool willRaiseEvent, ref bool opWasPerformed);
    public delegate void OnAsyncOpActionCompleteDel(SocketAsyncEventArgs eventArgs);
}
