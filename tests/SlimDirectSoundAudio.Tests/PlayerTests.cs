using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using SlimDirectSoundAudio;
using SlimDX.DirectSound;
using SlimDX.Multimedia;
using Xunit;

// Every test here runs against the real-time sound card stand-in, one after the other.
public class PlayerTests
{
    // 11025 Hz, 16-bit mono: 22050 bytes a second; 100 ms segments are cut to whole frames, 2204 bytes.
    private static readonly PCMWaveFormat Format = new PCMWaveFormat(11025, 16, 1);

    static PlayerTests()
    {
        // The players need a window handle for the cooperative level; a test process has no main window, and the
        // stand-in device takes any non-zero handle.
        DSPlayer.WindowHandle = new IntPtr(1);
        // Mono runs each thread-pool wait registration on a worker thread of its own; enough workers up front keep
        // the players' notifications from waiting for the pool to grow.
        ThreadPool.SetMinThreads(32, 32);
    }

    private static byte[] Tone(int bytes)
    {
        byte[] data = new byte[bytes];
        for (int i = 0; i < bytes / 2; i++)
            BitConverter.GetBytes((short)(8000 * Math.Sin(i * 0.2))).CopyTo(data, i * 2);
        return data;
    }

    /// <summary>
    /// The player's SoundBuffer, to read the volume and pan it was given.
    /// </summary>
    private class InspectableWavePlayer : DSWavePlayer
    {
        public InspectableWavePlayer(byte[] data) : base(new DeviceInformation(), data, Format) { }
        public SoundBuffer Buffer { get { return SoundBuffer; } }
    }

    [Fact]
    public void WavePlayerPlaysBufferToTheEndStopsLoopsAndSetsVolumePan()
    {
        using (InspectableWavePlayer player = new InspectableWavePlayer(Tone(6614)))
        {
            Assert.Equal(0.3, player.GetLength().TotalSeconds, 2);

            Stopwatch watch = Stopwatch.StartNew();
            player.PlayAndWait(TimeSpan.FromSeconds(5));
            Assert.InRange(watch.Elapsed.TotalSeconds, 0.25, 2);

            // Started a fifth of the way in, it moves on in real time until stopped, then stays put.
            player.Play(0.2f);
            Thread.Sleep(100);
            player.Stop();
            double stoppedAt = player.GetPositionTime().TotalSeconds;
            Assert.InRange(stoppedAt, 0.07, 0.29);
            Thread.Sleep(60);
            Assert.Equal(stoppedAt, player.GetPositionTime().TotalSeconds);

            // Looping keeps playing past the end.
            player.PlayLooping();
            Thread.Sleep(500);
            float first = player.CurrentPositionInPercent();
            Thread.Sleep(50);
            Assert.NotEqual(first, player.CurrentPositionInPercent());
            player.Stop();

            // Hundredths of a dB: 2500 * log10 of the level, and the quieter side as pan.
            player.Volume = 2.0;
            Assert.Equal(1.0, player.Volume);
            Assert.Equal(0, player.Buffer.Volume);
            player.Volume = 0.1;
            Assert.Equal(-2500, player.Buffer.Volume);
            player.SetLeftRightVolume(0.5, 1.0);
            Assert.Equal(1.0, player.Volume);
            Assert.Equal(0.5, player.Pan);
            Assert.Equal(752, player.Buffer.Pan);
            player.SetLeftRightVolume(0, 0);
            Assert.Equal(-10000, player.Buffer.Volume);
            Assert.Equal(0, player.Buffer.Pan);
        }
    }

