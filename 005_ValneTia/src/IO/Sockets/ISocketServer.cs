namespace ValneTia.IO.Sockets
{
    using ValneTia.Networking;

    /// <summary>
    /// Interface for a socket server
    /// </summary>
    public interface ISocketServer : System.IDisposable
    {
        //Events
        event OnAsyncSocketEventDel OnSocketAccept; //called when a new client connects; should call the function to start receiving
        /// <summary>
        /// Fires for clients dropped because a receive error occurred, not for a normal close.
        /// </summary>
        event OnAsyncSocketEventDel OnSocketRemoval; // called when a new client removed by the listening thread because an error occured during recv

        //Methods
        ISocket[] GetAllClients(); //Returns an array of all the clients
        void StartListening(IPEndPoint endpoint); //Binds the socket to the specified IPEndptand start listening
        /// <summary>
        /// Besides stopping the listener, this closes every connected client.
        /// </summary>
        void StopListening(); //Stops listening and closes all connections
        /// <summary>
        /// Frees the dead socket's slot so it can be reused, replacing it with a new blank socket.
        /// </summary>
        void RemoveSocket(ISocket socket); //Removes a dead socket, and return its ID so it can be recycled, and add an new blank socket to the list

        IPEndPoint LocalEndPoint { get; }
    }
}
