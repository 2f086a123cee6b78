/*
 * Queues timestamped objects and writes them into per-day database files, laid out as year, month
 * and day directories under a root path. Callers add objects through Insert. A timer checks the
 * queue every second and calls FlushQueue once 300 items are waiting or 15 seconds have passed,
 * and callers can also call FlushQueue directly. A flush groups inserts into one transaction per
 * file, using factory-made accessors that are cached by path. Items whose write fails go to a
 * small retry buffer, which the next flush puts back in the queue. Static helpers map dates to
 * directory and file names and back, and check that the location and SQLite work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using FileLogLib;
using System.Timers;

namespace DBManagerLib
{
    public class DBManager : IDisposable  
    {
        public const string LOG_FILE = "db.txt";
        /// <summary>
        /// The maximum number of transactions to keep uncommitted on the database before committing.
        /// </summary>
        private const int MAX_UNCOMMITED_TRANSACTIONS = 1000;
        /// <summary>
        /// Most failed items kept for retry; BufferForRetry drops the oldest beyond this count.
        /// </summary>
        private const int OFFLINE_BUFFER_SIZE = 200;
        /// <summary>
        /// Queue length at which the timer logs a warning and flushes without waiting out the flush
        /// interval.
        /// </summary>
        private const int QUEUED_OBJECT_WARNING_SIZE = 300;
        private const int DEFAULT_CHECK_QUEUE_MS = 1000;
        /// <summary>
        /// Longest time the timer lets pass between flushes when the queue stays short.
        /// </summary>
        private const int DEFAULT_FLUSH_TIME_MS = 15*1000;

        /// <summary>
        /// File naming schemes; the static constructor lists version 3 ahead of version 2.
        /// </summary>
        public static readonly TurboVuiDBNameGeneraetor Version2NameScheme = new TurboVuiDBNameGeneraetor(2, "db");

        public static readonly TurboVuiDBNameGeneraetor Version3NameScheme = new TurboVuiDBNameGeneraetor(3, "sqlite");

        /// <summary>
        /// Set by Shutdown; once it is set, the enumerable Insert refuses new items.
        /// </summary>
        private bool isClosed = false;

        /// <summary>
        /// Static field initializers run before this body, so both name schemes exist when they are
        /// added to the list. A failed attempt to load the SQLite assembly from the current
        /// directory is ignored.
        /// </summary>
        static DBManager()
        {
            // first attempt to load from current location.

            try
            {
                string path = Path.Combine(Environment.CurrentDirectory, "System.Data.SQLite.dll");
                Assembly asm = Assembly.LoadFile(path);
            }
            catch (Exception ex)
            {
            }

            // List order sets priority: lookups try entries in this order, and entry 0 names every
            // new file.
            fileNameGenerators = new List<IDBFileNameGenerator>();
            fileNameGenerators.Add(Version3NameScheme);
            fileNameGenerators.Add(Version2NameScheme);
        }

        private static readonly List<IDBFileNameGenerator> fileNameGenerators;

        /// <summary>
        /// Reset after each timer-driven flush; the timer compares the current time against it to
        /// force a flush every 15 seconds.
        /// </summary>
        private DateTime LastFlushTime;

        private SafeTimer flushQueueTimer;

        /// <summary>
        /// Open accessors keyed by full file path. A null lookup result is treated as a miss, and
        /// dbFileCache_OnKeyRemoved closes any accessor the cache drops.
        /// </summary>
        private readonly LRUCache<string, DBFileAccessor> dbFileCache = new LRUCache<string, DBFileAccessor>(10);

        /// <summary>
        /// Pending objects, guarded by queueLock, with room reserved up front for a million
        /// entries.
        /// </summary>
        private readonly Queue<DBObject> queue = new Queue<DBObject>(1000000);

        /// <summary>
        /// Objects whose write failed, newest first; FlushQueue moves them back into the queue
        /// before it writes.
        /// </summary>
        private readonly LinkedList<DBObject> offlineBuffer = new LinkedList<DBObject>();

        private DBFileFactory factory;

        private string rootpath;

        /// <summary>
        /// A null factory throws, and a null or empty root falls back to the current directory. The
        /// flush timer starts here, so flushing can begin as soon as the object exists.
        /// </summary>
        public DBManager(string absPathToRoot, DBFileFactory factory)
        {
            if (factory == null)
            {
                throw new System.NullReferenceException("Database File Factory cannot be null.");
            }

            if (absPathToRoot == null)
            {
                absPathToRoot = "";
            }

            dbFileCache.OnKeyRemoved += new KeyRemoved<string, DBFileAccessor>(dbFileCache_OnKeyRemoved);

            this.factory = factory;

            if (string.IsNullOrEmpty(absPathToRoot))
            {
                absPathToRoot = System.Environment.CurrentDirectory;
            }

            this.rootpath = absPathToRoot;

            string drive = Path.GetPathRoot(this.rootpath);

            flushQueueTimer = new SafeTimer(DEFAULT_CHECK_QUEUE_MS);
            flushQueueTimer.Elapsed += new ElapsedEventHandler(flushQueueTimer_Elapsed);

            this.LastFlushTime = DateTime.Now;
            flushQueueTimer.Start();

            isClosed = false;
        }

        private void dbFileCache_OnKeyRemoved(string entry, DBFileAccessor value)
        {
            value.Close();
        }

        #region Utility Methods

        /// <summary>
        /// Opens the database files found under the root in ascending order with a plain SQLite
        /// connection and stops at the first one that opens. Each failure is logged, and the walk
        /// stops after 11 failures. It throws only when some open failed and none succeeded, so a
        /// root with no database files passes. The exception message lists every path that was
        /// tried.
        /// </summary>
        public void TestDatabaseCanRead()
        {
            int maxTotalAttempts = 0;
            bool succeeded = false;

            List<string> attemptedPathnames = new List<string>();
            foreach (FileInfo dbFile in DBDirectoryWalker.GetDirectories(this.rootpath, OrderType.ASCENDING))
            {
                string pathName = "<null>";

                try
                {
                    pathName = dbFile.FullName;
                    attemptedPathnames.Add(pathName);
                    using (var conn = new System.Data.SQLite.SQLiteConnection("Data Source=" + pathName + "; version=3;"))
                    {
                        conn.Open();
                        conn.Close();
                    }

                    succeeded = true;
                    break;
                }
                catch (Exception ex)
                {
                    FileLogLib.FileLog.Error(LOG_FILE, "DBManager.TestDatabaseCanRead: Can't open filestream for " + pathName);
                }

                maxTotalAttempts++;
                if (maxTotalAttempts > 10)
                {
                    break;
                }
            }

            if (maxTotalAttempts != 0 && !succeeded)
            {
                string cumStr = "";
                foreach (string dbf in attemptedPathnames)
                {
                    cumStr +=  "\n\t" + dbf;
                }
                throw new DatabaseException("Unable to open a read-only stream to any of first 10 database files found under '" 
                    + this.rootpath + "'" + cumStr);
            }
        }

        /// <summary>
        /// Checks, in order, that the root allows creating a file, deleting it, creating a
        /// directory and deleting it. Each step's catch replaces any error, including the inner
        /// existence checks, with that step's own DatabaseException message, so the message names
        /// the first step that failed.
        /// </summary>
        public void TestDatabaseLocationValidity()
        {
            string testFilePath = System.IO.Path.Combine(RootPath, "testfile.txt");


            string testDirPath = System.IO.Path.Combine(RootPath, "testdir");

            try
            {
                FileStream fstr = System.IO.File.Create(testFilePath);
                if (fstr != null)
                {
                    fstr.Close();
                }

                if (!System.IO.File.Exists(testFilePath))
                {
                    throw new System.Exception("File did not exist after creation.");
                }
            }
            catch
            {
                throw new DatabaseException("Unable to create file.");
            }


            try
            {
                System.IO.File.Delete(testFilePath);
                if (System.IO.File.Exists(testFilePath))
                {
                    throw new DatabaseException("Unable to delete file.");
                }
            }
            catch
            {
                throw new DatabaseException("Unable to delete file.");
            }

            try
            {
                System.IO.Directory.CreateDirectory(testDirPath);
                if (!System.IO.Directory.Exists(testDirPath))
                {
                    throw new DatabaseException("Direction didn't exist after creation.");
                }

            }
            catch
            {
                throw new DatabaseException("Unable to create directory.");
            }

            try
            {
                System.IO.Directory.Delete(testDirPath, true);
                if (System.IO.Directory.Exists(testDirPath))
                {
                    throw new DatabaseException("Directory existed after deletion.");
                }

            }
            catch (Exception ex)
            {
                throw new DatabaseException("Unable to delete directory.");
            }



        }

        public static void TestSQLite()
        {
            TestSQLite(5000);
        }

        /// <summary>
        /// Runs a SQLite test in the user's application data folder with the given timeout in
        /// milliseconds (5000 by default); a false result becomes a DatabaseException.
        /// </summary>
        public static void TestSQLite(int msTimeout)
        {
            DateTime start = System.DateTime.Now;
            SQLiteTest test = new SQLiteTest();
            bool succeeded = test.ExecutePrimitiveTest(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), msTimeout);

            if (!succeeded)
            {
                throw new DatabaseException("SQLite test failed.");
            }
        }

        public static DiskSpeedStats MeasureDiskSpeed(string path, TimeSpan timeToRunTest)
        {
            IOSpeedMeasure measure = new IOSpeedMeasure();
            DiskSpeedStats stats = measure.MeasureStats(path, timeToRunTest);
            return stats;

        }

        /// <summary>
        /// Runs on every timer tick. With 300 or more items queued, it logs a warning and flushes.
        /// With fewer, it flushes only once 15 seconds have passed since LastFlushTime. Flush
        /// errors are only logged, and LastFlushTime is reset either way, so a failing flush does
        /// not make the 15-second trigger fire on every tick.
        /// </summary>
        private void flushQueueTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            TimeSpan sinceLast = DateTime.Now - LastFlushTime;
            int myQueueSize = 0;

            lock (this.queue)
            {
                myQueueSize = queue.Count;
            }
            if (myQueueSize >= QUEUED_OBJECT_WARNING_SIZE)
            {
                string str = string.Format("{0} items queued for insertion to database within {1:0.00} seconds.", QUEUED_OBJECT_WARNING_SIZE, sinceLast.TotalSeconds);
                FileLog.Warning(LOG_FILE, str);
            }
            if (myQueueSize >= QUEUED_OBJECT_WARNING_SIZE || sinceLast.TotalMilliseconds >= DEFAULT_FLUSH_TIME_MS)
            {
                try
                {
                    FlushQueue();
                }
                catch (System.Exception ex)
                {
                    string msg = "Exception flushing queue: " + ex;
                    FileLog.Warning(LOG_FILE, msg);
                }

                this.LastFlushTime = DateTime.Now;
            }
        }

        #endregion

        /// <summary>
        /// The path within which databases are managed.
        /// </summary>
        public string RootPath
        {
            get { return rootpath; }
            set { rootpath = value; }
        }

        /// <summary>
        /// Flushes pending items and empties the accessor cache first, then recursively deletes
        /// every year directory under the root. Queued data is therefore written and then removed
        /// along with the rest.
        /// </summary>
        public void Delete()
        {
            FlushQueue();
            this.dbFileCache.ClearAllItems();

            foreach (DirectoryInfo dir in DBDirectoryWalker.GetYearDirectories(this.rootpath, OrderType.ASCENDING))
            {
                if (dir.Exists)
                    dir.Delete(true);
            }
        }

        /// <summary>
        /// Marks the manager closed before the final flush so the enumerable Insert stops accepting
        /// items, then stops the timer; a timer error is only logged.
        /// </summary>
        public void Shutdown()
        {
            isClosed = true;
            FlushQueue();

            try
            {
                flushQueueTimer.Stop();
            }
            catch (Exception ex)
            {
                FileLog.Error(LOG_FILE, "Error aborting database flushing thread: " + ex);
            }
        }

        /// <summary>
        /// Throws DatabaseUnavailableException at once when the root directory is missing;
        /// otherwise the work is left to the returned DatabaseQueryResult.
        /// </summary>
        public DatabaseQueryResult QueryDatabase(SQLiteDatabaseQuery query) 
        {
            if (!Directory.Exists(this.RootPath))
            {
                throw new DatabaseUnavailableException("Unable to access database. Root path did not exist.");
            }

            DatabaseQueryResult result = new DatabaseQueryResult(this, query);
            return result;
        }

        /// <summary>
        /// Tries each naming scheme, in list order, inside the date's day directory and returns the
        /// first file that exists, or null when none does.
        /// </summary>
        public static FileInfo GetDBFileInfo(string rootPath, DateTime time)
        {
            string path = "";
            for (int i = 0; i < fileNameGenerators.Count; i++)
            {
                string dir = GetDayDirectory(time, rootPath);
                string dbname = fileNameGenerators[i].GetDBNameFor(time);

                path = System.IO.Path.Combine(dir, dbname);
                if (File.Exists(path))
                {
                    return new FileInfo(path);
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as GetDBFileInfo, but it always returns an accessor. When no file exists,
        /// path is left at the last scheme's name, and the accessor is created for that path.
        /// </summary>
        public DBFileAccessor GetDBFile(DateTime time)
        {

            string path = "";
            for (int i = 0; i < fileNameGenerators.Count; i++)
            {
                string dir = GetDayDirectory(time, this.rootpath);
                string dbname = fileNameGenerators[i].GetDBNameFor(time);

                path = System.IO.Path.Combine(dir, dbname);
                if (File.Exists(path))
                {
                    break;
                }
            }

            DBFileAccessor res = GetDBFile(path, time.Date);
            return res;
        }

        /// <summary>
        /// Checks the cache and, on a miss, creates the accessor through the factory. The date
        /// comes from the day directory's name, so the file must sit in the y/m/d directory layout.
        /// </summary>
        public DBFileAccessor GetDBFile(FileInfo dayFile)
        {
            string path = dayFile.FullName;

            DBFileAccessor item = dbFileCache[path];
            if (item == null)
            {
                DateTime fileDate = GetDateFromDayDir(dayFile.Directory);
                item = factory.CreateDBFile(path, fileDate);
                dbFileCache[path] = item;
            }

            return item;

        }

        /// <summary>
        /// Cache lookup, or factory creation on a miss, for a path already chosen; the date is cut
        /// to midnight.
        /// </summary>
        private DBFileAccessor GetDBFile(string path, DateTime date)
        {

            DBFileAccessor item = dbFileCache[path];
            if (item == null)
            {
                item = factory.CreateDBFile(path, date.Date);
                dbFileCache[path] = item;
            }

            return item;
        }

        public string GetDayDirectory(DateTime time)
        {
            return GetDayDirectory(time, this.rootpath);
        }

        /// <summary>
        /// Joins the root with the year, month and day names. For day 7 of month 3, the last two
        /// parts are "m03" followed by the culture's abbreviated month name, and then "d07".
        /// </summary>
        public static string GetDayDirectory(DateTime time, string rootPath)
        {
            string yearStr = GetYearDirectoryNameFor(time);
            string monthStr = GetMonthDirectoryNameFor(time);
            string dayStr = GetDayDirectoryNameFor(time);

            string res = System.IO.Path.Combine(rootPath, yearStr);
            res = System.IO.Path.Combine(res, monthStr);
            res = System.IO.Path.Combine(res, dayStr);
            return res;
        }

        public static string GetDayDirectoryNameFor(DateTime time)
        {
            return "d" + string.Format("{0:dd}", time);
        }

        public static string GetMonthDirectoryNameFor(DateTime time)
        {
            return "m" + string.Format("{0:MM}", time) + string.Format("{0:MMM}", time);
        }

        public static string GetYearDirectoryNameFor(DateTime time)
        {
            return "y" + string.Format("{0:yyyy}", time);
        }

        /// <summary>
        /// New files are named by the first scheme, version 3.
        /// </summary>
        public static string GetDBFileName(DateTime time)
        {
            return fileNameGenerators[0].GetDBNameFor(time);
        }

        /// <summary>
        /// Computes the date from a day directory and its month and year parent directories.
        /// </summary>
        public static DateTime GetDateFromDayDir(DirectoryInfo dayDir)
        {
            // Reads the digits after the leading letter of each directory name: "d07" gives day 7.
            // For the month, only the two characters after "m" are read, so the month abbreviation
            // is ignored. A name in any other shape makes int.Parse or the DateTime constructor
            // throw.
            int day = int.Parse(dayDir.Name.Substring(1));
            DirectoryInfo monthDir = dayDir.Parent;
            int month = int.Parse(monthDir.Name.Substring(1, 2));
            int year = int.Parse(monthDir.Parent.Name.Substring(1));
            DateTime dbDate = new DateTime(year, month, day);
            return dbDate;
        }

        /// <summary>
        /// Full path of the file that the first scheme would name for this day directory.
        /// </summary>
        private static string GetFileNameFromDayDir(DirectoryInfo dayDir)
        {
            DateTime date = GetDateFromDayDir(dayDir);
            string dbDataPath = GetDBFileName(date);
            return System.IO.Path.Combine(dayDir.FullName, dbDataPath);
         
        }


        /**
         * Walks this directory to see if any database files exist beneath it.
         * 
         */
        public static bool IsDatabaseRootDirectory(string dirpath)
        {
            //check if the directory is a root by looking for any database files below it.
            try
            {
                // Returns true as soon as the walker yields one file; any exception during the
                // walk gives false.
                foreach (FileInfo f in DBDirectoryWalker.GetDirectories(dirpath, OrderType.ASCENDING))
                {
                    //if we got one result, we must be looking at db root.
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }

        
        /// <summary>
        /// Target path for new writes: always the first scheme's name in the timestamp's day
        /// directory, whatever scheme older files used.
        /// </summary>
        private string GetNewDBPath(DateTime time)
        {
            string dir = this.GetDayDirectory(time);

            string dayPath = fileNameGenerators[0].GetDBNameFor(time);
            string path = System.IO.Path.Combine(dir, dayPath);

            return path;
        }


        /// <summary>
        /// Writes everything in the queue into day files. Only one flush runs at a time: the loop
        /// below waits on this object's monitor in 100 ms slices until it gets it. Items are taken
        /// one at a time under queueLock, so Insert can keep adding during a flush, and those items
        /// are written in the same pass. Each file gets one open transaction, which is committed
        /// when the next item belongs to another file, every 1000 inserts, and at the end.
        /// </summary>
        public void FlushQueue()
        {
            bool locked = false;
            while (!locked)
            {
                locked = System.Threading.Monitor.TryEnter(this, 100);
            }

            if (locked)
            {
                // insert anything in the offline buffer back into the queue so it can be dealt with.

                lock (queueLock)
                { 
                    // BufferForRetry adds at the front, so taking from the back requeues the
                    // oldest retry first, behind the items already queued.
                    while (offlineBuffer.Count > 0)
                    {
                        queue.Enqueue(offlineBuffer.Last.Value);
                        offlineBuffer.RemoveLast();
                    }
                }

                // Timing totals for the console report: accum1 sums insert time and accum2 sums
                // the time spent getting a handle.
                double accum1 = 0;
                double accum2 = 0;

                // File whose transaction is currently open; null before the first item and after a
                // general failure.
                DBFileAccessor db = null;
                // Inserts since the last periodic commit, counted across file switches.
                int count = 0;
                DateTime start = System.DateTime.Now;

                // Items inserted into the open transaction and not yet committed; these are
                // buffered for retry if the transaction fails.
                List<DBObject> transactedItems = new List<DBObject>();

                while (queue.Count > 0)
                {
                    DBObject obj = null;

                    lock (queueLock)
                    { 
                        if (queue.Count > 0)
                        {
                            obj = queue.Dequeue();
                        }
                    }

                    if (obj != null)
                    {
                        transactedItems.Add(obj);

                        string path = GetNewDBPath(obj.Timestamp);


                        DBFileAccessor newDB = dbFileCache[path];

                        try
                        {
                            string myDir = this.GetDayDirectory(obj.Timestamp);
                            // The day directory is created before the factory opens a file in it.
                            if (!Directory.Exists(myDir))
                            {
                                Directory.CreateDirectory(myDir);
                            }
                            

                            DateTime localStart = System.DateTime.Now;
                                
                            if (newDB == null)
                            {
                                newDB = factory.CreateDBFile(path, obj.Timestamp.Date);
                                dbFileCache[path] = newDB;
                            }

                            accum2 += (System.DateTime.Now - localStart).TotalSeconds;

                            // On the first item, or the first after a failure, a transaction
                            // begins on this file; a failure to start it is only written to the
                            // console.
                            if (db == null)
                            {
                                db = newDB;
                                try
                                {
                                    db.StartTransaction();
                                }
                                catch (System.Exception exp)
                                {
                                    Console.WriteLine(exp);
                                }
                            }
                            else if (db != newDB)
                            {
                                //start new transaction;
                                db.EndTransaction();
                                // Committed items are dropped from the retry list; the current
                                // item goes into the new transaction.
                                transactedItems.Clear();
                                transactedItems.Add(obj);
                                db = newDB;
                                db.StartTransaction();
                            }
                            

                            localStart = System.DateTime.Now;
                            int idResult = newDB.Insert(obj);
                            obj.RowID = idResult;
                            accum1 += (System.DateTime.Now - localStart).TotalSeconds;
                            count++;

                            // Example: on the 1000th counted insert, the open file commits and a
                            // new transaction starts on it, the report prints, and the counters
                            // reset.
                            if (count >= MAX_UNCOMMITED_TRANSACTIONS)
                            {
                                localStart = System.DateTime.Now;
                                db.EndTransaction();
                                transactedItems.Clear();
                                db.StartTransaction();
                                double end = (System.DateTime.Now - start).TotalSeconds;
                                double incr = (System.DateTime.Now - localStart).TotalSeconds;

                                Console.WriteLine(string.Format("Insert={3:0.00}, \nTotal={0:0.00}, Commit={1:0.00}, getHandle={2:0.00}", end, incr, accum2, accum1));

                                Console.WriteLine("Remaining items: " + this.queue.Count);

                                accum1 = 0;
                                accum2 = 0;
                                count = 0;
                                start = System.DateTime.Now;
                            }

                        }

                        catch (DatabaseException ex)
                        {
                            // The item is retried on the next flush; the open transaction goes on.
                            transactedItems.Remove(obj);
                            BufferForRetry(obj);
                        }
                        catch (IOException ex)
                        {
                            // As above: the day folder or file could not be reached.
                            transactedItems.Remove(obj);
                            BufferForRetry(obj);
                        }
                        catch (System.Exception ex)
                        {
                            

                            // in the event of an exception, try to assume database might have a problem.

                            db = null;


                            // We want to make sure the old database is shutdown. 

                            // After a general failure the file is evicted and disposed, and the
                            // next item opens a fresh accessor and transaction. A failure to close
                            // it is only logged, so the items are still buffered.
                            try
                            {
                                dbFileCache.Remove(path);

                                if (newDB != null)
                                {
                                    newDB.Dispose();
                                    newDB = null;
                                }
                            }
                            catch (System.Exception closeEx)
                            {
                                Console.WriteLine(closeEx);
                            }

                            foreach (DBObject cachedObj in transactedItems)
                            {
                                BufferForRetry(cachedObj);
                            }
                            // Buffered once: a later failure in this flush buffers only its own
                            // transaction's items.
                            transactedItems.Clear();
                        }
                    }

                }

                // Commits the last open transaction. When that fails, its items are buffered for
                // the next flush and the file is closed, which rolls back what it still holds.
                try
                {
                    if (db != null)
                    {
                        db.EndTransaction();
                    }
                }

                catch (System.Exception ex)
                {
                    foreach (DBObject cachedObj in transactedItems)
                    {
                        BufferForRetry(cachedObj);
                    }
                    try
                    {
                        db.Close();
                    }
                    catch (System.Exception closeEx)
                    {
                        Console.WriteLine(closeEx);
                    }
                }
                // The monitor is released here, so it is held for the whole write pass.
                System.Threading.Monitor.Exit(this);
            }

        }

        /// <summary>
        /// Adds at the front and trims from the back, so at most 200 items wait; when a 201st item
        /// arrives, the oldest buffered item is dropped.
        /// </summary>
        private void BufferForRetry(DBObject obj)
        {
            offlineBuffer.AddFirst(obj);
            if (offlineBuffer.Count > OFFLINE_BUFFER_SIZE)
            {
                offlineBuffer.RemoveLast();
            }
        }

        /// <summary>
        /// Throws once Shutdown has run; otherwise it enqueues all items under one lock, so they
        /// stay next to each other in the queue.
        /// </summary>
        public void Insert(IEnumerable<DBObject> wrappers)
        {
            if (isClosed)
            {
                throw new DatabaseException("Database is closed.");
            }
            lock (queueLock)
            { 
                foreach (DBObject w in wrappers)
                {
                    queue.Enqueue(w);
                }
            }
        }

        /// <summary>
        /// Enqueues under queueLock; the item is written at the next flush.
        /// </summary>
        public void Insert(DBObject wrapper)
        {
            lock (queueLock)
            {
                this.queue.Enqueue(wrapper);
            }
        }

        /// <summary>
        /// A non-UTC timestamp throws. The timestamp's date picks the day file at flush time. The
        /// wrapper is returned at once, and its RowID is set when a flush inserts it.
        /// </summary>
        public DBObject Insert(DateTime timestamp, object obj)
        {
            if (timestamp.Kind != DateTimeKind.Utc)
            {
                throw new System.ArgumentException("DB timestamp was not UTC.");
            }
            DBObject wrapped = new DBObject(timestamp, obj, null, this);
            Insert(wrapped);
            return wrapped;
        }

        /// <summary>
        /// Flushes and stops the timer through Shutdown, then drops all cached accessors.
        /// </summary>
        public void Dispose()
        {
            Shutdown();
            dbFileCache.ClearAllItems();
        }

        /// <summary>
        /// Guards queue and offlineBuffer; FlushQueue takes it separately from the monitor on this
        /// object.
        /// </summary>
        private readonly object queueLock = new object();
    }
}