    [Fact]
    public void WavePlayerPlaysWaveFileAndRefusesOtherDepths()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav");
        byte[] data = Tone(4410);
        using (BinaryWriter w = new BinaryWriter(File.Create(path)))
        {
            w.Write("RIFF".ToCharArray()); w.Write(36 + data.Length); w.Write("WAVE".ToCharArray());
            w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
            w.Write(11025); w.Write(22050); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(data.Length); w.Write(data);
        }
        try
        {
            using (WaveStream stream = new WaveStream(path))
            using (DSWavePlayer player = new DSWavePlayer(new DeviceInformation(), stream))
            {
                Assert.Equal(0.2, player.GetLength().TotalSeconds, 2);
                Stopwatch watch = Stopwatch.StartNew();
                player.PlayAndWait(TimeSpan.FromSeconds(5));
                Assert.InRange(watch.Elapsed.TotalSeconds, 0.15, 2);
            }

            Exception e = Assert.Throws<Exception>(() => new DSWavePlayer(new DeviceInformation(), new byte[100], new PCMWaveFormat(11025, 8, 1)));
            Assert.Equal("16 BitsPerSample only supported", e.Message);
            // A buffer that splits a frame gets no notification positions, so nothing could tell its end.
            Assert.Throws<Exception>(() => new DSWavePlayer(new DeviceInformation(), new byte[101], Format));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void StreamPlayerPlaysPushedDataAsksForMoreAndStopsWhenEmpty()
    {
        List<int> requests = new List<int>();
        ManualResetEvent asked = new ManualResetEvent(false);
        ManualResetEvent stopped = new ManualResetEvent(false);
        int stops = 0;
        using (DSStreamPlayer player = new DSStreamPlayer(Format, 2, TimeSpan.FromMilliseconds(100)))
        {
            player.OnBufferNeedsData += (p, bytes) =>
            {
                lock (requests) requests.Add(bytes);
                asked.Set();
            };
            player.OnPlayerStopped += p => { Interlocked.Increment(ref stops); stopped.Set(); };

            player.Write(Tone(3000));
            Assert.False(player.HasDataToPlay());
            player.Start();

            // The first segment takes 2204 bytes; the second has 796 and asks for the 1408 missing.
            Assert.True(asked.WaitOne(20000));
            Assert.Equal(1408, requests[0]);
            Assert.True(player.HasDataToPlay());
            player.StopWhenEmpty();

            // Both segments then play silence, and a whole silent loop ends playback.
            Assert.True(stopped.WaitOne(20000));
            Assert.False(player.HasDataToPlay());
            player.Stop();
            Assert.Equal(1, stops);
            // After StopWhenEmpty no more data is asked for.
            Assert.True(requests.Count <= 2);
        }
    }

    [Fact]
    public void StreamPlayerWithoutDataFillsSilenceAndKeepsAskingUntilStopped()
    {
        List<int> requests = new List<int>();
        using (DSStreamPlayer player = new DSStreamPlayer(new DeviceInformation(), Format, 2, TimeSpan.FromMilliseconds(50), new DedicatedThreadNotificationManager()))
        {
            player.OnBufferNeedsData += (p, bytes) => { lock (requests) requests.Add(bytes); };
            player.Start();
            Thread.Sleep(400);
            Assert.False(player.HasDataToPlay());
            player.Stop();
            int count;
            lock (requests) count = requests.Count;
            Assert.InRange(count, 2, 12);
            // Each time the whole 50 ms segment (551 samples) is asked for.
            lock (requests) Assert.All(requests, bytes => Assert.Equal(1102, bytes));
            Thread.Sleep(150);
            lock (requests) Assert.Equal(count, requests.Count);
        }
    }

    [Fact]
    public void RecorderDeliversSilentSegmentsOnBothNotificationManagers()
    {
        foreach (INotificationManager manager in new INotificationManager[] { ThreadPoolNotificationManager.Instance, new DedicatedThreadNotificationManager() })
        {
            List<byte[]> segments = new List<byte[]>();
            int registered = manager.Count();
            using (DSRecorder recorder = new DSRecorder(DSRecorder.GetDevices()[0], Format, 3, TimeSpan.FromMilliseconds(100), manager))
            {
                recorder.OnRecordData += data => { lock (segments) segments.Add(data); };
                Assert.Equal(registered + 3, manager.Count());
                Stopwatch watch = Stopwatch.StartNew();
                recorder.Start();
                Assert.True(System.Threading.SpinWait.SpinUntil(() => segments.Count >= 3, 6000), manager.GetType().Name);
                // Three 100 ms segments take at least 300 ms of real time.
                Assert.True(watch.ElapsedMilliseconds >= 290, watch.ElapsedMilliseconds.ToString());
                recorder.Stop();
                Thread.Sleep(100);
                int count;
                lock (segments) count = segments.Count;
                Assert.All(segments, s => { Assert.Equal(2204, s.Length); Assert.All(s, b => Assert.Equal(0, b)); });
                Thread.Sleep(200);
                lock (segments) Assert.Equal(count, segments.Count);
            }
            Assert.Equal(registered, manager.Count());
            if (manager is DedicatedThreadNotificationManager)
                manager.Dispose();
        }
    }


    /// <summary>
    /// Counts the callbacks a real manager runs for each position offset.
    /// </summary>
    private class CountingManager : INotificationManager
    {
        public readonly DedicatedThreadNotificationManager Inner = new DedicatedThreadNotificationManager();
        public readonly Dictionary<int, int> Calls = new Dictionary<int, int>();
        public void AddNotification(NotificationPosition pos, NotifcationCallbackDel callback)
        {
            Inner.AddNotification(pos, p => { lock (Calls) Calls[p.Offset] = (Calls.ContainsKey(p.Offset) ? Calls[p.Offset] : 0) + 1; callback(p); });
        }
        public void RemoveNotification(NotificationPosition pos) { Inner.RemoveNotification(pos); }
        public int Count() { return Inner.Count(); }
        public void Dispose() { Inner.Dispose(); }
    }

    [Fact]
    public void MicPlaybackQueuesRecordedSegmentsOnItsPlayer()
    {
        using (CountingManager manager = new CountingManager())
        {
            MicPlayback mic = new MicPlayback(Format, TimeSpan.FromMilliseconds(100), manager);
            // Three recorder positions and two player positions; recorder and player share offsets 2203 and 4407.
            Assert.Equal(5, manager.Count());
            Thread.Sleep(500);
            DSStreamPlayer player = (DSStreamPlayer)typeof(MicPlayback).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mic);
            Assert.True(player.HasDataToPlay());
            lock (manager.Calls)
            {
                Assert.True(manager.Calls[2203] >= 2);
                Assert.True(manager.Calls[6611] >= 1);
            }
            mic.Volume = 0.5;
            Assert.Equal(0.5, mic.Volume);
            player.Stop();
        }
    }

    [Fact]
    public void DedicatedManagerRefusesMoreThan63PositionsAndCollectionUndoesPartialRegistration()
    {
        using (DedicatedThreadNotificationManager manager = new DedicatedThreadNotificationManager())
        {
            NotifcationCallbackDel callback = p => { };
            NotificationPositionCollection full = new NotificationPositionCollection(Format, 60, 2, manager, callback);
            Assert.Equal(60, full.NotificationPositions.Length);

            // Only 3 more fit: the 4 of this collection are all taken back and it gets none.
            NotificationPositionCollection over = new NotificationPositionCollection(Format, 4, 2, manager, callback);
            Assert.Empty(over.NotificationPositions);
            Assert.Equal(60, manager.Count());

            NotificationPosition dup = full.NotificationPositions[0];
            Assert.Throws<Exception>(() => manager.AddNotification(dup, callback));
            full.Dispose();
            Assert.Equal(0, manager.Count());
            Assert.Throws<Exception>(() => manager.RemoveNotification(dup));
        }
    }
}
