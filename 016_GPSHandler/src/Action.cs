using System;

namespace GPSHandler
{
    /// <summary>
    /// Represents a method delegate that takes a single parameter.
    /// </summary>
    /// <typeparam name="T">The type of the parameter.</typeparam>
    /// <param name="result">The single argument.</param>
    public delegate void Action<T>( T result );
}
