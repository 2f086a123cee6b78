/*
 * Exception for an unreachable database, thrown by DBManager.QueryDatabase when the root is
 * missing.
 */
using System;

namespace DBManagerLib
{
    public class DatabaseUnavailableException : Exception
    {
        public DatabaseUnavailableException(string msg) : base(msg)
        {
            
        }
    }
}
