using System;
using System.Net;
using System.Windows.Forms;
using mototrbo_lib;
using mototrbo_lib.XCMP;
using RadioStandIn;
using Xunit;

/// <summary>
/// The radio test window and the XNL link against the radio stand-in on 127.0.0.1:8002 (the port
/// XNL_Layer connects to). One class, so the stand-in's port is used by one test at a time.
/// </summary>
public class RadioLinkTests
{
    /// <summary>
    /// Form1 reads its address from the RadioIP setting, so the setting is changed before the form
    /// is created.
    /// </summary>
    [Fact]
    public void WindowOpensAndReachesStandInRadioButPlaceholderKeyStopsHandshake()
    {
        // The exe's setting points the window at the radio; here, as in RadioTest.exe.config, at
        // the stand-in. (The test host does not read this assembly's config under Mono.)
        Type settings = typeof(Form1).Assembly.GetType("mototrbo_lib.Properties.Settings");
        // Default is a static property, so it is read with a null target.
        object defaults = settings.GetProperty("Default").GetValue(null);
        // Writing through the string indexer sets the setting by name; the next line reads it back
        // through the typed RadioIP property to prove the change took.
        settings.GetProperty("Item", new[] { typeof(string) }).SetValue(defaults, "127.0.0.1", new object[] { "RadioIP" });
        Assert.Equal("127.0.0.1", settings.GetProperty("RadioIP").GetValue(defaults));
        // The handshake outcome checked below depends on XNL_Layer.LicenseKey holding exactly this
        // value.
        Assert.Equal("YOUR_XNL_LICENSE_KEY", XNL_Layer.LicenseKey);

        // The Radio listens on port 8002 before the form is shown, so the window's first connect
        // finds it; the form is disposed before the Radio.
        using (Radio radio = new Radio(8002))
        using (Form1 form = new Form1())
        {
            form.Show();
            // A nonzero AuthKeyRequests shows the window's link reached the Radio and began the
            // handshake; it is polled because the link runs apart from the test thread.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => radio.AuthKeyRequests > 0, 30000));
            // The placeholder is no key: the challenge cannot be enciphered, no request follows.
            System.Threading.Thread.Sleep(500);
            // The count is read only after the pause, so a late request would have had time to
            // arrive.
            Assert.Equal(0, radio.RefusedConnRequests);
            form.Close();
        }
    }
}

/// <summary>
/// Each request's encoding is checked against fixed byte offsets, and each reply against what the
/// Radio echoes back.
/// </summary>
public class XnlXcmpCodecTests
{
    [Fact]
    public void XnlHeaderAndAckRoundTrip()
    {
        XCMP_KeyReq req = new XCMP_KeyReq { KeyFunction = KEY_FUNCTION.KEY_UP, ModeOfOperation = KEY_MODE_OF_OPERATION.MODE_VOICE };
        req.XNL_DstAddr = 6;
        req.XNL_SrcAddr = 0x0102;
        req.XNL_TransId = 0x1205;
        req.XNL_Flags = 3;
        byte[] bytes = req.GetBytes();
        // 16 bytes is a 12-byte XNL header plus the payload of 4: two XCMP opcode bytes, the key
        // function and the mode.
        Assert.Equal(16, bytes.Length);

        // For a data message carrying the XCMP protocol, CreatePacket returns an XNLPacket_XCMP,
        // which is why the cast holds.
        XNLPacket_XCMP parsed = (XNLPacket_XCMP)XNLPacket.CreatePacket(bytes);
        Assert.Equal(XNL_OPCODE.XNL_DATA_MSG, parsed.XNL_Opcode);
        Assert.Equal(XNL_PROTOCOL_ID.XNL_PROTO_XCMP, parsed.XNL_Protocol_id);
        Assert.Equal((ushort)6, parsed.XNL_DstAddr);
        Assert.Equal((ushort)0x0102, parsed.XNL_SrcAddr);
        Assert.Equal((ushort)0x1205, parsed.XNL_TransId);
        // GetBytes computed the payload length from the request's fields; it was never set by
        // hand.
        Assert.Equal((ushort)4, parsed.XNL_PayloadLength);
        Assert.Equal(XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE, parsed.XCMP_MessageType);
        Assert.Equal(XCMP_OPCODES.XCMP_OPCODE_KEY, parsed.XCMP_OpcodeId);
        // Equal bytes after a parse and re-encode show that every header and payload field
        // survives the round trip.
        Assert.Equal(bytes, parsed.GetBytes());

        // The ack is addressed back to the request's source, 0x0102, and keeps its transaction id,
        // so the sender can match it.
        XNLPacket ack = parsed.CreateAck();
        Assert.Equal(XNL_OPCODE.XNL_DATA_MSG_ACK, ack.XNL_Opcode);
        Assert.Equal((ushort)0x0102, ack.XNL_DstAddr);
        Assert.Equal((ushort)0x1205, ack.XNL_TransId);
        // An ack is just the 12-byte header, with no payload.
        Assert.Equal(12, ack.GetBytes().Length);

        // An opcode the layer does not know gives no packet.
        Assert.Null(XNLPacket.CreatePacket(new byte[] { 0x7F, 0x7F, 0, 0 }));
    }

