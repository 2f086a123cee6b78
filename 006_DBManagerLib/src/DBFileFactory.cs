/*
 * Creates an accessor for a day's database file path, and prepares an opened file.
 */
using System;

namespace DBManagerLib
{
    public interface DBFileFactory
    {
        DBFileAccessor CreateDBFile(string dbfilePath, DateTime fileDay);

        bool PrepareDBFile(DBFileAccessor dbFile);
    }
}
