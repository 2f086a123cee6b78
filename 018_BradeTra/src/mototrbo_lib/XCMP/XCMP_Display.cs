/*
 * Converts display text to and from XCMP display messages. XCMP_DisplayReq serializes an update or
 * a close command. XCMP_DisplayBrdcst decodes received text and passes it to DisplayCommand, which
 * splits leading ESC [ … letter sequences into format entries and keeps printable plain text;
 * SetProperty then maps the 'm', 'S' and 'F' entries onto the font fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BradeTra.Payload;
using System.Net;
using FileLogLib;
using ValneTia.Common.ExtensionMethods;

namespace mototrbo_lib.XCMP
{
    /// <summary>
    /// Splits a display string into its leading escape sequences, keyed by their final letter, and
    /// the printable text after them.
    /// </summary>
    public struct DisplayCommand
    {
        public string PlainText;
        public Dictionary<char,DisplayFormat> formats;
        public DisplayCommand(string str)
        {
            PlainText = "";
            formats = new Dictionary<char, DisplayFormat>();
            // Only sequences at the very start are consumed; the first character that doesn't
            // begin ESC [ ends parsing. Example: ESC[1;27mESC[2SHello gives 'm' → 1,27 and 'S' →
            // 2, with PlainText Hello.
            while (str.Length >= 3 && str[0] == (char)27 && str[1] == '[')
            {
                int idx = FindFirstLetter(str,2);
                if (idx >= 0)
                {                    
                    DisplayFormat newReturnObj = new DisplayFormat();
                    newReturnObj.func = str[idx];
                    // Parameters are the text between '[' and the letter; pieces that don't parse
                    // as int, empty ones included, are dropped.
                    string propStr = str.Substring(2, idx - 2);
                    string[] props = propStr.Split(new char[] { ';' });

                    newReturnObj.props = new List<int>();
                    foreach (string s in props)
                    {
                        int prop = 0;
                        if (int.TryParse(s, out prop))
                        {
                            newReturnObj.props.Add(prop);
                        }
                    }
                    // A repeated letter keeps only its last sequence.
                    formats[newReturnObj.func] = newReturnObj;
                    str = str.Remove(0, idx + 1);
                }
                else
                {
                    // With no letter after '[' the escape stays in the text and goes through the
                    // cleanup below.
                    break;  
                }
            }
            str = str.Replace("\r", "");
            str = str.Replace("\n", "");
            str = str.Replace("\0", "");
            str = str.Trim();
            PlainText = str;
            PlainText = GetPrintableString(PlainText);
        }

        /// <summary>
        /// Returns the first index at or after startIdx where char.IsLetter holds, non-ASCII
        /// letters included, or -1 when there is none.
        /// </summary>
        private int FindFirstLetter(string str, int startIdx)
        {
            for (int idx = startIdx; idx < str.Length; idx++)
            {
                if (char.IsLetter(str[idx]))
                {
                    return idx;
                }
            }
            return -1;
        }

        /// <summary>
        /// Characters below 256 are kept unless char.IsControl is true for them, which drops ESC
        /// and other control codes; each character from 256 up becomes one space.
        /// </summary>
        private string GetPrintableString(string s)
        {
            string newStr = "";
            foreach (char c in s)
            {
                if((int)c < 256 && (int)c >= 0)
                {
                    if (!char.IsControl(c))
                    {
                        newStr += c;
                    }
                }
                else
                {
                    newStr += " ";
                }
            }
            return newStr;
        }

        /// <summary>
        /// True when none of 'm', 'S' or 'F' was seen, including text with no sequences at all.
        /// </summary>
        public bool IsCursorControl()
        {
            if (!formats.ContainsKey('m') &&  !formats.ContainsKey('S') && !formats.ContainsKey('F')) return true;
            return false;
        }
    }

    public class XCMP_DisplayReq : XNLPacket_XCMP
    {
        public DISPLAY_FUNCTION Function;
        public byte Token;
        public DISPLAY_REGION DisplayRegion;
        public UInt16 TimedDisplay;
        public byte PriorityClass;
        public CHAR_ENCODING CharEncoding;
        public string Text = "";

        public XCMP_DisplayReq()
        {
            XCMP_MessageType = XCMP_MESSAGE_TYPE.XCMP_REQUEST_MESSAGE;
            XCMP_OpcodeId = XCMP_OPCODES.XCMP_OPCODE_DISPLAY;
            this.Function = DISPLAY_FUNCTION.DISPLAY_FUNC_UPDATE;
            this.Token = 0xff;
            this.DisplayRegion = DISPLAY_REGION.PRIMARY;
            this.TimedDisplay = 0;
            this.PriorityClass = 5;
            this.CharEncoding = CHAR_ENCODING.SCS2;
        }

        public override byte[] GetBytes()
        {
            // A close command writes only function and token; with payload length 16, the rest of
            // the 28-byte packet stays zero.
            if (this.Function == DISPLAY_FUNCTION.DISPLAY_FUNC_CLOSE)
            {                
                this.XNL_PayloadLength = 16;
                byte[] bytes = base.GetBytes();
                ByteHelper.WriteByte(bytes, 14, (byte)this.Function);
                ByteHelper.WriteByte(bytes, 15, this.Token);                                
                return bytes;
            }
            else
            {                
                byte[] textBytes = System.Text.Encoding.BigEndianUnicode.GetBytes(Text);
                // 11 = 2-byte XCMP word + 9 fixed bytes at 14 to 22; e.g. Text "Hi" encodes as 4
                // bytes, giving payload 15, a 27-byte packet, and text at 23 to 26.
                this.XNL_PayloadLength = (ushort)(11 + textBytes.Length);
                byte[] bytes = base.GetBytes();
                ByteHelper.WriteByte(bytes, 14, (byte)this.Function);
                ByteHelper.WriteByte(bytes, 15, this.Token);
                ByteHelper.WriteByte(bytes, 16, (byte)this.DisplayRegion);
                ByteHelper.WriteInt16(bytes, 17, IPAddress.HostToNetworkOrder((Int16)this.TimedDisplay));
                ByteHelper.WriteByte(bytes, 19, this.PriorityClass);
                ByteHelper.WriteByte(bytes, 20, (byte)this.CharEncoding);                
                // The length field counts encoded bytes, two per UTF-16 unit, not characters.
                Int16 writeLength = IPAddress.HostToNetworkOrder((Int16)textBytes.Length);
                ByteHelper.WriteInt16(bytes, 21, writeLength);
                textBytes.CopyTo(bytes, 23);
                return bytes;
            }                        
        }        
    }

    public class XCMP_DisplayBrdcst : XNLPacket_XCMP
    {
        public DISPLAY_REGION    DisplayRegion;
        public CHAR_ENCODING     CharEncoding;
        public Int16 TextLen;
        public string Text = "";
        public string PlainText = "";
        public bool  FontBold = true;
        public bool IsCursorControl = false;
        public bool  FontInverted = false;
        public byte   FontSize = 0;
        public byte   FontAlign = 0;

        public XCMP_DisplayBrdcst(byte[] s) : base(s)
        {
            try
            {
                DisplayRegion = (DISPLAY_REGION)ByteHelper.ReadByte(s, 14);
                CharEncoding =  (CHAR_ENCODING)ByteHelper.ReadByte(s, 15);
                TextLen = (Int16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(s,16));
                string bstr = "";
                // SCS2 decodes as big-endian UTF-16 and ISO_LATIN as ISO-8859-1; any other
                // encoding leaves the text empty.
                if (CharEncoding == CHAR_ENCODING.SCS2)
                {
                    bstr = System.Text.Encoding.BigEndianUnicode.GetString(s.Crop(18));
                }
                else if (CharEncoding == CHAR_ENCODING.ISO_LATIN)
                {
                    bstr = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(s.Crop(18));
                }
                // Everything from the first NUL on is discarded.
                if(bstr.Contains("\0"))
                {
                    bstr = bstr.Substring(0, bstr.IndexOf((char)0));
                }
                this.Text = bstr;                
                DisplayCommand tempCommand = new DisplayCommand(Text);
                PlainText = tempCommand.PlainText;
                foreach (DisplayFormat format in tempCommand.formats.Values)
                {
                    SetProperty(format);
                }
                IsCursorControl = tempCommand.IsCursorControl();
            }
            catch
            {
                // Any exception is logged with the raw bytes as comma-separated decimals and the
                // Text so far. Fields set before the failure keep their values, and construction
                // still succeeds.
                string sarr = string.Join(",", (from b in s select b.ToString()).ToArray());
                FileLog.Error("XCMP_DisplayBrdcst Error:");
                FileLog.Error(sarr);
                FileLog.Error(this.Text);
            }
        }

        public override string ToString()
        {
            return DisplayRegion + " - " + Text;
        }

        private void SetProperty(DisplayFormat format)
        {
            // Bold only if parameter 1 is present, inverted unless 27 is present; e.g. 1;27 gives
            // bold and not inverted, while 0 gives not bold but inverted.
            if(format.func == 'm')
            {
                FontBold = format.props.Contains(1);
                FontInverted = !format.props.Contains(27);
            }
            else if(format.func == 'S')
            {
                // The first of 0, 1, 2 found wins, in that order; with none of them FontSize keeps
                // its value.
                if (format.props.Contains(0))
                    FontSize = 0;
                else if (format.props.Contains(1))
                    FontSize = 1;
                else if (format.props.Contains(2))
                    FontSize = 2;
            }else if(format.func == 'F')
            {
                // Same precedence as size, but with none of 0, 1, 2 the alignment resets to 0.
                if (format.props.Contains(0))
                    FontAlign = 0;
                else if (format.props.Contains(1))
                    FontAlign = 1;
                else if (format.props.Contains(2))
                    FontAlign = 2;
                else
                    FontAlign = 0;
            }
        }

        public override byte[] GetBytes() { return null; }

    }
}
