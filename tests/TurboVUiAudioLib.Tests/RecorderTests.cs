/*
 * Drives TurboVUiRecorder and WaveDeviceLookup under the shared "audio" collection set-up, so
 * these tests never run beside the other audio classes. The recorder tests check packet numbering,
 * size and silence, the overtime between StopRecording and the IDLE state, and the kept-open mode
 * in which one packet passes after a stop and numbering restarts on the next recording. The lookup
 * test checks name matching for inputs and outputs and how a device's WinMM index is paired with
 * its DirectSound id. Recorder callbacks come from other threads, so results are collected under
 * locks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using TurboVUi;
using TurboVUiAudioLib;
using Xunit;

[Collection("audio")]
public class RecorderTests
{
    /// <summary>
    /// Holds one OnRecordNewData call's arguments for checking later.
    /// </summary>
    private class Packet
    {
        public AudioID Aid;
        public byte[] Data;
        public int Num;
    }

    [Fact]
    public void RecordsNumberedPacketsAndStopsAfterOvertime()
    {
        List<Packet> packets = new List<Packet>();
        List<RECORDERSTATE> states = new List<RECORDERSTATE>();
        ManualResetEvent idle = new ManualResetEvent(false);
        AudioID aid = new AudioID(5, 2, 77);
        // The last argument is false here and true in the next test, where the device keeps
        // capturing after a stop.
        using (TurboVUiRecorder recorder = new TurboVUiRecorder(new PCMAudioFormat(8000, 16, AudioFormatCompression.NONE), 0, false))
        {
            // Capture goes on for 300 ms after StopRecording.
            recorder.RecordOvertimeMs = 300;
            recorder.OnRecordNewData += (sender, id, data, num) => { lock (packets) packets.Add(new Packet { Aid = id, Data = data, Num = num }); };
            recorder.OnRecorderStateChange += (state, id) => { lock (states) states.Add(state); if (state == RECORDERSTATE.IDLE) idle.Set(); };

            recorder.StartRecording(aid);
            Assert.True(recorder.IsRecording);
            // Two packets are awaited so that the numbering is checked across more than one.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (packets) return packets.Count >= 2; }, 20000));

            // Capture goes on for the overtime before the device is released.
            Stopwatch watch = Stopwatch.StartNew();
            recorder.StopRecording();
            // Right after the stop the state is still RECORDING, because the overtime has not run
            // out.
            Assert.Equal(RECORDERSTATE.RECORDING, recorder.state);
            Assert.True(idle.WaitOne(20000));
            // The lower bound of 280 ms leaves 20 ms of slack under the 300 ms overtime.
            Assert.InRange(watch.ElapsedMilliseconds, 280, 2000);
            Assert.False(recorder.IsRecording);
            // Exactly one change each way; the stop call itself raises no state event.
            Assert.Equal(new[] { RECORDERSTATE.RECORDING, RECORDERSTATE.IDLE }, states.ToArray());

            // The sleep lets any packet still on its way arrive before the packets are checked.
            Thread.Sleep(400);
            lock (packets)
            {
                // 200 ms of 8 kHz 16-bit mono a packet (0.2 s * 8000 truncates to 1599 samples), numbered from 0; the
                // stand-in microphone is silent and the DC filter keeps it so.
                Assert.Equal(Enumerable.Range(0, packets.Count), packets.Select(p => p.Num));
                // 3198 bytes is 1599 samples of 2 bytes each.
                Assert.All(packets, p => { Assert.Equal(aid, p.Aid); Assert.Equal(3198, p.Data.Length); Assert.All(p.Data, b => Assert.Equal(0, b)); });
            }
            int count = packets.Count;
            Thread.Sleep(500);
            // Half a second later no further packet has come, so nothing is sent after IDLE.
            Assert.Equal(count, packets.Count);
        }
    }

    [Fact]
    public void KeptOpenMicPassesOnePacketAfterStopAndRestartsNumbering()
    {
        List<int> nums = new List<int>();
        // With true, capture is kept running after StopRecording.
        using (TurboVUiRecorder recorder = new TurboVUiRecorder(new PCMAudioFormat(8000, 16, AudioFormatCompression.NONE), 0, true))
        {
            recorder.OnRecordNewData += (sender, id, data, num) => { lock (nums) nums.Add(num); };
            recorder.StartRecording(new AudioID(1, 1, 1));
            Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (nums) return nums.Count >= 1; }, 20000));
            recorder.StopRecording();
            int atStop;
            lock (nums) atStop = nums.Count;
            // The device keeps capturing; only the first packet after the stop is let through (one more may have
            // been on its way when the stop came).
            Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (nums) return nums.Count > atStop; }, 20000));
            Thread.Sleep(600);
            lock (nums) Assert.InRange(nums.Count, atStop + 1, atStop + 2);

            lock (nums) nums.Clear();
            recorder.StartRecording(new AudioID(1, 1, 2));
            Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (nums) return nums.Count >= 2; }, 20000));
            // The new recording numbers its packets from 0 again.
            lock (nums) Assert.Equal(new[] { 0, 1 }, nums.Take(2));
        }
    }

    [Fact]
    public void DeviceLookupFindsTheDevicesByName()
    {
        // Names match regardless of case: "microphone" finds "Microphone" and "speakers" finds
        // "Speakers".
        Assert.True(WaveDeviceLookup.HasInputDevice("microphone"));
        Assert.True(WaveDeviceLookup.HasOutputDevice("Speakers"));
        // An input device's name is not found among outputs.
        Assert.False(WaveDeviceLookup.HasOutputDevice("Microphone"));
        Assert.False(WaveDeviceLookup.DoesDeviceExist("Headset"));
        Assert.True(WaveDeviceLookup.DoesDeviceExist("Stand-in"));

        // The DirectSound device is paired with its WinMM index by name.
        DeviceInfo input = WaveDeviceLookup.GetInputDeviceInfo("Microphone");
        Assert.Equal(0, input.WinMMId);
        // The paired DirectSound id is the last device the recorder lists.
        Assert.Equal(input.DirectSoundId, TurboVUiRecorder.GetDevices().Last());
        Assert.Equal(0, WaveDeviceLookup.GetOutputDeviceId("speakers"));
        // A name that is not found gives -1.
        Assert.Equal(-1, WaveDeviceLookup.GetInputDeviceId("Headset"));
        // Assert.Same checks that both lookups return the same object, not merely equal ones.
        Assert.Same(WaveDeviceLookup.GetOutputDeviceInfo("Speakers").DirectSoundId, WaveDeviceLookup.GetDirectSoundOutputFromWinMM(0));

        // The WinMM mapper counts as present when DirectSound lists a device beside its primary driver.
        Assert.Equal("Microsoft Sound Mapper", WaveDeviceLookup.MicrosoftSoundMapper);
        Assert.True(WaveDeviceLookup.HasOutputDevice("Microsoft Sound Mapper"));
        // A null name throws rather than returning false.
        Assert.Throws<ArgumentNullException>(() => WaveDeviceLookup.HasInputDevice(null));
    }
}
