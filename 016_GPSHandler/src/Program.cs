using System;

namespace GPSHandler
{
    /// <summary>
    /// Main has an empty body, so running the executable does nothing.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
        }
    }
}
