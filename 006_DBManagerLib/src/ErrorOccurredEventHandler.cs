/*
 * Callback signature that reports an exception raised for a file during a query.
 */
using System;

namespace DBManagerLib
{
    public delegate void ErrorOccurred(DatabaseQueryResult result, DBFileAccessor file, Exception e);
}
