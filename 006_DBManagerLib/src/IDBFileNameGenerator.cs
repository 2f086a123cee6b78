/*
 * Maps a date to a database file name; DBManager tries several in order.
 */
using System;

namespace DBManagerLib
{
    public interface IDBFileNameGenerator
    {
        string GetDBNameFor(DateTime date);
    }
}
