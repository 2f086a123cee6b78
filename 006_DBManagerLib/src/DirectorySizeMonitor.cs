using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using FileLogLib;

namespace DBManagerLib
{
    public partial class DirectorySizeMonitor
    {
        /// <summary>
        /// Contains modifications to be inserted or updated in the underlying file object.
        /// </summary>
        class FileUpdate
        {
            /// <summary>
            /// Path is the full path reported by the watcher and also the key this update is queued
            /// under.
            /// </summary>
            public FileUpdate(string path, WatcherChangeTypes type)
            {
                this.Path = path;
                this.ChangeType = type;
            }

            public string Path { get; set; }
            public WatcherChangeTypes ChangeType { get; set; }
        }
    }

    /// <summary>
    /// Monitors the size of the files in a directory, incrementally keeping track of file size.
    /// Directory size is stored in "directory_size.db".
    /// </summary>
    public partial class DirectorySizeMonitor
    {
        /// <summary>
        /// Number of seconds to store updates to database, to avoid querying the database constantly.
        /// </summary>
        const double DumpQueueSecs = 2;

        /// <summary>
        /// One database file with this name sits in each directory it covers, and holds only that
        /// directory's own files.
        /// </summary>
        public const string DATABASE_NAME = "directory_size.db";
        public const string LOGFILE = "dirsize.debug";
        const string TABLE_FILES = "FILES";
        const string COL_FILE_NAME = "Name";
        const string COL_FILE_SIZE = "Size";

        #region Directory Watcher Settings
        /// <summary>
        /// Applied to the watcher only when initFileWatcher next creates it.
        /// </summary>
        const int DEFAULT_WATCHER_BUFF_SIZE = 8192; // in bytes.
        const int MAX_WATCHER_BUFF_SIZE = 16 * 1024; // 16 Kb maximum buffer size. 
        #endregion

        int watcherBufferSize = DEFAULT_WATCHER_BUFF_SIZE;

        private readonly string logPath;

        #region Queue dump timer object and queue containing paths of files that have been updated.
        /// <summary>
        /// Doubles as the on/off switch: FlushQueue and the Elapsed handler check Enabled to tell a
        /// running monitor from a stopped one.
        /// </summary>
        readonly SafeTimer FlushQueueTimer;
        readonly object QUEUE_LOCK = new object();
        /// <summary>
        /// Keyed by full file path, so several events for one file within a flush interval collapse
        /// into one entry, and the latest event wins.
        /// </summary>
        Dictionary<string, FileUpdate> queue = new Dictionary<string, FileUpdate>();
        #endregion

        #region File watcher object.
        private FileSystemWatcher watcher = null;
        #endregion

        #region LRU DB Connection Cache

        /// <summary>
        /// Holds at most 10 open connections, keyed by directory path. A directory whose connection
        /// has been evicted is reopened on its next use.
        /// </summary>
        private LRUCache<string, SQLiteConnection> LRU = new LRUCache<string, SQLiteConnection>(10);
        #endregion

        #region Path for directory for which to calculate the size.
        private string directoryPath;

