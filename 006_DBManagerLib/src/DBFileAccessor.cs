/*
 * Describes one opened database file: queries and counts against it, inserts grouped inside
 * explicit transactions, its row count, and closing; DBManager caches these by file path.
 */
using System;
using System.Collections.Generic;

namespace DBManagerLib
{
    public interface DBFileAccessor : IDisposable
    {
        string GetFileID();
        bool FileExists { get; }
        List<DBObject> QueryDatabase(SQLiteDatabaseQuery query, DBManager manager);

        DatabaseOffsetInfo QueryDatabaseCount(SQLiteDatabaseQuery query, DBManager manager);
        void StartTransaction();
        void EndTransaction();
        void Close();
        void Dispose();
        int Insert(DBObject obj);
        long Count{ get; }
    }
}
