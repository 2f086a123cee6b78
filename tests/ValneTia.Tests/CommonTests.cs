/*
 * Tests three shared helpers: a debounce filter that raises an event when its state changes, a
 * queue that runs work items in order and reports each outcome to a callback, and a static logger
 * that forwards calls to a replaceable implementation. The debounce and queue tests run code on
 * other threads, so they wait on events with long timeouts instead of sleeping.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ValneTia.Common;
using ValneTia.Logging;
using ValneTia.Tasks;
using Xunit;

public class DebounceTests
{
    [Fact]
    public void TrueShowsAtOnceAndFalseOnlyAfterTheDebounceTime()
    {
        // The 200 ms window is the time a false value must hold before State drops.
        var debounce = new Debounce(TimeSpan.FromMilliseconds(200));
        var changes = new List<bool>();
        var changed = new AutoResetEvent(false);
        // The handler may run off the test thread, so the list is locked and the AutoResetEvent is
        // set once per raised change.
        debounce.DebounceChange += (d, state) => { lock (changes) changes.Add(state); changed.Set(); };

        debounce.SetValue(true);
        Assert.True(debounce.State);
        // A short false pulse is dropped.
        debounce.SetValue(false);
        debounce.SetValue(true);
        Assert.True(debounce.State);

        // State is still true right after this call, because false only takes effect once the 200
        // ms have passed.
        debounce.SetValue(false);
        Assert.True(debounce.State);
        // Two waits match two events: true from the first SetValue, then false once the debounce
        // time ends.
        Assert.True(changed.WaitOne(20000));
        Assert.True(changed.WaitOne(20000));
        Assert.False(debounce.State);
        lock (changes) Assert.Equal(new[] { true, false }, changes);

        debounce.SetValue(true);
        // Reset drops State to false at once, even though true was just set.
        debounce.Reset();
        Assert.False(debounce.State);
    }
}

// Both use the static Logger (CallbackQueue logs a failing item), so they do not run in parallel.
[Collection("Logger")]
public class CallbackQueueTests
{
    /// <summary>
    /// Throws from AsyncProcessTask when Fail is set, before logging its name, so a failing item
    /// leaves no trace in Log.
    /// </summary>
    class Item : ITaskItem
    {
        public List<string> Log;
        public string Name;
        public bool Fail;
        public void Cancel() { }
        public void AsyncProcessTask()
        {
            if (Fail) throw new InvalidOperationException(Name);
            lock (Log) Log.Add(Name);
        }
    }

    [Fact]
    public void ItemsRunInOrderAndFailuresReachTheCallback()
    {
        var log = new List<string>();
        var results = new List<CallbackTaskResult>();
        // Counts down once per callback, so a failing item must still reach the callback for the
        // wait to finish.
        var done = new CountdownEvent(3);
        var queue = new CallbackQueue();
        Action<CallbackTaskResult> callback = r => { lock (results) results.Add(r); done.Signal(); };

        queue.QueueUserWorkItem(new Item { Log = log, Name = "a" }, callback);
        queue.QueueUserWorkItem(new Item { Log = log, Name = "bad", Fail = true }, callback);
        queue.QueueUserWorkItem(new Item { Log = log, Name = "c" }, callback);

        Assert.True(done.Wait(20000));
        queue.Dispose();
        // The failing item threw before logging, so only "a" and "c" appear, in queued order.
        Assert.Equal(new[] { "a", "c" }, log);
        // Results are in callback order, which matches queue order: a, bad, c.
        Assert.Null(results[0].Exception);
        Assert.IsType<InvalidOperationException>(results[1].Exception);
        Assert.Null(results[2].Exception);
        // A null item is rejected with ArgumentNullException, here checked after Dispose.
        Assert.Throws<ArgumentNullException>(() => queue.QueueUserWorkItem(null, callback));
    }
}

[Collection("Logger")]
public class LoggerTests
{
    /// <summary>
    /// Records each call as a tagged string so the test can check which overload Logger used and in
    /// what order.
    /// </summary>
    class ListLogger : ILogger
    {
        public List<string> Lines = new List<string>();
        public string Path { get; set; }
        public void Debug(string message) { Lines.Add("D:" + message); }
        public void Debug(string name, string message) { Lines.Add("D:" + name + ":" + message); }
        public void Warning(string message) { Lines.Add("W:" + message); }
        public void Warning(string name, string message) { Lines.Add("W:" + name + ":" + message); }
        public void Error(string message) { Lines.Add("E:" + message); }
        public void Error(string name, string message) { Lines.Add("E:" + name + ":" + message); }
        public void Flush() { Lines.Add("flush"); }
    }

    [Fact]
    public void LoggerForwardsToTheCurrentLoggerAndNullRestoresTheSilentOne()
    {
        var logger = new ListLogger();
        Logger.SetLogger(logger);
        try
        {
            Logger.Debug("d");
            Logger.Warning("f", "w");
            Logger.Error("e");
            Logger.FlushAllFiles();
            Logger.Path = "logs";
            // The two-argument Warning reaches the named overload, giving "W:f:w".
            Assert.Equal(new[] { "D:d", "W:f:w", "E:e", "flush" }, logger.Lines);
            Assert.Equal("logs", logger.Path);
        }
        finally
        {
            // Restores the silent logger even if an assertion fails, so later tests in the Logger
            // collection see no leftover state.
            Logger.SetLogger(null);
        }
        Logger.Error("f", "dropped");
        // With the logger cleared, the Error call goes nowhere and the count stays at 4.
        Assert.Equal(4, logger.Lines.Count);
    }
}
