// Stand-in for SlimDX (SlimDX.Multimedia, not served by NuGet): the wave format and a WAV file reader.
using System;
using System.IO;
using System.Text;
using AudioCodecManager;

namespace SlimDX.Multimedia
{
    public enum WaveFormatTag : short
    {
        Pcm = 1
    }

    public class WaveFormat
    {
        public WaveFormatTag FormatTag { get; set; }
        public short Channels { get; set; }
        public int SamplesPerSecond { get; set; }
        public int AverageBytesPerSecond { get; set; }
        public short BlockAlignment { get; set; }
        public short BitsPerSample { get; set; }
    }

    /// <summary>
    /// Reads the format chunk and the data chunk of a RIFF WAVE file; Length and Read cover the data only.
    /// A GSM 6.10 file (what the console's archive records) reads as the 16-bit PCM it decodes to,
    /// through the Audio Compression Manager (003), so that DirectSound buffers can take it.
    /// </summary>
    public class WaveStream : IDisposable
    {
        private const short Gsm610 = 49;
        private Stream file;
        private long dataStart;

        public WaveFormat Format { get; private set; }
        public long Length { get; private set; }

        public WaveStream(string path)
        {
            file = File.OpenRead(path);
            try
            {
                BinaryReader reader = new BinaryReader(file);
                if (ReadId(reader) != "RIFF")
                    throw new InvalidDataException("Not a RIFF file: " + path);
                reader.ReadInt32();
                if (ReadId(reader) != "WAVE")
                    throw new InvalidDataException("Not a WAVE file: " + path);
                while (file.Position + 8 <= file.Length)
                {
                    string id = ReadId(reader);
                    int size = reader.ReadInt32();
                    long next = file.Position + size + (size & 1);
                    if (id == "fmt ")
                    {
                        Format = new WaveFormat();
                        Format.FormatTag = (WaveFormatTag)reader.ReadInt16();
                        Format.Channels = reader.ReadInt16();
                        Format.SamplesPerSecond = reader.ReadInt32();
                        Format.AverageBytesPerSecond = reader.ReadInt32();
                        Format.BlockAlignment = reader.ReadInt16();
                        Format.BitsPerSample = reader.ReadInt16();
                    }
                    else if (id == "data")
                    {
                        dataStart = file.Position;
                        Length = Math.Min(size, file.Length - dataStart);
                        break;
                    }
                    file.Position = next;
                }
                if (Format == null || dataStart == 0)
                    throw new InvalidDataException("No fmt or data chunk: " + path);
                if ((short)Format.FormatTag == Gsm610)
                    DecodeGsm(reader.ReadBytes((int)Length));
            }
            catch
            {
                file.Dispose();
                throw;
            }
        }

        private void DecodeGsm(byte[] gsm)
        {
            ACM_Native.WaveFormatEx pcm = new ACM_Native.WaveFormatEx();
            pcm.wFormatTag = (short)WaveFormatTag.Pcm;
            pcm.nChannels = 1;
            pcm.nSamplesPerSec = Format.SamplesPerSecond;
            pcm.wBitsPerSample = 16;
            pcm.nBlockAlign = 2;
            pcm.nAvgBytesPerSec = 2 * pcm.nSamplesPerSec;
            byte[] decoded;
            using (ACMConvertStream converter = new ACMConvertStream(ACM.FormatSuggest(pcm, (ushort)Gsm610), pcm))
            {
                decoded = converter.ConvertData(gsm) ?? new byte[0];
            }
            Format = new WaveFormat { FormatTag = WaveFormatTag.Pcm, Channels = 1, SamplesPerSecond = pcm.nSamplesPerSec, AverageBytesPerSecond = pcm.nAvgBytesPerSec, BlockAlignment = 2, BitsPerSample = 16 };
            file.Dispose();
            file = new MemoryStream(decoded);
            dataStart = 0;
            Length = decoded.Length;
        }

        private static string ReadId(BinaryReader reader)
        {
            return Encoding.ASCII.GetString(reader.ReadBytes(4));
        }

        /// <summary>
        /// Only Read is offered: SlimDX's WaveStream is a Stream with Position and Seek, but here
        /// the data can be read only once, from its start to its end.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            count = (int)Math.Min(count, dataStart + Length - file.Position);
            return count > 0 ? file.Read(buffer, offset, count) : 0;
        }

        public void Dispose()
        {
            file.Dispose();
        }
    }
}
