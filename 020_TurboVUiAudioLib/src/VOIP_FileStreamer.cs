/*
 * Loads a whole WAV file into memory as PCM and feeds it out in timed chunks on a background
 * thread, as if it were a live audio stream. GSM 6.10 files are first converted through ACM into
 * 11025 Hz 16-bit mono PCM. Each chunk is raised through OnFileStreamerNewData with a packet
 * counter and the fractional position. OnFileStreamerStateChange fires when the state switches
 * between STREAMING and IDLE. A static table maps each AudioID to its latest streamer, so callers
 * can stop it or seek it by id.
 */
using System;
using System.Text;
using TurboVUi;
using Shared;
using AudioCodecManager;
using NAudio.Wave;
using System.Threading;
using System.Collections;

using FileLogLib;

namespace TurboVUiAudioLib
{
    public class VOIP_FileStreamer
    {
        public AudioID audioId = new AudioID();
        uint recordingPosition = 0;
        public FILESTREAMERSTATE state = FILESTREAMERSTATE.IDLE;
        int packetCounter = 0;
        bool IsStreaming = false;
        volatile Thread streamerThread = null;

        public event OnFileStreamerNewDataDel OnFileStreamerNewData;
        public event OnFileStreamerStateChangeDel OnFileStreamerStateChange;
        

        /// <summary>
        /// Shared across all instances and locked on itself; a new streamer with the same id
        /// replaces the earlier entry.
        /// </summary>
        static Hashtable fileStreamsHash = new Hashtable();  
        byte[] pcmData = null;

        public WaveFormat waveFormat;

        public VOIP_FileStreamer(AudioID aid, string filePath)
        {
            audioId = aid;            
            // Registration happens before the file is read, so the id is mapped even if reading or
            // conversion later throws.
            RegisterFileStream(aid, this);

            WaveFormat srcWaveFormat = new WaveFormat();
            byte[] tmpPcmData = null;

            using (WaveFileReader r = new WaveFileReader(filePath))
            {
                srcWaveFormat = r.WaveFormat;
				tmpPcmData = new byte[r.Length];
                r.Read(tmpPcmData, 0, (int)r.Length);
                r.Close();
            }

            // For encodings other than PCM and GSM 6.10, waveFormat and pcmData are left null.
            if (srcWaveFormat.Encoding == WaveFormatEncoding.Pcm)
            {
                waveFormat = srcWaveFormat;
                pcmData = tmpPcmData;

            }
            else if (srcWaveFormat.Encoding == WaveFormatEncoding.Gsm610)
            {
                ACM_Native.WaveFormatEx srcFormat = new ACM_Native.WaveFormatEx();
                srcFormat.wFormatTag = (short)srcWaveFormat.Encoding;
                srcFormat.nSamplesPerSec = srcWaveFormat.SampleRate;
                srcFormat.nChannels = (short)srcWaveFormat.Channels;
                srcFormat.wBitsPerSample = (short)srcWaveFormat.BitsPerSample;
                srcFormat.nBlockAlign = (short)srcWaveFormat.BlockAlign;
                srcFormat.nAvgBytesPerSec = srcWaveFormat.AverageBytesPerSecond;
                srcFormat.cbSize = 2; // size of sample per block
                unsafe
                {
                    srcFormat.xData[0] = 64; // This should be put in the file somehow because we can read differnet sample rates..
                    srcFormat.xData[1] = 1; // This should be put in the file somehow because we can read differnet sample rates..
                }

                ACM_Native.WaveFormatEx dstFormat = new ACM_Native.WaveFormatEx();
                dstFormat.wFormatTag = (short)WaveFormatEncoding.Pcm;
                dstFormat.nSamplesPerSec = 11025;
                dstFormat.wBitsPerSample = (short)16;
                dstFormat.nChannels = 1;
                // One channel of 16-bit samples gives a block of 2 bytes and 22050 bytes per
                // second.
                dstFormat.nBlockAlign = (short)(dstFormat.nChannels * (dstFormat.wBitsPerSample / 8));
                dstFormat.nAvgBytesPerSec = dstFormat.nBlockAlign * dstFormat.nSamplesPerSec;

                ACMConvertStream cs = new ACMConvertStream(srcFormat, dstFormat);

                using (cs)
                {
                    // The whole file is converted in one call, and the result becomes the streamed
                    // buffer.
                    byte[] dstData = cs.ConvertData(tmpPcmData);
                    waveFormat = new WaveFormat(dstFormat.nSamplesPerSec, dstFormat.wBitsPerSample, dstFormat.nChannels);

                    pcmData = dstData;
                }
            }            
        }

        public void StartStreaming()
        {
            StartStreaming(0f);
        }

