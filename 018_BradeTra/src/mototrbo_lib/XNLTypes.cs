using System;

namespace mototrbo_lib
{
    /// <summary>
    /// XNL opcodes: the 16-bit big-endian value at offset 0 of every XNL packet. The numbers are
    /// the ones this library and the radio stand-in both use.
    /// </summary>
    public enum XNL_OPCODE : short
    {
        XNL_MASTER_STATUS_BRDCST = 0x02,
        XNL_DEVICE_AUTH_KEY_REQUEST = 0x04,
        XNL_DEVICE_AUTH_KEY_REPLY = 0x05,
        XNL_DEVICE_CONN_REQUEST = 0x06,
        XNL_DEVICE_CONN_REPLY = 0x07,
        XNL_DEVICE_SYSMAP_BRDCST = 0x09,
        XNL_DATA_MSG = 0x0B,
        XNL_DATA_MSG_ACK = 0x0C,
    }

    /// <summary>
    /// Protocol byte at offset 2: XNL control packets or XCMP data carried over XNL.
    /// </summary>
    public enum XNL_PROTOCOL_ID : byte
    {
        XNL_PROTO_XNL_CTRL = 0,
        XNL_PROTO_XCMP = 1,
    }

    /// <summary>
    /// Result byte of a device connection reply; any other value is a refusal.
    /// </summary>
    public enum XNL_RESULT_CODE : byte
    {
        XNL_FAILURE = 0,
        XNL_SUCCESS = 1,
    }

    public enum XNL_DEVICE_TYPE : byte
    {
        XNL_IP_PERIPHERAL = 2,
    }

    public enum XNL_AUTHENTICATION_INDEX : byte
    {
        XNL_IP_CAPABLE_PERIPHREAL = 0,
    }

    /// <summary>
    /// 12-bit XCMP opcodes, in the low bits of the 16-bit word after the XNL header (the top four
    /// bits carry XCMP_MESSAGE_TYPE). The numbers are the ones this library and the radio
    /// stand-in both use.
    /// </summary>
    public enum XCMP_OPCODES : short
    {
        XCMP_OPCODE_RSTATUS = 0x00E,
        XCMP_OPCODE_VERINFO = 0x00F,
        XCMP_OPCODE_SHUTDWN = 0x012,
        XCMP_OPCODE_TXPWRLVL = 0x062,
        XCMP_OPCODE_BUTTONCONFIG = 0x200,
        XCMP_OPCODE_DISPLAY = 0x401,
        XCMP_OPCODE_PUINPUT = 0x405,
        XCMP_OPCODE_KEY = 0x406,
        XCMP_OPCODE_EMG = 0x413,
        XCMP_OPCODE_MONITOR = 0x414,
        XCMP_OPCODE_CALLCTRL = 0x41E,
        XCMP_OPCODE_NAV = 0x41F,
        XCMP_OPCODE_MICCTRL = 0x40E,
        XCMP_OPCODE_SCAN = 0x40F,
        XCMP_OPCODE_CHZNSEL = 0x40D,
        XCMP_OPCODE_RRCTRL = 0x41C,
        XCMP_OPCODE_DEVINITSTS = 0x400,
    }

    /// <summary>
    /// One 5-byte entry of a device sysmap broadcast.
    /// </summary>
    public struct XNL_Sysmap
    {
        public UInt16 LogicalId;
        public UInt16 XNLAddr;
        public byte AuthIdx;
    }
}

namespace XCMP
{
    // XNLPacket.cs and XNLPacket_XCMP.cs name this namespace in a using; the XCMP types are in
    // mototrbo_lib.XCMP.
}
