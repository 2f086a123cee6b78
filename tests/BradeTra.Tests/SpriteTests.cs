/*
 * These tests build Sprite packets by hand and check how BradeTraPacketIO reads reports and writes
 * requests, how the signed varint readers keep the sign, how the UDP adapter exchanges packets on
 * loopback, and how the client state manager orders sends and filters reports.
 * AutonomousReportPayload builds one report payload that several tests reuse, and Packet wraps any
 * payload in a SpriteHeader with a chosen message type and transaction id. The tests cut that
 * payload short, flip a header byte or strip the fix to exercise the failure paths. The location
 * view test then reads the same payload back through LocationReportWrapper and checks the
 * converted units.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using BradeTra;
using BradeTra.Payload;
using MototrboProtocols;
using Xunit;

public class SpriteTests
{
    /// <summary>
    /// UTC fix time encoded into the shared payload and expected back unchanged as the view's
    /// EventTime.
    /// </summary>
    static readonly DateTime Fix = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);

    /// <summary>
    /// An autonomous report payload: unacked count 2, then one location record with log id 42,
    /// position 39.1,-84.5 fixed at Fix, 10.5 m/s, telemetry current 0x000C and changed 0x0004.
    /// </summary>
    static byte[] AutonomousReportPayload()
    {
        // Byte 0 is the unacked count (2) and byte 1 the log id (42); LocationReport parsing later
        // starts at offset 1 to skip the count.
        List<byte> b = new List<byte> { 2, 42, 0x87, 0x20 };
        // The converted latitude and longitude are appended most significant byte first.
        uint lat = SpriteConversions.Lat_Dbl_2_Spr(39.1), lon = SpriteConversions.Lon_Dbl_2_Spr(-84.5);
        b.AddRange(new[] { (byte)(lat >> 24), (byte)(lat >> 16), (byte)(lat >> 8), (byte)lat, (byte)(lon >> 24), (byte)(lon >> 16), (byte)(lon >> 8), (byte)lon });
        byte[] time = new byte[5];
        uint ix = 0;
        DateTime fix = Fix;
        // Encodes the fix time into exactly five bytes, advancing ix; a false return would mean
        // the buffer was too small.
        Assert.True(SpriteFormat.datetime(ref fix, time, 5, ref ix));
        b.AddRange(time);
        // The first two bytes hold the speed of 10.5 m/s; the next four are the current telemetry
        // 0x000C and the changed telemetry 0x0004.
        b.AddRange(new byte[] { 0x0A, 0x40, 0x00, 0x0C, 0x00, 0x04 });
        return b.ToArray();
    }

    static byte[] Packet(byte type, uint transactionId, byte[] payload)
    {
        // createPacketBytes puts the header with this message type and transaction id in front of
        // the payload.
        return new SpriteHeader { MessageType = type, TransactionID = transactionId }.createPacketBytes(payload);
    }

    [Fact]
    public void PacketCodecReadsReportsAndWritesRequests()
    {
        BradeTraPacketIO io = new BradeTraPacketIO();
        SpritePacket packet = io.ParsePacket(Packet(PacketID.AUTONOMOUS_REPORT_ID, 300, AutonomousReportPayload()));
        Assert.Equal(300u, packet.Header.TransactionID);
        AutonomousReport report = (AutonomousReport)packet.Payload;
        Assert.Equal(2u, report.UnackedCount);
        Assert.Single(report.LocationReports);
        Assert.Equal(42u, report.LocationReports[0].LogSequenceID);

        ReportAck ack = new ReportAck();
        ack.LogIDs.Add(42);
        ack.LogIDs.Add(300);
        byte[] ackBytes = io.CreatePacketFrom(ack, 7);
        // The header is parsed back to find TotalHeaderLength, the offset where the payload
        // starts.
        SpriteHeader header = SpriteHeader.parse(ackBytes, 0, (uint)ackBytes.Length);
        Assert.Equal(PacketID.REPORT_ACK_ID, header.MessageType);
        Assert.Equal(7u, header.TransactionID);
        // Two uintvars: 42, and 300 as 0x82 0x2C.
        Assert.Equal(new byte[] { 42, 0x82, 0x2C }, new ArraySegment<byte>(ackBytes, (int)header.TotalHeaderLength, 3));

        // A log retrieval asks for no report fields (one zero mask byte), then its search form.
        LogRetrievalRequest logs = new LogRetrievalRequest();
        logs.SearchForm.AddField(new MaxResultsField(5));
        byte[] logBytes = io.CreatePacketFrom(logs, 1);
        // The request ends with the search form, so its last three bytes are checked.
        Assert.Equal(new byte[] { 0, 0x20, 5 }, new ArraySegment<byte>(logBytes, logBytes.Length - 3, 3));

        ConfigurationGet get = new ConfigurationGet();
        get.ParameterIDs.Add(new ParamID(ParamID.PeriodicTimeInterval, 0));
        get.ParameterIDs.Add(new ParamID(ParamID.BundleTimer, 0));
        // A configuration get is written and read back; the two parameter ids come out as primary
        // ids 31 and 1, in the order they were added.
        ConfigurationGet back = (ConfigurationGet)((SpritePacket)io.ParsePacket(io.CreatePacketFrom(get, 1))).Payload;
        Assert.Equal(new uint[] { 31, 1 }, back.ParameterIDs.ConvertAll(p => p.PrimaryID));

        // A configuration set writes its own flags as one byte: commit is bit 0, revert bit 1.
        byte[] setBytes = io.CreatePacketFrom(new ConfigurationSet { RevertParams = true }, 1);
        // Only RevertParams is set, so only bit 1 is on and the flags byte is 0x02.
        Assert.Equal(0x02, setBytes[setBytes.Length - 1]);

        // A record cut short ends the list; a header with the wrong first byte is refused.
        byte[] cut = AutonomousReportPayload();
        // Dropping the last three bytes leaves the only record incomplete, so the report comes out
        // with no records rather than failing.
        Array.Resize(ref cut, cut.Length - 3);
        Assert.Empty(((AutonomousReport)io.ParsePacket(Packet(PacketID.AUTONOMOUS_REPORT_ID, 1, cut)).Payload).LocationReports);
        byte[] bad = Packet(PacketID.REPORT_ACK_ID, 1, new byte[] { 1 });
        // Flipping every bit of the first byte makes the header invalid, and parsing throws
        // SpriteProtocolException.
        bad[0] ^= 0xFF;
        Assert.Throws<SpriteProtocolException>(() => io.ParsePacket(bad));
    }

    [Fact]
    public void ImmediateRequestIsWrittenWithTheFieldsItCarries()
    {
        // A request for fields 1, 4 and 512 is read from a packet and written again.
        BradeTraPacketIO io = new BradeTraPacketIO();
        // The request payload is parsed into an object and written again; the test expects the
        // same two payload bytes back.
        object request = io.ParsePacket(Packet(PacketID.IMMEDIATE_REQUEST_ID, 3, new byte[] { 0x05, 0x02 })).Payload;
        byte[] written = io.CreatePacketFrom(request, 3);
        SpriteHeader header = SpriteHeader.parse(written, 0, (uint)written.Length);
        Assert.Equal(new byte[] { 0x05, 0x02 }, new ArraySegment<byte>(written, (int)header.TotalHeaderLength, written.Length - (int)header.TotalHeaderLength));
    }

    [Fact]
    public void SignedVarintsKeepTheirSign()
    {
        // -160 in the last two bytes of the buffer, and -37.5 as a signed float (an altitude).
        int value = 0;
        uint ix = 0;
        // The buffer length 2 bounds the read, and ix starts at 0.
        Assert.True(SpriteParse.sintvar(ref value, new byte[] { 0xC1, 0x20 }, 2, ref ix));
        Assert.Equal(-160, value);
        double altitude = 0;
        // ix is reset, because the previous read moved it past the bytes it consumed.
        ix = 0;
        Assert.True(SpriteParse.sfloatvar(ref altitude, new byte[] { 0x65, 0x40 }, 2, ref ix));
        Assert.Equal(-37.5, altitude);
    }

    [Fact]
    public void UdpAdapterReceivesAndSendsOnLoopback()
    {
        int port = TestNet.FreeUdpPort();
        // The adapter listens on a free loopback port; Open must come before any datagram is sent
        // to it.
        SpriteUDPAdapter adapter = new SpriteUDPAdapter(port);
        SpritePacket received = null;
        adapter.OnReceived += (sender, p) => received = p;
        adapter.Open();
        using (UdpClient unit = TestNet.Radio())
        {
            try
            {
                byte[] report = Packet(PacketID.AUTONOMOUS_REPORT_ID, 9, AutonomousReportPayload());
                unit.Send(report, report.Length, new IPEndPoint(IPAddress.Loopback, port));
                Assert.True(System.Threading.SpinWait.SpinUntil(() => received != null, 20000));
                // The parsed packet records the sender's endpoint, which is what a reply is
                // addressed to.
                Assert.Equal((IPEndPoint)unit.Client.LocalEndPoint, received.EndPoint);
                Assert.IsType<AutonomousReport>(received.Payload);

                ReportAck ack = new ReportAck();
                ack.LogIDs.Add(42);
                adapter.Send(new SpriteSendPacket((IPEndPoint)unit.Client.LocalEndPoint, ack, 9u, false));
                IPEndPoint from = null;
                byte[] sent = unit.Receive(ref from);
                // The adapter sends from the port it listens on.
                Assert.Equal(port, from.Port);
                SpriteHeader header = SpriteHeader.parse(sent, 0, (uint)sent.Length);
                Assert.Equal(PacketID.REPORT_ACK_ID, header.MessageType);
                Assert.Equal(9u, header.TransactionID);
                // 42 is below 128, so the log id is written as a single uintvar byte.
                Assert.Equal(42, sent[header.TotalHeaderLength]);
            }
            finally
            {
                adapter.Close();
            }
        }
    }

    [Fact]
    public void SchedulerSendsUrgentFirstThenRadiosInTurn()
    {
        // Addresses are only keys here; nothing is sent.
        IPAddress radio1 = MototrboNetworkConfig.GetPrivateIPAddress(1);
        IPAddress radio2 = MototrboNetworkConfig.GetPrivateIPAddress(2);
        // The scheduler is keyed by radio address; urgent items go first, then radios take turns
        // one item each, and NextPacket returns null once all queues are empty.
        SpriteClientStateManager<string> manager = new SpriteClientStateManager<string>();
        manager.QueueToSend(radio1, "1a");
        manager.QueueToSend(radio1, "1b");
        manager.QueueToSend(radio2, "2a");
        manager.QueueToSendImmediately("urgent");
        Assert.Equal(new[] { "urgent", "1a", "2a", "1b", null }, new[] { manager.NextPacket(), manager.NextPacket(), manager.NextPacket(), manager.NextPacket(), manager.NextPacket() });
        Assert.Throws<ArgumentNullException>(() => manager.QueueToSend(null, "x"));

        // Reports reach listeners with the radio's id; without an event time they are dropped
        // when a valid one is required.
        List<string> heard = new List<string>();
        manager.OnReceivedLocationReport += (id, r) => heard.Add(id + ":" + r.LogSequenceID);
        // With this set, a report that carries no event time never reaches listeners.
        manager.RequireValidEventTime = true;
        BradeTraPacketIO io = new BradeTraPacketIO();
        AutonomousReport withFix = (AutonomousReport)io.ParsePacket(Packet(PacketID.AUTONOMOUS_REPORT_ID, 1, AutonomousReportPayload())).Payload;
        // Unacked count 0, then a record with log id 43 that holds only a speed and no fix, so it
        // has no event time.
        AutonomousReport noFix = (AutonomousReport)io.ParsePacket(Packet(PacketID.AUTONOMOUS_REPORT_ID, 1, new byte[] { 0, 43, 0x04, 0x0A, 0x40 })).Payload;
        manager.ReceivedReportFrom(radio2, noFix);
        manager.ReceivedReportFrom(radio2, withFix);
        // Only the report with a fix gets through, tagged with radio id 2, which comes from
        // radio2's address.
        Assert.Equal(new[] { "2:42" }, heard);
    }

    [Fact]
    public void LocationReportViewConvertsUnits()
    {
        // Offset 1 skips the unacked-count byte so parsing starts at the record's log id.
        uint offset = 1;
        LocationReport report = LocationReport.Parse(AutonomousReportPayload(), 100, ref offset);
        LocationReportWrapper view = new LocationReportWrapper(report);
        Assert.Equal(Fix, view.EventTime);
        Assert.Equal(39.1f, view.LatLng.Value.X, 4);
        Assert.Equal(-84.5f, view.LatLng.Value.Y, 4);
        // 10.5 m/s times 3.6 gives 37.8 km/h.
        Assert.Equal(37.8, view.SpeedKPH.Value, 6);
        // The changed mask 0x0004 maps to SpriteInput1 alone; the current mask 0x000C adds bit
        // 0x0008, which maps to SpriteInput2.
        Assert.Equal(new[] { SpriteTelemetryEnum.SpriteInput1 }, view.ChangedTelemetryStates.GetState());
        Assert.Equal(new[] { SpriteTelemetryEnum.SpriteInput1, SpriteTelemetryEnum.SpriteInput2 }, view.CurrentTelemetryState.GetState());

        // Speed alone: no fix, so no time or position.
        offset = 0;
        LocationReportWrapper speedOnly = new LocationReportWrapper(LocationReport.Parse(new byte[] { 43, 0x04, 0x0A, 0x40 }, 4, ref offset));
        Assert.Null(speedOnly.EventTime);
        Assert.Null(speedOnly.LatLng);
        Assert.Equal(37.8, speedOnly.SpeedKPH.Value, 6);
        // A field beyond RSSI cannot be read.
        offset = 0;
        // A record that cannot be read returns null and leaves offset where it was.
        Assert.Null(LocationReport.Parse(new byte[] { 43, 0x80, 0x80, 0x01 }, 4, ref offset));
        Assert.Equal(0u, offset);
    }
}