        /// <summary>
        /// When changed, a new directory file watcher will be initialized for the specified path.
        /// </summary>
        public string DirectoryPath
        {
            get { return directoryPath; }
            set 
            {
                directoryPath = value;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new object using the path from the specified DirectoryInfo directory object.
        /// </summary>
        /// <param name="dirInfo"></param>
        public DirectorySizeMonitor(DirectoryInfo dirInfo) :
            this(dirInfo.FullName)
        {
        }

        /// <summary>
        /// Initializes a new DirectorySizeMonitor object targeting the contents of the specified directory.
        /// </summary>
        /// <param name="directoryPath">Targetted directory.</param>
        /// <exception cref="System.ArgumentNullException">Thrown if the given directory is null.</exception>
        /// <exception cref="System.Data.SQLite.SQLiteException">Thrown if database is already in use OR if database not properly implemented.</exception>
        public DirectorySizeMonitor(string directoryPath)
        {
            if (directoryPath == null)
            {
                throw new ArgumentNullException("Cannot monitor null directory.");
            }

            // The debug log is written inside the monitored directory. Note that the watcher error
            // handler and the flush failure message log to the bare LOGFILE name instead.
            logPath = Path.Combine(directoryPath, LOGFILE);

            this.directoryPath = directoryPath;

            // The timer starts here, but no watcher exists yet. The first flush that finds the
            // queue empty creates it.
            FlushQueueTimer = new SafeTimer(DumpQueueSecs * 1000);
            FlushQueueTimer.Elapsed += new ElapsedEventHandler(FlushQueueTimer_Elapsed);
            FlushQueueTimer.Start();
        }

        /// <summary>
        /// Synchonizes the current database with the size of the files
        ///     in the directory. 
        /// 
        /// Algorithm iterates through directories under the specified 
        ///     directory, and processes all files and updates the database.
        ///     Updates all existing entries.
        /// 
        /// </summary>
        public void SynchronizeDatabase()
        {
            SynchronizeDatabase(SynchronizeFlags.NONE, UpdateDBType.INSERT);
        }

        /// <summary>
        /// Synchonizes the current database with the size of the files
        ///     in the directory. 
        /// 
        /// Algorithm iterates through directories under the specified 
        ///     directory, and processes all files and updates the database.
        ///     Updates all existing entries.
        /// 
        /// /// <param name="flags">Bitfield of combinations of SynchronizeFlags which specify how the SynchronizeDatbase algorithm is implemented.</param>
        /// <param name="updateType">Specifies whether entries should be updated, or inserted, or both.</param>
        /// </summary>
        public void SynchronizeDatabase(SynchronizeFlags flags, UpdateDBType updateType)
        {
            SynchronizeDatabase(directoryPath, flags, updateType);   
        }

        /// <summary>
        /// Creates a new transaction on the current connection.
        /// </summary>
        /// <param name="connection"></param>
        private void BeginTransaction(SQLiteConnection connection)
        {
            SQLiteCommand beginCom = new SQLiteCommand("begin", connection);
            beginCom.ExecuteNonQuery();

        }

        /// <summary>
        /// Commits the current transcation if the current connection has a transaction currently in progress.
        /// </summary>
        /// <param name="connection"></param>
        private void EndTransaction(SQLiteConnection connection)
        {
            SQLiteCommand endCom = new SQLiteCommand("end", connection);
            endCom.ExecuteNonQuery();
        }
 
        /// <summary>
        /// Synchonizes the current database with the size of the files
        ///     in the specified directory. 
        /// 
        /// Algorithm iterates through directories under the specified 
        ///     directory, and processes all files and updates the database.
        ///     Updates all existing entries.
        /// </summary>
        /// <param name="dirToSynch">Directory to synchronize with</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void SynchronizeDatabase(string dirToSynch, SynchronizeFlags flags, UpdateDBType udpateFlag)
        {
            // The update type is a bit field, so INSERT | UPDATE enables both paths. The
            // parameterless overload passes INSERT only, so rows that already exist keep their old
            // sizes.
            bool doUpdates = ((udpateFlag & UpdateDBType.UPDATE) == UpdateDBType.UPDATE);
            bool doInserts = ((udpateFlag & UpdateDBType.INSERT) == UpdateDBType.INSERT);

            // Walks the tree iteratively with a stack, so deep trees cannot overflow the call
            // stack. Directories come off the stack in LIFO order.
            Stack<DirectoryInfo> directories = new Stack<DirectoryInfo>();
            DirectoryInfo initialDir = new DirectoryInfo(dirToSynch);
            directories.Push(initialDir);

            bool synchronizeExisting = (flags & SynchronizeFlags.SYNCH_EXISTING) == SynchronizeFlags.SYNCH_EXISTING;
            // Subdirectories are walked unless IGNORE_SUB_DIRS is set.
            bool includeSubDirs = ((flags & SynchronizeFlags.IGNORE_SUB_DIRS) != SynchronizeFlags.IGNORE_SUB_DIRS);  

            while (directories.Count > 0)
            {
                DirectoryInfo current = directories.Pop();
                // These stay null if listing the directory fails, for example when access is
                // denied. The directory is then skipped silently and its children are never
                // visited.
                FileInfo[] files = null;
                DirectoryInfo[] subdirs = null;
                string currentdirpath = null;
                bool fileExists = false;

                try
                {
                    files = current.GetFiles();
                    currentdirpath = current.FullName;
                    if (includeSubDirs)
                    {
                        subdirs = current.GetDirectories();
                    }

                    string databasePath = Path.Combine(currentdirpath, DATABASE_NAME);
                    // Checked before GetConnection below, which creates the file, so this records
                    // whether the database existed before this pass.
                    fileExists = File.Exists(databasePath);

                }
                catch (Exception)
                {
                }

                if (subdirs != null)
                {
                    foreach (DirectoryInfo dir in subdirs)
                    {
                        directories.Push(dir);
                    }
                }


                if (files != null)
                {
                    // Equivalent to !fileExists || synchronizeExisting. A new database is always
                    // filled, and an existing one only when SYNCH_EXISTING is set.
                    if ((fileExists && synchronizeExisting) || !fileExists) // update the size for an existing database, or create a new one.
                    {
                        // Passing true creates the database file if it is missing. The database
                        // file then shows up in later listings of this directory and is counted
                        // like any other file.
                        SQLiteConnection connection = GetConnection(currentdirpath, true);

                        // do one database at a time for good performance.
                        if (connection != null)
                        {
                            try
                            {
                                // One explicit transaction per directory, so SQLite commits once
                                // for the whole directory rather than once per row. A failed begin
                                // is ignored and the rows are then written in autocommit mode.
                                BeginTransaction(connection);
                            }
                            catch
                            {
                            }

                            foreach (FileInfo file in files)
                            {
                                string fileName = null;
                                long fileSize = 0;

                                try
                                {
                                    fileName = file.Name;
                                    // Stored sizes are rounded up to 4 KB blocks, the same
                                    // rounding UpdateDatabase applies, so the two paths write
                                    // comparable values.
                                    fileSize = GetFileLength(file.Length);
                                }
                                catch (Exception)
                                {
                                }

                                // A file whose name or length cannot be read is skipped. Failures
                                // on a single row are swallowed so that the rest of the directory
                                // is still written.
                                if (fileName != null)
                                {
                                    try
                                    {
                                        bool exists = DBEntryExists(fileName, connection);

                                        if (exists)
                                        {
                                            if (doUpdates)
                                                UpdateDBEntry(fileName, fileSize, connection);
                                        }
                                        else
                                        {
                                            if (doInserts)
                                                AddDBEntry(fileName, fileSize, connection);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }

                            try
                            {
                                // "end" is SQLite's synonym for COMMIT. It runs even when some
                                // rows failed, so the rows that succeeded are kept.
                                EndTransaction(connection);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Each overflow grows the buffer by 4 KB up to the 16 KB cap, for example 8192, then
        /// 12288, then 16384, then 16384. The new size applies only to the next watcher created by
        /// initFileWatcher.
        /// </summary>
        private void watcher_Error(object sender, ErrorEventArgs e)
        {
            // Expand buffer size to ensure error does not repeat.
            int newBufferSize = watcherBufferSize;
            newBufferSize += 1024 * 4; // add extra 4kb for sizing.
            newBufferSize = Math.Min(newBufferSize, MAX_WATCHER_BUFF_SIZE);

            watcherBufferSize = newBufferSize;

            FileLog.Error(LOGFILE, "DirectorySizeMonitor.watcher_Error(): FileWatcher internal buffer overflow. " +
                             "Expanding internal buffer to " + newBufferSize + "b" + " : " + e);
        }

        /// <summary>
        /// Calls Dispose() on watcher object
        /// </summary>
        public void Stop()
        {
            // Stopping the timer makes the next FlushQueue call, if one is already in flight,
            // dispose the watcher and drop all queued updates.
            FlushQueueTimer.Stop();

            if (watcher != null)
            {
                watcher.Dispose();
                watcher = null;
            }
        }

        /// <summary>
        /// Restarting only resumes the timer. The watcher is rebuilt by the next flush that finds
        /// the queue empty.
        /// </summary>
        public void Start()
        {
            FlushQueueTimer.Start();
        }

        private void FlushQueueTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Guards against an Elapsed event that was raised before Stop took effect.
            if (FlushQueueTimer.Enabled)
            {
                FlushQueue();
            }
        }

        /// <summary>
        /// Returns the size of the specified directory described by the passed directoy info file.
        /// </summary>
        /// <param name="info">The directory info object specifying the diectory to use.</param>
        /// <returns>Size of the contents of the directory, or -1 if reading directory size failed.</returns>
        public long SizeOfDirectory(DirectoryInfo info)
        {
            return SizeOfDirectory(info.FullName);
        }

        /// <summary>
        /// Returns the size of the specified directory located at the specified directory path.
        /// 
        /// If the directory path string is empty or null, this method will return -1.
        /// 
        /// Simply reads the "sum(Size)" entry from the connected database and database at specified directory.
        /// </summary>
        /// <param name="directoryPath">The directory path string specifying the location of the target directory.</param>
        /// <returns>Size of the contents of the directory, or -1 if reading directory size failed.</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public long SizeOfDirectory(string directoryPath)
        {
            if (directoryPath != null && directoryPath != "")
            {
                try
                {
                    string databaseFile = Path.Combine(directoryPath, DATABASE_NAME);
                    // GetConnection without the flag opens or creates the database
                    // unconditionally.
                    SQLiteConnection c = GetConnection(directoryPath);

                    if (c != null)
                    {
                        try
                        {
                            SQLiteCommand com = c.CreateCommand();
                            String sumQuery = "select sum(Size) from FILES;";

                            com.CommandText = sumQuery;

                            // On an empty table, sum() yields DBNull rather than null, so the ??
                            // fallback does not apply. DBNull.ToString() is empty, and the method
                            // then falls through to the -1 branch below.
                            object o = com.ExecuteScalar() ?? -1;

                            if (o != null && !string.IsNullOrEmpty(o.ToString()))
                            {
                                String str = o.ToString();

                                long result = long.Parse(str);

                                return result;
                            }
                            else
                            {
                                FileLog.Debug(logPath, "DirectorySizeMonitor.SizeOfDirectory(): Size null or empty for '" + directoryPath);

                                return -1;
                            }

                        }
                        catch (SQLiteException)
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }     
                catch (Exception e)
                {
                    FileLog.Debug(logPath , "DirectorySizeMonitor.SizeOfDirectory(): Getting size of '" 
                        + directoryPath + "'. Exception:" + e);
                    return -1;
                }   
            }
            else
            {
                FileLog.Debug(logPath , "DirectorySizeMonitor.SizeOfDirectory(): Path was null or empty. Path=" 
                    + directoryPath);
                return -1;
            }
        }

        /// <summary>
        /// Gets a connection to a database at the path to the current directory, with specified database name if the connection
        /// exists. i.e. exists in cache or database file exists.
        /// </summary>
        /// <param name="fullDirPath">Path to a directory contianing a database file.</param>
        /// <param name="createIfDNE">Specifies to allow creation of a connection even if a database file does not exists.</param>
        /// <returns>SQLite connection if a database file at the specified directory path exists.</returns>
        SQLiteConnection GetConnection(string fullDirPath, bool createIfDNE)
        {
            if (!createIfDNE && !File.Exists(Path.Combine(fullDirPath, DATABASE_NAME)))
            {
                return null;
            }

            return GetConnection(fullDirPath);
        }

        SQLiteConnection GetConnection(string fullDirPath)
        {
            // Assumes the cache indexer returns null for a key it does not hold, rather than
            // throwing.
            SQLiteConnection connection = LRU[fullDirPath];

            if (connection == null)
            {
                try
                {
                    String databasePath = Path.Combine(fullDirPath, DATABASE_NAME);
                    connection = new SQLiteConnection("Data Source=" + databasePath + "; version=3;");

                    // Cached before it is opened. If opening or schema creation then fails, the
                    // entry is removed again below so a broken connection is never reused.
                    LRU[fullDirPath] = connection;
                }
                catch (Exception e)
                {
                    FileLog.Error("DirectorySizeMonitor.GetConnection(): Unable to create database object: " + e);
                    connection = null;
                }
            }

            // Only a closed connection is opened and schema-checked. A cached connection that is
            // already open skips CreateDatabase.
            if (connection != null && connection.State == ConnectionState.Closed)
            {
                bool exception = false;

                try
                {
                    connection.Open();
                }
                catch (Exception e)
                {
                    FileLog.Error("DirectorySizeMonitor.GetConnection(): Unable to open database: " + e);

                    exception = true;
                }

                if (!exception)
                {
                    try
                    {
                        CreateDatabase(connection);
                    }
                    catch (Exception e)
                    {
                        FileLog.Error("DirectorySizeMonitor.GetConnection(): Unable to create tables and columns: " + e);

                        exception = true;
                    }
                }

                if (exception)
                {
                    // Removed from the cache before disposal, so later callers build a fresh
                    // connection rather than receiving a disposed one.
                    LRU.Remove(fullDirPath);

                    connection.Dispose();
                    connection = null;
                }
            }

            return connection;
        }

        /// <summary>
        /// Creates the table and columns for the database, if the table and columns do not already exist.
        /// </summary>
        /// <param name="connection">Updates specified opened connection to reflect any changes to a newly opened databse.</param>
        private void CreateDatabase(SQLiteConnection connection)
        {
            SQLiteCommand com = connection.CreateCommand();
            // Create any tables and columns that are missing.
            String createTable = "CREATE TABLE IF NOT EXISTS " + TABLE_FILES + " (" + COL_FILE_NAME + " STRING, "
                + COL_FILE_SIZE + " BIGINT);";
            // The index on Name backs the per-file existence check and the update lookup.
            String createIndex = "CREATE INDEX IF NOT EXISTS 'Name.idx' ON FILES([Name]);";

            // Both statements are sent as one command text. SQLite runs them in sequence, and IF
            // NOT EXISTS makes repeats harmless on every open.
            com.CommandText = createTable + " " + createIndex;

            DateTime start = DateTime.Now;

            com.ExecuteNonQuery();

            TimeSpan diff = DateTime.Now - start;

            System.Diagnostics.Debug.WriteLine("Took " + diff.TotalSeconds + " to create database.");

        }

        /// <summary>
        /// Dumps any queued updates to an opened database connection. Reacts to any changes that have
        /// been queued from the file watcher, and adds/updates the items in the database. Clears the queue
        /// following an insert or update.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void FlushQueue()
        {
            // A stopped timer means the monitor is stopped, so the watcher is released and pending
            // events are discarded rather than written.
            if (!FlushQueueTimer.Enabled)
            {
                if (watcher != null)
                {
                    watcher.Dispose();
                    watcher = null;
                }

                lock (QUEUE_LOCK)
                {
                    queue.Clear();
                }

                return;
            }
            // Holding the lock for the whole flush blocks the watcher's event handlers until the
            // flush finishes, so no event is added while the queue is being walked.
            lock (QUEUE_LOCK)
            {
                // Flag is cleared when an update could not be written to the database.
                bool exceptionOccuredInQueueFlush = true;
                // The watcher is created, and then recreated each time, by a flush that finds no
                // pending updates. A flush that has work to do leaves the current watcher in
                // place.
                bool initializeFileWatcher = (queue.Keys.Count == 0);

                foreach (FileUpdate update in queue.Values)
                {
                    string fullpath = update.Path;

                    if (fullpath != null)
                    {
                        string dirpath = Path.GetDirectoryName(update.Path);

                        // Created and Changed events write a row, and Deleted events remove it.
                        if (update.ChangeType == WatcherChangeTypes.Created ||
                            update.ChangeType == WatcherChangeTypes.Changed ||
                            update.ChangeType == WatcherChangeTypes.Deleted)
                        {

                            // Each file is written to the database of its own parent directory,
                            // not to the monitored root's database.
                            SQLiteConnection connection = GetConnection(dirpath);

                            if (connection != null)
                            {
                                try
                                {
                                    // Writes run in autocommit mode here, one implicit transaction
                                    // per row.
                                    UpdateDatabase(connection, update);
                                }
                                catch (SQLiteException)
                                {
                                    try
                                    {
                                        // Evict this connection.
                                        connection.Close();
                                        connection.Dispose();
                                        connection = null;

                                        LRU.Remove(dirpath);

                                        // Re-create connection.
                                        connection = GetConnection(dirpath);

                                        // Re-try updating the database.
                                        UpdateDatabase(connection, update);

                                    }
                                    catch (SQLiteException)
                                    {
                                        exceptionOccuredInQueueFlush = false;
                                    }
                                }
                            }

                        }
                    }
                }

                // Error could occur in multiple locations so just log once at end of attempt.
                if (!exceptionOccuredInQueueFlush)
                {
                    FileLog.Error(LOGFILE, "Unable to log 1 or more file updates to database.");
                }

                // The queue is cleared whether or not the writes succeeded, so failed updates are
                // not retried on the next tick.
                queue.Clear();

                if (initializeFileWatcher)
                {
                    initFileWatcher();
                }
            } // close lock
        }

        
        /// <summary>
        /// Gets the size of the file to the nearest factor of 4096. (round up).
        /// </summary>
        /// <param name="length">File length to round up to nearest factor of 4kb.</param>
        /// <returns>Length rounded up to nearest factor of 4kb.</returns>
        long GetFileLength(long length)
        {
            // Rounds up to whole 4096-byte blocks, for example 0 gives 0, 1 gives 4096, 4096 gives
            // 4096 and 5000 gives 8192.
            return ((long)(Math.Ceiling(length / (4096.0))) * 4096);
        }

        /// <summary>
        /// Updates the database at the path specified at the initial file watchers instantiation.
        /// Checks to see whether entry exists, if it doesnt exist then inserts, else updates.
        /// </summary>
        /// <param name="c">Connection to use in updates to database.</param>
        /// <param name="update">The file that was updated and should be inserted or updated in the specified database connection.</param>
        private void UpdateDatabase(SQLiteConnection c, FileUpdate update)
        {
            // Read the files from the queue, and insert or update them.

            FileInfo fileAtPath = new FileInfo(update.Path);

            if (update.ChangeType == WatcherChangeTypes.Deleted)
            {
                DeleteDBEntry(fileAtPath.Name, c);
                return;
            }

            long size = 0;
            string name = null;

            try
            {
                // If the file has vanished or cannot be read, name stays null and nothing is
                // written for it.
                size = fileAtPath.Length;
                size = GetFileLength(size);
                name = fileAtPath.Name;
            }
            catch
            {
            }

            if (name != null)
            {
                // No primary key on filename, but indexed by filename.
                // Filename is therefore the unique identifier used in this algorithm.
                // Check if the file exists, if it currently exists then update, otherwise insert
                bool exists = DBEntryExists(name, c);

                if (exists)
                {
                    UpdateDBEntry(name, size, c);
                }
                else
                {
                    AddDBEntry(name, size, c);
                }
            }
        }

        /// <summary>
        /// Returns whether the specified filename exists as an entry in the currently opened database.
        /// </summary>
        /// <param name="filename">Filename of the file to check for in the current database.</param>
        private bool DBEntryExists(string filename, SQLiteConnection c)
        {
            // Compares by file name only, which is enough because every directory has its own
            // database.
            string checkExistsQuery = "select [Name] from FILES where [Name] = @name LIMIT 1;";
            
            SQLiteCommand checkExistsCommand = c.CreateCommand();
            checkExistsCommand.CommandText = checkExistsQuery;
            checkExistsCommand.Parameters.AddWithValue("@name", filename);

            object o = checkExistsCommand.ExecuteScalar();

            // ExecuteScalar returns null when no row matches.
            return (o != null);
        }

        /// <summary>
        /// Adds the specified file entry to the database.
        /// </summary>
        /// <param name="filename">Filename of the file to add.</param>
        /// <param name="length">Length of the file to add.</param>
        private void AddDBEntry(string filename, long length, SQLiteConnection c)
        {
            string addEntryQuery = "INSERT INTO FILES VALUES(@name, @size);";

            SQLiteCommand insertCommand = c.CreateCommand();
            insertCommand.CommandText = addEntryQuery;
            insertCommand.Parameters.AddWithValue("@name", filename);
            insertCommand.Parameters.AddWithValue("@size", length);
            insertCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Removes the specified file entry from the database.
        /// </summary>
        /// <param name="filename">Filename of the file to remove.</param>
        private void DeleteDBEntry(string filename, SQLiteConnection c)
        {
            SQLiteCommand deleteCommand = c.CreateCommand();
            deleteCommand.CommandText = "DELETE FROM FILES where [Name]=@name;";
            deleteCommand.Parameters.AddWithValue("@name", filename);
            deleteCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Updates the file entry to the database.
        /// </summary>
        /// <param name="filename">Filename of the file to update.</param>
        /// <param name="length">Length of the file to update.</param>
        private void UpdateDBEntry(string filename, long length, SQLiteConnection c)
        {
            // Updates every row with this name, so a duplicate row, if one exists, is kept in
            // step.
            string updateEntryQuery = "UPDATE FILES SET [Size]=@size where [Name]=@name;";

            SQLiteCommand updateCommand = c.CreateCommand();
            updateCommand.CommandText = updateEntryQuery;
            updateCommand.Parameters.AddWithValue("@size", length);
            updateCommand.Parameters.AddWithValue("@name", filename);
            updateCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Initializes the file watcher on the current directory by instantiating 
        /// the watcher object and specifying callbacks.
        /// </summary>
        private void initFileWatcher()
        {
            if (watcher != null)
            {
                watcher.Dispose();
                watcher = null;
            }

            try
            {
                watcher = new FileSystemWatcher(directoryPath);

                // Only size changes raise Changed events. Created and Deleted are raised
                // regardless of this filter.
                watcher.NotifyFilter = NotifyFilters.Size;
                // One watcher covers the whole tree, and each event is routed to the database of
                // the affected file's own directory.
                watcher.IncludeSubdirectories = true;

                // InternalBufferSize is set after raising has started. Any failure in this block
                // leaves watcher either null or partly configured.
                watcher.EnableRaisingEvents = true;
                watcher.InternalBufferSize = watcherBufferSize;

            }catch{}

            // Handlers are attached only after setup, so events raised before this point are not
            // seen.
            if (watcher != null)
            {
                watcher.Error += new ErrorEventHandler(watcher_Error);
                watcher.Changed += new FileSystemEventHandler(watcher_Changed);
                watcher.Created += new FileSystemEventHandler(watcher_Created);
                watcher.Deleted += new FileSystemEventHandler(watcher_Deleted);
            }
        }

        private void watcher_Deleted(object sender, FileSystemEventArgs e)
        {
            InsertFileUpdate(e);
        }

        private void watcher_Created(object sender, FileSystemEventArgs e)
        {
            InsertFileUpdate(e);
        }

        private void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            InsertFileUpdate(e);
        }

        /// <summary>
        /// Inserts a FileUpdate object into the hashmap queue of files containing any updates that occured
        /// over the DumpQueueSecs interval recorded by the file watcher.
        /// </summary>
        /// <param name="e">FileSystemEvent specifying the change that took place on a file under the file watcher.</param>
        private void InsertFileUpdate(FileSystemEventArgs e)
        {
            lock (QUEUE_LOCK)
            {
                // Replacing the existing entry keeps only the newest change type for a path. For
                // example, Created followed by Changed is stored as Changed.
                FileUpdate og = new FileUpdate(e.FullPath, e.ChangeType);
                
                if (queue.ContainsKey(e.FullPath))
                {
                    queue.Remove(e.FullPath);
                }

                queue.Add(e.FullPath, og);
            }
        }
    }
}
