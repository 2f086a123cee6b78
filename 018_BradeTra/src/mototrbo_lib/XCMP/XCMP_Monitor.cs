/*
 * Packet types for the XCMP monitor exchange. The request is serialised with func and type at
 * bytes 14 and 15. The reply is decoded from bytes 14–17 and the broadcast from bytes 14–15, and
 * these two return null from GetBytes.
 */
using System.Text;
using System.Net.Sockets;

namespace mototrbo_lib.XCMP
{
    public class XCMP_MonitorReq : XNLPacket_XCMP
    {
        public XCMP_MONITOR_FUNC func;  
        public XCMP_MONITOR_TYPE type;  

        public XCMP_MonitorReq()
        {
            XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_MONITOR;
        }

        public override byte[] GetBytes()
        {
            // Assigned before base.GetBytes() runs. func and type are then written over bytes 14
            // and 15 of the buffer it returns, each enum cut to one byte.
            XNL_PayloadLength = 4;
            byte[] buf = base.GetBytes();
            buf[14] =(byte) func;
            buf[15] = (byte) type;
            return buf;
        }
    }

    public class XCMP_MonitorRep : XNLPacket_XCMP
    {
        /// <summary>
        /// Starts as FAILURE, so a reply made with the empty constructor does not report success
        /// unless result is set.
        /// </summary>
        public XCMP_RESULT result = XCMP_RESULT.FAILURE;
        public XCMP_MONITOR_FUNC func;
        public XCMP_MONITOR_STATE state;
        public XCMP_MONITOR_TYPE type;

        public XCMP_MonitorRep()
            : base()
        {
        }
        /// <summary>
        /// The base constructor parses s first; s needs at least 18 bytes for the reads at offsets
        /// 14–17.
        /// </summary>
        public XCMP_MonitorRep(byte[] s) : base(s)
        {
            result = (XCMP_RESULT)ByteHelper.ReadByte(s, 14);
            func = (XCMP_MONITOR_FUNC)ByteHelper.ReadByte(s, 15);
            state = (XCMP_MONITOR_STATE)ByteHelper.ReadByte(s, 16);
            type = (XCMP_MONITOR_TYPE)ByteHelper.ReadByte(s, 17);
        }

        public override byte[] GetBytes()
        {
            return null;
        }
    }

    public class XCMP_MonitorBrdcst : XNLPacket_XCMP
    {
        public XCMP_MONITOR_STATE state;
        public XCMP_MONITOR_TYPE type;
        /// <summary>
        /// state and type are single bytes at offsets 14 and 15, after the base header is parsed
        /// from the same array.
        /// </summary>
        public XCMP_MonitorBrdcst(byte[] s)
            : base(s)
        {
            state = (XCMP_MONITOR_STATE)ByteHelper.ReadByte(s, 14);
            type = (XCMP_MONITOR_TYPE)ByteHelper.ReadByte(s, 15);
        }

        public override byte[] GetBytes()
        {
            return null;
        }
    }
}