    /// <summary>
    /// Runs a request through Radio.XcmpReply, which answers with two frames: an ack first, then an
    /// XCMP reply with the same opcode. The reply's raw bytes go to the typed reply constructors.
    /// </summary>
    static byte[] Reply(XNLPacket_XCMP request)
    {
        byte[][] answer = Radio.XcmpReply(request.GetBytes());
        XNLPacket ack = XNLPacket.CreatePacket(answer[0]);
        Assert.Equal(XNL_OPCODE.XNL_DATA_MSG_ACK, ack.XNL_Opcode);
        XNLPacket_XCMP reply = (XNLPacket_XCMP)XNLPacket.CreatePacket(answer[1]);
        Assert.Equal(XCMP_MESSAGE_TYPE.XCMP_REPLY_MESSAGE, reply.XCMP_MessageType);
        Assert.Equal(request.XCMP_OpcodeId, reply.XCMP_OpcodeId);
        // The layer and Mototrbo_Radio parse replies from GetBytes() or from bytes alike.
        Assert.Equal(reply.bytes, reply.GetBytes());
        return reply.bytes;
    }

    [Fact]
    public void WindowAndRadioRequestsParseFromTheRadiosReplies()
    {
        // The reply echoes the requested key function, DEKEY.
        XCMP_KeyRep key = new XCMP_KeyRep(Reply(new XCMP_KeyReq { KeyFunction = KEY_FUNCTION.DEKEY, ModeOfOperation = KEY_MODE_OF_OPERATION.MODE_VOICE }));
        Assert.Equal(XCMP_RESULT.SUCCESS, key.Result);
        Assert.Equal(KEY_FUNCTION.DEKEY, key.KeyFunction);

        XCMP_MicControlReq micReq = new XCMP_MicControlReq { Function = XCMP_MICCTRL_FUNCTION.MIC_SELECT, GainFactorOffset = 0xff, MicType = XCMP_MICCTRL_MIC_TYPE.MIC_EXTERNAL, SigType = XCMP_MICCTRL_SIG_TYPE.SIG_TYPE_DIGITAL };
        XCMP_MicControlRep mic = new XCMP_MicControlRep(Reply(micReq));
        Assert.Equal(XCMP_MICCTRL_MIC_TYPE.MIC_EXTERNAL, mic.MicType);
        Assert.Equal(XCMP_MICCTRL_SIG_TYPE.SIG_TYPE_DIGITAL, mic.SigType);
        // The mic reply carries back the type, signal type and gain offset that were sent.
        Assert.Equal(0xff, mic.GainFactorOffset);

        // The window's menu listing: the count query's reply sets how many items to ask for.
        XCMP_NavReq countReq = new XCMP_NavReq { NavFunction = NAV_FUNCTION.QUERY_NUM_ITEMS, NavDisplayMode = NAV_DISPLAY_MODE.MENU, ItemId = (NAV_MENU_LIST_OPTIONS)6 };
        // The count query names menu item 6 and gets 3 back; that 3 then becomes the Count for the
        // list query, just as the window lists its menu.
        XCMP_NavRep count = new XCMP_NavRep(Reply(countReq));
        Assert.Equal(3, count.NumItems);
        Assert.Equal((NAV_MENU_LIST_OPTIONS)6, count.ItemId);
        XCMP_NavRep list = new XCMP_NavRep(Reply(new XCMP_NavReq { NavFunction = NAV_FUNCTION.QUERY_LIST_ITEMS, NavDisplayMode = NAV_DISPLAY_MODE.LIST, Count = (byte)count.NumItems }));
        Assert.Equal(NAV_FUNCTION.QUERY_LIST_ITEMS, list.NavFunction);
        Assert.Equal(3, list.NumItems);

        // The emergency options value 0x0102 comes back unchanged as Option.
        XCMP_EmergencyReply emg = new XCMP_EmergencyReply(Reply(new XCMP_EmergencyReq { Options = 0x0102 }));
        Assert.Equal(XCMP_EMERGENCY_RESULT.SUCCESS, emg.Result);
        Assert.Equal((ushort)0x0102, emg.Option);

        // The reply carries back the same 16-bit level value that was sent.
        XCMP_PwrRep pwr = new XCMP_PwrRep(Reply(new XCMP_PwrReq { level = (XCMP_PWR_LEVEL)0x0203 }));
        Assert.Equal((XCMP_PWR_LEVEL)0x0203, pwr.level);

        XCMP_RStatusReply id = new XCMP_RStatusReply(Reply(new XCMP_RStatusReq { Condition = RSTATUS_CONDITIION.MOTOTRBO_ID }));
        // A MOTOTRBO id status query returns the Radio's own RadioId.
        Assert.Equal(Radio.RadioId, id.MototrboId);

        XCMP_VerInfoRep ver = new XCMP_VerInfoRep(Reply(new XCMP_VerInfoReq { VerType = XCMP_VERINFO_TYPE.VERINFO_HOST_SOFTWARE }));
        // FirmwareVersion formats the raw version value as the text shown here.
        Assert.Equal("R01.00.00", new FirmwareVersion(ver.Value).ToString());

        // The zone step of 2 and channel step of 5 come back as Zone 2 and Channel 5.
        XCMP_ChannelZoneSelRep zone = new XCMP_ChannelZoneSelRep(Reply(new XCMP_ChannelZoneSelReq { ZoneStep = 2, ChanStep = 5 }));
        Assert.Equal((ushort)2, zone.Zone);
        Assert.Equal((ushort)5, zone.Channel);

        XCMP_CallControlReq call = new XCMP_CallControlReq { CallType = XCMP_CALLCTRL_CALLTYPE.GROUP_CALL, GroupIds = new uint[] { 0x010203 } };
        call.remoteAddr.Addr = 0x0A0B0C;
        // The checked segment starts at offset 16. The 3-byte id 0x0A0B0C is written big-endian as
        // 0A 0B 0C, and the group 0x010203 as 01 02 03.
        byte[] callBytes = call.GetBytes();
        // Type, size, the 3-byte id, 2 unwritten bytes, the group list size, then the group id.
        Assert.Equal(new byte[] { (byte)XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOTRBO_ID, 3, 0x0A, 0x0B, 0x0C, 0, 0, 3, 1, 2, 3 }, new ArraySegment<byte>(callBytes, 16, 11));
        Assert.Equal(XCMP_RESULT.SUCCESS, new XCMP_CallControlRep(Reply(call)).result);

        // A close request encodes its function at offset 14, followed by 0xff at 15.
        byte[] close = new XCMP_DisplayReq { Function = DISPLAY_FUNCTION.DISPLAY_FUNC_CLOSE }.GetBytes();
        Assert.Equal(new byte[] { (byte)DISPLAY_FUNCTION.DISPLAY_FUNC_CLOSE, 0xff }, new ArraySegment<byte>(close, 14, 2));
        XCMP_DisplayReq text = new XCMP_DisplayReq { Text = "Hi" };
        byte[] textBytes = text.GetBytes();
        // From offset 21, the text comes as a 2-byte length of 4, then "Hi" in UTF-16 big-endian:
        // two characters of two bytes each.
        Assert.Equal(new byte[] { 0, 4, 0, (byte)'H', 0, (byte)'i' }, new ArraySegment<byte>(textBytes, 21, 6));
    }

