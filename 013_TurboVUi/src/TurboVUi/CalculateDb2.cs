/*
 * Instance-based audio level meter: 8-bit audio written through WriteAudioData fills a circular
 * buffer, and a periodic multimedia timer firing every evalTime milliseconds reads one block,
 * updates a two-block RMS average and a held peak. The dB and graph properties map the clamped raw
 * values through 256-entry tables built in the constructor. Call Dispose to stop and release the
 * timer.
 */
using System;

namespace TurboVUi
{
    public class CalculateDb2
    {
        public const int GraphSteps = 256;
        private const int inputRefLevel = 128;
        private const int peakHoldTime = 3000;
        public const int MeterMin = -20;
        public const int MeterMax = 6;
        private const int dbSpan = MeterMax - MeterMin;
        public const float StepsPerDb = GraphSteps / (float)dbSpan;

        private int sampleRate;
        private int animationRate;
        private int samplesPerBlock;
        private int evalTime;
        private int skiprate = 1;
        private CircularBuffer stream;
        private float[] dbLookup;
        private int[] graphLookup;
        private float currentAverage = 0;
        private byte peakHoldValue = 0;
        private uint[] avgSamples = new uint[2];
        private int avgSamplePtr = 0;
        private DateTime peakTimer;
        private Multimedia.Timer timer;

        /// <summary>
        /// animationRate must be non-zero; sampleRate 8000 with animationRate 25 gives 320-byte
        /// blocks and a 40 ms timer period. The timer is already running when the constructor
        /// returns.
        /// </summary>
        public CalculateDb2(int sampleRate, int animationRate, int skipRate) {
            this.sampleRate = sampleRate;
            this.animationRate = animationRate;
            this.samplesPerBlock = sampleRate / animationRate;
            this.evalTime = 1000 / animationRate;
            
            // Holds two seconds of audio.
            stream = new CircularBuffer(sampleRate * 2);
            dbLookup = new float[GraphSteps];
            graphLookup = new int[GraphSteps];
            // Level 128 maps to 0 dB and graph step 196 (20 * 9.85, truncated); level 0 maps to
            // negative infinity and step 0.
            for (int i = 0; i < GraphSteps; i++) {
                dbLookup[i] = (float)(20 * Math.Log10(i / (double)inputRefLevel));
                graphLookup[i] = (int)Math.Max(0, (dbLookup[i] - MeterMin) * StepsPerDb);
            }
            timer = new Multimedia.Timer();
            timer.Mode = Multimedia.TimerMode.Periodic;
            timer.Period = evalTime;
            timer.Resolution = 50;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        /// <summary>
        /// Dispose suppresses finalization and nulls the timer, so calling it again is harmless.
        /// </summary>
        ~CalculateDb2() {
            Dispose();
        }

        public void Dispose() {
            GC.SuppressFinalize(this);
            if (timer != null) {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// Write failures are swallowed, dropping that data.
        /// </summary>
        public void WriteAudioData(byte[] data) {
            try {
                stream.Write(data);
            }
            catch (Exception) {
            }
        }

        private void timer_Tick(object sender, EventArgs e) {
            CalulateSamples();
        }
        
        private void CalulateSamples() {
            byte[] samples = new byte[samplesPerBlock];
            uint avg = 0;
            // A short buffer counts as silence for this tick.
            if (stream.GetLength() >= samplesPerBlock) {
                byte[] temp = (byte[])stream.Read(samplesPerBlock);
                // skiprate is 1 here, so every byte counts; a 320-byte block of full-scale bytes
                // (255) sums to 320 * 256^2 = 20,971,520, well within uint.
                for (int i = 0; i < temp.Length; i += skiprate)
                {
                    uint sample = (uint)(Math.Abs(temp[i] - 127) * 2f);
                    avg += sample * sample;
                }
            }
            // Replaces the older of the two block sums.
            avgSamples[avgSamplePtr] = avg;
            avgSamplePtr = (avgSamplePtr + 1) % avgSamples.Length;
            UpdateAverage();
            // The peak follows the clamped RMS average rather than individual samples.
            UpdatePeakValue(AverageRaw);
        }

        /// <summary>
        /// Rises immediately; falls to the new value only after 3000 ms since it was last set.
        /// </summary>
        private void UpdatePeakValue(byte val) {
            if (val > peakHoldValue) {
                peakHoldValue = val;
                peakTimer = DateTime.Now;
            }
            else {
                TimeSpan peakTime = DateTime.Now.Subtract(peakTimer);
                if (peakTime.TotalMilliseconds >= peakHoldTime) {
                    peakHoldValue = val;
                    peakTimer = DateTime.Now;
                }
            }
        }

        private void UpdateAverage() {
            try {
                uint avgSamp = 0;
                for (int i = 0; i < avgSamples.Length; i++) {
                    avgSamp += avgSamples[i];
                }
                // The divisor is samplesPerBlock * 2 / skiprate (640 for 320-byte blocks); if it
                // is zero the catch sets the average to 0.
                uint dc = (uint)(avgSamp / (samplesPerBlock * avgSamples.Length / skiprate)); 
                uint rms = (uint)Math.Sqrt(dc);     
                currentAverage = rms;
            }
            catch (Exception) {
                currentAverage = 0;
            }
        }

        /// <summary>
        /// Clamps to 0..255 so the value is a valid index into the lookup tables.
        /// </summary>
        public byte AverageRaw {
            get {
                float temp = currentAverage;
                if (temp > byte.MaxValue) return byte.MaxValue;
                if (temp < byte.MinValue) return byte.MinValue;
                return (byte)temp;
            }
        }

        public int PeakRaw {
            get { return peakHoldValue; }
        }

        public float AverageDb {
            get { return (dbLookup[AverageRaw]); }
        }

        public float PeakDb {
            get { return (dbLookup[PeakRaw]); }
        }

        public byte AverageGraph {
            get { return (byte)graphLookup[AverageRaw]; }
        }

        public byte PeakGraph {
            get { return (byte)graphLookup[PeakRaw]; }
        }
    }
}
