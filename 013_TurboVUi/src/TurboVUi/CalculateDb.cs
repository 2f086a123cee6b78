/*
 * Measures the level of 8-bit audio pushed in through SetData, giving an RMS average and a held
 * peak as raw bytes, dB values and meter graph steps. The static constructor fills two 256-entry
 * lookup tables and starts one background thread that, about every evalTime milliseconds, reads a
 * block from the shared circular buffer, averages squared sample deviations over the last two
 * blocks and updates the peak. All state is static, so every caller shares one meter.
 */
using System;
using System.Threading;

namespace TurboVUi
{
    public class CalculateDb
    {
        /// <summary>
        /// With animationRate 30, evalTime is 1000/30 = 33 ms; a sample rate of 8000 would give
        /// 266-byte blocks; the meter spans 26 dB, from -20 to +6.
        /// </summary>
        public static int graphSteps = 256, sampleRate = Shared.GlobalAudioSettings.AudioSettings.SamplesPerSecond, inputRefLevel = 128, animationRate = 30, samplesPerBlock = sampleRate / animationRate, peakHoldTime = 3000, evalTime = 1000 / animationRate, meterMin = -20, meterMax = 6, dbSpan = meterMax - meterMin;
        public static float stepsPerDb = ((float) graphSteps) / dbSpan;
        /// <summary>
        /// Sized for two seconds at the sample rate in effect on first use; SetAudioSample does not
        /// resize it.
        /// </summary>
        public static CircularBuffer stream = new CircularBuffer(sampleRate * 2);
        public static float[] dbLookup;
        public static int[] graphLookup;
        public static float currentAverage = 0;
        public static byte peakHoldValue = 0;
        public static DateTime peakTimer;
        private static uint[] avgSamples = new uint[2];
        private static int avgSamplePtr = 0;
        public static bool IsRunning = false;
        private static Thread thread;

        public static bool Tx = false;
        public static bool Rx = false;

        public static void SetAudioSample(int SamplesPerSec)
        {
            sampleRate = SamplesPerSec;
            samplesPerBlock = sampleRate / animationRate;
        }

        /// <summary>
        /// Ends the background loop after its current pass; the static constructor runs only once,
        /// so the thread is never restarted.
        /// </summary>
        public static void Close()
        {
            IsRunning = false;
        }

        static CalculateDb() {
            CalculateDBLookup();
            IsRunning = true;
            thread = new Thread(CalulateSamples);
            thread.Name = "CalculateDb CalculateSamples";
            thread.IsBackground = true;
            thread.Start();
        }

        private static void CalculateDBLookup() {
            dbLookup = new float[graphSteps];
            graphLookup = new int[graphSteps];
            for (int i = 0; i < graphSteps; i++) {
                // Level 128 is the 0 dB reference: 64 gives about -6.02 dB, 255 about +5.99 dB,
                // and 0 gives negative infinity.
                dbLookup[i] = (float) (20 * Math.Log10(i / (double) inputRefLevel));
                // Shifts so -20 dB is step 0, scales by about 9.85 steps per dB and clamps at 0:
                // -6.02 dB becomes step 137 and negative infinity becomes step 0.
                graphLookup[i] = (int) Math.Max(0, (dbLookup[i] - meterMin) * stepsPerDb);
            }
        }

        private static int skiprate = 10;

        /// <summary>
        /// Any exception from the buffer write is discarded, so that data is just not metered.
        /// </summary>
        public static void SetData(byte[] data)
        {
            try {
                stream.Write(data);
            }
            catch (Exception) {
            }
        }

        private static void CalulateSamples()
        {
            byte[] samples = new byte[samplesPerBlock];
            while (IsRunning)
            {
                DateTime ystart = DateTime.Now;
                uint avg = 0;
                // With less than a full block buffered, the block counts as silence: avg stays 0
                // and the peak is offered 0.
                if (stream.GetLength() >= samplesPerBlock)
                {
                    byte[] temp = (byte[])stream.Read(samplesPerBlock);
                    // Only every 10th byte is used, so a 266-byte block contributes 27 squared
                    // samples.
                    for (int i = 0; i < temp.Length; i += skiprate)
                    {
                        // Distance from the 127 midpoint, doubled to the range 0..256; byte 255
                        // gives 256.
                        uint sample = (uint)(Math.Abs(temp[i] - 127) * 2f);

                        avg += sample * sample;
                    }
                }
                else
                {
                    UpdatePeakValue(0);
                }
                // Overwrites the older of the two block sums and advances the ring index.
                avgSamples[avgSamplePtr] = avg;
                avgSamplePtr = (avgSamplePtr + 1) % avgSamples.Length;
                UpdateAverage2();
                UpdatePeakValue((byte)currentAverage);
                // Sleeps out the rest of the evalTime period, or 10 ms if the pass already took
                // that long.
                int sleeptime = (int)DateTime.Now.Subtract(ystart).TotalMilliseconds;
                if (sleeptime < evalTime) Thread.Sleep(evalTime - sleeptime);
                else Thread.Sleep(10);
            }
        }


        private static byte GetMaxValue(byte[] arr)
        {
            byte max = 0;
            for (int i = 0; i < arr.Length; i++)
            {
                byte val = (byte)Math.Abs(arr[i] - 128);
                if (val > max)
                    max = val;
            }
            if (max == 128) return 255;
            return (byte)(max * 2);
        }

        /// <summary>
        /// The peak jumps up at once; a lower value replaces it only after peakHoldTime (3000 ms)
        /// has passed since it was last set.
        /// </summary>
        private static void UpdatePeakValue(byte val)
        {
            if (val > peakHoldValue)
            {
                peakHoldValue = val;
                peakTimer = DateTime.Now;
            }
            else
            {
                TimeSpan peakTime = DateTime.Now.Subtract(peakTimer);
                if (peakTime.TotalMilliseconds >= peakHoldTime)
                {
                    peakHoldValue = val;
                    peakTimer = DateTime.Now;
                }
            }
        }

        private static void UpdateAverage2()
        {
            try
            {
                uint avgSamp = 0;
                for (int i = 0; i < avgSamples.Length; i++)
                {
                    avgSamp += avgSamples[i];
                }

                // Mean square over both blocks with divisor samplesPerBlock * 2 / skiprate, 532 /
                // 10 = 53 for 266-byte blocks; the square root then gives the RMS. A zero divisor
                // throws DivideByZeroException and the catch sets the average to 0.
                uint dc = (uint)(avgSamp / (samplesPerBlock * avgSamples.Length / skiprate)); 
                uint rms = (uint)Math.Sqrt(dc);     

                currentAverage = rms;
            }
            catch (Exception)
            {
                currentAverage = 0;
            }
        }

        /// <summary>
        /// Clamps to 0..255 so the value can index the lookup tables.
        /// </summary>
        public static byte GetAverageRaw()
        {
            float temp = currentAverage;
            if (temp > byte.MaxValue)
                return byte.MaxValue;
            if (temp < byte.MinValue)
                return byte.MinValue;
            return (byte)temp;
        }

        public static byte GetPeakRaw()
        {
            return peakHoldValue;
        }

        public static float GetAverageDb()
        {
            return (dbLookup[GetAverageRaw()]);
        }

        public static float GetPeakDb()
        {
            return (dbLookup[GetPeakRaw()]);
        }

        public static byte GetAverageGraph()
        {
            return (byte)graphLookup[GetAverageRaw()];
        }

        public static byte GetPeakGraph()
        {
            return (byte)graphLookup[GetPeakRaw()];
        }
    } // class CalculateDb
} // namespace
