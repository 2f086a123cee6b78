/*
 * Runs the ACM self-tests, then stresses stream creation from ten thread-pool timers. On every
 * tick, each timer opens a PCM-to-GSM stream, adds it to one shared static list, and converts a
 * few buffers through it.
 */
using System;
using System.Collections.Generic;
using AudioCodecManager;
using System.Threading;

namespace AudioCodecManager
{
    class Program
    {
        static Random rand = new Random();
        static List<ACMConvertStream> list = new List<ACMConvertStream>();
        static void Main(string[] args)
        {
            ACMTest.RunTests();

            Timer[] t = new Timer[10];
            for (int i = 0; i < t.Length; i++)
            {
                // Each timer fires at once and then every 200 ms, so up to 50 streams can be
                // opened per second.
                t[i] = new Timer(new TimerCallback(RunThread), null, 0, 200);
            }

            while (true)
            {
                // Referencing t keeps the timers from being collected and stopped, and this loop
                // never ends.
                Thread.Sleep(1000);
                GC.KeepAlive(t);
            }
        }

        private static void RunThread(object obj)
        {
            ACM_Native.WaveFormatEx srcFmt = new ACM_Native.WaveFormatEx(), dstFmt;
            srcFmt.wFormatTag = 1;
            srcFmt.nSamplesPerSec = 11025;
            srcFmt.wBitsPerSample = 16;
            srcFmt.nChannels = 1;
            srcFmt.nBlockAlign = 2;
            srcFmt.nAvgBytesPerSec = 22050;
            try
            {
                dstFmt = ACM.FormatSuggest(srcFmt, 49); //49=GSM
                // Streams are stored in the list and never disposed here, so the list holds every
                // stream opened so far.
                ACMConvertStream stream = new ACMConvertStream(srcFmt, dstFmt);
                list.Add(stream);                
                for (int i = 0; i < 10; i++)
                {
                    // Ten zero-filled 1000-byte buffers are converted. Exceptions are swallowed,
                    // and the running count is printed either way.
                    stream.ConvertData(new byte[1000]);
                }
            }
            catch(Exception)
            {
                
            }
            Console.WriteLine(list.Count);            
        }
    }
}
