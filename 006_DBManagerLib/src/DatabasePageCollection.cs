using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Security.Principal;
using FileLogLib;

namespace DBManagerLib
{
    /**
     * This will encapsulate paging capabilities for a lot of records at a time, but
     * may be spread out over multiple databases.  
     * 
     * This will allow callers to work with one database transparently, even though 
     * the records themselves might be spread out over multiple databases.
     * 
     * It works by caching the databases offset, as well as the starting
     * index in those databases. This keeps subsequent calls from accessing the
     * entire database over again.
     * 
     */
    public class DatabasePageCollection
    {
        // the query that can be used to search through multiple databases
        private SQLiteDatabaseQuery query;
        private DBManager manager;

        // a listing of all known pages
        private List<DatabasePage> pages;
        private int pageCount;

        public DatabasePageCollection(DBManager manager, SQLiteDatabaseQuery query)
        {
            // Works on its own query built from the given one, because paging keeps changing its
            // search times and Limit.
            this.query = new SQLiteDatabaseQuery(query);
            this.manager = manager;
            this.pages = new List<DatabasePage>();
        }

        /**
         * Attempts to get the page with the given index. If it can be found, then
         * it will return a DatabasePageInfo object containing the page's records and
         * date.
         */
        public DatabasePageInfo GetPage(int pageIndex)
        {
            // the records for the current page
            List<DBObject> records = new List<DBObject>();

            // An empty cache, or a page index below the first cached page, returns null. AddPage
            // must have stored at least page 1 before any page can be read.
            if (pages.Count > 0 && pages[0].PageIndex <= pageIndex)
            {
                DatabasePage startPage = GetNearestCachedPage(pageIndex);
                DatabasePage page = startPage;
                // Walks forward from the nearest cached page. A null result means a count query
                // threw, and the walk is repeated once from the same cached page.
                page = SearchForPageFrom(page, pageIndex);

                if (page == null)
                {
                    page = SearchForPageFrom(startPage, pageIndex);
                }

                // A retry that fails as well gives no page, as a failed record query does.
                if (page == null)
                {
                    return null;
                }

                // The result is labelled with the date of the file the page starts in. Every
                // record is read from that one file.
                var dt = page.FileTime.Date;

                // we will use this page as our start time
                var databaseAccessor = manager.GetDBFile(page.FileTime);
                // Starts at the page's recorded start time and suffix and keeps the query's
                // overall end bound.
                query.SetSearchTime(page.DateStart, page.DateStartAppend, query.EndTime, query.EndTimeAppend);
                // Keeps querying until Limit records are gathered or a query returns nothing.
                while (records.Count < query.Limit)
                {
                    var dateRecords = query.CreateQueueryString();
                    List<DBObject> pageRecords = null;

                    try
                    {
                        pageRecords = databaseAccessor.QueryDatabase(query, manager);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("DatabasePageCollection.GetPage(): Error querying database. " + e);
                        FileLog.Error("DatabasePageCollection.GetPage(): Error querying database. " + e);
                        // Any query failure returns null for the whole page and discards the
                        // records already gathered.
                        return null;
                    }

                    if (pageRecords.Count == 0)
                    {
                        break;
                    }

                    records.AddRange(pageRecords);

                    // Marked as UTC to match the kind SearchForPageFrom uses for search bounds.
                    // The window then moves past the last record: ascending order raises the start
                    // to its timestamp, and descending order lowers the end to it.
                    var t = DateTime.SpecifyKind(records[records.Count - 1].Timestamp, DateTimeKind.Utc);
                    if (query.Ordering == OrderType.ASCENDING)
                    {
                        query.SetSearchTime(t, "99999999", query.EndTime, query.EndTimeAppend);
                    }
                    else
                    {
                        query.SetSearchTime(query.StartTime, query.StartTimeAppend, t, "00000000");
                    }
                }

                // The last batch can overshoot Limit, so the excess is cut and a page holds at
                // most Limit records.
                if (records.Count > query.Limit)
                {
                    records.RemoveRange((int)query.Limit, records.Count - (int)query.Limit);
                }

                return new DatabasePageInfo(dt, records);

            }
            else
            {
                return null;
            }
        }

