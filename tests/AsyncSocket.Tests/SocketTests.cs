/*
 * These tests drive the AsyncSocket TCP and UDP sockets and the message layer over the loopback
 * interface, using real sockets on ports the operating system picks. Each test subscribes to the
 * socket events, then waits on a ManualResetEvent or spins with a 20-second limit, because the
 * events fire on other threads. Shared lists are read and written under a lock for the same
 * reason. The message test needs Ping and Pong registered with CompactSerializer before any packet
 * is serialized, which the class's static constructor ensures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AsyncSocket;
using CustomSerializer;
using Xunit;

static class Net
{
    /// <summary>
    /// Binding to port 0 makes the system choose a free port; the number is read back and the
    /// socket is closed before the port is returned.
    /// </summary>
    public static int FreeUdpPort()
    {
        using (var s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
        {
            s.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            return ((IPEndPoint)s.LocalEndPoint).Port;
        }
    }

    /// <summary>
    /// The listener is started only to learn a port and is then stopped, so a later connect to that
    /// port finds nothing listening and is refused.
    /// </summary>
    public static int ClosedTcpPort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>
    /// Sizes the array from the stream's Length and fills it with a single Read call, so it returns
    /// the whole of what the stream currently holds.
    /// </summary>
    public static byte[] ReadAll(Stream s)
    {
        var bytes = new byte[s.Length];
        s.Read(bytes, 0, bytes.Length);
        return bytes;
    }
}

public class TcpAsyncSocketTests
{
    [Fact]
    public void ConnectsSendsReceivesAndReportsTheClose()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            var stream = new LinkedListStream();
            // The 10000 is the chunk size that the 25000-byte send below goes beyond.
            var socket = new TCPAsyncSocket(10000, stream);
            var connected = new ManualResetEvent(false);
            var closed = new ManualResetEvent(false);
            var received = new List<byte>();
            socket.OnConnectAttempt += s => connected.Set();
            socket.OnReceiveData += s => { lock (received) received.AddRange(Net.ReadAll(s.ReceiveStream)); };
            socket.OnClose += s => closed.Set();

            socket.ConnectAsync(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port, TimeSpan.FromSeconds(5));
            // ConnectAsync is started first, so this blocking accept has a pending connection to
            // take rather than waiting with nothing incoming.
            Socket peer = listener.AcceptSocket();
            Assert.True(connected.WaitOne(20000));
            Assert.True(socket.Connected);

            // More than one 10000-byte chunk.
            byte[] data = Enumerable.Range(0, 25000).Select(i => (byte)i).ToArray();
            socket.SendAsync(data);
            var got = new List<byte>();
            var buffer = new byte[8192];
            // TCP may hand the data over in pieces, so bytes are gathered until all 25000 arrive;
            // an 8192-byte buffer needs at least four receives.
            while (got.Count < data.Length)
            {
                int n = peer.Receive(buffer);
                Assert.True(n > 0);
                got.AddRange(buffer.Take(n));
            }
            Assert.Equal(data, got.ToArray());

            peer.Send(new byte[] { 1, 2, 3 });
            // The receive handler runs on another thread, so the test polls the locked list until
            // exactly the three bytes have arrived.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (received) return received.Count == 3; }, 20000));
            lock (received) Assert.Equal(new byte[] { 1, 2, 3 }, received.ToArray());

            // Closing the peer is what makes the client socket see the end of the connection and
            // raise OnClose.
            peer.Close();
            Assert.True(closed.WaitOne(20000));
            socket.Dispose();
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void RefusedConnectionReportsAnUnconnectedAttempt()
    {
        var socket = new TCPAsyncSocket(10000, new LinkedListStream());
        // A nullable flag distinguishes the handler never running (null) from it running on an
        // unconnected socket (false).
        bool? connectedAtAttempt = null;
        bool closeRaised = false;
        var attempted = new ManualResetEvent(false);
        socket.OnConnectAttempt += s => { connectedAtAttempt = s.Connected; attempted.Set(); };
        socket.OnClose += s => closeRaised = true;

        socket.ConnectAsync(IPAddress.Loopback, Net.ClosedTcpPort(), TimeSpan.FromSeconds(5));

        Assert.True(attempted.WaitOne(20000));
        Assert.False(connectedAtAttempt);
        Assert.False(socket.Connected);
        // A refused connect is reported through OnConnectAttempt only; OnClose stays silent.
        Assert.False(closeRaised);
        // The refused socket's handle is released.
        Assert.Throws<ObjectDisposedException>(() => socket.Socket.Available);
        // Sending while unconnected is ignored.
        socket.SendAsync(new byte[] { 1 });
        socket.Dispose();
    }
}

public class UdpAsyncSocketTests
{
    [Fact]
    public void SendsReceivesAndRebindsAfterItsSocketIsClosed()
    {
        // Each socket gets its own port, so the sender's port can be checked on the receiving
        // side.
        int portA = Net.FreeUdpPort(), portB = Net.FreeUdpPort();
        var a = new UDPAsyncSocket(portA);
        var b = new UDPAsyncSocket(portB);
        try
        {
            var got = new List<Tuple<byte[], IPEndPoint>>();
            b.OnReceiveData += (s, data, remote, iface) => { lock (got) got.Add(Tuple.Create(data, remote)); };
            var to = new IPEndPoint(IPAddress.Loopback, portB);

            a.SendAsync(new byte[] { 7, 8, 9 }, to);
            Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (got) return got.Count == 1; }, 20000));
            Assert.Equal(new byte[] { 7, 8, 9 }, got[0].Item1);
            // The datagram's source port is a's bound port, so a sends from the port it listens
            // on.
            Assert.Equal(portA, got[0].Item2.Port);
            // 65001 bytes is rejected with a plain Exception; Assert.Throws matches that exact
            // type, not a subclass.
            Assert.Throws<Exception>(() => a.SendAsync(new byte[65001], to));

            // Closing the socket underneath: the 5-second timer binds a new one on the same port,
            // and leaves that one in place while it holds the port.
            Socket old = b.Socket;
            // Closes the underlying socket without disposing the wrapper, leaving the timer to
            // replace it.
            b.Test_CleanupSocket();
            Assert.True(System.Threading.SpinWait.SpinUntil(() => b.Socket != old, 20000));
            Socket rebound = b.Socket;
            a.SendAsync(new byte[] { 4 }, to);
            Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (got) return got.Count == 2; }, 20000));
            Assert.Equal(new byte[] { 4 }, got[1].Item1);
            // Waiting longer than one 5-second period lets at least one more timer tick pass, and
            // the next assert shows that tick kept the rebound socket.
            Thread.Sleep(5500);
            Assert.Same(rebound, b.Socket);
            // A port in use leaves the new endpoint unbound until a later tick.
            var busy = new UDPAsyncSocket(portB);
            // b still holds portB, so this second endpoint's bind fails and its Socket stays null.
            Assert.Null(busy.Socket);
            busy.Dispose();
        }
        finally
        {
            a.Dispose();
            b.Dispose();
        }
    }
}

public class Ping
{
    public int n;
    public string text;
}

public class Pong
{
    public int n;
    public string text;
}

public class MessageDispatchTests
{
    /// <summary>
    /// A static constructor runs before any test in the class, so both ids are registered before
    /// client or server serialize a message.
    /// </summary>
    static MessageDispatchTests()
    {
        CompactSerializer.RegisterType(2001, typeof(Ping));
        CompactSerializer.RegisterType(2002, typeof(Pong));
    }

    [Fact]
    public void TypedHandlerRepliesToTheRequestUid()
    {
        var server = new TCPAcceptSocket(new IPEndPoint(IPAddress.Loopback, 0));
        var client = new SocketClient();
        try
        {
            var serverReady = new ManualResetEvent(false);
            var removed = new ManualResetEvent(false);
            // The handler answers through data.Reply, turning n 41 and text "hi" into 42 and "HI".
            var handle = new MessageHandle<Ping>((conn, msg, data) => data.Reply(new Pong { n = msg.n + 1, text = msg.text.ToUpper() }));
            server.OnSocketAccept += s =>
            {
                var conn = new SocketConnection(s);
                // Each accepted socket is wrapped and its incoming messages routed to the typed
                // handler.
                conn.OnReceiveMessage += handle.Call;
                serverReady.Set();
            };
            server.OnSocketRemoval += s => removed.Set();

            object reply = null;
            PacketHeader replyHeader = null;
            var replied = new ManualResetEvent(false);
            var connected = new ManualResetEvent(false);
            client.OnConnect += c => connected.Set();
            client.OnReceiveMessage += (conn, obj, header) => { reply = obj; replyHeader = header; replied.Set(); };

            client.ConnectAsync(IPAddress.Loopback, server.LocalEndPoint.Port, TimeSpan.FromSeconds(5));
            Assert.True(connected.WaitOne(20000));
            Assert.True(serverReady.WaitOne(20000));

            // SendObject returns the request's uid; the reply header must carry the same uid
            // together with the REPLY flag.
            uint uid = client.SendObject(new Ping { n = 41, text = "hi" });
            Assert.True(replied.WaitOne(20000));
            var pong = Assert.IsType<Pong>(reply);
            Assert.Equal(42, pong.n);
            Assert.Equal("HI", pong.text);
            Assert.Equal(uid, replyHeader.uid);
            Assert.Equal(PACKET_DATA_FORMAT.COMPACT_SERIALIZED | PACKET_DATA_FORMAT.REPLY, replyHeader.format);

            client.Close();
            // Closing the client is what makes the server raise OnSocketRemoval.
            Assert.True(removed.WaitOne(20000));
        }
        finally
        {
            client.Socket.Dispose();
            server.Close();
        }
    }
}
