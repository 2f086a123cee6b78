/*
 * Implements DBFileFactory for SQLite. CreateDBFile wraps a path and day in an SQLiteDBFile, and
 * PrepareDBFile reports that file's ConnectionIsValid, throwing ArgumentException for any other
 * accessor type.
 */
using System;

namespace DBManagerLib
{
    public class SQLiteDBFileFactory : DBFileFactory
    {
        public DBFileAccessor CreateDBFile(string filepath, DateTime fileDay)
        {
            return new SQLiteDBFile(filepath, fileDay);
        }

        public bool PrepareDBFile(DBFileAccessor dbFile)
        {
            if (dbFile is SQLiteDBFile)
            {
                SQLiteDBFile file = (SQLiteDBFile)dbFile;
                return file.ConnectionIsValid;
            }
            else
            {
                throw new ArgumentException("SQlite factory passed invalid type of file handle to prepare.");
            }
        }
    }
}
