/*
 * Tests for the AudioCodecManager wrapper around the audio compression manager. They list drivers,
 * format tags and formats, ask for a GSM 6.10 format suited to PCM, and encode a tone to GSM and
 * decode it back in uneven chunks. They also cover error paths and run ACMTest.exe under mono to
 * check what it prints. Pcm builds the mono PCM formats, ConvertInChunks feeds a stream in cycling
 * chunk sizes, and Power measures one frequency so the decoded tone can be checked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using AudioCodecManager;
using Xunit;

public class ACMTests
{
    private const ushort GSM610 = (ushort)ACM_Native.WaveFormatTag.GSM610;

    /// <summary>
    /// Builds a mono PCM format (tag 1), so a block is one sample: 11025 Hz at 16 bits gives
    /// nBlockAlign 2 and nAvgBytesPerSec 22050; cbSize stays 0.
    /// </summary>
    private static ACM_Native.WaveFormatEx Pcm(int rate, short bits)
    {
        ACM_Native.WaveFormatEx fmt = new ACM_Native.WaveFormatEx();
        fmt.wFormatTag = 1;
        fmt.nChannels = 1;
        fmt.nSamplesPerSec = rate;
        fmt.wBitsPerSample = bits;
        fmt.nBlockAlign = (short)(bits / 8);
        fmt.nAvgBytesPerSec = rate * bits / 8;
        return fmt;
    }

    [Fact]
    public void EnumeratesDriversTagsFormatsAndMetrics()
    {
        ACM_Native.ACMDriverDetails[] drivers = ACM.GetDriversList();
        Assert.NotEmpty(drivers);
        Assert.Contains("GSM 6.10", drivers[0].szLongName);
        // The number of drivers listed must match the driver-count metric.
        Assert.Equal(drivers.Length, ACM.GetMetrics(ACM_Native.ACMMetricEnum.ACM_METRIC_COUNT_DRIVERS));

        ACM_Native.ACMFormatTagDetails[] tags = ACM.GetTagFormatsList();
        // Exactly two tags are expected, PCM first and then GSM.
        Assert.Equal(new uint[] { 1, GSM610 }, tags.Select(t => t.dwFormatTag).ToArray());
        Assert.Equal("GSM 6.10", tags[1].szFormatTag);

        FormatDetails[] formats = ACM.GetFormatList(GSM610);
        Assert.NotEmpty(formats);
        Assert.All(formats, f => Assert.Equal(GSM610, f.Tag));
        // Format indexes must run 0, 1, 2… in list order.
        Assert.Equal(Enumerable.Range(0, formats.Length).Select(i => (uint)i), formats.Select(f => f.Index));
        Assert.Contains(formats, f => f.Name.StartsWith("11025 Hz"));
        Assert.All(ACM.GetFormatList(1), f => Assert.Equal(1u, f.Tag));

        // GSM 6.10 is WAVEFORMATEX plus its samples-per-block word, the largest of all tags.
        Assert.Equal(20u, ACM.GetLargestFormatSize(GSM610));
        // Tag 0 asks about every tag, and the answer must equal the GSM size.
        Assert.Equal(20u, ACM.GetLargestFormatSize(0));
        Assert.Equal(20, ACM.GetMetrics(ACM_Native.ACMMetricEnum.ACM_METRIC_MAX_SIZE_FORMAT));
        // An unknown tag is not reported as an error: the size is 0.
        Assert.Equal(0u, ACM.GetLargestFormatSize(0x1234));
    }

    [Fact]
    public unsafe void FormatSuggestGivesGsmForPcm()
    {
        // Expects 320 samples per 65-byte block, so the average rate is 11025*65/320 = 2239
        // bytes/s after integer division; cbSize 2 is the extra word that holds 320, stored low
        // byte first in xData.
        ACM_Native.WaveFormatEx gsm = ACM.FormatSuggest(Pcm(11025, 16), GSM610);
        Assert.Equal(49, gsm.wFormatTag);
        Assert.Equal(1, gsm.nChannels);
        Assert.Equal(11025, gsm.nSamplesPerSec);
        Assert.Equal(65, gsm.nBlockAlign);
        Assert.Equal(11025 * 65 / 320, gsm.nAvgBytesPerSec);
        Assert.Equal(2, gsm.cbSize);
        Assert.Equal(320, gsm.xData[0] | gsm.xData[1] << 8);
    }

    [Fact]
    public void ConvertStreamRoundTripKeepsToneInOddChunks()
    {
        const int rate = 11025, freq = 440, amplitude = 8000;
        // Three seconds of 16-bit mono is 66150 bytes; each sample is stored low byte first.
        byte[] pcm = new byte[rate * 3 * 2];
        for (int i = 0; i < pcm.Length / 2; i++)
        {
            short s = (short)(amplitude * Math.Sin(2 * Math.PI * freq * i / rate));
            pcm[2 * i] = (byte)s;
            pcm[2 * i + 1] = (byte)(s >> 8);
        }

        ACM_Native.WaveFormatEx pcmFmt = Pcm(rate, 16);
        ACM_Native.WaveFormatEx gsmFmt = ACM.FormatSuggest(pcmFmt, GSM610);
        byte[] gsm, decoded;
        using (ACMConvertStream toGsm = new ACMConvertStream(pcmFmt, gsmFmt))
            // 30001 is more than the first header holds (one second), so the header grows.
            gsm = ConvertInChunks(toGsm, pcm, 999, 30001, 1, 4097, 777);
        using (ACMConvertStream toPcm = new ACMConvertStream(gsmFmt, pcmFmt))
            decoded = ConvertInChunks(toPcm, gsm, 100, 33, 1000, 7);

        // Whole 320-sample blocks only; the last partial block stays held back.
        int blocks = pcm.Length / 640;
        Assert.Equal(blocks * 65, gsm.Length);
        Assert.Equal(blocks * 640, decoded.Length);

        // Skip the codec's start-up, then look at one second.
        double[] window = new double[rate];
        // The window covers samples 5512 to 16536, well inside the 32960 decoded samples.
        for (int i = 0; i < window.Length; i++)
            window[i] = BitConverter.ToInt16(decoded, 2 * (rate / 2 + i));
        // Tries 300 to 900 Hz in 10 Hz steps; a one-second window holds a whole number of cycles
        // of each.
        int peak = Enumerable.Range(30, 61).Select(f => f * 10).OrderByDescending(f => Power(window, f, rate)).First();
        Assert.Equal(freq, peak);
        double rms = Math.Sqrt(window.Sum(v => v * v) / window.Length);
        // A sine's RMS is amplitude/√2, about 5657, and the test accepts 4525 to 6788.
        Assert.InRange(rms, amplitude / Math.Sqrt(2) * 0.8, amplitude / Math.Sqrt(2) * 1.2);
    }

    [Fact]
    public void InvalidFormatsAndClosedStreamsFail()
    {
        ACM_Native.WaveFormatEx gsmFmt = ACM.FormatSuggest(Pcm(11025, 16), GSM610);
        // 8-bit PCM cannot be opened against the GSM format, and the message names the failing
        // call.
        ACMErrorException e = Assert.Throws<ACMErrorException>(() => new ACMConvertStream(Pcm(11025, 8), gsmFmt));
        Assert.Contains("acmStreamOpen", e.Message);
        e = Assert.Throws<ACMErrorException>(() => ACM.FormatSuggest(Pcm(11025, 8), GSM610));
        Assert.Contains("acmFormatSuggest", e.Message);

        // A failed conversion comes back as null, not as an exception.
        ACMConvertStream stream = new ACMConvertStream(Pcm(11025, 16), gsmFmt);
        stream.Dispose();
        // A disposed stream gives null from ConvertData.
        Assert.Null(stream.ConvertData(new byte[640]));
    }

    [Fact]
    public void DisposingAStreamAgainDoesNothing()
    {
        ACMConvertStream stream = new ACMConvertStream(Pcm(11025, 16), ACM.FormatSuggest(Pcm(11025, 16), GSM610));
        stream.Dispose();
        // Passes as long as the second Dispose does not throw.
        stream.Dispose();
    }

    [Fact]
    public void CodecTestProgramPrintsListsAndRoundTrip()
    {
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ACMTest.exe");
        ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\"");
        psi.UseShellExecute = false;
        psi.RedirectStandardOutput = true;
        List<string> lines = new List<string>();
        ManualResetEvent timersRunning = new ManualResetEvent(false);
        using (Process p = Process.Start(psi))
        {
            // The handler runs on another thread, so access to lines is locked; null Data marks
            // the end of output.
            p.OutputDataReceived += (s, a) =>
            {
                if (a.Data == null)
                    return;
                lock (lines)
                {
                    // After the round trip the timers print the count of open streams.
                    if (lines.Any(l => l.StartsWith("Time to procoess")) && int.TryParse(a.Data, out int _))
                        timersRunning.Set();
                    lines.Add(a.Data);
                }
            };
            p.BeginOutputReadLine();
            // If nothing arrives within 60 s, ran is false and the failed assert shows all the
            // lines gathered so far.
            bool ran = timersRunning.WaitOne(TimeSpan.FromSeconds(60));
            // The program runs its timers until stopped.
            p.Kill();
            // WaitForExit without a timeout also waits for the asynchronous output handlers to
            // finish.
            p.WaitForExit();
            Assert.True(ran, string.Join("\n", lines));
        }

        string output;
        lock (lines)
            output = string.Join("\n", lines);
        Assert.Contains("acm_metric_count_drivers = 1", output);
        Assert.Contains("ENUM DRIVERS\nGSM 6.10 Audio CODEC", output);
        Assert.Contains("1-PCM,  49-GSM 6.10,", output);
        // 2239 is the same 11025*65/320 average rate checked in FormatSuggestGivesGsmForPcm.
        Assert.Contains("wFormatTag = 49\nnAvgBytesPerSec = 2239\nnBlockAlign = 65", output);
        Assert.Contains("FORMAT TAG DETAILS\nPassed", output);
        Assert.Contains("ENUM FORMATS\nPassed", output);
        // 200 seconds of 11025 Hz 16-bit PCM: 6890 whole GSM blocks of 320 samples.
        Assert.Contains("PCM Initial = 4410000\nGSM Encoded = 447850\nPCM Decoded = 4409600", output);
    }

    private static byte[] ConvertInChunks(ACMConvertStream stream, byte[] data, params int[] sizes)
    {
        List<byte> result = new List<byte>();
        // pos advances by the size just used while n moves to the next size, so the sizes repeat
        // in a cycle; the last chunk is cut to what is left.
        for (int pos = 0, n = 0; pos < data.Length; pos += sizes[n++ % sizes.Length])
        {
            int size = Math.Min(sizes[n % sizes.Length], data.Length - pos);
            byte[] chunk = new byte[size];
            Buffer.BlockCopy(data, pos, chunk, 0, size);
            // A chunk can give fewer bytes than it holds, or none, because incomplete blocks are
            // held back.
            result.AddRange(stream.ConvertData(chunk));
        }
        return result.ToArray();
    }

    private static double Power(double[] x, int freq, int rate)
    {
        // Correlates x with a cosine and a sine at freq; the sum of their squares is that
        // frequency's power whatever the phase.
        double re = 0, im = 0;
        for (int i = 0; i < x.Length; i++)
        {
            re += x[i] * Math.Cos(2 * Math.PI * freq * i / rate);
            im += x[i] * Math.Sin(2 * Math.PI * freq * i / rate);
        }
        return re * re + im * im;
    }
}
