using System;
using System.Diagnostics;
using System.IO;

namespace DBManagerLib
{
    /// <summary>
    /// Used for doing some basic work that I can use to measure read/write speed of the disks.
    /// </summary>
    public class IOSpeedMeasure
    {
        public IOSpeedMeasure()
        {

        }

        /// <summary>
        /// Deletes and recreates "testdir" under path. Returns null if either step fails.
        /// </summary>
        public DiskSpeedStats MeasureStats(string path, TimeSpan timeToRun)
        {
            int maxOperations = 0;

            string testPath = Path.Combine(path, "testdir");
            if(Directory.Exists(testPath))
            {
                try
                {
                    Directory.Delete(testPath, true);
                }
                catch
                {
                    Console.WriteLine("Failed to delete test directory.");
                    return null;
                }
            }

            try
            {
                Directory.CreateDirectory(testPath);
            }
            catch
            {
                Console.Write("Unable to create test directory.");
                return null;
            }


            using (DBManager manager = new DBManager(testPath, new SQLiteDBFileFactory()))
            {
                DateTime now = DateTime.UtcNow;

                Stopwatch w = new Stopwatch();
                w.Start();
                // Each loop pass counts as one operation: one insert flushed to disk plus one
                // 110250-byte file write.
                while (w.Elapsed < timeToRun && w.Elapsed >= TimeSpan.Zero)
                {
                    PrimitiveObject o = new PrimitiveObject();
                    o.InitializeTestData();
                    // Every insert uses the same timestamp, so all rows land in one day's
                    // database.
                    manager.Insert(now, o);
                    manager.FlushQueue();
                    File.WriteAllBytes(Path.Combine(testPath, "test" + maxOperations + ".dat"), new byte[110250]);
                    maxOperations++;
                }
                w.Stop();

                manager.Shutdown();
                TimeSpan elapsedTime = w.Elapsed;
                DiskSpeedStats stats = new DiskSpeedStats();
                stats.TotalOperations = maxOperations;
                stats.ElapsedOperationTime = elapsedTime;
                // Dispose runs again when the using block ends, so DBManager must tolerate a
                // repeated Dispose.
                manager.Dispose();
                return stats;
            }
        }
    }

    /// <summary>
    /// The statistics used to determine if the system can run well.
    /// </summary>
    public class DiskSpeedStats
    {
        /// <summary>
        /// The number of operations which took place in our fixed time window.
        /// </summary>
        public double TotalOperations;

        /// <summary>
        /// The amount of time the test actually took place over. This should usually
        /// be about the same as the requested test time, unless the machine dies.
        /// </summary>
        public TimeSpan ElapsedOperationTime;

        /// <summary>
        /// This number is how many DB operations were able to take place per second in the testing window.
        /// </summary>
        public double OperationsPerSecond
        {
            get
            {
                // To avoid NaN results if enough time didn't elapse to complete a single operation.
                double seconds = this.ElapsedOperationTime.TotalSeconds;
                // A zero elapsed time gives 0 operations per second rather than NaN or infinity.
                if (seconds == 0)
                    return 0;
                double href = this.TotalOperations / seconds;
                return href;
            }
        }

        /// <summary>
        /// Determines if this computer passed our requirements (which is 2 operations per second being done)
        /// for the tool to be able to run at full speed.
        /// </summary>
        public bool SpeedTestPassed
        {
            get
            {
                // For example, 25 operations in 10 seconds gives 2.5 per second, which passes.
                return this.OperationsPerSecond >= 2;
            }
        }
    }
}
