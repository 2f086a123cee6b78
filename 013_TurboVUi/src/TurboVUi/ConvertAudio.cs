/*
 * Converts audio between raw PCM and the form chosen by an AudioFormatCompression value: NONE,
 * MSGSM610, GZIP or OpenGSM. The two GSM paths hand the AudioID to their managers, and GZIP uses
 * DataUtil.
 */
using System;
using System.Text;

namespace TurboVUi
{
    public class ConvertAudio
    {
        public static byte[] Decode(AudioID aid, byte[] encodedData, AudioFormatCompression encodedDataCompression)
        {
            // Decode reports bad input by returning null rather than throwing, and it also returns
            // null for any compression value not listed.
            if (encodedData != null && aid != null)
            {
                if (encodedDataCompression == AudioFormatCompression.NONE)
                {
                    // NONE hands back the same array instance, not a copy.
                    return encodedData;
                }
                else if (encodedDataCompression == AudioFormatCompression.MSGSM610)
                {
                    return Shared.MSGSMAudioManager.Convert(aid, Shared.ConvertMode.GSMToPCM, encodedData);
                }
                else if (encodedDataCompression == AudioFormatCompression.GZIP)
                {
                    return DataUtil.Decompress(encodedData);
                }
                else if (encodedDataCompression == AudioFormatCompression.OpenGSM)
                {
                    return Shared.OpenGSMAudioManager.Convert(aid, Shared.OpenGSMConvertDirection.Decode, encodedData);
                }
            }

            return null;
        }

        public static byte[] Encode(AudioID aid, byte[] pcmData, AudioFormatCompression encodeCompression)
        {
            // Unlike Decode, Encode throws on a null AudioID or a null PCM buffer.
            if (aid == null)
            {
                throw new ArgumentNullException("AudioID cannot be null");
            }

            if (pcmData == null)
            {
                throw new ArgumentNullException("PCM data cannot be null.");
            }

            if (pcmData != null && aid != null)
            {
                if (encodeCompression == AudioFormatCompression.NONE)
                {
                    return pcmData;

                }
                else if (encodeCompression == AudioFormatCompression.MSGSM610)
                {
                    return Shared.MSGSMAudioManager.Convert(aid, Shared.ConvertMode.PCMToGSM, pcmData );
                }
                else if (encodeCompression == AudioFormatCompression.GZIP)
                {
                    // GZIP ignores aid, and its output must go back through Decode with GZIP.
                    return DataUtil.Compress(pcmData);
                }
                else if (encodeCompression == AudioFormatCompression.OpenGSM)
                {
                    return Shared.OpenGSMAudioManager.Convert(aid, Shared.OpenGSMConvertDirection.Encode, pcmData);
                }
            }

            return null;
        }
    }
}
