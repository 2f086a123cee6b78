/*
 * Exercises DBManager's folder checks, its SQLite self-test, the disk-speed measurement,
 * WriteSpeedTest, and the SQL text built by the expression classes. MonitorTests checks that
 * DriveSizeMonitor saves and reloads its samples, and that DirectorySizeMonitor counts a folder in
 * blocks and notices new files. Archive tests use the fixture's temp folder, which is removed
 * afterwards. The SQLite test points XDG_CONFIG_HOME at a temp folder and restores it in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using DBManagerLib;
using Xunit;

public class HealthAndToolsTests
{
    [Fact]
    public void HealthChecksPassOnAnArchiveAndFailOnBrokenFiles()
    {
        using (var archive = new Archive()) {
            // A new empty folder is not yet a database root; it becomes one once a record is
            // written (checked after the flush).
            Assert.False(DBManager.IsDatabaseRootDirectory(archive.Root));
            archive.Manager.TestDatabaseCanRead();
            archive.Manager.TestDatabaseLocationValidity();

            archive.Manager.Insert(new DateTime(2026, 3, 10, 8, 0, 0, DateTimeKind.Utc), new TestText { words = "x" });
            // The root check runs only after FlushQueue, because Insert alone may not have written
            // the record yet.
            archive.Manager.FlushQueue();
            Assert.True(DBManager.IsDatabaseRootDirectory(archive.Root));
            archive.Manager.TestDatabaseCanRead();
            // Neither health check leaves test files behind in the archive.
            Assert.Empty(Directory.GetFileSystemEntries(archive.Root, "test*"));

            // A folder that is not writable fails the location check.
            using (var readOnly = new DBManager(Path.Combine(archive.Root, "missing"), new SQLiteDBFileFactory()))
                Assert.Throws<DatabaseException>(() => readOnly.TestDatabaseLocationValidity());
        }
    }

    [Fact]
    public void SQLiteRoundTripPasses()
    {
        string home = Path.Combine(Path.GetTempPath(), "sqlitetest" + Guid.NewGuid().ToString("N"));
        string old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
        try {
            // TestSQLite writes under ApplicationData, which follows XDG_CONFIG_HOME under Mono,
            // so it lands in the temp home checked next.
            DBManager.TestSQLite();
            Assert.True(DBManager.IsDatabaseRootDirectory(home));
        } finally {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old);
            try { Directory.Delete(home, true); } catch (IOException) { }
        }
    }

    [Fact]
    public void MeasuresDiskSpeed()
    {
        using (var archive = new Archive()) {
            DiskSpeedStats stats = DBManager.MeasureDiskSpeed(archive.Root, TimeSpan.FromSeconds(1));
            Assert.True(stats.TotalOperations > 0);
            Assert.True(stats.ElapsedOperationTime >= TimeSpan.FromSeconds(1));
            // The rate must equal operations divided by elapsed seconds to six places; for
            // example, 500 operations over 2 s gives 250.
            Assert.Equal(stats.TotalOperations / stats.ElapsedOperationTime.TotalSeconds, stats.OperationsPerSecond, 6);
            // Each counted operation leaves one .dat file in testdir under the measured folder.
            Assert.Equal((int)stats.TotalOperations, Directory.GetFiles(Path.Combine(archive.Root, "testdir"), "*.dat").Length);
        }
    }

    /// <summary>
    /// Supplies the object the speed test stores on each write.
    /// </summary>
    class Item : WriteSpeedTest.WriteSpeedFactory
    {
        public object GetItem() { return new TestText { words = "speed" }; }
    }

    [Fact]
    public void WriteSpeedTestStoresItsItems()
    {
        using (var archive = new Archive()) {
            // The 30 s limit is not reached: Stop ends the test after 1.5 s, and the root check
            // shows records were stored by then.
            var test = new WriteSpeedTest("speed", archive.Root, TimeSpan.FromSeconds(30), new Item());
            test.Start();
            Thread.Sleep(1500);
            test.Stop();
            Assert.True(DBManager.IsDatabaseRootDirectory(archive.Root));
        }
    }

    [Fact]
    public void ExpressionTreeGivesSql()
    {
        // An OR group nested inside an AND group (the default constructor gives AND).
        var any = new BooleanExpression(BooleanExpression.BoolType.OR);
        any.AddExpression(new NumericExpression("TestCall.channel", NumericExpression.NumberCompare.MORE_THAN_EQUALS, "2"));
        any.AddExpression(new StringExpression("TestCall.caller", StringExpression.StringComparison.CONTAINS, "O'Neil"));
        var all = new BooleanExpression();
        all.AddExpression(any);
        // A non-numeric value given to NumericExpression comes out quoted, as 'abc' in the
        // expected text.
        all.AddExpression(new NumericExpression("TestCall.caller", NumericExpression.NumberCompare.EQUALS, "abc"));

        // Each group opens with a newline and "(", puts every child after the first on a new
        // tab-indented line starting with its operator, and closes with ")". CONTAINS becomes like
        // '%…%', with the inner quote doubled.
        Assert.Equal("\n(\n\n(\n[TestCall.channel] >= 2\n\tOR [TestCall.caller] like '%O''Neil%'\n)\n\tAND [TestCall.caller] = 'abc'\n)", all.Representation(0));
        // A group with no children renders as nothing.
        Assert.Equal("", new BooleanExpression().Representation(0));
        Assert.Throws<ArgumentException>(() => all.Representation(-1));
        Assert.Throws<ArgumentNullException>(() => all.AddExpression(null));
    }
}

public class MonitorTests
{
    [Fact]
    public void DriveSizeMonitorSamplesSavesAndLoads()
    {
        string file = Path.Combine(Path.GetTempPath(), "drive" + Guid.NewGuid().ToString("N") + ".xml");
        try {
            // Samples the root filesystem; two checkSize calls should store two samples.
            using (var monitor = new DriveSizeMonitor("/", file, TimeSpan.FromMinutes(30))) {
                monitor.checkSize();
                monitor.checkSize();
                Assert.True(monitor.OccupiedSpace > 0);
            }
            var saved = new DriveSizeFile();
            saved.SetFilename(file);
            saved.LoadSettings();
            // Slots in sizeData that hold no sample are null, so only filled ones are counted.
            Assert.Equal(2, saved.sizeData.Count(d => d != null));
            Assert.True(saved.sizeData[0].availableFreeSpace > 0);
            // The second sample's elapsedMin is the monitor's 30-minute interval, not the wall
            // time between the two calls.
            Assert.Equal(30, saved.sizeData[1].elapsedMin);

            // A new monitor loads the stored history and saves it again with its own sample.
            long second = saved.sizeData[1].availableFreeSpace;
            using (var monitor = new DriveSizeMonitor("/", file, TimeSpan.FromMinutes(30))) {
                monitor.checkSize();
                saved.LoadSettings();
                Assert.Equal(second, saved.sizeData[1].availableFreeSpace);
                Assert.True(saved.sizeData[0].availableFreeSpace > 0);
            }
        } finally {
            File.Delete(file);
        }
    }

    [Fact]
    public void DriveSizeMonitorKeepsItsHistoryAcrossARestart()
    {
        string file = Path.Combine(Path.GetTempPath(), "drive" + Guid.NewGuid().ToString("N") + ".xml");
        try {
            using (var monitor = new DriveSizeMonitor("/", file, TimeSpan.FromMinutes(30)))
                monitor.checkSize();
            // The second monitor loads the one sample saved by the first and adds its own, giving
            // two.
            using (var monitor = new DriveSizeMonitor("/", file, TimeSpan.FromMinutes(30)))
                monitor.checkSize();
            var saved = new DriveSizeFile();
            saved.SetFilename(file);
            saved.LoadSettings();
            Assert.Equal(2, saved.sizeData.Count(d => d != null));
        } finally {
            File.Delete(file);
        }
    }

    [Fact]
    public void DirectorySizeMonitorFollowsTheFolder()
    {
        using (var archive = new Archive()) {
            File.WriteAllBytes(Path.Combine(archive.Root, "a.wav"), new byte[5000]);
            var monitor = new DirectorySizeMonitor(archive.Root);
            try {
                monitor.SynchronizeDatabase();
                // Sizes are counted in 4 KB blocks; the monitor's own database is counted as a file too.
                long first = monitor.SizeOfDirectory(archive.Root);
                // The 5000-byte file alone takes two 4096-byte blocks (8192), so the total is at
                // least that.
                Assert.True(first >= 8192);
                Assert.Equal(0, first % 4096);

                // A file added: the monitor re-creates its watcher at each empty flush (every 2 s), and a write between
                // two watchers is not seen, so the file is written again until it is.
                Assert.True(SpinWait.SpinUntil(() =>
                {
                    File.WriteAllBytes(Path.Combine(archive.Root, "b.wav"), new byte[10000]);
                    // The 10000-byte file takes three blocks, adding exactly 12288.
                    return SpinWait.SpinUntil(() => monitor.SizeOfDirectory(archive.Root) == first + 12288, 5000);
                }, 30000));
            } finally {
                // Stopped in finally so its watcher ends even when an assertion fails.
                monitor.Stop();
            }
        }
    }
}
