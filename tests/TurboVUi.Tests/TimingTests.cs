/*
 * Exercises three timing helpers with real waits: a dictionary whose items expire unless renewed
 * or kept by the expiry handler, a request object that reports each request's outcome through
 * state events, and a thread monitor that logs a loop thread whose last check-in is old. Callbacks
 * arrive on other threads, so their results are gathered under locks. Waits poll with
 * SpinWait.SpinUntil and 20 s limits, so late timer threads slow a test rather than fail it. The
 * watchdog test changes process-wide settings (the log folder and the monitor) and restores them
 * in its finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using FileLogLib;
using Shared;
using TurboVUi;
using Xunit;

public class TimingTests
{
    [Fact]
    public void ExpirableDictionaryExpiresItemsUnlessRenewedOrKept()
    {
        var dict = new ExpirableDictionary<string, int>(TimeSpan.FromMilliseconds(50));
        var expired = new List<string>();
        bool keepKept = true;
        dict.OnItemExpired += (string key, int value, ref bool remove) =>
        {
            lock (expired) expired.Add(key);
            if (key == "kept" && keepKept) remove = false;
        };
        dict.AddItem("short", 1, TimeSpan.FromMilliseconds(100));
        dict.AddItem("renewed", 2, TimeSpan.FromMilliseconds(300));
        dict.AddItem("kept", 3, TimeSpan.FromMilliseconds(100));
        dict.AddItem("long", 4, TimeSpan.FromSeconds(30));
        Assert.Equal(2, dict.GetValue("renewed"));
        // A missing key gives default(int), 0, rather than an exception.
        Assert.Equal(0, dict.GetValue("none"));

        Thread.Sleep(200);
        // At about 200 ms, "renewed" (300 ms lifespan) is still present, so the reset returns true
        // and its new 300 ms runs from now, to roughly 500 ms after it was added.
        Assert.True(dict.ResetItemLifeSpan("renewed", TimeSpan.FromMilliseconds(300)));
        Assert.True(SpinWait.SpinUntil(() => !dict.ContainsKey("short"), 20000));
        Thread.Sleep(200);
        // 400 ms after it was added, the renewed item lives on; the kept one was offered again.
        Assert.True(dict.ContainsKey("renewed"));
        Assert.True(dict.ContainsKey("kept"));
        // The list is locked because the handler appends to it from the expiry thread.
        lock (expired) Assert.True(expired.FindAll(k => k == "kept").Count >= 2);
        // Once renewed, the item still expires, because the handler does not veto it.
        Assert.True(SpinWait.SpinUntil(() => !dict.ContainsKey("renewed"), 20000));
        keepKept = false;
        Assert.True(SpinWait.SpinUntil(() => !dict.ContainsKey("kept"), 20000));

        // Of the four items only "long" (30 s) is left.
        Assert.Equal(new[] { 4 }, dict.GetValues());
        Assert.True(dict.RemoveItem("long"));
        dict.AddItem("x", 5, TimeSpan.FromSeconds(30));
        // Clear drops items whose lifespan has not run out.
        dict.Clear();
        Assert.Empty(dict.GetValues());
    }

    [Fact]
    public void RequestAndWaitEndsWithResponseTimeoutOrCancel()
    {
        var requester = new RequestAndWait<string>();
        var states = new List<KeyValuePair<RequestAndWaitState, string>>();
        requester.OnStateChange += (state, response) => { lock (states) states.Add(new KeyValuePair<RequestAndWaitState, string>(state, response)); };

        // With no request outstanding, a response and a cancel raise no state event.
        requester.SetResponse("ignored");
        requester.CancelRequest();
        Assert.Empty(states);

        requester.Request(TimeSpan.FromSeconds(10));
        Assert.True(requester.IsRequesting);
        // The range allows for time that has passed since Request was called.
        Assert.InRange(requester.TimeLeftForRequest.TotalSeconds, 9, 10);
        // A response ends the request at once, so time left reads zero.
        requester.SetResponse("here");
        Assert.False(requester.IsRequesting);
        Assert.Equal(TimeSpan.Zero, requester.TimeLeftForRequest);

        requester.Request(TimeSpan.FromMilliseconds(100));
        Assert.True(SpinWait.SpinUntil(() => !requester.IsRequesting, 20000));
        // This response comes after the timeout, and the expected list shows it adds no Success.
        requester.SetResponse("too late");

        requester.Request(TimeSpan.FromMilliseconds(100));
        requester.CancelRequest();
        // The sleep outlasts the 100 ms timeout, so a late timer would show up as a TimedOut entry
        // after Canceled.
        Thread.Sleep(200);

        // Each request gives Requesting with a null response, then exactly one outcome; only
        // Success carries the response.
        lock (states)
            Assert.Equal(new[] {
                new KeyValuePair<RequestAndWaitState, string>(RequestAndWaitState.Requesting, null),
                new KeyValuePair<RequestAndWaitState, string>(RequestAndWaitState.Success, "here"),
                new KeyValuePair<RequestAndWaitState, string>(RequestAndWaitState.Requesting, null),
                new KeyValuePair<RequestAndWaitState, string>(RequestAndWaitState.TimedOut, null),
                new KeyValuePair<RequestAndWaitState, string>(RequestAndWaitState.Requesting, null),
                new KeyValuePair<RequestAndWaitState, string>(RequestAndWaitState.Canceled, null) }, states);
    }

    [Fact]
    public void WatchdogLogsAThreadThatStoppedCheckingIn()
    {
        // A fresh folder means the log read below holds only this test's lines.
        string dir = Path.Combine(Path.GetTempPath(), "watchdog" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // FileLog.Path is static, so its old value is kept for the finally block.
        string oldPath = FileLog.Path;
        FileLog.Path = dir;
        bool run = true;
        ThreadLoop healthy = null, stuck = null;
        try
        {
            healthy = new ThreadLoop(() => { while (run) healthy.Sleep(50); }) { Name = "healthy loop" };
            stuck = new ThreadLoop(() => { while (run) Thread.Sleep(50); }) { Name = "stuck loop" };
            healthy.Start();
            stuck.Start();
            // The stuck loop was last seen 20 s ago; the monitor checks every 2 s.
            stuck.lastSeen = DateTime.Now.AddSeconds(-20);
            ThreadMonitor.Enabled = true;
            string log = Path.Combine(dir, "Log " + DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
            // Files are flushed on every poll so that logged lines reach the file before it is
            // read.
            Assert.True(SpinWait.SpinUntil(() => { FileLog.FlushAllFiles(); return File.Exists(log) && File.ReadAllText(log).Contains("Thread not responding: stuck loop"); }, 20000));
            Assert.DoesNotContain("healthy loop for", File.ReadAllText(log));
        }
        finally
        {
            // Clearing run ends both loops' while conditions.
            run = false;
            ThreadMonitor.Enabled = false;
            // The monitor's thread list is shared static state; it is cleared under a lock on that
            // same list so later tests start with no registered threads.
            lock (ThreadMonitor.GetThreads()) ThreadMonitor.GetThreads().Clear();
            FileLog.Path = oldPath;
            Directory.Delete(dir, true);
        }
    }
}
