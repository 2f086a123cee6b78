/*
 * Streams WAV files through VOIP_FileStreamer and plays streams through TurboVUiAudioManager. The
 * tests check chunk sizes, pacing, seeking and stopping; the GSM 6.10 file the manager writes
 * while playing, and that it decodes back to the tone sent; a new stream that reuses an ended
 * stream's id; and the closing of an idle stream. StreamFile is the shared driver: it subscribes,
 * starts, waits for IDLE, unsubscribes, then checks numbering, the stream id and the
 * STREAMING-then-IDLE sequence. Tones come from TestAudio.Tone and files go under TestAudio.Dir.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using NAudio.Wave;
using TurboVUi;
using TurboVUiAudioLib;
using Xunit;

[Collection("audio")]
public class StreamTests
{
    /// <summary>
    /// 16-bit mono at 11025 Hz is 2 bytes a sample and 22050 bytes a second.
    /// </summary>
    private static readonly PCMAudioFormat Format = new PCMAudioFormat(11025, 16, AudioFormatCompression.NONE);

    /// <summary>
    /// Streams a whole file and returns its chunks, checking the numbering and the state changes on the way.
    /// </summary>
    private static List<byte[]> StreamFile(VOIP_FileStreamer streamer, float start, Action<int> onChunk)
    {
        List<byte[]> chunks = new List<byte[]>();
        List<int> nums = new List<int>();
        List<AudioID> aids = new List<AudioID>();
        List<FILESTREAMERSTATE> states = new List<FILESTREAMERSTATE>();
        ManualResetEvent done = new ManualResetEvent(false);
        OnFileStreamerNewDataDel data = (s, aid, bytes, num, pos) =>
        {
            nums.Add(num);
            aids.Add(aid);
            chunks.Add(bytes);
            // onChunk gets the count so far, starting at 1, so a caller can act just after a given
            // chunk.
            onChunk(chunks.Count);
        };
        OnFileStreamerStateChangeDel state = (s, aid, st) => { states.Add(st); if (st == FILESTREAMERSTATE.IDLE) done.Set(); };
        streamer.OnFileStreamerNewData += data;
        streamer.OnFileStreamerStateChange += state;
        streamer.StartStreaming(start);
        Assert.True(done.WaitOne(10000));
        // The handlers are removed so that a later call on the same streamer does not feed these
        // lists.
        streamer.OnFileStreamerNewData -= data;
        streamer.OnFileStreamerStateChange -= state;
        Assert.Equal(new[] { FILESTREAMERSTATE.STREAMING, FILESTREAMERSTATE.IDLE }, states.ToArray());
        Assert.Equal(Enumerable.Range(0, chunks.Count), nums);
        // Every chunk carries the streamer's own audioId instance.
        Assert.All(aids, aid => Assert.Same(streamer.audioId, aid));
        return chunks;
    }

    [Fact]
    public void FileStreamerStreamsPcmWaveInPacedChunksSeeksAndStops()
    {
        string path = Path.Combine(TestAudio.Dir, "pcm.wav");
        byte[] tone = WriteToneWave(path);
        AudioID aid = new AudioID(9, 1, 5);
        VOIP_FileStreamer streamer = new VOIP_FileStreamer(aid, path);

        // One second of audio goes out as 4000-byte chunks at its own pace, one every 181 ms.
        Stopwatch watch = Stopwatch.StartNew();
        List<byte[]> chunks = StreamFile(streamer, 0f, n => { });
        // Six chunks about 181 ms apart take roughly a second, so anything much faster was not
        // paced.
        Assert.InRange(watch.ElapsedMilliseconds, 1000, 3000);
        // 5 × 4000 + 2050 = 22050 bytes, the whole second; the last chunk holds what is left.
        Assert.Equal(new[] { 4000, 4000, 4000, 4000, 4000, 2050 }, chunks.Select(c => c.Length));
        Assert.Equal(tone, chunks.SelectMany(c => c));
        // Position is a fraction of the file, so the end reads 1, as start 0.5 below means the
        // middle.
        Assert.Equal(1f, streamer.GetPosition());

        // From the middle, rounded down to a whole sample.
        chunks = StreamFile(streamer, 0.5f, n => { });
        // Half of 11025 samples is 5512.5, rounded down to 5512 samples, which is 11024 bytes
        // skipped.
        Assert.Equal(tone.Skip(11024), chunks.SelectMany(c => c));

        // Stopped by its id after the first chunk.
        chunks = StreamFile(streamer, 0f, n => { if (n == 1) VOIP_FileStreamer.Stop(aid); });
        Assert.Single(chunks);
    }

    [Fact]
    public void ManagerPlaysStreamAndSavesGsmWaveThatDecodesBack()
    {
        string dir = Path.Combine(TestAudio.Dir, "log1");
        Directory.CreateDirectory(dir);
        TurboVUiAudioManager manager = new TurboVUiAudioManager(true);
        manager.AudioLogPath = dir;
        AudioID aid = new AudioID(7, 3, 0x1234);
        ManualResetEvent finished = new ManualResetEvent(false);
        // The event is static and shared, so only this stream's id sets the signal.
        OnAudioStreamFinishedPlayingDel onFinished = (id, dev) => { if (id == aid) finished.Set(); };
        AudioOutputProcessing.OnAudioStreamFinishedPlaying += onFinished;
        try
        {
            manager.BeginAudio(aid, Format, true, null, 0, 0, false);
            Assert.Same(Format, manager.GetAudioFormat(aid));

            // 0.6 s of tone in 100 ms packets (1102 samples); a repeated packet number is dropped.
            byte[] tone = TestAudio.Tone(6 * 2204, 11025);
            for (int i = 0; i < 6; i++)
            {
                manager.AddToPlaybackStream(aid, tone.Skip(i * 2204).Take(2204).ToArray(), i);
                if (i == 2)
                    manager.AddToPlaybackStream(aid, new byte[2204], 2);
            }
            // 6612 samples / 11025 Hz is 599.7 ms, truncated to whole milliseconds; had the
            // duplicate counted, it would read 699.
            Assert.Equal(TimeSpan.FromMilliseconds(599), manager.GetAudioLength(aid));
            Assert.True(System.Threading.SpinWait.SpinUntil(AudioOutputProcessing.IsPlayingAnyAudio, 20000));

            // Ending the stream lets its queued audio play out before the player reports the end.
            Assert.True(manager.EndAudio(aid));
            Assert.True(finished.WaitOne(20000));
            Assert.False(AudioOutputProcessing.IsPlayingAnyAudio());

            // The file holds GSM 6.10 (65-byte blocks of 320 samples), the whole blocks of what was sent.
            string file = Path.Combine(dir, aid + ".wav");
            using (WaveFileReader reader = new WaveFileReader(file))
            {
                Assert.Equal(WaveFormatEncoding.Gsm610, reader.WaveFormat.Encoding);
                Assert.Equal(11025, reader.WaveFormat.SampleRate);
                Assert.Equal(65, reader.WaveFormat.BlockAlign);
                // 20 blocks × 320 = 6400 of the 6612 samples; the 212 left over fill no block and
                // are not written.
                Assert.Equal(20 * 65, reader.Length);
            }

            // Streamed back, it decodes to the tone that was sent.
            List<byte[]> chunks = StreamFile(new VOIP_FileStreamer(new AudioID(7, 4, 0x1234), file), 0f, n => { });
            short[] decoded = ToShorts(chunks.SelectMany(c => c).ToArray());
            // Only the first 6400 samples sent have a decoded counterpart.
            short[] sent = ToShorts(tone).Take(decoded.Length).ToArray();
            Assert.Equal(20 * 320, decoded.Length);
            // GSM is lossy, so the shape is compared by correlation instead of exact samples; on
            // failure the message shows the value.
            Assert.True(Correlation(sent, decoded) > 0.9, Correlation(sent, decoded).ToString());
        }
        finally
        {
            // The static event is unsubscribed so that this handler does not outlive the test.
            AudioOutputProcessing.OnAudioStreamFinishedPlaying -= onFinished;
        }
    }

    [Fact]
    public void ManagerTakesANewStreamThatReusesAnEndedStreamsIdUnderAnotherUser()
    {
        TurboVUiAudioManager manager = new TurboVUiAudioManager(false);
        // The two ids share their last two fields, 5 and 0x77, and differ in the first.
        AudioID ended = new AudioID(1, 5, 0x77), next = new AudioID(2, 5, 0x77);
        manager.BeginAudio(ended, Format, false, null, 0, 0, false);
        manager.EndAudio(ended);
        manager.BeginAudio(next, Format, false, null, 0, 0, false);
        manager.AddToPlaybackStream(next, TestAudio.Tone(2204, 11025), 0);
        // 2204 bytes is 1102 samples, 99.95 ms, read as 99: the new stream took its packet rather
        // than being treated as the ended one.
        Assert.Equal(TimeSpan.FromMilliseconds(99), manager.GetAudioLength(next));
    }

    [Fact]
    public void FileStreamerStartedTwiceStreamsOnceAtItsPace()
    {
        string path = Path.Combine(TestAudio.Dir, "twice.wav");
        byte[] tone = WriteToneWave(path);
        VOIP_FileStreamer streamer = new VOIP_FileStreamer(new AudioID(9, 2, 5), path);
        List<byte[]> chunks = new List<byte[]>();
        ManualResetEvent done = new ManualResetEvent(false);
        streamer.OnFileStreamerNewData += (s, aid, bytes, num, pos) => { lock (chunks) chunks.Add(bytes); };
        streamer.OnFileStreamerStateChange += (s, aid, st) => { if (st == FILESTREAMERSTATE.IDLE) done.Set(); };

        Stopwatch watch = Stopwatch.StartNew();
        streamer.StartStreaming(0f);
        // A second start while already streaming does not add a second pass: the bytes equal the
        // tone once and the time stays within one paced run.
        streamer.StartStreaming(0f);
        Assert.True(done.WaitOne(10000));
        Assert.InRange(watch.ElapsedMilliseconds, 1000, 3000);
        Assert.Equal(tone, chunks.SelectMany(c => c));
    }

    // Writes one second of an 11025 Hz 16-bit mono tone as a PCM WAV and returns its samples.
    private static byte[] WriteToneWave(string path)
    {
        // 22050 bytes is 11025 samples, one second at 11025 Hz.
        byte[] tone = TestAudio.Tone(22050, 11025);
        using (WaveFileWriter writer = new WaveFileWriter(path, new WaveFormat(11025, 16, 1)))
        {
            writer.Write(tone, 0, tone.Length);
        }
        return tone;
    }

    private static short[] ToShorts(byte[] bytes)
    {
        // An odd trailing byte is dropped.
        short[] s = new short[bytes.Length / 2];
        // Byte pairs are read as shorts in the machine's byte order.
        Buffer.BlockCopy(bytes, 0, s, 0, s.Length * 2);
        return s;
    }

    /// <summary>
    /// Normalised correlation: 1 for the same shape at any scale, so a gain change does not lower
    /// it. b must be at least as long as a, and an all-zero input makes it 0/0, which is NaN.
    /// </summary>
    private static double Correlation(short[] a, short[] b)
    {
        double ab = 0, aa = 0, bb = 0;
        for (int i = 0; i < a.Length; i++)
        {
            ab += (double)a[i] * b[i];
            aa += (double)a[i] * a[i];
            bb += (double)b[i] * b[i];
        }
        return ab / Math.Sqrt(aa * bb);
    }
}

/// <summary>
/// A separate class in the same collection, so its slow wait for the idle check never runs beside
/// the other audio tests.
/// </summary>
[Collection("audio")]
public class IdleStreamTests
{
    [Fact]
    public void ManagerClosesStreamsIdleForFiveSeconds()
    {
        string dir = Path.Combine(TestAudio.Dir, "log2");
        Directory.CreateDirectory(dir);
        TurboVUiAudioManager manager = new TurboVUiAudioManager(true);
        manager.AudioLogPath = dir;
        AudioID aid = new AudioID(8, 1, 0x99);
        manager.BeginAudio(aid, new PCMAudioFormat(11025, 16, AudioFormatCompression.NONE), false, null, 0, 0, false);
        // 1280 bytes is 640 samples, two GSM blocks of 320, so the file should hold 2 × 65 data
        // bytes.
        manager.AddToPlaybackStream(aid, TestAudio.Tone(1280, 11025), 0);

        // The check runs every 10 s; once closed, the file's data length is written and later packets are ignored.
        string file = Path.Combine(dir, aid + ".wav");
        // The 15 s limit covers one 10 s check plus the five seconds of idleness.
        Assert.True(System.Threading.SpinWait.SpinUntil(() => DataLength(file) == 2 * 65, 15000));
        manager.AddToPlaybackStream(aid, TestAudio.Tone(1280, 11025), 1);
        // 640 samples is 58.05 ms, and the length stays there because the packet after closing was
        // ignored.
        Assert.Equal(TimeSpan.FromMilliseconds(58), manager.GetAudioLength(aid));
        // The file did not grow either.
        Assert.Equal(2 * 65, DataLength(file));
    }

    /// <summary>
    /// Reads the data chunk's size from the file's header. FileShare.ReadWrite lets it read while
    /// the manager still has the file open.
    /// </summary>
    private static int DataLength(string file)
    {
        using (FileStream f = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            byte[] header = new byte[f.Length];
            f.Read(header, 0, header.Length);
            // RIFF chunks start at offset 12, after "RIFF", the file size and "WAVE"; each has an
            // 8-byte header (4-letter id, 32-bit size), so the next one starts 8 plus that size
            // later.
            for (int i = 12; i + 8 <= header.Length; i += 8 + BitConverter.ToInt32(header, i + 4))
            {
                if (System.Text.Encoding.ASCII.GetString(header, i, 4) == "data")
                    return BitConverter.ToInt32(header, i + 4);
            }
            // No data chunk was found.
            return -1;
        }
    }
}
