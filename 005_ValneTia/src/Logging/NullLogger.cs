namespace ValneTia.Logging
{
	/// <summary>
	/// The default logging object.  This does not do any logging.
	/// </summary>
	public class NullLogger :ILogger
	{
		/// <summary>
		/// Path is stored and returned as given, even though nothing is ever written.
		/// </summary>
		private string path;

		/// <summary>
		/// Gets or sets the path to write log files to.
		/// </summary>
		public string Path
		{
			get { return path; }
			set { path = value; }
		}

		/// <summary>
		/// Logs a warning to the specified file.
		/// </summary>
		/// <param name="message">Warning message to be logged has format string.</param>
		public void Debug(string message)
		{
		}

		/// <summary>
		/// Logs a warning to the specified file.
		/// </summary>
		/// <param name="file">File to log to.</param>
		/// <param name="message">Warning message to be logged has format string.</param>
        public void Debug(string name, string message)
		{
		}

		/// <summary>
		/// Logs a warning to the specified file.
		/// </summary>
		/// <param name="message">Warning message to be logged has format string.</param>
		public void Warning(string message)
		{
		}

		/// <summary>
		/// Logs a warning to the specified file.
		/// </summary>
		/// <param name="file">File to log to.</param>
		/// <param name="message">Warning message to be logged has format string.</param>
		public void Warning(string name, string message)
		{
		}

		/// <summary>
		/// Logs an error to the specified file.
		/// </summary>
		/// <param name="message">Error message to be logged has format string.</param>
		public void Error(string message)
		{
		}


		/// <summary>
		/// Logs the specified error to the specified file.
		/// </summary>
		/// <param name="file"></param>
		/// <param name="message"></param>
		public void Error(string name, string message)
		{
		}

		/// <summary>
		/// Takes any entries that have not flushed yet and writes them to the file specified in the same order they were added to the file.
		/// </summary>
		public void Flush()
		{
		}
	}
}