        /**
         * search for the page containing the record index from the target page
         */
        private DatabasePage SearchForPageFrom(DatabasePage targetPage, int targetPageIndex)
        {
            DatabasePage page = targetPage;
            int offset = 0;

            // startTime selects the daily file and moves forward one day each time a file is used
            // up.
            DateTime startTime = page.FileTime;
            DateTime lowDateTime = DateTime.SpecifyKind(page.DateStart, DateTimeKind.Utc);
            // Counting starts at the given page's start time, treated as UTC, and its suffix.
            query.SetSearchTime(lowDateTime, page.DateStartAppend, query.EndTime, query.EndTimeAppend);

            // Saves the page size. Limit is reduced while counting and restored for each new page.
            var limit = query.Limit;

            // search through the databases until we run out of databases or until
            // we have gathered enough info to get to the page index we want (100, 200, 300, etc.)
            // and that page's day has a file
            while (startTime < query.EndTime && (page.PageIndex < targetPageIndex || !manager.GetDBFile(startTime).FileExists))
            {
                DBFileAccessor databaseAccessor = manager.GetDBFile(startTime);

                if (!databaseAccessor.FileExists)
                {
                    // A day without a file holds no records: the page moves on to the next day.
                    startTime = startTime.AddDays(1);
                    page = new DatabasePage(startTime, page.PageIndex, query.StartTime, query.StartTimeAppend, page.TotalRecords);
                    continue;
                }

                // we want to skip records to get to the next time interval
                query.Limit = limit - offset;

                DatabaseOffsetInfo offsetInfo = null;

                // do the actual query
                try
                {
                    // Counts records in the current day's file from the current start time, up to
                    // Limit.
                    offsetInfo = databaseAccessor.QueryDatabaseCount(query, manager);
                }
                catch (Exception)
                {
                    // A null result tells GetPage that the walk failed.
                    return null;
                }

                // find out how far we have come
                offset += offsetInfo.RecordsFound;
                query.Limit = query.Limit - offsetInfo.RecordsFound;

                // create a new page and update our location (page) info
                if (query.Limit == 0)
                {
                    // The page filled up in this file, so the next page starts in the same file
                    // right after the page's newest record.
                    page = new DatabasePage(startTime,
                                            page.PageIndex + 1,
                                            offsetInfo.MaxTimestampUTC.Value,
                                            offsetInfo.MaxTimestampAppend,
                                            (int)databaseAccessor.Count);
                    offset = 0;
                    query.Limit = limit;

                    query.SetSearchTime(page.DateStart, page.DateStartAppend, query.EndTime, query.EndTimeAppend);
                }
                else
                {
                    // This file has no more records, so the next page starts in the next day's
                    // file. A page that found nothing here moves there whole, keeping its index.
                    startTime = startTime.AddDays(1);
                    page = new DatabasePage(startTime, page.PageIndex + (offsetInfo.RecordsFound == 0 ? 0 : 1), query.StartTime, query.StartTimeAppend, (int)databaseAccessor.Count);
                    offset = 0;
                    query.Limit = limit;
                }
            }

            // Returns the page reached once PageIndex hits the target or startTime reaches the
            // query end. Pages built here are never added to the cache.
            return page;
        }

        /**
         * Gets the nearest page previous to the given page index.
         */
        private DatabasePage GetNearestCachedPage(int pageIndex)
        {
            DatabasePage result = null;
            foreach (var page in pages)
            {
                // Relies on pages being sorted by ascending PageIndex, which AddPage enforces.
                // Returns the last page at or below pageIndex, or null if the first page is
                // already beyond it.
                if (page.PageIndex > pageIndex)
                {
                    return result;
                }
                else
                {
                    result = page;
                }
            }

            return result;
        }

