/*
 * Converts audio between PCM and GSM 6.10 through cached ACM conversion streams, one per AudioID
 * for each direction. Convert gets or creates the stream for an id under the dictionary lock, then
 * converts under the holder's own lock, stamping lastUsed both times. A timer started by the
 * static constructor fires at once and then every 20 seconds, disposing and removing streams idle
 * for at least that long. The PCM format is read from GlobalAudioSettings only when a stream is
 * created, so a cached stream keeps its format until it expires.
 */
using System;
using System.Collections.Generic;
using AudioCodecManager;
using System.Threading;

namespace Shared
{
    /// <summary>
    /// Pairs a stream with the time it was last used. Callers lock the holder itself so that
    /// conversion and disposal never overlap.
    /// </summary>
    public class ACMConvertStreamHolder
    {
        public ACMConvertStream stream;
        public DateTime lastUsed = DateTime.Now;
        public ACMConvertStreamHolder(ACMConvertStream stream)
        {
            this.stream = stream;
        }
    }
    public class MSGSMAudioManager
    {
        private const int cleanupPeriodSecs = 20;
        static Dictionary<TurboVUi.AudioID, ACMConvertStreamHolder> gsmToPcmStreams;
        static Dictionary<TurboVUi.AudioID, ACMConvertStreamHolder> pcmToGcmStreams;
        /// <summary>
        /// Kept in a static field so the timer stays referenced for the life of the process.
        /// </summary>
        static Timer timer;
        static MSGSMAudioManager()
        {
            gsmToPcmStreams = new Dictionary<TurboVUi.AudioID, ACMConvertStreamHolder>();
            pcmToGcmStreams = new Dictionary<TurboVUi.AudioID, ACMConvertStreamHolder>();

            timer = new Timer(CleanupTask, null, 0, cleanupPeriodSecs * 1000);
        }

        private static void CleanupTask(object obj)
        {
            CleanupStreamHash(pcmToGcmStreams);
            CleanupStreamHash(gsmToPcmStreams);
        }

        private static void CleanupStreamHash(Dictionary<TurboVUi.AudioID, ACMConvertStreamHolder> hash)
        {
            // The dictionary lock is always taken before any holder lock, and Convert releases the
            // dictionary lock before locking a holder. Removal waits for a second loop because a
            // Dictionary cannot be changed while its keys are being enumerated.
            lock (hash)
            {
                List<TurboVUi.AudioID> deleteList = new List<TurboVUi.AudioID>();
                foreach (TurboVUi.AudioID aid in hash.Keys)
                {
                    ACMConvertStreamHolder holder = hash[aid];
                    lock (holder)
                    {
                        // A stream last used 19 seconds ago survives this pass and goes on the
                        // next one, so removal can come up to about 40 seconds after the last use.
                        if (DateTime.Now.Subtract(holder.lastUsed).TotalSeconds >= cleanupPeriodSecs)
                        {
                            holder.stream.Dispose();
                            deleteList.Add(aid);
                        }
                    }
                }
                foreach (TurboVUi.AudioID aid in deleteList)
                {
                    hash.Remove(aid);
                }
            }
        }

        /// <summary>
        /// Any mode other than PCMToGSM decodes GSM to PCM. The holder lock allows one conversion
        /// at a time per stream and keeps the cleanup from disposing the stream mid-call.
        /// </summary>
        public static byte[] Convert(TurboVUi.AudioID aid, ConvertMode mode, byte[] data)
        {
            if (aid == null)
            {
                throw new ArgumentNullException("AudioID cannot be null.");
            }

            ACMConvertStreamHolder holder = GetACMConvertStreamHolder(aid, mode);
            if (holder != null)
            {
                // lock down convert stream and update timestamp
                lock (holder)
                {
                    holder.lastUsed = DateTime.Now;
                    byte[] convertedData = holder.stream.ConvertData(data);
                    return convertedData;
                }
            }
            else
            {
                return new byte[0];
            }
        }

        private static ACMConvertStreamHolder GetACMConvertStreamHolder(TurboVUi.AudioID aid, ConvertMode mode)
        {
            Dictionary<TurboVUi.AudioID, ACMConvertStreamHolder> hash = null;
            if (mode == ConvertMode.PCMToGSM)
                hash = pcmToGcmStreams;
            else
                hash = gsmToPcmStreams;

            ACMConvertStreamHolder holder = null;
            lock (hash)
            {
                if (hash.ContainsKey(aid))
                {
                    holder = hash[aid];
                    holder.lastUsed = DateTime.Now;
                }
                else
                {
                    ACM_Native.WaveFormatEx pcmFmt = new ACM_Native.WaveFormatEx();

                    // Tag 1 is WAVE_FORMAT_PCM, in mono. At 8000 samples per second and 16 bits,
                    // nBlockAlign is 2 and nAvgBytesPerSec is 16000.
                    pcmFmt.wFormatTag = 1;
                    pcmFmt.nSamplesPerSec = GlobalAudioSettings.AudioSettings.SamplesPerSecond;
                    pcmFmt.wBitsPerSample = (short)(GlobalAudioSettings.AudioSettings.BitsPerSample);
                    pcmFmt.nChannels = 1;
                    pcmFmt.nBlockAlign = (short)(pcmFmt.nChannels * pcmFmt.wBitsPerSample / 8);
                    pcmFmt.nAvgBytesPerSec = (pcmFmt.nSamplesPerSec * pcmFmt.wBitsPerSample * pcmFmt.nChannels) / 8;

                    // ACM is asked for a GSM 6.10 format to match the PCM one. Depending on mode,
                    // that format becomes the source or the target of the new stream.
                    ACM_Native.WaveFormatEx gsmFmt = ACM.FormatSuggest(pcmFmt, (ushort)ACM_Native.WaveFormatTag.GSM610);

                    if (mode == ConvertMode.PCMToGSM)
                        holder = new ACMConvertStreamHolder(new ACMConvertStream(pcmFmt, gsmFmt));
                    else
                        holder = new ACMConvertStreamHolder(new ACMConvertStream(gsmFmt, pcmFmt));

                    hash[aid] = holder;
                }
            }
            return holder;
        }
    }
}
