// Stand-in for SlimDX (SlimDX.Multimedia, not served by NuGet): the wave format and a PCM WAV file reader.
using System;
using System.IO;
using System.Text;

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
    /// </summary>
    public class WaveStream : IDisposable
    {
        private readonly FileStream file;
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
            }
            catch
            {
                file.Dispose();
                throw;
            }
        }

        private static string ReadId(BinaryReader reader)
        {
            return Encoding.ASCII.GetString(reader.ReadBytes(4));
        }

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
