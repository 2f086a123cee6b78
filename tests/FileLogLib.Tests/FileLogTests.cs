/*
 * Logs at three levels to the current day's files, one file named with a chosen prefix, and checks
 * the line formats. It then runs the logger's private hourly clean-up directly through reflection,
 * to delete a file backdated 30 days while keeping today's log.
 */
using System;
using System.IO;
using System.Reflection;
using FileLogLib;
using Xunit;

public class FileLogTests
{
    [Fact]
    public void WritesLevelsIntoDatedFilesAndCleansOldOnes()
    {
        string dir = Path.Combine(Path.GetTempPath(), "filelog" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try {
            // The log directory must be set before the first write, so every file lands in the
            // temporary folder.
            FileLog.Path = dir;
            FileLog.Debug("first line");
            FileLog.Warning("second line");
            FileLog.Error("Radio", "radio line");
            // Flushing puts all buffered lines on disk before the files are read.
            FileLog.FlushAllFiles();

            // File names use the local date in yyyy-MM-dd form.
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            string[] log = File.ReadAllLines(Path.Combine(dir, "Log " + date + ".txt"));
            Assert.Matches(@"^\d\d:\d\d:\d\d (AM|PM) DEBUG first line$", log[0]);
            Assert.EndsWith(" WARN second line", log[1]);
            // A message logged with a name goes to that name's own dated file instead of the main
            // log.
            Assert.EndsWith("ERROR radio line", File.ReadAllText(Path.Combine(dir, "Radio " + date + ".txt")).Trim());

            // The hourly clean-up removes files created 30 days ago or more and keeps the rest.
            string old = Path.Combine(dir, "old.txt");
            File.WriteAllText(old, "x");
            // Mono on Linux reports the older of the change and write times as the creation time.
            File.SetCreationTime(old, DateTime.Now.AddDays(-30));
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-30));
            // The private static logger and its private callback are fetched by name, so the
            // clean-up runs now instead of after an hour. The null argument stands in for the
            // timer's state.
            object logger = typeof(FileLog).GetField("logger", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            logger.GetType().GetMethod("deleteLogsCallback", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(logger, new object[] { null });
            Assert.False(File.Exists(old));
            Assert.True(File.Exists(Path.Combine(dir, "Log " + date + ".txt")));
        } finally {
            // Shutting NLog down releases its file handles so the directory can be deleted.
            NLog.LogManager.Shutdown();
            Directory.Delete(dir, true);
        }
    }
}
