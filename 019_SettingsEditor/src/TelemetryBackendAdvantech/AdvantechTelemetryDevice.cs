using System;
using System.Net;
using System.Net.Sockets;
using Advantech.Adam;

namespace TelemetryBackendAdvantech
{
    /// <summary>
    /// Address, port and the connect/send/receive/poll timeouts of an ADAM module.
    /// </summary>
    public class NetworkSettings
    {
        public NetworkSettings(IPAddress address, int port, TimeSpan connectTimeout, TimeSpan sendTimeout,
            TimeSpan receiveTimeout, TimeSpan pollInterval)
        {
            Address = address;
            Port = port;
            ConnectTimeout = connectTimeout;
            SendTimeout = sendTimeout;
            ReceiveTimeout = receiveTimeout;
            PollInterval = pollInterval;
        }

        public IPAddress Address { get; private set; }
        public int Port { get; private set; }
        public TimeSpan ConnectTimeout { get; private set; }
        public TimeSpan SendTimeout { get; private set; }
        public TimeSpan ReceiveTimeout { get; private set; }
        public TimeSpan PollInterval { get; private set; }
    }

    /// <summary>
    /// An ADAM-6000 module over Modbus/TCP. Open connects (throws when nothing answers within the
    /// connect timeout). Reading the model needs Advantech's library, which is not served, so
    /// AdamType stays None.
    /// </summary>
    public class AdvantechTelemetryDevice : IDisposable
    {
        private readonly NetworkSettings settings;
        private TcpClient client;

        public AdvantechTelemetryDevice(NetworkSettings settings)
        {
            this.settings = settings;
            AdamType = Adam6000Type.None;
        }

        public Adam6000Type AdamType { get; private set; }

        public void Open()
        {
            client = new TcpClient();
            IAsyncResult connect = client.BeginConnect(settings.Address, settings.Port, null, null);
            if (!connect.AsyncWaitHandle.WaitOne(settings.ConnectTimeout) || !client.Connected)
            {
                throw new SocketException((int)SocketError.TimedOut);
            }
            client.EndConnect(connect);
        }

        public void Dispose()
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
        }
    }
}
