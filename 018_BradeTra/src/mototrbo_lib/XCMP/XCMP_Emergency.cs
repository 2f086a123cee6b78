/*
 * Emergency request, reply and broadcast messages at fixed offsets after the XCMP word. The
 * request writes a function byte and big-endian 16-bit options. The reply reads result, function
 * and option back from the same kind of layout, and the broadcast reads a status byte followed by
 * a remote address structure.
 */
using System;
using System.Text;
using mototrbo_lib;
using System.Net;
using BradeTra.Payload;
using ValneTia.Common.ExtensionMethods;

namespace mototrbo_lib.XCMP
{
    public class XCMP_EmergencyReq : XNLPacket_XCMP
    {
        public XCMP_EMERGENCY_FUNC Func;
        public UInt16 Options;

        public XCMP_EmergencyReq()
        {
            XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_EMG;
            Options = 0;
        }

        public override byte[] GetBytes()
        {
            // 5 = 2-byte XCMP word + function byte + 2-byte options, so the packet is 17 bytes and
            // offsets 14 to 16 are written.
            this.XNL_PayloadLength = 5;
            byte[] bytes = base.GetBytes();

            ByteHelper.WriteByte(bytes, 14,(byte)Func);
            ByteHelper.WriteInt16(bytes, 15, IPAddress.HostToNetworkOrder((Int16)Options));                       
            return bytes;
        }

    }

    public class XCMP_EmergencyReply : XNLPacket_XCMP
    {
        /// <summary>
        /// A reply made with the parameterless constructor reads nothing and keeps FAILURE.
        /// </summary>
        public XCMP_EMERGENCY_RESULT Result = XCMP_EMERGENCY_RESULT.FAILURE;
        public XCMP_EMERGENCY_FUNC Func;
        public UInt16 Option;

        public XCMP_EmergencyReply() { }

        public XCMP_EmergencyReply(byte[] s) : base(s)
        {
            Result  = (XCMP_EMERGENCY_RESULT)ByteHelper.ReadByte(s, 14);
            Func = (XCMP_EMERGENCY_FUNC)ByteHelper.ReadByte(s, 15);           
            Option = (UInt16) IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, 16));
        }

        public override byte[] GetBytes(){ return null; }
    }

    public class XCMP_EmergencyBrdcst : XNLPacket_XCMP
    {
        public XCMP_EMERGENCY_STATUS Status;
        public RemoteAddressStruct RemoteAddress = new RemoteAddressStruct();

        public XCMP_EmergencyBrdcst(byte[] s) : base(s)
        {
            Status = (XCMP_EMERGENCY_STATUS)ByteHelper.ReadByte(s, 14);
            // The address structure's own Parse reads from offset 15 onward.
            RemoteAddress.Parse(s, 15);
        }

        public override byte[] GetBytes(){ return null; }
    }
}
