/*
 * An exception type carrying a message and, optionally, the exception that caused it.
 */
using System;

namespace GPSHandler
{
    public class GeocodingException : Exception
    {
        /// <summary>
        /// Leaves InnerException null.
        /// </summary>
        public GeocodingException(string msg) : this(msg, null)
        {
        }

        public GeocodingException(string msg, Exception innerException) : base(msg, innerException)
        {
        }

    }
}
