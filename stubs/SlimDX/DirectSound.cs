// Stand-in for SlimDX (SlimDX.DirectSound, not served by NuGet): a sound card with one output and one input device whose buffers run in real time.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading;
using SlimDX.Multimedia;

namespace SlimDX.DirectSound
{
    public enum CooperativeLevel
    {
        Priority = 2
    }

    [Flags]
    public enum BufferFlags
    {
        ControlFrequency = 0x20,
        ControlPan = 0x40,
        ControlVolume = 0x80,
        ControlPositionNotify = 0x100,
        Software = 0x8,
        GetCurrentPosition2 = 0x10000,
        GlobalFocus = 0x8000
    }

    public enum LockFlags
    {
        None = 0
    }

    [Flags]
    public enum PlayFlags
    {
        None = 0,
        Looping = 1
    }

    public struct NotificationPosition
    {
        public int Offset { get; set; }
        public WaitHandle Event { get; set; }
    }

    public class DeviceInformation
    {
        /// <summary>
        /// Guid.Empty is the default device.
        /// </summary>
        public Guid DriverGuid { get; private set; }
        public string Description { get; private set; }

        public DeviceInformation()
        {
            Description = "";
        }

        internal DeviceInformation(Guid driverGuid, string description)
        {
            DriverGuid = driverGuid;
            Description = description;
        }
    }

    public class DeviceCollection : ReadOnlyCollection<DeviceInformation>
    {
        internal DeviceCollection(params DeviceInformation[] devices) : base(devices)
        {
        }
    }

    /// <summary>
    /// The one output device and the one input device of the stand-in sound card. As DirectSound
    /// does, the device lists start with the primary (default) driver, whose guid is empty.
    /// </summary>
    internal static class Devices
    {
        public static readonly DeviceInformation Output = new DeviceInformation(
            new Guid("5d1a6e7c-1f0b-4c3e-9a55-0e2d7c9b0001"), "Speakers (Stand-in Audio)");
        public static readonly DeviceInformation Input = new DeviceInformation(
            new Guid("5d1a6e7c-1f0b-4c3e-9a55-0e2d7c9b0002"), "Microphone (Stand-in Audio)");

        public static void Check(Guid driverGuid, DeviceInformation device)
        {
            if (driverGuid != Guid.Empty && driverGuid != device.DriverGuid)
                throw new ArgumentException("No sound device " + driverGuid);
        }
    }

    public class DirectSound : IDisposable
    {
        public DirectSound(Guid driverGuid)
        {
            Devices.Check(driverGuid, Devices.Output);
        }

        public static DeviceCollection GetDevices()
        {
            return new DeviceCollection(new DeviceInformation(Guid.Empty, "Primary Sound Driver"), Devices.Output);
        }

        /// <summary>
        /// Does nothing here: the window handle is not kept and any level is accepted, where
        /// DirectSound sets how the application shares the device with others.
        /// </summary>
        public void SetCooperativeLevel(IntPtr windowHandle, CooperativeLevel level)
        {
        }

        public void Dispose()
        {
        }
    }

    public class DirectSoundCapture : IDisposable
    {
        public DirectSoundCapture(Guid driverGuid)
        {
            Devices.Check(driverGuid, Devices.Input);
        }

        public static DeviceCollection GetDevices()
        {
            return new DeviceCollection(new DeviceInformation(Guid.Empty, "Primary Sound Capture Driver"), Devices.Input);
        }

        public void Dispose()
        {
        }
    }

    public struct SoundBufferDescription
    {
        public WaveFormat Format { get; set; }
        public BufferFlags Flags { get; set; }
        public int SizeInBytes { get; set; }
    }

    public struct CaptureBufferDescription
    {
        public WaveFormat Format { get; set; }
        public int BufferBytes { get; set; }
        public bool WaveMapped { get; set; }
    }

    /// <summary>
    /// A circular buffer whose cursor moves at the format's byte rate on its own thread while
    /// running, and sets the event of each notification position the cursor passes.
    /// </summary>
    internal sealed class RealTimeBuffer
    {
        public readonly byte[] Data;
        private readonly int bytesPerSecond;
        private readonly int blockAlign;
        private NotificationPosition[] positions = new NotificationPosition[0];
        private readonly object sync = new object();
        private Thread thread;
        private bool running;
        private bool looping;
        // Bytes passed since the last start, counted from startPosition.
        private long passed;
        private int startPosition;
        // Set when the cursor starts or is moved, so time is counted again from there.
        private bool rebase;

        public RealTimeBuffer(WaveFormat format, int sizeInBytes)
        {
            Data = new byte[sizeInBytes];
            bytesPerSecond = format.AverageBytesPerSecond;
            blockAlign = Math.Max((int)format.BlockAlignment, 1);
        }

        public void SetNotificationPositions(NotificationPosition[] notificationPositions)
        {
            lock (sync)
            {
                positions = (NotificationPosition[])notificationPositions.Clone();
            }
        }

        public int Cursor
        {
            get
            {
                lock (sync)
                {
                    return (int)((startPosition + passed) % Data.Length);
                }
            }
            set
            {
                lock (sync)
                {
                    startPosition = value % Data.Length;
                    passed = 0;
                    rebase = true;
                    Monitor.PulseAll(sync);
                }
            }
        }

        public bool Running
        {
            get
            {
                lock (sync)
                {
                    return running;
                }
            }
        }

        public void Run(bool loop)
        {
            lock (sync)
            {
                looping = loop;
                if (running)
                    return;
                running = true;
                startPosition = (int)((startPosition + passed) % Data.Length);
                passed = 0;
                rebase = true;
                thread = new Thread(Advance);
                thread.IsBackground = true;
                thread.Name = "SlimDX stand-in buffer";
                thread.Start();
            }
        }