        public void StartStreaming(float pos)
        {
            SetPosition(pos);

            lock (this)
            {
                // The flag check under the lock keeps repeated calls from starting a second thread
                // while one is running.
                if (IsStreaming == false)
                {
                    IsStreaming = true;
                    Thread thr = new Thread(new ParameterizedThreadStart(FileStreamerThread));
                    thr.Name = "VOIP_Alvas FileStreamerThread";
                    thr.IsBackground = true;
                    // Recording the newest thread lets an older thread, still asleep after Stop
                    // and restart, notice it is stale and exit without touching state.
                    streamerThread = thr;
                    thr.Start();
                }
            }
        }

        void FileStreamerThread(Object obj)
        {
            FileLog.Debug("Thread Start: FileStreamerThread");

            UpdateState();

            packetCounter = 0;
            int bufLen = 4000;
            // Dividing by bufLen gives 4000-byte chunks per second; at 22050 bytes per second that
            // is about 5.51, so msSleep is 181 ms and playback runs near real time.
            float bytesPerMS = (float)waveFormat.AverageBytesPerSecond / (float)bufLen;
            int msSleep = (int)(1000 / bytesPerMS);

            while (recordingPosition < pcmData.Length && IsStreaming && streamerThread == Thread.CurrentThread)
            {
                Thread.Sleep(msSleep);

                // The last chunk is shortened to what remains, e.g. 1500 bytes left gives a
                // 1500-byte chunk.
                uint readSize = bufLen < (pcmData.Length - recordingPosition) ? (uint)bufLen : (uint)(pcmData.Length - recordingPosition);

                byte[] dstBuf = new byte[readSize];
                Array.Copy(pcmData, recordingPosition, dstBuf, 0, readSize);

                if (dstBuf.Length > 0)
                {
                    if (OnFileStreamerNewData != null)
                    {
                        OnFileStreamerNewData(this, audioId, dstBuf, packetCounter, GetPosition());
                    }
                }
                // The position is read again on every pass, so SetPosition from another thread
                // moves the stream at the next chunk.
                recordingPosition += readSize;

                packetCounter++;
            }

            bool isCurrent = false;
            lock (this)
            {
                // Only the current thread clears the flag and reports IDLE, so a replaced thread
                // cannot cancel its successor.
                if (streamerThread == Thread.CurrentThread)
                {
                    IsStreaming = false;
                    isCurrent = true;
                }
            }

            if (isCurrent)
                UpdateState();
        }

        public void SetPosition(float pos)
        {
            if (pos < 0) pos = 0;
            if (pos > 1) pos = 1;

            // The division counts samples, not bytes; with 16-bit audio, 22050 bytes give 11025
            // samples.
            float totalBytes = pcmData.Length / (waveFormat.BitsPerSample / 8);

            // Truncating the sample index and multiplying back keeps the byte offset on a sample
            // boundary, e.g. pos 0.5 of 11025 samples gives 5512 samples, byte 11024.
            recordingPosition = (uint)((totalBytes * pos)) * (uint)(waveFormat.BitsPerSample / 8);
        }

        public float GetPosition()
        {
            return (float)recordingPosition / pcmData.Length;
        }

        public void Stop()
        {
            // The thread sees this only after its current sleep, so up to one more chunk can be
            // sent.
            IsStreaming = false;
        }

        /// <summary>
        /// Events fire only on a change of state, so repeated calls with the same flag raise
        /// nothing.
        /// </summary>
        public void UpdateState()
        {
            // Start!
            if (IsStreaming == true && state != FILESTREAMERSTATE.STREAMING)
            {
                state = FILESTREAMERSTATE.STREAMING;

                if (OnFileStreamerStateChange != null)
                    OnFileStreamerStateChange(this, audioId, state);
            }

            // Stop Or Done!
            if (IsStreaming == false && state != FILESTREAMERSTATE.IDLE)
            {
                state = FILESTREAMERSTATE.IDLE;

                if (OnFileStreamerStateChange != null)
                    OnFileStreamerStateChange(this, audioId, state);
            }
        }

        public static void RegisterFileStream(AudioID aid, VOIP_FileStreamer fileStreamer)
        {
            lock (fileStreamsHash)
            {
                fileStreamsHash[aid] = fileStreamer;
            }
        }

        public static void Stop(AudioID aid)
        {
            VOIP_FileStreamer fileStreamer = null;

            lock (fileStreamsHash)
            {
                // Hashtable returns null for an unknown id, making both static helpers no-ops in
                // that case.
                fileStreamer = (VOIP_FileStreamer)fileStreamsHash[aid];
            }

            if (fileStreamer != null)
            {
                fileStreamer.Stop();
            }
        }

        public static void SetPosition(AudioID aid, float pos)
        {
            VOIP_FileStreamer fileStreamer = null;

            lock (fileStreamsHash)
            {
                fileStreamer = (VOIP_FileStreamer)fileStreamsHash[aid];
            }

            if (fileStreamer != null)
            {
                if (fileStreamer.IsStreaming == false)
                {
                    // A stopped streamer restarts from the beginning, and the following
                    // SetPosition moves it to the requested point.
                    fileStreamer.StartStreaming();
                }
                fileStreamer.SetPosition(pos);
            }
        }
    }
}
