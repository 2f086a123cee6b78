using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CustomSerializer;
using FileLogLib;

namespace DBManagerLib
{
    /// <summary>
    ///  file_database_format = <directory_base>/YYYY/MM/<date>.db
    ///  db_schema = (ID TEXT PRIMARY KEY, DATA TEXT)
    /// 
    /// </summary>
    public class DatabaseQueryResult
    {
        public const string EXTENSION = "db";
        public const string DB_NAME = "TurboVuiv2";

        /// <summary>
        /// The event is called when the query has finished executing in the background.
        /// NOTE:  All pages will be available before this event is called.
        /// </summary>
        public event QueryComplete OnQueryComplete;

        public event QueryPageComplete OnQueryPageComplete;

        public event ErrorOccurred OnErrorOccured;

        private DBManager manager;
        private SQLiteDatabaseQuery query;
        private int totalRecordsFound;
        
        private readonly object PageLock;
        private DatabasePageCollection pageCollection;
        private Thread thread;
        
        private bool cancelQuery;
        private bool queryComplete;
        private object queryCompleteLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseQueryResult"/> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="query">The query.</param>
        public DatabaseQueryResult(DBManager manager, SQLiteDatabaseQuery query)
        {            
            this.manager = manager;
            // The query is copied so that paging can move its search window without changing the
            // caller's object.
            this.query = new SQLiteDatabaseQuery(query);

            this.PageLock = new object();
            // The page collection gets its own copy, taken before any paging moves this.query's
            // search times.
            this.pageCollection = new DatabasePageCollection(manager, new SQLiteDatabaseQuery(this.query));            

            this.cancelQuery = false;
            this.queryComplete = false;
            this.thread = new Thread(ExecuteQuery);
            // A background thread does not keep the process alive if the query is still running at
            // shutdown.
            this.thread.IsBackground = true;

        }

        /// <summary>
        /// Starts this query thread.
        /// </summary>
        public void Start()
        {
            // A finished thread is not Running either, so calling Start again after it has ended
            // makes Thread.Start throw.
            if (this.thread.ThreadState != ThreadState.Running)
            {
                this.thread.Start();
            }
        }


        /// <summary>
        /// Gets the records found.
        /// </summary>
        public int RecordsFound
        {
            get
            {
                return this.totalRecordsFound;
            }
        }


        /// <summary>
        /// Determines whether this query thread is running.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is running; otherwise, <c>false</c>.
        /// </returns>
        public bool IsRunning()
        {
            return !this.queryComplete;
        }


        /// <summary>
        /// This will create pages from a file.
        /// </summary>
        /// <param name="dbFile">The db file.</param>
        /// <param name="dayOfFile">The day of file.</param>
        private void CreatePagesFromFile(DBFileAccessor dbFile, DateTime dayOfFile)
        {            
            int totalRecords = (int)dbFile.Count;
            // Page numbers carry on from the pages already added by earlier files, so numbering
            // stays unique across files.
            int currentPage = this.PageCount;
            DatabaseOffsetInfo info = null;

            // Each pass asks for at most query.Limit records from the current search window, then
            // narrows the window past what was returned.
            while (this.cancelQuery == false)
            {
                info = dbFile.QueryDatabaseCount(query, this.manager);

                if (info.RecordsFound == 0)
                {
                    break; //done
                }                

                this.totalRecordsFound += info.RecordsFound;
                currentPage++;
                
                this.AddPageFromInfo(dayOfFile, currentPage, totalRecords, info);
                
                // A short batch means the window is exhausted. A batch of exactly Limit records
                // forces another pass, which may then return zero.
                if ((info.RecordsFound != this.query.Limit))
                {
                    break; //done
                }
            }            
        }


        /// <summary>
        /// This method adds a page to the collection based on the DatabaseOffsetInfo object.
        /// It also updates the time to use for the next call.
        /// </summary>
        /// <param name="dayOfFile">The day of file.</param>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="totalRecords">The total records.</param>
        /// <param name="info">The info.</param>
        private void AddPageFromInfo(DateTime dayOfFile, int pageNumber, int totalRecords, DatabaseOffsetInfo info)
        {
            DatabasePage page = null;
            // Ascending pages start at the current window start, and the next window begins at
            // this batch's newest timestamp. For example, with a window of 10:00 to 12:00 and a
            // batch ending at 10:40, the next search covers 10:40 to 12:00.
            if (query.Ordering == OrderType.ASCENDING)
            {
                page = new DatabasePage(dayOfFile, pageNumber, query.StartTime, query.StartTimeAppend, totalRecords);                
                this.query.SetSearchTime(info.MaxTimestampUTC.Value, info.MaxTimestampAppend, this.query.EndTime, this.query.EndTimeAppend);
            }
            else
            {
                page = new DatabasePage(dayOfFile, pageNumber, info.MinTimestampUTC.Value, info.MinTimestampAppend, totalRecords);                
                // Descending pages start at the batch's oldest timestamp, and the next window ends
                // there. If that timestamp falls before StartTime, the window collapses to
                // StartTime.
                if (this.query.StartTime > info.MinTimestampUTC)
                {
                    this.query.SetSearchTime(this.query.StartTime, this.query.StartTimeAppend, this.query.StartTime, this.query.StartTimeAppend);
                }
                else
                {
                    this.query.SetSearchTime(this.query.StartTime, this.query.StartTimeAppend, info.MinTimestampUTC.Value, info.MinTimestampAppend);
                }
            }

            this.AddPage(page);
        }

