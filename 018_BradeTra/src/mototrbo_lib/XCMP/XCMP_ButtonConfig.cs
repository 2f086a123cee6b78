/*
 * Builds and decodes button-configuration messages at fixed offsets after the 14 bytes of XNL
 * header and XCMP word. The request writes three bytes from offset 14, and the reply reads result
 * and function. The broadcast reads a function, a count and a struct size, then walks per-button
 * structures starting at offset 17.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BradeTra.Payload;
using System.Net;
using ValneTia.Common.ExtensionMethods;

namespace mototrbo_lib.XCMP
{
    public class XCMP_ButtonConfigReq : XNLPacket_XCMP
    {
        public XCMP_BUTTONCONFIG_FUNCTION Function;
        public byte NumOfButtons = 0;       // let's be 0!
        public byte ButtonInfoStructSize = 10;

        public XCMP_ButtonConfigReq() {
            this.XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            this.XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_BUTTONCONFIG;
        }

        public override byte[] GetBytes()
        {
            // 5 = 2-byte XCMP word plus function, count and struct size, so base.GetBytes returns
            // 17 bytes and offsets 14 to 16 exist.
            this.XNL_PayloadLength = 5;
            byte[] bytes = base.GetBytes();
            bytes[14] = (byte)Function;
            bytes[15] = (byte)NumOfButtons;
            bytes[16] = (byte)ButtonInfoStructSize;
            return bytes;
        }
    }

    public class XCMP_ButtonConfigRep : XNLPacket_XCMP
    {
        public XCMP_BUTTONCONFIG_RESULT Result;
        public XCMP_BUTTONCONFIG_FUNCTION Function;
        
        public XCMP_ButtonConfigRep(byte[] s) : base(s) {
            Result = (XCMP_BUTTONCONFIG_RESULT)s[14];
            Function = (XCMP_BUTTONCONFIG_FUNCTION)s[15];
            byte[] bytes = base.GetBytes();
        }

        public override byte[] GetBytes(){ return null; }
    }

    public class XCMP_ButtonConfigBrdcst : XNLPacket_XCMP
    {
        public XCMP_BUTTONCONFIG_FUNCTION Function;
        public byte NumOfButtons = 0;
        public byte ButtonInfoStructSize = 10;
        
        private List<ButtonInfo> ButtonInfoList;

        public XCMP_ButtonConfigBrdcst(byte[] s) : base(s) {
            Function = (XCMP_BUTTONCONFIG_FUNCTION)s[14];
            NumOfButtons = s[15];
            ButtonInfoStructSize = s[16];
            ButtonInfoList = new List<ButtonInfo>();
            for (int i = 0; i < NumOfButtons; i++) {
                // Stops once the 8 bytes read for entry i would run past the buffer; e.g. 40 bytes
                // with size 10 allows i = 0 (ends at 25) and i = 1 (ends at 35) but not i = 2
                // (45).
                if (17 + (ButtonInfoStructSize * i) + 8 > s.Length) {
                    break;
                }
                ButtonInfo buttonInfo;
                // Each field is a big-endian 16-bit value at entry offsets 0, 2 and 6.
                buttonInfo.ButtonIdentifier = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, 17 + (ButtonInfoStructSize * i)));
                buttonInfo.ShortPress = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, 17 + (ButtonInfoStructSize * i) + 2));
                buttonInfo.LongPress = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s, 17 + (ButtonInfoStructSize * i) + 6));
            }
        }

        public override byte[] GetBytes() { return null; }
    }    
}