    [Fact]
    public void BroadcastsParse()
    {
        // A call start broadcast: group call in progress from MOTOTRBO id 0x000102 to group 7.
        XNLPacket_XCMP head = new XNLPacket_XCMP { XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_BROADCAST_MESSAGE, XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_CALLCTRL };
        // 15 is the 2 opcode bytes plus the 13 data bytes copied at 14: type and state (2),
        // address type, size, 3-byte id and 2 spare bytes (7), list size (1) and one 3-byte group.
        head.XNL_PayloadLength = 2 + 2 + 7 + 1 + 3;
        // The frame is 12 + 15 = 27 bytes long, so the 13 bytes copied at offset 14 fill it
        // exactly to the end.
        byte[] b = head.GetBytes();
        new byte[] { (byte)XCMP_CALLCTRL_CALLTYPE.GROUP_CALL, (byte)XCMP_CALLCTRL_CALLSTATE.CALL_IN_PROGRESS, (byte)XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOTRBO_ID, 3, 0, 1, 2, 0, 0, 3, 0, 0, 7 }.CopyTo(b, 14);
        XCMP_CallControlBrdcst call = (XCMP_CallControlBrdcst)new XCMP_CallControlBrdcst(b);
        Assert.Equal(XCMP_CALLCTRL_CALLSTATE.CALL_IN_PROGRESS, call.CallState);
        Assert.Equal(XCMP_CALLCTRL_REMOTE_ADDR_TYPE.MOTOROLA, call.remoteAddr.AddrType);
        // The id bytes 00 01 02 read big-endian as 0x102, and the group bytes 00 00 07 as 7.
        Assert.Equal(0x102u, call.remoteAddr.Addr);
        Assert.Equal(new uint[] { 7 }, call.GroupIds);

        // Display text with format escapes: bold, size 2, centred.
        byte[] text = System.Text.Encoding.BigEndianUnicode.GetBytes("\u001b[1;27m\u001b[2S\u001b[1FZone 1\0");
        // The header is reused, with its opcode and payload length changed, to build a display
        // broadcast.
        head.XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_DISPLAY;
        // This is 2 opcode bytes, 4 bytes at offsets 14 to 17 (region, encoding and two left as
        // GetBytes made them), then the text from 18.
        head.XNL_PayloadLength = (ushort)(2 + 4 + text.Length);
        b = head.GetBytes();
        b[14] = (byte)DISPLAY_REGION.PRIMARY;
        b[15] = (byte)CHAR_ENCODING.SCS2;
        text.CopyTo(b, 18);
        XCMP_DisplayBrdcst display = new XCMP_DisplayBrdcst(b);
        // PlainText drops the format escapes and the trailing NUL, and the escapes set the font
        // properties checked next.
        Assert.Equal("Zone 1", display.PlainText);
        Assert.True(display.FontBold);
        Assert.False(display.FontInverted);
        Assert.Equal(2, display.FontSize);
        Assert.Equal(1, display.FontAlign);
        Assert.False(display.IsCursorControl);
    }

    /// <summary>
    /// With ISO_LATIN as the encoding byte, the text is decoded one byte per character rather than
    /// as UTF-16, so the single byte for é comes through intact.
    /// </summary>
    [Fact]
    public void IsoLatinDisplayTextKeepsAccentedLetters()
    {
        byte[] text = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes("Caf\u00e9 2\0");
        XNLPacket_XCMP head = new XNLPacket_XCMP { XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_BROADCAST_MESSAGE, XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_DISPLAY };
        head.XNL_PayloadLength = (ushort)(2 + 4 + text.Length);
        byte[] b = head.GetBytes();
        b[14] = (byte)DISPLAY_REGION.PRIMARY;
        b[15] = (byte)CHAR_ENCODING.ISO_LATIN;
        text.CopyTo(b, 18);
        Assert.Equal("Caf\u00e9 2", new XCMP_DisplayBrdcst(b).PlainText);
    }
}
