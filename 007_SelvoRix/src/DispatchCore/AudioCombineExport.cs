/*
 * Lays PCM WAV recordings that share one format (16-bit, mono, 11025 Hz) on a single timeline and
 * writes them mixed into one WAV. AddFile checks each file's format and stores its length together
 * with its wall-clock start time. GetExportList sorts the stored files and turns those start times
 * into offsets from the earliest one. It shrinks silent gaps to AudioPadding and, when overlap is
 * off, pushes overlapping files past the current end. Export sends each file's samples at its
 * offset into one AudioCombiner and writes the mixed result, and EstimatedSizeInBytes sizes the
 * same timeline.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using SlimDX.Multimedia;
using System.Collections;
using System.IO;
using DSPUtility;

namespace DispatchCore
{
    public class AudioCombineExport
    {
        /// <summary>
        /// The three options have private setters, so the constructor defaults (gap skipping on,
        /// overlap on, 0.2 s padding) are the only values ever used.
        /// </summary>
        private bool skipEmptyAudioSpace;
        private bool allowAudioOverlap;
        private TimeSpan audioPadding;

        private List<InputAudioFile> files = new List<InputAudioFile>();

        public AudioCombineExport()
        {
            this.SkipEmptyAudioSpace = true;
            this.AllowAudioOverlap = true;

            this.AudioPadding = TimeSpan.FromSeconds(0.2);
        }

        public bool SkipEmptyAudioSpace
        {
            get { return skipEmptyAudioSpace; }
            private set { skipEmptyAudioSpace = value; }
        }

        public bool AllowAudioOverlap
        {
            get { return allowAudioOverlap; }
            private set { allowAudioOverlap = value; }
        }

        public TimeSpan AudioPadding
        {
            get { return audioPadding; }
            private set { audioPadding = value; }
        }

        /// <summary>
        /// Throws a plain Exception for the first format field that doesn't match the export
        /// format, before the file is recorded, so a rejected file never reaches the list.
        /// </summary>
        public void AddFile(string audioFilePath, DateTime startTime)
        {
            using (WaveStream ws = new WaveStream(audioFilePath))
            {
                WaveFormat format = ws.Format;

                if (!(format.FormatTag == WaveFormatTag.Pcm))
                    throw new Exception("Wave format must be PCM");

                if (!(format.BitsPerSample == 16))
                    throw new Exception("Bits must be 16");

                if (!(format.SamplesPerSecond == 11025))
                    throw new Exception("Samples/Second must be 11025");

                if (!(format.Channels == 1))
                    throw new Exception("Channels must be 1");

                // Length is bytes divided by bytes per second. At 11025 Hz, 16-bit mono that is
                // 22050 bytes per second, so a 44100-byte data chunk gives 2 s.
                double totalTimeInSeconds = (double)ws.Length / (double)format.AverageBytesPerSecond;
                TimeSpan audioLength = TimeSpan.FromSeconds(totalTimeInSeconds);

                files.Add(new InputAudioFile(audioFilePath, startTime, audioLength));
            }
        }

        /// <summary>
        /// Counts only sample data, two bytes per sample, from zero to the latest file end in the
        /// export list. A timeline ending at 10 s gives 10 × 11025 × 2 = 220500 bytes. Throws when
        /// no file was added.
        /// </summary>
        public int EstimatedSizeInBytes()
        {
            TimeSpan earliest = TimeSpan.Zero;
            TimeSpan latest = GetExportList().Max(s =>s.StartTime + s.Length);
            double lengthSeconds = (latest - earliest).TotalSeconds;

            return (int)(lengthSeconds * 11025 * 2);
        }

        /// <summary>
        /// Writes the combined audio to exportPath as an 11025 Hz 16-bit mono WAV.
        /// </summary>
        public void Export(string exportPath)
        {
            //Instance needs to be reused between files to preserve volume transition
            DSPUtility.AudioCombiner combiner = new DSPUtility.AudioCombiner();

            foreach (ExportAudioFile exportFile in GetExportList())
            {
                AddAudioToStream(combiner, exportFile);
            }

            // Despite the name, this holds the mixed samples as normalized floats, and NormToRaw
            // turns them back into signed 16-bit data.
            float[] bytes = combiner.GetBytes();
            byte[] rawBytes = DSPUtility.AudioUtil.NormToRaw(bytes, 16);
            using (NAudio.Wave.WaveFileWriter writer = new NAudio.Wave.WaveFileWriter(exportPath, new NAudio.Wave.WaveFormat(11025, 16, 1)))
                writer.Write(rawBytes, 0, rawBytes.Length);
        }

        /// <summary>
        /// Reads each whole file into memory, so memory use grows with file length.
        /// </summary>
        private void AddAudioToStream(DSPUtility.AudioCombiner ac, ExportAudioFile exportFile)
        {
            using (WaveStream ws = new WaveStream(exportFile.Path))
            {
                //Audio is PCM16 => signed 16bit
                byte[] bytesRaw = new byte[ws.Length];
                ws.Read(bytesRaw, 0, bytesRaw.Length);

                //Converting bytes to floats to a normalized [-1, 1]
                float[] input = DSPUtility.AudioUtil.RawToNorm(bytesRaw, 16);

                //Calculate start location in float array
                int offset = (int)(exportFile.StartTime.TotalSeconds * ws.Format.SamplesPerSecond);
                // The offset counts samples and is truncated: a file placed at 3.4 s lands at 3.4
                // × 11025 = 37485.
                ac.Add(input, offset);
            }
        }

        /// <summary>
        /// Because this is an iterator, it runs only when enumerated, and only then throws on an
        /// empty list. Every enumeration re-sorts the files field in place and recomputes all
        /// offsets from scratch.
        /// </summary>
        private IEnumerable<ExportAudioFile> GetExportList()
        {
            if (files.Count <= 0)
                throw new Exception("No items to export");

            //Export files by playback order
            files = files.OrderBy(f => f.StartTime).ToList();

            TimeSpan exportTail = TimeSpan.Zero; //End position of the exported audio track

            // This value also acts as the running shift: when gaps are removed it grows, so every
            // later file moves earlier by the same amount.
            TimeSpan firstTimestamp = files[0].StartTime - DateTime.MinValue;

            foreach (InputAudioFile file in files)
            {
                //add padding if needed && clean empty space if needed
                TimeSpan startTime = file.StartTime - DateTime.MinValue - firstTimestamp;

                // Example with 0.2 s padding: a 3 s file at t0 becomes 0.2–3.2 s, and
                // firstTimestamp moves back 0.2 s. A file at t0+10 s then computes 10.2 s. The 7 s
                // gap minus the padding is added to firstTimestamp, and the file starts at 3.4 s,
                // 0.2 s after the previous end.
                if (startTime >= exportTail)
                {
                    if (SkipEmptyAudioSpace)
                    {
                        //remove the empty space between the export tail and this file
                        firstTimestamp += (startTime - exportTail) - this.AudioPadding;
                        startTime = exportTail + this.AudioPadding;
                    }
                }
                //Overlapped audio
                else if (!AllowAudioOverlap)
                {
                    // Without overlap the file is queued one padding after the current end.
                    // firstTimestamp is not shifted here, so later files keep their own computed
                    // start.
                    startTime = exportTail + this.AudioPadding;
                }

                //Check to see if we need to update our export tail
                if ((startTime + file.Length) > exportTail)
                {
                    exportTail = startTime + file.Length;
                }

                ExportAudioFile exportFile = new ExportAudioFile(file.Path, startTime, file.Length);

                yield return exportFile;
            }
        }
    }
}
