/*
 * Console self-check that runs each ACM wrapper in turn and prints its results. Most steps catch
 * their own exceptions and print an error, so one failing query does not stop the rest. The tag
 * enumeration feeds two later tests. The last test round-trips random PCM through a GSM encoder
 * and decoder, then reports byte totals and elapsed time.
 */
using System;


namespace AudioCodecManager
{
    public class ACMTest
    {
        private static Random rand = new Random();

        /// <summary>
        /// The tag list is enumerated again inside TestFormatTagDetails and TestEnumFormats.
        /// TestConvertStream runs last and is the only test that opens native streams.
        /// </summary>
        public static void RunTests()
        {
            TestMetrics();
            TestEnumDrivers();
            TestEnumFormatTags();
            TestFormatSuggest();
            TestFormatTagDetails();
            TestEnumFormats();
            TestConvertStream();
        }

        private static void TestMetrics()
        {
            Console.WriteLine("GET METRICS");
            // Every member of ACMMetricEnum is queried by name, and a metric that fails prints
            // Error instead of ending the loop.
            string[] names = Enum.GetNames(typeof(ACM_Native.ACMMetricEnum));
            for (int i = 0; i < names.Length; i++)
            {
                string str = names[i];

                object val = Enum.Parse(typeof(ACM_Native.ACMMetricEnum), str, false);
                try
                {
                    Console.WriteLine("{0} = {1}", str.ToLower(), ACM.GetMetrics((ACM_Native.ACMMetricEnum)val));
                }
                catch
                {
                    Console.WriteLine("{0} = Error", str.ToLower());
                }

            }

            Console.WriteLine();
        }

        private static void TestEnumDrivers()
        {
            Console.WriteLine("ENUM DRIVERS");
            try
            {
                foreach (ACM_Native.ACMDriverDetails driver in ACM.GetDriversList())
                {

                    // Driver long names are printed on one line, separated by commas.
                    Console.Write("{0},  ", driver.szLongName);
                }
                Console.WriteLine();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error retreiving drivers.");
                Console.WriteLine(e.ToString());
            }

            Console.WriteLine();
        }

        private static void TestFormatSuggest()
        {
            Console.WriteLine("FORMAT SUGGEST   PCM -> GSM");
            ACM_Native.WaveFormatEx srcFormat = new ACM_Native.WaveFormatEx();
            // Tag 1 is PCM. 16-bit mono at 11025 Hz gives 2-byte blocks and 22050 bytes per
            // second.
            srcFormat.wFormatTag = 1;
            srcFormat.nSamplesPerSec = 11025;
            srcFormat.wBitsPerSample = 16;
            srcFormat.nChannels = 1;
            srcFormat.nBlockAlign = 2;
            srcFormat.nAvgBytesPerSec = 22050;
            try
            {
                // 49 is the GSM 6.10 tag also used in TestConvertStream, and the printed fields
                // show the format the codec proposed.
                ACM_Native.WaveFormatEx dstFormat = ACM.FormatSuggest(srcFormat, 49);
                Console.WriteLine("wFormatTag = {0}", dstFormat.wFormatTag);
                Console.WriteLine("nAvgBytesPerSec = {0}", dstFormat.nAvgBytesPerSec);
                Console.WriteLine("nBlockAlign = {0}", dstFormat.nBlockAlign);
                Console.WriteLine("nChannels = {0}", dstFormat.nChannels);
                Console.WriteLine("wBitsPerSample = {0}", dstFormat.wBitsPerSample);
            }
            catch (Exception e)
            {
                Console.WriteLine("FORMAT SUGGEST - Failed");
                Console.WriteLine(e.ToString());
            }

            Console.WriteLine();
        }