        public void Halt()
        {
            Thread t;
            lock (sync)
            {
                running = false;
                t = thread;
                thread = null;
                Monitor.PulseAll(sync);
            }
            if (t != null && t != Thread.CurrentThread)
                t.Join();
        }

        private void Advance()
        {
            Stopwatch clock = Stopwatch.StartNew();
            long clockBase = 0;
            lock (sync)
            {
                while (running)
                {
                    Monitor.Wait(sync, 5);
                    if (!running)
                        break;
                    if (rebase)
                    {
                        clockBase = clock.ElapsedTicks;
                        rebase = false;
                    }
                    long now = (long)((clock.ElapsedTicks - clockBase) * (double)bytesPerSecond / Stopwatch.Frequency);
                    now -= now % blockAlign;
                    if (!looping && startPosition + now >= Data.Length)
                    {
                        now = Data.Length - startPosition;
                    }
                    if (now > passed)
                    {
                        Signal(startPosition + passed, startPosition + now);
                        passed = now;
                    }
                    if (!looping && startPosition + passed >= Data.Length)
                    {
                        // A buffer played once stops at its end and rewinds.
                        running = false;
                        thread = null;
                        startPosition = 0;
                        passed = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Sets every position whose byte lies in [from, to) of the endless stream of buffer passes.
        /// </summary>
        private void Signal(long from, long to)
        {
            foreach (NotificationPosition pos in positions)
            {
                long first = from - (from % Data.Length) + pos.Offset;
                if (first < from)
                    first += Data.Length;
                if (first < to && pos.Event is EventWaitHandle)
                    ((EventWaitHandle)pos.Event).Set();
            }
        }

        public void CopyIn(Array data, int offset)
        {
            int count = Buffer.ByteLength(data);
            lock (sync)
            {
                for (int done = 0; done < count; )
                {
                    int at = (offset + done) % Data.Length;
                    int n = Math.Min(count - done, Data.Length - at);
                    Buffer.BlockCopy(data, done, Data, at, n);
                    done += n;
                }
            }
        }

        public void CopyOut(Array data, int startByte, int count, int offset)
        {
            lock (sync)
            {
                for (int done = 0; done < count; )
                {
                    int at = (offset + done) % Data.Length;
                    int n = Math.Min(count - done, Data.Length - at);
                    Buffer.BlockCopy(Data, at, data, startByte + done, n);
                    done += n;
                }
            }
        }
    }

    public abstract class SoundBuffer : IDisposable
    {
        private readonly RealTimeBuffer buffer;

        internal SoundBuffer(SoundBufferDescription description)
        {
            // The description's Flags are not read, so Volume, Pan and notification positions work
            // on any buffer here, where DirectSound fails such calls on a buffer created without
            // the matching control flag.
            buffer = new RealTimeBuffer(description.Format, description.SizeInBytes);
        }

        /// <summary>
        /// This stub takes positions while the buffer plays and never sets the event of a position
        /// with offset -1. DirectSound rejects the call on a playing buffer and sets the offset -1
        /// event when the buffer stops.
        /// </summary>
        public void SetNotificationPositions(NotificationPosition[] notificationPositions)
        {
            buffer.SetNotificationPositions(notificationPositions);
        }

        /// <summary>
        /// Hundredths of a decibel, -10000 (silent) to 0.
        /// </summary>
        public int Volume { get; set; }

        /// <summary>
        /// Hundredths of a decibel, -10000 (left only) to 10000 (right only).
        /// </summary>
        public int Pan { get; set; }

        public int CurrentPlayPosition
        {
            get { return buffer.Cursor; }
            set { buffer.Cursor = value; }
        }

        public void Write<T>(T[] data, int bufferOffset, LockFlags flags) where T : struct
        {
            // The bytes only stay in the buffer's Data and nothing reaches a speaker, unlike
            // DirectSound, which plays what is written.
            buffer.CopyIn(data, bufferOffset);
        }

        public void Play(int priority, PlayFlags flags)
        {
            buffer.Run((flags & PlayFlags.Looping) != 0);
        }

        public void Stop()
        {
            buffer.Halt();
        }

        public void Dispose()
        {
            buffer.Halt();
        }
    }

    public class SecondarySoundBuffer : SoundBuffer
    {
        public SecondarySoundBuffer(DirectSound directSound, SoundBufferDescription description)
            : base(description)
        {
        }
    }

    /// <summary>
    /// Captures silence: the buffer keeps its zero bytes (128 for 8-bit samples) while the
    /// capture cursor runs.
    /// </summary>
    public class CaptureBuffer : IDisposable
    {
        private readonly RealTimeBuffer buffer;

        public CaptureBuffer(DirectSoundCapture capture, CaptureBufferDescription description)
        {
            buffer = new RealTimeBuffer(description.Format, description.BufferBytes);
            if (description.Format.BitsPerSample == 8)
            {
                for (int i = 0; i < buffer.Data.Length; i++)
                    buffer.Data[i] = 128;
            }
        }

        public void SetNotificationPositions(NotificationPosition[] notificationPositions)
        {
            buffer.SetNotificationPositions(notificationPositions);
        }

        public bool Capturing
        {
            get { return buffer.Running; }
        }

        public void Start(bool looping)
        {
            buffer.Run(looping);
        }

        public void Stop()
        {
            buffer.Halt();
        }

        public void Read<T>(T[] data, int startIndex, int count, int bufferOffset) where T : struct
        {
            int size = Buffer.ByteLength(data) / Math.Max(data.Length, 1);
            buffer.CopyOut(data, startIndex * size, count * size, bufferOffset);
        }

        public void Dispose()
        {
            buffer.Halt();
        }
    }
}
