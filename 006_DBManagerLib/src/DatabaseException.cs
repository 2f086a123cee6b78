/*
 * Defines the database error exception, with a message and an optional inner exception.
 */
using System;

/**
 * Exception class for all Database Errors
 */
namespace DBManagerLib
{
    public class DatabaseException : Exception
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null inner exception.
        /// </summary>
        public DatabaseException(string msg)
            : this(msg, null)
        {
        }

        public DatabaseException(string msg, Exception e)
            : base(msg, e)
        {
        }
    }
}
