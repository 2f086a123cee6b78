/*
 * Builds radio status requests for a single condition and decodes the replies. In a reply, the
 * data after the result and condition bytes is read according to that condition.
 */
using System;
using System.Net;

namespace mototrbo_lib.XCMP
{
    public class XCMP_RStatusReq : XNLPacket_XCMP
    {
        public RSTATUS_CONDITIION Condition;

        public XCMP_RStatusReq()
        {
            XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_RSTATUS;
        }

        public override byte[] GetBytes()
        {
            XNL_PayloadLength = 3;

            byte[] baseBytes = base.GetBytes();
            baseBytes[14] = (byte)Condition;

            return baseBytes;
        }
    }
    public class XCMP_RStatusReply : XNLPacket_XCMP
    {
        public RSTATUS_CONDITIION Condition;
        public XCMP_RESULT Result = XCMP_RESULT.FAILURE;
        public float RSSI = 0.0f;
        public RSTATUS_SIGNALING_MODE SignalMode = RSTATUS_SIGNALING_MODE.ANALOG;
        public UInt32 MototrboId = 0;

        public XCMP_RStatusReply()
        {
        }

        public XCMP_RStatusReply(Byte[] s)
            : base(s)
        {
            Result = (XCMP_RESULT)(s[14]);
            Condition = (RSTATUS_CONDITIION)(s[15]);
            // Only RSSI, SIGNALING_MODE and MOTOTRBO_ID fill a field. For model number, serial
            // number or any other condition, RSSI, SignalMode and MototrboId keep their defaults.
            if (Condition == RSTATUS_CONDITIION.RSSI)
            {
                // BitConverter reads in host order and NetworkToHostOrder swaps as needed, so
                // bytes 16 and 17 are taken big-endian on any host and then treated as unsigned.
                // The scaling gives value/256 + 0.0005; for example, 256 becomes (256000 + 128) /
                // 256000 = 1.0005.
                short val = System.BitConverter.ToInt16(s, 16);
                UInt16 value = (UInt16)IPAddress.NetworkToHostOrder(val);
                RSSI = (((float)value * 1000.0f) + 128.0f) / 256000.0f;
            }
            else if (Condition == RSTATUS_CONDITIION.MODEL_NUMBER)
            {
            }
            else if (Condition == RSTATUS_CONDITIION.SERIAL_NUMBER)
            {
            }
            else if (Condition == RSTATUS_CONDITIION.SIGNALING_MODE)
            {
                SignalMode = (RSTATUS_SIGNALING_MODE)(s[16]);
            }
            else if (Condition == RSTATUS_CONDITIION.MOTOTRBO_ID)
            {
                // Bytes 16 to 19 form a big-endian 32-bit ID, so s needs at least 20 bytes here.
                int val = System.BitConverter.ToInt32(s, 16);
                MototrboId = (UInt32)(IPAddress.NetworkToHostOrder(val));
            }
        }

        public override byte[] GetBytes()
        {
            return null;
        }
    }

}