        private static void TestEnumFormatTags()
        {
            Console.WriteLine("ENUM FORMAT TAGS");
            try
            {
                foreach (ACM_Native.ACMFormatTagDetails formatTag in ACM.GetTagFormatsList())
                {
                    // Each tag is printed as its number followed by its name.
                    Console.Write("{0}-{1},  ", formatTag.dwFormatTag, formatTag.szFormatTag);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error retreiving tags.");
                Console.WriteLine(e.ToString());
            }
            Console.WriteLine();
            Console.WriteLine();
        }

        private static void TestFormatTagDetails()
        {
            Console.WriteLine("FORMAT TAG DETAILS");
            int err = 0;
            // GetTagFormatsList is called outside the try, so an enumeration failure ends this
            // test with an exception rather than a printed error.
            foreach (ACM_Native.ACMFormatTagDetails ft in ACM.GetTagFormatsList())
            {
                try
                {
                    // Both query modes run for each tag. Only a thrown exception counts as a
                    // failure, and Passed prints when none occurred.
                    ACM_Native.ACMFormatTagDetails atf1 = ACM.FormatTagDetails(ft.dwFormatTag, false);
                    ACM_Native.ACMFormatTagDetails atf2 = ACM.FormatTagDetails(ft.dwFormatTag, true);
                }
                catch
                {
                    Console.WriteLine("Failed: {0} - {1}", ft.dwFormatTag, ft.szFormatTag);
                    err++;
                }
            }

            if (err == 0)
                Console.WriteLine("Passed");

            Console.WriteLine();
        }

        private static void TestEnumFormats()
        {
            Console.WriteLine("ENUM FORMATS");
            int err = 0;
            foreach (ACM_Native.ACMFormatTagDetails tag in ACM.GetTagFormatsList())
            {
                try
                {
                    // Formats are enumerated only to check that enumeration succeeds; their
                    // contents are not printed.
                    FormatDetails[] list = ACM.GetFormatList((ushort)tag.dwFormatTag);
                    foreach (FormatDetails fd in list)
                    {

                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error retreiving formts:  {0} - {1}", tag.dwFormatTag, tag.szFormatTag);
                    Console.WriteLine(e.ToString());
                    err++;

                }
            }

            if (err == 0)
                Console.WriteLine("Passed");

            Console.WriteLine();
        }


        private static void TestConvertStream()
        {
            //22050 bytes of audio per second.
            Console.WriteLine("CONVERT STREAM PCM -> GSM -> PCM");
            ACM_Native.WaveFormatEx PCM = new ACM_Native.WaveFormatEx();
            PCM.wFormatTag = 0x0001;  //PCM
            PCM.wBitsPerSample = 16;
            PCM.nSamplesPerSec = 11025;
            PCM.nChannels = 1;
            // 1 channel times (16 / 8) gives 2 bytes per block, and 2 times 11025 gives the 22050
            // bytes per second noted above.
            PCM.nBlockAlign = (short)((PCM.nChannels) * ((PCM.wBitsPerSample / 8)));
            PCM.nAvgBytesPerSec = PCM.nBlockAlign * PCM.nSamplesPerSec;

            // This call sits outside any try, so if no GSM format can be suggested, the exception
            // leaves RunTests.
            ACM_Native.WaveFormatEx GSM = ACM.FormatSuggest(PCM, 49); //0x0031 = 49 = GSM 6.10

            ACMConvertStream toGSM = null;
            ACMConvertStream toPCM = null;

            try
            {
                toGSM = new ACMConvertStream(PCM, GSM); //PCM -> GSM
                // The decoder uses the same two formats in reverse, so its output size can be
                // compared with the input size.
                toPCM = new ACMConvertStream(GSM, PCM); //GSM -> PCM
            }
            catch (Exception e)
            {
                Console.WriteLine("Error initializing ACMConvertStream.");
                Console.WriteLine(e.ToString());
                return;
            }
            DateTime beg = DateTime.Now;
            int PCMinitial = 0;
            int GSMEncoded = 0;
            int PCMDecoded = 0;

            try
            {
                // 200 one-second buffers feed 4,410,000 PCM bytes in. Each stream keeps its own
                // unconverted tail at the end, so the decoded total can fall below the input.
                for (int i = 0; i < 200; i++)
                {
                    byte[] decodedPCMData = GetRandomData(22050);
                    byte[] encodedGSMData = toGSM.ConvertData(decodedPCMData);
                    byte[] decodedblack = toPCM.ConvertData(encodedGSMData);

                    PCMinitial += decodedPCMData.Length;
                    GSMEncoded += encodedGSMData.Length;
                    PCMDecoded += decodedblack.Length;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error coverting data.");
                Console.WriteLine(e.ToString());
                Console.WriteLine();
            }

            // Both streams are closed even if the conversion loop failed, but a failure closing
            // toGSM skips closing toPCM.
            try
            {
                toGSM.Dispose();
                toPCM.Dispose();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error closing ACMConvertStream.");
                Console.WriteLine(e.ToString());
            }

            Console.WriteLine("PCM Initial = {0}", PCMinitial);
            Console.WriteLine("GSM Encoded = {0}", GSMEncoded);
            Console.WriteLine("PCM Decoded = {0}", PCMDecoded);

            // The elapsed time includes opening and disposing the streams, not just conversion.
            Console.WriteLine("Time to procoess: {0} seconds", DateTime.Now.Subtract(beg).TotalSeconds);
            Console.WriteLine();
        }

        /// <summary>
        /// Random bytes interpreted as 16-bit samples are noise. The conversion only needs buffers
        /// of the right length.
        /// </summary>
        private static byte[] GetRandomData(int size)
        {
            byte[] data = new byte[size];
            rand.NextBytes(data);

            return data;
        }
    }
}
