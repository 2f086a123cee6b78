using System;
using System.Collections.Generic;
using System.Text;

namespace MototrboProtocols
{
    /// <summary>
    /// One telemetry message, laid out as the sample frame in MototrboTelemetryService shows: a
    /// 2-byte header, a byte with the message type in its top 2 bits and the opcode in the low 6,
    /// the pin, the value, and, for the text opcodes, a length byte followed by that many bytes
    /// of UTF-16 text. Bytes after that are kept as Trailer.
    /// </summary>
    public class TelemetryPacket
    {
        public ushort Header = 0;
        public TelemetryMessageType MessageType = TelemetryMessageType.Individual;
        public TelemetryOpcode Opcode = TelemetryOpcode.QueryStatus;
        public byte Pin = 0;
        public byte Value = 0;
        public string Text = "";
        public byte[] Trailer = new byte[0];

        bool HasText
        {
            get { return Opcode == TelemetryOpcode.AnnonceStatusWithText; }
        }

        public static TelemetryPacket ParsePacket(byte[] data)
        {
            TelemetryPacket p = new TelemetryPacket();
            p.Header = (ushort)((data[0] << 8) | data[1]);
            p.MessageType = (TelemetryMessageType)(data[2] >> 6);
            p.Opcode = (TelemetryOpcode)(data[2] & 0x3F);
            p.Pin = data[3];
            p.Value = data[4];
            int pos = 5;
            if (p.HasText)
            {
                int len = data[pos++];
                p.Text = Encoding.Unicode.GetString(data, pos, len);
                pos += len;
            }
            p.Trailer = new byte[data.Length - pos];
            Array.Copy(data, pos, p.Trailer, 0, p.Trailer.Length);
            return p;
        }

        public byte[] Serialize()
        {
            List<byte> bytes = new List<byte>();
            bytes.Add((byte)(Header >> 8));
            bytes.Add((byte)Header);
            bytes.Add((byte)(((byte)MessageType << 6) | ((byte)Opcode & 0x3F)));
            bytes.Add(Pin);
            bytes.Add(Value);
            if (HasText)
            {
                byte[] text = Encoding.Unicode.GetBytes(Text);
                bytes.Add((byte)text.Length);
                bytes.AddRange(text);
            }
            bytes.AddRange(Trailer);
            return bytes.ToArray();
        }

        public override string ToString()
        {
            return MessageType + " " + Opcode + " pin=" + Pin + " value=" + Value + (HasText ? " text=" + Text : "");
        }
    }
}
