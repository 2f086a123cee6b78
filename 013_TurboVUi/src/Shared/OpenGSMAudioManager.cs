/*
 * Converts audio between 16-bit PCM bytes and GSM frames, keeping a separate encoder and decoder
 * pair for each AudioID. OpenGSMAudioManager is the static entry point to one shared
 * OpenGSMManager. The manager creates a holder on the first use of an ID and stamps its time on
 * each Convert. A timer every 20 seconds drops holders unused for 20 seconds or more, so a later
 * call for that ID starts with fresh codecs. The dictionary lock guards lookup and cleanup, and
 * each holder's own lock serializes conversions on it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace Shared
{
    public class OpenGSMStreamHolder
    {
        public GSMCodec.GSMEncoder encoder = new GSMCodec.GSMEncoder();
        public GSMCodec.GSMDecoder decoder = new GSMCodec.GSMDecoder();
        public DateTime lastUsed = DateTime.Now;
    }

    public class OpenGSMManager
    {
        private const int cleanupPeriodSecs = 20;
        private readonly Timer timer;

        private readonly Dictionary<TurboVUi.AudioID, OpenGSMStreamHolder> codecStreams = new Dictionary<TurboVUi.AudioID, OpenGSMStreamHolder>();

        public OpenGSMManager()
        {
            // Due time 0 runs the first cleanup at once, then every 20000 ms.
            timer = new Timer(CleanupTask, null, 0, 1000 * cleanupPeriodSecs);
        }

        private void CleanupTask(object obj)
        {
            CleanupStreamHash(codecStreams);
        }

        private void CleanupStreamHash(Dictionary<TurboVUi.AudioID, OpenGSMStreamHolder> hash)
        {
            lock (hash)
            {
                // Keys are gathered first and removed after the scan, because removing from a
                // Dictionary while enumerating its keys throws. Example: a holder last used 25 s
                // ago is removed, one used 5 s ago stays. With a 20 s scan, an idle holder can
                // live close to 40 s.
                List<TurboVUi.AudioID> rem = new List<TurboVUi.AudioID>();

                foreach (TurboVUi.AudioID aid in hash.Keys)
                {
                    OpenGSMStreamHolder sHolder = hash[aid];

                    if (DateTime.Now.Subtract(sHolder.lastUsed).TotalSeconds >= cleanupPeriodSecs)
                    {
                        rem.Add(aid);
                    }
                }

                foreach (TurboVUi.AudioID aid in rem)
                {
                    hash.Remove(aid);
                }
            }
        }

        public byte[] Convert(TurboVUi.AudioID aid, OpenGSMConvertDirection convertDir, byte[] data)
        {
            if (data != null)
            {
                // A null aid yields no holder, and the method then returns an empty array, as it
                // does for null data.
                OpenGSMStreamHolder sholder = GetACMConvertStreamHolder(aid);

                if (sholder != null)
                {
                    lock (sholder)
                    {
                        byte[] ret = null;

                        sholder.lastUsed = DateTime.Now;

                        switch (convertDir)
                        {
                            case OpenGSMConvertDirection.Encode:
                                // Each two bytes become one sample in the platform's memory byte
                                // order; for example, 320 bytes give 160 samples.
                                short[] shortData = new short[data.Length/2];
                                Buffer.BlockCopy(data, 0, shortData, 0, data.Length);
                                ret = sholder.encoder.encode(shortData);
                                break;
                            case OpenGSMConvertDirection.Decode:
                                short[] codecData = sholder.decoder.decode(data);
                                // Each decoded sample becomes two bytes, so 160 samples give 320
                                // bytes.
                                ret = new byte[codecData.Length*2];
                                Buffer.BlockCopy(codecData, 0, ret, 0, ret.Length);
                                break;
                            default:
                                throw new ArgumentException("Unhandled conversion direction " + convertDir);
                        }

                        return ret;
                    }
                }
            }

            return new byte[0];
        }

        private OpenGSMStreamHolder GetACMConvertStreamHolder(TurboVUi.AudioID aid)
        {
            if (aid == null) return null;

            lock (codecStreams)
            {
                if (!codecStreams.ContainsKey(aid))
                {
                    codecStreams[aid] = new OpenGSMStreamHolder();
                }

                return codecStreams[aid];
            }
        }
    }

    public static class OpenGSMAudioManager
    {
        private static readonly OpenGSMManager manager;

        static OpenGSMAudioManager()
        {
            manager = new OpenGSMManager();
        }

        public static byte[] Convert(TurboVUi.AudioID aid, OpenGSMConvertDirection convertDir, byte[] data)
        {
            return manager.Convert(aid, convertDir, data);
        }
    }
}
