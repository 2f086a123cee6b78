/*
 * Transmit-power-level request, reply and broadcast at fixed offsets after the XCMP word. The
 * request writes an operation byte and a big-endian 16-bit level, and the reply reads result,
 * operation and level at 14 to 17.
 */
using System;
using System.Text;
using BradeTra.Payload;
using System.Net;
using ValneTia.Common.ExtensionMethods;

namespace mototrbo_lib.XCMP
{
    public class XCMP_PwrReq : XNLPacket_XCMP
    {
        public XCMP_PWR_OPERATION operation;
        public XCMP_PWR_LEVEL level;

        public XCMP_PwrReq()
        {
            this.XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            this.XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_TXPWRLVL;
        }

        public override byte[] GetBytes()
        {
            // 5 = 2-byte XCMP word + operation byte + 2-byte level.
            this.XNL_PayloadLength = 5;
            byte[] bytes = base.GetBytes();
            bytes[14] = (byte)operation;
            bytes.Write(15, IPAddress.HostToNetworkOrder((Int16)level));
            return bytes;
        }
    }
    
    public class XCMP_PwrRep : XNLPacket_XCMP
    {
        public XCMP_RESULT result = XCMP_RESULT.FAILURE;
        public XCMP_PWR_OPERATION operation;
        /// <summary>
        /// A reply built without bytes keeps level 0 and result FAILURE.
        /// </summary>
        public XCMP_PWR_LEVEL level = 0;

        public XCMP_PwrRep() { }

        public XCMP_PwrRep(byte[] s) : base(s)
        {
            result = (XCMP_RESULT)ByteHelper.ReadByte(s, 14);
            operation = (XCMP_PWR_OPERATION)ByteHelper.ReadByte(s, 15);
            level = (XCMP_PWR_LEVEL)(UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s,16));
        }

        public override byte[] GetBytes(){ return null; }
    }

    public class XCMP_PwrBrdcst : XNLPacket_XCMP
    {
        public XCMP_PWR_LEVEL level;
        public UInt16 res;

        public XCMP_PwrBrdcst(byte[] s)
            : base(s)
        {
            // Unlike the reply, the broadcast level is a single byte at offset 15, and byte 14 is
            // not read.
            level = (XCMP_PWR_LEVEL)(ByteHelper.ReadByte(s, 15));
        }

        public override byte[] GetBytes() { return null; }
    }
}
