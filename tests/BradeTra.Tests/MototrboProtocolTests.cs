using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using MototrboProtocols;
using Xunit;

/// <summary>
/// The radio services over UDP with the test as the radio, all on 127.0.0.1. A reply from
/// 127.0.0.1 comes from radio id 1 (the last three octets). With the CAI network unset (tests never
/// set it), radio id 0x7F000001 has the private address 127.0.0.1.
/// </summary>
public class MototrboProtocolTests
{
    const uint LoopbackRadioId = 0x7F000001;

    [Fact]
    public void ArsRegistrationIsAcknowledgedAndReported()
    {
        int port = TestNet.FreeUdpPort();
        List<string> events = new List<string>();
        MototrboARS ars = new MototrboARS();
        ars.OnRadioAvailable += id => { lock (events) events.Add("up " + id); };
        ars.OnRadioUnavailable += id => { lock (events) events.Add("down " + id); };
        ars.RefreshTime = 30;
        ars.Connect("127.0.0.1", port);
        using (UdpClient radio = TestNet.Radio())
        {
            try
            {
                IPEndPoint arsEndPoint = new IPEndPoint(IPAddress.Loopback, port);
                // Register: Ctrl with PDU type 0.
                radio.Send(new byte[] { 0, 1, 0x80 }, 3, arsEndPoint);
                IPEndPoint from = null;
                ARSProtocolMessage ack = new ARSProtocolMessage(radio.Receive(ref from));
                Assert.Equal(0x0F, ack.Header.PDU_Type);
                Assert.True(ack.Header.Ctrl);
                Assert.Equal(new byte[] { 30 }, ack.ExtHeaders);
                Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (events) return events.Contains("up 1"); }, 20000));

                // Deregister, then a frame whose size is wrong (ignored).
                radio.Send(new byte[] { 0, 5, 0x81 }, 3, arsEndPoint);
                radio.Send(new byte[] { 0, 1, 0x81 }, 3, arsEndPoint);
                radio.Receive(ref from);
                Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (events) return events.Contains("down 1"); }, 20000));
                lock (events) Assert.Equal(new[] { "up 1", "down 1" }, events);
            }
            finally
            {
                ars.Dispose();
            }
        }

        // The query header the code names: Ctrl + Pri + Ack with PDU type 4 is 0xD4.
        ARSProtocolMessage query = new ARSProtocolMessage { Header = { PDU_Type = 0x04, Ctrl = true, Pri = true, Ack = true } };
        Assert.Equal(new byte[] { 0, 1, 0xD4 }, query.GetBytes());
    }

    [Fact]
    public void LrrpBuiltInSelfTestsPass()
    {
        LRRPBinaryEncoding.Test();
        LRRPDocument.Test();
    }

    [Fact]
    public void ImmediateLocationRequestIsAnsweredOverUdp()
    {
        Assert.Equal("127.0.0.1", MototrboNetworkConfig.GetPrivateAddress(LoopbackRadioId));
        int port = TestNet.FreeUdpPort();
        MototrboLocation location = new MototrboLocation();
        LRRPReportDocumentBody received = null;
        uint fromRadio = 0;
        location.OnLocationReceive += (id, msg, type, body) => { fromRadio = id; received = body; };
        using (UdpClient radio = TestNet.Radio())
        {
            try
            {
                location.Connect(port);
                location.RadioPort = ((IPEndPoint)radio.Client.LocalEndPoint).Port;
                location.ImmediateLocationRequest(LoopbackRadioId);

                IPEndPoint from = null;
                byte[] request = radio.Receive(ref from);
                LRRPDocument req = new LRRPDocument(request);
                Assert.Equal(LRRPDocumentMsg.ImmediateLocation, req.DocumentDef.Msg);
                Assert.Equal(LRRPDocumentType.Request, req.DocumentDef.Type);

                // The answer from the LRRP self test, carrying the request's id.
                byte[] answer = TestNet.Hex("07 1A 22 04 24 68 AC E0 34 1F 4D BC 77 80 51 11 8E CD 8D 11 8A D4 7B 00 63 6C 00 06");
                Array.Copy(request, 4, answer, 4, 4);
                radio.Send(answer, answer.Length, new IPEndPoint(IPAddress.Loopback, port));
                Assert.True(System.Threading.SpinWait.SpinUntil(() => received != null, 20000));
                Assert.Equal((long)((uint)request[4] << 24 | (uint)request[5] << 16 | (uint)request[6] << 8 | request[7]), received.RequestId);
            }
            finally
            {
                location.Dispose();
            }
        }
        Assert.Equal(1u, fromRadio);
        Assert.Equal(LRRPReportResultCode.Success, received.ResultCode);
        Assert.Equal(12.34534, received.Lat, 4);
        Assert.Equal(24.66887, received.Long, 4);
    }
}

public class MototrboServiceTests
{
    const uint LoopbackRadioId = 0x7F000001;