        /// <summary>
        /// Determines whether the query was cancelled.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the query was cancelled; otherwise, <c>false</c>.
        /// </returns>
        public bool IsCanceled
        {
            get
            {
                return this.cancelQuery;
            }
        }


        /// <summary>
        /// Tells this thread to stop executing.  Calling this method
        /// will forcibly stop the query result from the background.
        /// </summary>
        public void CancelQuery()
        {
            // The flag is only checked between batches in CreatePagesFromFile, so a batch already
            // running keeps going until Join times out.
            this.cancelQuery = true;
            if (this.thread.IsAlive)
            {

                /// 1/4 second left in the thread to complete
                this.thread.Join(250);
                if (this.thread.IsAlive)
                {
                    try
                    {
                        /// KILL the thread.         
                        this.thread.Abort();

                    }
                    catch (Exception e)
                    {
                        // Abort can throw, for example when the thread is suspended. The failure
                        // is only logged so that cancelling never throws to the caller.
                        FileLog.Error("DatabaseQueryReseult.CancelQuery(): Aborting DBManager query thread: " + e);
                    }
                }
            }
        }

        private class CreatePageSegment
        {
            public int currentPage;

            public CreatePageSegment(int currentPage)
            {
                this.currentPage = currentPage;
            }
        }


        /// <summary>
        /// This method is a thread execution where it will iterate over the database
        /// query by time for each record file and create pages from segments of those
        /// files.
        /// This is multithreaded so OnQueryComplete event is invoked/called when
        /// the thread is done.
        /// </summary>
        private void ExecuteQuery()
        {

            /// Each of these are the YYYY/MM/DB.db
            IEnumerable<System.IO.FileInfo> directories = DBDirectoryWalker.GetDirectories(manager.RootPath, query.StartTime, query.EndTime, query.Ordering);

            // Files are visited in query.Ordering, so pages are produced in time order across
            // days.
            foreach (System.IO.FileInfo file in directories)
            {

                /// Get the DBFile object which should be cached in DBManager for Database Access
                DBFileAccessor dbFile = manager.GetDBFile(file);
                /// we have to parse the directory structure into a date.
                DateTime dateOfFile = DBManager.GetDateFromDayDir(file.Directory);
                // A day that has no database file is skipped without raising an error.
                if (dbFile.FileExists)
                {
                    try
                    {
                        /// This will request all data from this file using the default pager size
                        CreatePagesFromFile(dbFile, dateOfFile);
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        /// Thread is forceally exiting!
                    }
                    catch (Exception e)
                    {
                        // A failure in one file is reported through OnErrorOccured, and the search
                        // continues with the next file.
                        Console.WriteLine("ERROR="+e);
                        /// post an error ...
                        ErrorOccurred errorHandler = this.OnErrorOccured;
                        if (errorHandler != null)
                        {
                            errorHandler(this, dbFile, e);
                        }
                    }
                }
            }

            // The lock keeps the handler call and the completion flag together. Note that
            // queryComplete is set only after the handler returns, so handlers still see
            // IsRunning() as true.
            lock (queryCompleteLock)
            {
                /// if someone is interested then post the event ...
                QueryComplete completeHandler = this.OnQueryComplete;
                if (completeHandler != null)
                {
                    completeHandler(this);
                }
                this.queryComplete = true;
            }
        }


        /// <summary>
        /// Gets the page count.  This is thread safe.
        /// </summary>
        public int PageCount
        {
            get
            {
                lock (PageLock)
                {
                    // Pages are added from the query thread while callers may read from another
                    // thread, so count access is locked.
                    return this.pageCollection.Count;
                }
            }
        }

        private void AddPage(DatabasePage page)
        {
            lock (PageLock)
            {
                this.pageCollection.AddPage(page);
            }

            /// this is here to prevent a lock-nest by executing code outside of the lock
            QueryPageComplete pageHandler = this.OnQueryPageComplete;
            if (pageHandler != null)
            {
                pageHandler(this, page);
            }
        }

        /// <summary>
        /// This will get a page; page numbers go [0, PageCount).
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <returns></returns>
        public DatabasePageInfo GetPage(int pageIndex)
        {
            // This read is not taken under PageLock, unlike PageCount.
            return this.pageCollection.GetPage(pageIndex);
        }
    }
}
