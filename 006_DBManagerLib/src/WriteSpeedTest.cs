/*
 * Measures insert throughput. Start launches a background thread that repeatedly takes an object
 * from the factory and inserts it stamped with the current UTC time. Stop clears active and joins
 * that thread. Every 1000 inserts the queue is flushed and a "total,seconds" line is logged for
 * that chunk, and a summary line follows when the loop ends.
 */
using System;
using System.Linq;
using System.Threading;

namespace DBManagerLib
{
    public class WriteSpeedTest
    {
        public interface WriteSpeedFactory
        {
            object GetItem();
        }
        private string logpath;
        private DBManager dbmanager;
        private bool active;
        private DateTime startTest;
        private TimeSpan testRunTime;
        private Thread thread;

        /// <summary>
        /// The factory to retrieve test objects from.
        /// </summary>
        private WriteSpeedFactory factory;

        public WriteSpeedTest(string logpath, string dbPath, TimeSpan timeToRun, WriteSpeedFactory factory)
        {
            this.factory = factory;
            this.testRunTime = timeToRun;
            this.logpath = logpath;
            this.dbmanager = new DBManager(dbPath, new SQLiteDBFileFactory());
            
            this.active = false;
        }

        public void Start()
        {
            thread = new Thread(new ThreadStart(RunWriteTest));
            thread.Name = "Database Write Test";
            thread.IsBackground = true;
            active = true;
            thread.Start();
        }

        public void Stop()
        {
            active = false;
            thread.Join();
        }

        private void RunWriteTest()
        {
            int count = 0;
            int total = 0;
            startTest = DateTime.Now;
            DateTime chunkStart = startTest;
            // Runs until Stop is called, until testRunTime has elapsed, or until the clock moves
            // back before startTest. For example, with a 10-second run time the loop continues
            // while elapsed time is in [0, 10) seconds.
            while (active && testRunTime > (DateTime.Now - startTest) && (DateTime.Now - startTest) >= TimeSpan.Zero)
            {
                object item = factory.GetItem();

                dbmanager.Insert(DateTime.UtcNow, item);
                count++;
                total++;

                if (count >= 1000)
                {
                    // Flush the queue to ensure the entire chunk of 1000 records is written
                    dbmanager.FlushQueue();
                    // The chunk time includes the flush above, so each logged figure covers
                    // writing all 1000 records of the chunk.
                    double elapsedRun = (DateTime.Now - chunkStart).TotalSeconds;

                    FileLogLib.FileLog.Debug(total + "," + elapsedRun);
                    count = 0;
                    chunkStart = DateTime.Now;
                }
            }

            FileLogLib.FileLog.Debug("Ran " + total + " tests in " + (DateTime.Now - startTest).TotalSeconds + " secs.");
            FileLogLib.FileLog.FlushAllFiles();
        }
    }
}
