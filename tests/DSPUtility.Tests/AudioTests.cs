/*
 * Tests AudioUtil's conversions between PCM bytes and floats, clamping, normalizing and
 * per-channel level measures, then AudioCombiner mixing, the filter chain, and WaveGenerator.
 */
using System;
using System.Linq;
using DSPUtility;
using DSPUtility.Filters;
using Xunit;

public class AudioTests
{
    [Fact]
    public void PcmConvertsToFloatAndBack()
    {
        // 8-bit PCM is unsigned with 128 as silence: byte 0 maps to -1, 128 to 0, and 255 back
        // from 1.
        Assert.Equal(new[] { -1f, 0f }, AudioUtil.RawToNorm(new byte[] { 0, 128 }, 8));
        Assert.Equal(new byte[] { 0, 128, 255 }, AudioUtil.NormToRaw(new[] { -1f, 0f, 1f }, 8));

        // 16384 of a 32768 full scale is 0.5; -32767 is close to -1.
        byte[] raw16 = BitConverter.GetBytes((short)16384).Concat(BitConverter.GetBytes((short)-32767)).ToArray();
        float[] norm = AudioUtil.RawToNorm(raw16, 16);
        Assert.Equal(0.5f, norm[0], 3);
        Assert.Equal(-1f, norm[1], 3);
        byte[] back = AudioUtil.NormToRaw(norm, 16);
        // The round trip may be off by one count from rounding.
        Assert.InRange(BitConverter.ToInt16(back, 0), 16383, 16384);
        Assert.InRange(BitConverter.ToInt16(back, 2), -32768, -32766);

        // Only sample sizes the code handles are accepted; 24 bits throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => AudioUtil.RawToNorm(new byte[2], 24));
        Assert.Throws<ArgumentNullException>(() => AudioUtil.NormToRaw(null, 16));
    }

    [Fact]
    public void NormalizingASilentBufferKeepsItSilent()
    {
        // Silence stays all zeros, with no division by a zero peak.
        Assert.Equal(new[] { 0f, 0f, 0f }, AudioUtil.NormalizeAudio(new float[3]));
    }

    [Fact]
    public void ClampLimitsInPlaceAndRefusesInvertedRange()
    {
        float[] data = { -3f, 0.25f, 2f };
        // Clamp changes the array in place and returns it; the default range is -1 to 1.
        Assert.Same(data, AudioUtil.Clamp(data));
        Assert.Equal(new[] { -1f, 0.25f, 1f }, data);
        Assert.Equal(new[] { 0f, 0.25f, 0.5f }, AudioUtil.Clamp(new[] { -1f, 0.25f, 1f }, 0f, 0.5f));
        // A range whose minimum is above its maximum throws.
        Assert.Throws<Exception>(() => AudioUtil.Clamp(data, 1f, -1f));
    }

    [Fact]
    public void RmsAndDecibelsPerChannel()
    {
        // Two channels interleaved: left at half scale, right at full scale.
        byte[] raw = AudioUtil.NormToRaw(new[] { 0.5f, 1f, -0.5f, -1f }, 16);
        // Samples alternate left and right: left is 0.5 and -0.5, so its RMS is 0.5; right is ±1,
        // giving 1.
        double[] rms = AudioUtil.GetRootMeanSquare(raw, 16, 2);
        Assert.Equal(0.5, rms[0], 3);
        Assert.Equal(1.0, rms[1], 3);
        double[] db = AudioUtil.GetDecibels(raw, 16, 2);
        // 20·log10(0.5) ≈ -6.02 dB; full scale is 0 dB.
        Assert.Equal(-6.02, db[0], 2);
        Assert.Equal(0.0, db[1], 2);
    }

    [Fact]
    public void CombinerMixesAtOffsetsAndGrows()
    {
        var combiner = new AudioCombiner();
        combiner.Add(new[] { 0.1f, 0.2f }, 0);
        // Added at offset 1, so the buffers overlap at index 1 (0.2 + 0.5 = 0.7) and the result
        // grows to three samples.
        combiner.Add(new[] { 0.5f, 0.5f }, 1);
        float[] mixed = combiner.GetBytes();
        Assert.Equal(new[] { 0.1f, 0.7f, 0.5f }, mixed);
        mixed[0] = 9f;
        // GetBytes returns a copy, so changing the returned array leaves the mix as it was.
        Assert.Equal(0.1f, combiner.GetBytes()[0]);
    }

    [Fact]
    public void FilterChainRemovesOffsetAndTrimsQuietStart()
    {
        var filters = new AudioFilterCollection();
        byte[] untouched = { 1, 2 };
        // With no filters, the same byte array comes back.
        Assert.Same(untouched, filters.ApplyFilters(untouched, 16));

        // Samples are dropped until one reaches 0.3: the first 100 at 0.1 go, leaving 7900.
        filters.Add(new TrimBeginning(0.3f));
        filters.Add(new DCOffsetRemoveFilter(8000));
        float[] input = new float[8000];
        for (int i = 0; i < input.Length; i++)
            input[i] = i < 100 ? 0.1f : 0.4f;
        float[] output = filters.ApplyFilters(input);
        // The quiet start is cut and the constant offset decays towards zero.
        Assert.Equal(7900, output.Length);
        Assert.True(output[0] > 0.35f);
        Assert.True(Math.Abs(output[output.Length - 1]) < 0.01f);
        // Once the threshold has been reached, later buffers pass whole.
        Assert.Equal(10, filters.ApplyFilters(new float[10]).Length);

        filters.ResetFilters();
        // ResetFilters re-arms the trim, so a silent buffer is dropped entirely.
        Assert.Empty(filters.ApplyFilters(new float[10]));

        var highPass = new AudioFilterCollection();
        highPass.Add(new HighPassFilter(1000, 8000));
        byte[] raw = AudioUtil.NormToRaw(Enumerable.Repeat(0.5f, 200).ToArray(), 16);
        float[] filtered = AudioUtil.RawToNorm(highPass.ApplyFilters(raw, 16), 16);
        // A constant level through a 1000 Hz high-pass at 8000 Hz has decayed to near zero by the
        // last of 200 samples.
        Assert.True(Math.Abs(filtered[199]) < 0.01f);
    }

    [Fact]
    public void WaveGeneratorMakesContinuousSine()
    {
        var generator = new WaveGenerator();
        // 100 Hz at 8000 Hz is 80 samples per period, and 0.01 s is also 80 samples.
        float[] wave = generator.Create(100, 0.5f, 8000, 0.01f);
        Assert.Equal(80, wave.Length);
        Assert.Equal(0.5f, wave.Max(), 2);
        Assert.Equal(-0.5f, wave.Min(), 2);
        // A quarter period (20 samples) in, the sine is at its peak.
        Assert.Equal(0.5f, wave[20], 2);
        // The phase carries over: the next call starts where the period ends.
        Assert.Equal(0f, generator.Create(100, 0.5f, 8000, 1)[0], 2);
        // A zero frequency is rejected.
        Assert.Throws<ArgumentException>(() => generator.Create(0, 0.5f, 8000, 10));
    }
}
