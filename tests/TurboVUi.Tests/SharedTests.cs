/*
 * Tests the helpers: settings that one FileSettingsSerializer saves and BrandingOptions reads,
 * delayed callbacks, and the order, failure reporting and cancellation of SingleThreadPool. It
 * also covers TaskTimer, endpoint and time span text, ObjectCloner, LinkedListStream and
 * AsyncFileStream. The timing tests wait with generous upper bounds, and they use fixed sleeps to
 * check that something does not happen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using CustomSerializer;
using mototrbo_lib.XCMP;
using Shared;
using TurboVUi;
using Xunit;

/// <summary>The "appcfg" branding file, as a tool would write it.</summary>
public class BrandingFile : FileSettingsSerializer
{
    /// <summary>
    /// The fields are named like BrandingOptions' properties and saved under the same "appcfg"
    /// name, so BrandingOptions reads what this class writes.
    /// </summary>
    public string ApplicationName = "";
    public string PartNumber = "";
    public string ApplicationIcon = "";
    public string AppDataDir = "";

    public BrandingFile() : base("appcfg") { }
}

public class SharedTests
{
    [Fact]
    public void BrandingOptionsAreSavedAndLoaded()
    {
        // Before any save the defaults are empty; this needs no appcfg file to exist.
        Assert.Equal("", new BrandingOptions().ApplicationName);
        var file = new BrandingFile { ApplicationName = "Dispatch", PartNumber = "PN-1", ApplicationIcon = "app.ico", AppDataDir = "Dispatch" };
        try
        {
            file.SaveSettings();
            var options = new BrandingOptions();
            Assert.Equal(new[] { "Dispatch", "PN-1", "app.ico", "Dispatch" },
                new[] { options.ApplicationName, options.PartNumber, options.ApplicationIcon, options.AppDataDir });
        }
        finally
        {
            // Deleting the saved file lets later runs start without it.
            File.Delete(file.GetFilename());
        }
    }

    [Fact]
    public void DelayedCallbackRunsOnceUnlessStopped()
    {
        var ran = new ManualResetEvent(false);
        string got = null;
        // Invoke takes a delay, a delegate and its arguments, and returns a handle that Stop acts
        // on.
        DelayedCallback.Invoke(TimeSpan.FromMilliseconds(50), new Action<string>(s => { got = s; ran.Set(); }), "late");
        var stopped = DelayedCallback.Invoke(TimeSpan.FromMilliseconds(50), new Action(() => got = "stopped"));
        // Stop comes well before the 50 ms delay runs out.
        stopped.Stop();
        Assert.True(ran.WaitOne(20000));
        // The extra 100 ms passes the stopped callback's due time, so got would read "stopped" if
        // Stop had not worked.
        Thread.Sleep(100);
        Assert.Equal("late", got);
    }

    /// <summary>
    /// Records its name when run. Gate, if set, blocks the run until it is signalled. Fail throws
    /// after the name is logged, and Cancel only sets a flag.
    /// </summary>
    class Item : ITaskItem
    {
        public readonly List<string> Log;
        public readonly string Name;
        public bool Fail, Cancelled;
        public ManualResetEvent Gate;
        public Item(List<string> log, string name) { Log = log; Name = name; }
        public void Cancel() { Cancelled = true; }
        public void AsyncProcessTask()
        {
            if (Gate != null) Gate.WaitOne();
            lock (Log) Log.Add(Name);
            if (Fail) throw new InvalidOperationException("broken " + Name);
        }
    }

    [Fact]
    public void SingleThreadPoolRunsInOrderAndReportsEachResult()
    {
        var log = new List<string>();
        var results = new List<TaskResult>();
        // Counts down once for each of the three finished callbacks.
        var done = new CountdownEvent(3);
        Action<TaskResult> finished = r => { lock (results) results.Add(r); done.Signal(); };
        var gate = new ManualResetEvent(false);
        var pool = new SingleThreadPool();
        // a blocks on gate, so b and c are queued before any item finishes.
        pool.QueueUserWorkItem(new Item(log, "a") { Gate = gate }, finished);
        pool.QueueUserWorkItem(new Item(log, "b") { Fail = true }, finished);
        pool.QueueUserWorkItem(new Item(log, "c"), finished);
        gate.Set();
        Assert.True(done.Wait(20000));
        Assert.Equal(new[] { "a", "b", "c" }, log);
        // Finish returns the processed item for a success and throws for a failure, with the
        // item's exception as InnerException.
        Assert.Equal("a", ((Item)results[0].Finish()).Name);
        Assert.Contains("broken b", Assert.ThrowsAny<Exception>(() => results[1].Finish()).InnerException.Message);

        // Items still queued at Dispose are cancelled, not run.
        var blocker = new Item(log, "d") { Gate = new ManualResetEvent(false) };
        var pending = new Item(log, "e");
        // A null finished callback is accepted.
        pool.QueueUserWorkItem(blocker, null);
        pool.QueueUserWorkItem(pending, null);
        // Lets d start and block before Dispose is called, while e is still queued.
        Thread.Sleep(100);
        // Another thread releases d after 200 ms, so the running item can end while Dispose is in
        // progress.
        ThreadPool.QueueUserWorkItem(_ => { Thread.Sleep(200); blocker.Gate.Set(); });
        pool.Dispose();
        // e was still queued, so it got Cancel and never ran.
        Assert.True(pending.Cancelled);
        Assert.DoesNotContain("e", log);
    }

    [Fact]
    public void SingleThreadPoolGoesOnAfterAFinishedCallbackThrows()
    {
        var log = new List<string>();
        var ran = new ManualResetEvent(false);
        var pool = new SingleThreadPool();
        // a's callback throws, yet the pool goes on and b's callback runs.
        pool.QueueUserWorkItem(new Item(log, "a") { Fail = true }, r => { throw new InvalidOperationException("callback"); });
        pool.QueueUserWorkItem(new Item(log, "b"), r => ran.Set());
        Assert.True(ran.WaitOne(20000));
        pool.Dispose();
        Assert.Equal(new[] { "a", "b" }, log);
    }

    [Fact]
    public void TaskTimerRunsAtOnceThenEveryIntervalUntilDisposed()
    {
        int count = 0;
        // The first run is immediate and later runs come every 100 ms, so three runs take about
        // 200 ms.
        var timer = new TaskTimer(() => Interlocked.Increment(ref count), 100);
        Assert.True(SpinWait.SpinUntil(() => count >= 3, 20000));
        timer.Dispose();
        // 150 ms lets a run already under way finish before the count is taken.
        Thread.Sleep(150);
        int after = count;
        Thread.Sleep(300);
        Assert.Equal(after, count);
        // A failing delegate is logged and the timer goes on.
        int failures = 0;
        // The delegate throws every time; reaching two calls shows that the timer went on after a
        // failure.
        var failing = new TaskTimer(() => { Interlocked.Increment(ref failures); throw new Exception("x"); }, 50);
        Assert.True(SpinWait.SpinUntil(() => failures >= 2, 20000));
        failing.Dispose();
    }

    [Fact]
    public void IPEndPointsAndTimeSpansParseAndPrint()
    {
        // The default port is used when the text has none.
        Assert.Equal(new IPEndPoint(IPAddress.Loopback, 48222), IPEndPointParser.Parse("127.0.0.1", 48222));
        Assert.Equal(5000, IPEndPointParser.Parse("127.0.0.1:5000", 48222).Port);
        IPEndPoint ep;
        // A three-part address fails and leaves ep null; a port that is not a number fails too.
        Assert.False(IPEndPointParser.TryParse("127.0.0:5000", 1, out ep));
        Assert.Null(ep);
        Assert.False(IPEndPointParser.TryParse("127.0.0.1:x", 1, out ep));

        // 3725 s is 1 h 2 min 5 s. The short form keeps only the two largest units, as 90000 s,
        // one day and one hour, gives "1d 1h". The long form of 125 s leaves out the zero hours.
        Assert.Equal("1h 2m 5s", TimeSpanFormat.ToLongString(TimeSpan.FromSeconds(3725)));
        Assert.Equal("1h 2m", TimeSpanFormat.ToShortString(TimeSpan.FromSeconds(3725)));
        Assert.Equal("1d 1h", TimeSpanFormat.ToShortString(TimeSpan.FromSeconds(90000)));
        Assert.Equal("45s", TimeSpanFormat.ToShortString(TimeSpan.FromSeconds(45)));
        Assert.Equal("2m 5s", TimeSpanFormat.ToLongString(TimeSpan.FromSeconds(125)));
    }

    [Fact]
    public void ObjectClonerCopiesDeeplyAndComparesCopies()
    {
        var zone = new Zone(1, "Z", true, new[] { new Channel(1, "C", true, CHANNEL_TYPE.UKNOWN) });
        // The copy is deep: renaming the copy's channel leaves the original's name "C", and
        // CompareCopies then reports a difference.
        Zone copy = ObjectCloner.Clone(zone);
        Assert.True(ObjectCloner.CompareCopies(zone, copy));
        copy.channels[0].name = "changed";
        Assert.Equal("C", zone.channels[0].name);
        Assert.False(ObjectCloner.CompareCopies(zone, copy));
        // Cloning null gives null.
        Assert.Null(ObjectCloner.Clone<Zone>(null));

        // Only fields of the same name and type are copied.
        var gw = new GWCallAlertHistoryEvent(DateTime.UtcNow, User.CreateClientId(3, "a"), User.CreateGroupId(9, "g"), 1, 2);
        // The constructor copies the fields that match in name and type; toUser refers to the same
        // object, not a copy.
        var client = new CallAlertHistoryEvent(gw);
        Assert.Same(gw.toUser, client.toUser);
        Assert.Equal(gw.timestamp, client.timestamp);
    }

    [Fact]
    public void LinkedListStreamReadsWhatWasWrittenInOrder()
    {
        var stream = new LinkedListStream();
        stream.Write(new byte[] { 1, 2, 3 });
        // Offset 1 and count 3 write 4, 5 and 6 and skip the 9.
        stream.Write(new byte[] { 9, 4, 5, 6 }, 1, 3);
        Assert.Equal(6, stream.Length);
        byte[] peek = new byte[4];
        // Peek copies without removing, so Length stays 6 and the next Read starts at 1.
        Assert.Equal(4, stream.Peek(peek));
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, peek);
        byte[] read = new byte[2];
        Assert.Equal(2, stream.Read(read));
        Assert.Equal(new byte[] { 1, 2 }, read);
        byte[] rest = new byte[10];
        // Asking for 10 bytes gets only the 4 that remain.
        Assert.Equal(4, stream.Read(rest));
        Assert.Equal(new byte[] { 3, 4, 5, 6 }, rest.Take(4).ToArray());
        Assert.Equal(0, stream.Length);
        // Reading an empty stream returns 0.
        Assert.Equal(0, stream.Read(rest));
    }

    [Fact]
    public void AsyncFileStreamWritesInTheBackgroundAndOnClose()
    {
        string path = Path.Combine(Path.GetTempPath(), "async" + Guid.NewGuid().ToString("N") + ".bin");
        try
        {
            var memory = new MemoryStream();
            // Wraps a MemoryStream that is written in the background every 50 ms; the test waits
            // until the two bytes land, reading Length under a lock on memory.
            var background = new AsyncFileStream(memory, TimeSpan.FromMilliseconds(50));
            background.Write(new byte[] { 1, 2 });
            Assert.True(SpinWait.SpinUntil(() => { lock (memory) return memory.Length == 2; }, 20000));
            background.Close();

            // The path constructor writes to a file. Close writes what is still pending, and any
            // Write after Close throws StreamClosedException.
            var file = new AsyncFileStream(path);
            file.Write(new byte[] { 1, 2, 3 });
            // Offset 1 and count 2 write 4 and 5, so the file holds 1 to 5.
            file.Write(new byte[] { 7, 4, 5 }, 1, 2);
            file.Close();
            Assert.True(file.IsClosed);
            Assert.Throws<StreamClosedException>(() => file.Write(new byte[] { 6 }));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, File.ReadAllBytes(path));
        }
        finally
        {
            File.Delete(path);
        }
    }
}
