/*
 * Merges the recordings of many audio history events into one mono WAV file that uses the global
 * sample rate and bit depth. The constructor opens the output writer. Each ExportAudio call finds
 * the archived file for an event and appends only its sample data, decoding GSM 6.10 to PCM on the
 * way. Dispose must be called once at the end to close the writer, and calls after that have no
 * open stream to write to. Missing or unreadable source files add nothing and raise no error.
 */
using System;
using System.IO;
using System.Linq;

namespace DatabaseViewer
{
    public class CombineInSingleFileAudioExporter : IAudioExporter
    {
        private readonly DBManagerLib.DBManager dbManager;
        private readonly Stream newAudioFileStream;
        public CombineInSingleFileAudioExporter(DBManagerLib.DBManager dbManager, string dstFileName)
        {
            if (dbManager == null) throw new ArgumentNullException("dbManager");
            if (dstFileName == null) throw new ArgumentNullException("dstFileName");
            this.dbManager = dbManager;

            // Removes any earlier export so the output starts empty.
            if (File.Exists(dstFileName)) File.Delete(dstFileName);
            // Source bytes are appended unchanged apart from GSM decoding, so this single mono
            // format decides how every appended recording is read back.
            var waveFormat = new NAudio.Wave.WaveFormat(Shared.GlobalAudioSettings.AudioSettings.SamplesPerSecond, Shared.GlobalAudioSettings.AudioSettings.BitsPerSample, 1);
            newAudioFileStream = new NAudio.Wave.WaveFileWriter(dstFileName, waveFormat);
        }
        public void ExportAudio(TurboVUi.AudioHistoryEventV2 evt2)
        {
            string path = SelvoRix.DispatchController.GetDBPathFromAudioEvent(dbManager, evt2);
            CopyToNewFile(path, evt2.audio_id);
        }
        private void CopyToNewFile(string path, TurboVUi.AudioID aid)
        {
            // A path with no file behind it is skipped silently, so the merged file just lacks
            // that event.
            bool fileExist = File.Exists(path);
            if (fileExist)
            {
                // If a read or decode fails partway, the chunks already written stay in the
                // output.
                try
                {
                    using (NAudio.Wave.WaveFileReader reader = new NAudio.Wave.WaveFileReader(path))
                    {
                        // The buffer holds 1024 whole blocks, so frames are never split. For
                        // 16-bit mono, BlockAlign 2 gives a 2048-byte buffer.
                        byte[] buf = new byte[reader.BlockAlign * 1024];
                        int byteCnt = -1;
                        // Read returns 0 at the end of the data chunk, which ends the loop.
                        while ((byteCnt = reader.Read(buf, 0, buf.Length)) > 0)
                        {
                            // Copies only data bytes, so the source headers do not end up inside the
                            // merged audio; the archive's GSM 6.10 recordings are decoded to PCM first.
                            byte[] data = buf.Take(byteCnt).ToArray();
                            if (reader.WaveFormat.Encoding == NAudio.Wave.WaveFormatEncoding.Gsm610) data = TurboVUi.ConvertAudio.Decode(aid, data, TurboVUi.AudioFormatCompression.MSGSM610);
                            newAudioFileStream.Write(data, 0, data.Length);
                        }

                    }
                }
                catch (Exception) { } //Possibly corrupt/invalid wav file.
            }
        }
        public void Dispose()
        {
            // Closing the NAudio writer writes the final data lengths into the WAV header. Without
            // it the merged file's header stays incomplete.
            newAudioFileStream.Close();
            newAudioFileStream.Dispose();
        }
    }
}