    [Fact]
    public void TextMessageSentToLoopbackRadioIsReceived()
    {
        // Text messaging sends to the radio's private address on its own port, so a message to
        // the radio at 127.0.0.1 comes back to this service: it is sent, received and acked.
        int port = TestNet.FreeUdpPort();
        MototrboTextMessaging tms = new MototrboTextMessaging();
        string text = null;
        uint from = 0;
        tms.OnReceiveText += (id, t) => { from = id; text = t; };
        try
        {
            tms.Connect(port);
            Assert.Throws<ArgumentException>(() => tms.SendPrivateText(LoopbackRadioId, "no source"));
            tms.SourceAddress = IPAddress.Loopback;
            ushort first = tms.SendPrivateText(LoopbackRadioId, "Hello unit 7");
            Assert.True(System.Threading.SpinWait.SpinUntil(() => text != null, 20000));
            Assert.Equal("Hello unit 7", text);
            Assert.Equal(1u, from);
            Assert.Equal(first + 1, tms.SendPrivateText(LoopbackRadioId, "again"));
            // A send that fails (the broadcast address, not allowed on this socket) reaches the caller.
            Assert.ThrowsAny<SocketException>(() => tms.SendPrivateText(0xFFFFFFFF, "to all"));
        }
        finally
        {
            tms.Dispose();
        }
    }

    [Fact]
    public void ConnectOnABusyPortTakesTheSourceAddress()
    {
        // The port is held by a socket that shares it with no other, so the first bind fails and
        // the 5-second timer tries again.
        using (Socket holder = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
        {
            holder.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
            holder.Bind(new IPEndPoint(IPAddress.Any, 0));
            MototrboTextMessaging tms = new MototrboTextMessaging();
            try
            {
                tms.Connect(((IPEndPoint)holder.LocalEndPoint).Port);
                tms.SourceAddress = IPAddress.Loopback;
                Assert.Equal(IPAddress.Loopback, tms.SourceAddress);
            }
            finally
            {
                tms.Dispose();
            }
        }
    }

    [Fact]
    public void TextWithoutExtensionHeaderIsReceived()
    {
        int port = TestNet.FreeUdpPort();
        MototrboTextMessaging tms = new MototrboTextMessaging();
        string text = null;
        tms.OnReceiveText += (id, t) => text = t;
        using (UdpClient radio = TestNet.Radio())
        {
            try
            {
                tms.Connect(port);
                // Size 6, a text header with no extension header, no address, then UTF-16 "Hi".
                byte[] frame = TestNet.Hex("00 06 00 00 48 00 69 00");
                radio.Send(frame, frame.Length, new IPEndPoint(IPAddress.Loopback, port));
                Assert.True(System.Threading.SpinWait.SpinUntil(() => text != null, 20000));
                Assert.Equal("Hi", text);
            }
            finally
            {
                tms.Dispose();
            }
        }
    }

    [Fact]
    public void TelemetryPacketsGoBothWaysOverUdp()
    {
        // The sample frame MototrboTelemetryService carries: a broadcast status with text.
        byte[] sample = TestNet.Hex("00 00 51 08 01 16 44 00 6F 00 6F 00 72 00 20 00 43 00 6C 00 6F 00 73 00 65 00 64 00 00 6F 35");
        TelemetryPacket parsed = TelemetryPacket.ParsePacket(sample);
        Assert.Equal(TelemetryMessageType.Broadcast, parsed.MessageType);
        Assert.Equal(TelemetryOpcode.AnnonceStatusWithText, parsed.Opcode);
        Assert.Equal("Door Closed", parsed.Text);
        Assert.Equal(sample, parsed.Serialize());

        int port = TestNet.FreeUdpPort();
        MototrboTelemetryService service = new MototrboTelemetryService();
        TelemetryPacket received = null;
        uint fromRadio = 0;
        service.OnReceiveTelemetryPacket += (id, p) => { fromRadio = id; received = p; };
        using (UdpClient radio = TestNet.Radio())
        {
            try
            {
                service.Connect(port);
                radio.Send(sample, sample.Length, new IPEndPoint(IPAddress.Loopback, port));
                Assert.True(System.Threading.SpinWait.SpinUntil(() => received != null, 20000));
                Assert.Equal(1u, fromRadio);
                Assert.Equal("Door Closed", received.Text);

                TelemetryPacket set = new TelemetryPacket { Opcode = TelemetryOpcode.Set, Pin = 2, Value = 1 };
                service.WriteTelemetryPacket(set, (IPEndPoint)radio.Client.LocalEndPoint);
                IPEndPoint from = null;
                TelemetryPacket got = TelemetryPacket.ParsePacket(radio.Receive(ref from));
                Assert.Equal(TelemetryOpcode.Set, got.Opcode);
                Assert.Equal(2, got.Pin);
                Assert.Equal(1, got.Value);
            }
            finally
            {
                service.Dispose();
            }
        }
    }

    [Fact]
    public void RadioIdsMapToAndFromAddresses()
    {
        Assert.Equal(66051u, MototrboNetworkConfig.GetRadioIdFromAddress(IPAddress.Parse("12.1.2.3")));
        Assert.Equal(0u, MototrboNetworkConfig.GetRadioIdFromAddress(IPAddress.IPv6Loopback));
        // With the CAI networks unset the first octet is 0.
        Assert.Equal("0.1.2.3", MototrboNetworkConfig.GetPrivateAddress(66051));
        Assert.Equal("0.0.0.5", MototrboNetworkConfig.GetGroupAddress(5));
        // Out-of-range networks are refused and change nothing (no route is added on this host).
        Assert.False(MototrboNetworkConfig.SetRadioNetworkParams(IPAddress.Loopback, 127, 224));
        Assert.Equal("0.1.2.3", MototrboNetworkConfig.GetPrivateAddress(66051));
        // 40 data bytes and no ack data: 3 x 660 + 3 x 480 + 1500 + 60 + 60 ms.
        Assert.Equal(TimeSpan.FromMilliseconds(5040), MototrboNetworkConfig.RetryRate(40, 0));
    }
}
