/*
 * Checks the audio path: GSM encode and decode judged by level and pitch rather than exact bytes,
 * the pass-through of the NONE and GZIP formats, and the two level meters fed with 8-bit tones.
 * Tone, Rms and ZeroCrossings build and measure 16-bit mono PCM in the machine's byte order, and
 * Tone8 builds the unsigned 8-bit input the meters take.
 */
using System;
using System.Threading;
using TurboVUi;
using Xunit;

public class AudioTests
{
    /// <summary>One second of a 16-bit 8000 Hz tone.</summary>
    static byte[] Tone(double hz, double amplitude)
    {
        // 8000 samples at 8000 Hz make one second; an amplitude of 0.5 gives a peak of about
        // 16383.
        short[] samples = new short[8000];
        for (int i = 0; i < samples.Length; i++)
            samples[i] = (short)(amplitude * short.MaxValue * Math.Sin(2 * Math.PI * hz * i / 8000));
        // Buffer.BlockCopy counts bytes, so the length is pcm.Length (16000), not the number of
        // samples.
        byte[] pcm = new byte[samples.Length * 2];
        Buffer.BlockCopy(samples, 0, pcm, 0, pcm.Length);
        return pcm;
    }

    static double Rms(byte[] pcm, int from)
    {
        double sum = 0;
        int n = 0;
        // from counts samples, so the byte index starts at from * 2, and n counts only the samples
        // actually read.
        for (int i = from * 2; i + 1 < pcm.Length; i += 2, n++)
        {
            short s = BitConverter.ToInt16(pcm, i);
            sum += (double)s * s;
        }
        return Math.Sqrt(sum / n);
    }

    static int ZeroCrossings(byte[] pcm, int from)
    {
        int count = 0;
        // Starting one sample after from lets each sample be compared with the one before it; a
        // change of sign counts as a crossing, and 0 counts as positive.
        for (int i = (from + 1) * 2; i + 1 < pcm.Length; i += 2)
            if ((BitConverter.ToInt16(pcm, i - 2) < 0) != (BitConverter.ToInt16(pcm, i) < 0)) count++;
        return count;
    }

    [Theory]
    [InlineData(AudioFormatCompression.MSGSM610, 1625)]
    [InlineData(AudioFormatCompression.OpenGSM, 1650)]
    public void PcmToGsmAndBack(AudioFormatCompression codec, int gsmBytes)
    {
        byte[] pcm = Tone(400, 0.5);
        AudioID aid = new AudioID(1201, (ushort)(10 + (int)codec), 1);
        // The encoded length depends on the codec, while decoding must give back exactly the 16000
        // input bytes.
        byte[] gsm = ConvertAudio.Encode(aid, pcm, codec);
        Assert.Equal(gsmBytes, gsm.Length);
        byte[] back = ConvertAudio.Decode(aid, gsm, codec);
        Assert.Equal(pcm.Length, back.Length);
        // The codec keeps the level and the pitch: 400 Hz crosses zero 800 times a second.
        Assert.InRange(Rms(back, 800), 0.6 * Rms(pcm, 800), 1.4 * Rms(pcm, 800));
        // Counting from sample 800 leaves 7200 samples, or 0.9 s, so 800 crossings a second gives
        // 720, with 10% allowed either way; the level may differ by 40%.
        Assert.InRange(ZeroCrossings(back, 800), 0.9 * 720, 1.1 * 720);
        // Silence stays near silence.
        aid = new AudioID(1201, (ushort)(20 + (int)codec), 1);
        // 3200 zero bytes are 1600 samples of silence, encoded and decoded under an AudioID that
        // differs from the tone's; the RMS limit of 200 is on the 16-bit scale.
        byte[] quiet = ConvertAudio.Decode(aid, ConvertAudio.Encode(aid, new byte[3200], codec), codec);
        Assert.True(Rms(quiet, 0) < 200);
    }

    [Fact]
    public void NoneAndGzipPassThePcmUnchanged()
    {
        byte[] pcm = Tone(1000, 0.3);
        AudioID aid = new AudioID(1201, 3, 1);
        // Assert.Same requires that NONE returns the very array passed in, not a copy.
        Assert.Same(pcm, ConvertAudio.Encode(aid, pcm, AudioFormatCompression.NONE));
        byte[] zipped = ConvertAudio.Encode(aid, pcm, AudioFormatCompression.GZIP);
        Assert.Equal(pcm, ConvertAudio.Decode(aid, zipped, AudioFormatCompression.GZIP));
        // A null id makes Decode return null, but it makes Encode throw ArgumentNullException.
        Assert.Null(ConvertAudio.Decode(null, zipped, AudioFormatCompression.GZIP));
        Assert.Throws<ArgumentNullException>(() => ConvertAudio.Encode(null, pcm, AudioFormatCompression.NONE));
    }

    /// <summary>8-bit unsigned PCM of a tone of the given peak (0..127 around 128).</summary>
    static byte[] Tone8(int samples, int peak)
    {
        byte[] data = new byte[samples];
        for (int i = 0; i < samples; i++)
            data[i] = (byte)(128 + peak * Math.Sin(2 * Math.PI * 330 * i / 8000));
        return data;
    }

    [Fact]
    public void LevelMetersFollowATone()
    {
        // A sine of peak 64 has RMS 64/sqrt2 = 45; doubled by the meter: about 90, i.e. -3 dB.
        // Half a second of a louder tone (about 170) comes first: the peak holds it for 3 s.
        var meter = new CalculateDb2(8000, 30, 1);
        try
        {
            // 4000 samples of peak 120 are half a second at an RMS of about 85, which the meter
            // doubles to about 170. The two waits first see the average rise past 150 on this
            // tone, then fall under 100 on the quieter one.
            meter.WriteAudioData(Tone8(4000, 120));
            meter.WriteAudioData(Tone8(8000, 64));
            Assert.True(SpinWait.SpinUntil(() => meter.AverageRaw > 150, 20000));
            Assert.True(SpinWait.SpinUntil(() => meter.AverageRaw < 100, 20000));
            Thread.Sleep(100);
            Assert.InRange(meter.AverageRaw, 80, 100);
            Assert.InRange(meter.AverageDb, -4.5f, -1.5f);
            // AverageGraph is AverageDb minus MeterMin, times StepsPerDb, truncated to an int
            // before the byte cast.
            Assert.Equal((byte)(int)((meter.AverageDb - CalculateDb2.MeterMin) * CalculateDb2.StepsPerDb), meter.AverageGraph);
            Assert.InRange(meter.PeakRaw, 160, 180);
            Assert.True(meter.PeakDb > 2);
        }
        finally
        {
            // Disposing in finally releases the meter even when an assertion fails.
            meter.Dispose();
        }

        // The static meter gets 1.5 s at peak 64 and no louder tone first, so its peak stays at or
        // below 100 and its dB falls in the same window as the average above.
        CalculateDb.SetData(Tone8(12000, 64));
        Assert.True(SpinWait.SpinUntil(() => CalculateDb.GetAverageRaw() > 0, 20000));
        Thread.Sleep(200);
        Assert.InRange(CalculateDb.GetAverageRaw(), 80, 100);
        Assert.InRange(CalculateDb.GetPeakRaw(), CalculateDb.GetAverageRaw(), 100);
        Assert.InRange(CalculateDb.GetPeakDb(), -4.5f, -1.5f);
    }
}