        /**
         * gets the number of indices that should be skipped if an offset page is to be created.
         */
        private int GetPagesToSkip()
        {
            int lastIndex = GetLastIndex();

            // count the number of digits in the last index
            int zeroes = 1;
            // Returns 1 while the last index is at most 100, 10 up to 1000, 100 up to 10000, and
            // so on. A last index of 100 gives 1, 101 gives 10, and 1001 gives 100.
            int test = 100;     // at least three digits
            while (test < lastIndex)
            {
                zeroes *= 10;
                test *= 10;
            }

            return zeroes;
        }

        /**
         * the last page index that is known
         */
        private int GetLastIndex()
        {
            if (pages.Count > 0)
            {
                return pages[pages.Count - 1].PageIndex;
            }
            else
            {
                return 0;
            }
        }

        /**
         * Returns true if the given page is within an allowable threshold to be entered as a new page.
         */
        private bool ShouldAddPage(DatabasePage page)
        {
            int skipCount = GetPagesToSkip();   // how many pages we have moved (app specific)
            int lastTime = GetLastIndex();

            // if the next page is within the realm of what we expect
            if (page.PageIndex == lastTime + skipCount)
            {
                return true;
            }

            return false;
        }

        /**
         * The number of pages known to exist
         */
        public int Count
        {
            get
            {
                // Pages are numbered from 1, so this is also the highest page index offered,
                // cached or not.
                return pageCount;
            }
        }

        /**
         * Attempts to add a new page entry to the list of DatabasePages, returns true
         * on success and false on failure.
         */
        public bool AddPage(DatabasePage page)
        {
            pageCount = Math.Max(pageCount, page.PageIndex);
            if (ShouldAddPage(page))
            {
                pages.Add(page);
                return true;
            }

            return false;
        }
    }

    /**
     * A class that encapsulates the page and time information
     * for a given database
     */
    public class DatabasePageInfo
    {
        private DateTime dayOfRecords;
        private List<DBObject> records;

        public DatabasePageInfo(DateTime dayOfRecords, List<DBObject> records)
        {
            this.dayOfRecords = dayOfRecords;
            // Holds the list given by the caller, not a copy.
            this.records = records;
        }

        public List<DBObject> Records
        {
            get
            {
                return records;
            }
        }

        public DateTime DayOfRecords
        {
            get
            {
                return dayOfRecords;
            }
        }
    }

    /**
     * Page information for the overall page collection class.
     * 
     * This is used to a) allow querying individual pages b) jump greater distances than
     * between just the last and next record.
     * 
     */
    public class DatabasePage : IComparable
    {
        public DateTime FileTime
        {
            get;
            set;
        }

        public int PageIndex
        {
            get;
            set;
        }

        public DateTime DateStart
        {
            get;
            set;
        }

        public string DateStartAppend
        {
            get;
            set;
        }

        public int TotalRecords
        {
            get;
            set;
        }

        /**
         * DatabasePage constructor
         * @param timestamp the time of the database file this page is in.
         * @param pageIndex The index of the page
         * @param dateStart the date that this page starts at.
         * @param append the suffix appended to the start date.
         * @param totalRecords how many records the database file holds
         */
        public DatabasePage(DateTime timestamp, int pageIndex, DateTime dateStart, string append, int totalRecords)
        {
            this.DateStartAppend = append;
            this.FileTime = timestamp;
            this.PageIndex = pageIndex;
            this.DateStart = dateStart;
            this.TotalRecords = totalRecords;
        }

        public int CompareTo(object obj)
        {
            if (obj is DatabasePage)
            {
                // The difference is reduced to -1, 0 or 1.
                int result = this.PageIndex - ((DatabasePage)obj).PageIndex;
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

            // Any object that is not a DatabasePage, including null, sorts before this page.
            return 1;
        }
    }
}
