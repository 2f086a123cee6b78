// encoding:windows-1252 eol:dos
/// <summary>
/// Old Logger Code
/// </summary>

using System;
using System.IO;

using System.Threading;
using System.Collections;
using System.Collections.Generic;



namespace FileLogLib
{
	/// <summary>
	/// Writes debug messages and other data to log files on disk
	/// </summary>
	public class FileLogOld
	{
		/// <summary>
		/// Maps each full dated file path to its holder. A null value is stored when creating a
		/// holder throws. Every access locks this dictionary.
		/// </summary>
		private static Dictionary<string, FileLogHolder> holderHash = new Dictionary<string, FileLogHolder>();

		/// <summary>
		/// The background loop wakes every 5 seconds. Holders idle for more than 5 minutes are
		/// closed, and files created at least 30 days ago are deleted.
		/// </summary>
		private const int BACKGROUND_SLEEP_TIME = 5000;
		private const double CLOSE_UNUSED_FILE_MINS = 5;
		private const double DELETE_LOGS_FROM_DISK_DAYS = 30;
        /// <summary>
        /// This is a relative directory, so it resolves against the process's current directory.
        /// </summary>
        public static string path = "logs";

        public static Thread thread = null;

		/// <summary>
		/// The static constructor runs on first use of the class. Because the thread is a
		/// background thread, it does not keep the process alive.
		/// </summary>
		static FileLogOld()
		{
			// start the background thread we'll use to flush to disk and
			// delete old log files
			thread = new Thread(new ThreadStart(RunThread));
			thread.Priority = ThreadPriority.BelowNormal;
			thread.IsBackground = true;
			thread.Start();
		}

        public static void Debug(string filename, string msg) {
            appendMsg("Debug", filename, msg);
        }

        public static void Debug(string msg) {
            appendMsg("Debug", msg);
        }

        public static void Warning(string filename, string msg) {
            appendMsg("Warning", filename, msg);
        }

        public static void Warning(string msg) {
            appendMsg("Warning", msg);
        }

        public static void Error(string filename, string msg) {
            appendMsg("Error", filename, msg);
        }

        public static void Error(string msg) {
            appendMsg("Error", msg);
        }

		private static void appendMsg(string type, string msg) {
			// Messages without a file name go to the "Log yyyy-MM-dd.txt" file.
			appendMsg(type, "Log", msg);
		}

		private static void appendMsg(string type, string filename, string msg)
		{
			string dt = DateTime.Now.ToString("yyyy-MM-dd");
			// The date is part of the dictionary key, so a new day opens a new holder. The
			// previous day's holder is closed only after it has been idle for 5 minutes.
			string fullpath = Path.Combine(path, filename) + " " + dt + ".txt";

			FileLogHolder fileHolder = GetFileLogHolder(fullpath);
			if (fileHolder != null)
			{
				string msgToLog;
                // The type is padded to 11 characters so messages line up; "Warning" gets 4
                // trailing spaces. The date and time formats follow the current culture.
                msgToLog = type.PadRight(11) + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + "  " + msg;

				// The line is only queued here. It reaches disk on the next background flush,
				// FlushAllFiles or Dispose.
				fileHolder.CacheOutputLine(msgToLog);
			}
		}

		/// <summary>
		/// Returns the holder for the given log file, creating it if needed
		/// </summary>
		/// <param name="filepath"></param>
		private static FileLogHolder GetFileLogHolder(string filepath)
		{
			FileLogHolder flh = null;
			lock (holderHash)
			{
				if (holderHash.ContainsKey(filepath))
				{
					flh = (FileLogHolder)holderHash[filepath];
				}
				else
				{
                    try {
                        flh = new FileLogHolder(filepath);
                    } catch {
                        // file locked, probably enough
                    }
					// Even a failed (null) holder is cached, so later messages for the same path
					// are dropped silently instead of retrying.
					holderHash[filepath] = flh;
				}
			}
			return flh;
		}

		private static void RunThread()
		{
			// Each step has its own try, so a failure in flushing or cleanup does not skip the
			// other steps or end the thread.
			while (true)
			{
				Thread.Sleep(BACKGROUND_SLEEP_TIME);
				try
				{
					FlushAllFiles();
				}
				catch {
                }
				try
				{
					RemoveUnusedFiles();
				}
                catch
                {
                }
                try
                {
                    DeleteLogsFromDisk();
                }
                catch {
                }
			}
		}

		// returns a copy of the holders list
		private static FileLogHolder[] GetAllHolders()
		{
			// Returns a snapshot so that flushing and disposing can run without holding the
			// dictionary lock. The snapshot may contain null entries.
			lock (holderHash)
			{
				FileLogHolder[] toFlush = new FileLogHolder[holderHash.Count];
				holderHash.Values.CopyTo(toFlush, 0);
				return toFlush;
			}
		}

		public static void FlushAllFiles() {
            FileLogHolder[] items = GetAllHolders();
			if (items != null)
			{
				foreach (FileLogHolder flh in items)
				{
					if (flh != null) flh.FlushToFile();
				}
			}
		}

        /// <summary>
        /// Disposes every holder, which writes out its queued lines, then empties the map and
        /// deletes each file in the log directory. Failed deletions are ignored.
        /// </summary>
        public static void ClearAllFiles() {
            lock (holderHash) {
                foreach (FileLogHolder flh in holderHash.Values) {
                    if (flh != null) flh.Dispose();
                }
                holderHash.Clear();

                DirectoryInfo di = new DirectoryInfo(path);
                FileInfo[] fiList = di.GetFiles();
                foreach (FileInfo fi in fiList) {
                    try {
                        fi.Delete();
                    } catch (Exception ) {
                    }
                }

            }
        }

		private static void RemoveUnusedFiles()
		{
			FileLogHolder[] items = GetAllHolders();
            List<FileLogHolder> remove = new List<FileLogHolder>();
			if (items != null)
			{
				foreach (FileLogHolder flh in items)
				{
					// A holder counts as idle when its last CacheOutputLine call was more than 5
					// minutes ago.
					if (flh != null && DateTime.Now.Subtract(flh.LastUsed).TotalMinutes > CLOSE_UNUSED_FILE_MINS){
						remove.Add(flh);
					}
				}
				if (remove.Count >= 0)
				{
					foreach (FileLogHolder flh in remove)
					{
						// Each holder is disposed first, which flushes its queue, and only
						// afterwards removed from the map under the lock.
						flh.Dispose();
					}
					lock (holderHash)
					{
						foreach (FileLogHolder flh in remove)
						{

							holderHash.Remove(flh.FilePath);
						}
					}
				}
			}
		}

		private static void DeleteLogsFromDisk()
		{
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] fiList = di.GetFiles();
			foreach(FileInfo fi in fiList)
			{
                float diff = (float)DateTime.Now.Subtract(fi.CreationTime).TotalDays;
                // Age is measured from creation time. Files whose creation time lies in the future
                // are deleted as well.
                if (diff >= DELETE_LOGS_FROM_DISK_DAYS || fi.CreationTime > DateTime.Now) {
					try 
					{
						fi.Delete();
					}
					catch (Exception )
					{
					}
				}
			}
		}
	}

	/// <summary>
	/// Used to hold log info for each specific file
	/// </summary>
	public class FileLogHolder : IDisposable
	{
		/// <summary>
		/// This caps the number of unflushed lines per file.
		/// </summary>
		private const int MAX_LOG_QUEUE_SIZE = 500;
		private string logFilePath;
        private TextWriter textWriter = null;
        private Queue<string> logTextQueue = new Queue<string>();
		private DateTime lastUsed = DateTime.Now;
		private bool disableLogging = false;

		public FileLogHolder(string logFilePath)
		{
			// open file
			this.logFilePath = logFilePath;
			this.lastUsed = DateTime.Now;
			string dirpath = Path.GetDirectoryName(logFilePath);
			try
			{
				if (!Directory.Exists(dirpath)) {
					Directory.CreateDirectory(dirpath);
				}
				// The synchronized wrapper lets the background thread and the Dispose callers use
				// the writer concurrently.
				textWriter = TextWriter.Synchronized(File.AppendText(logFilePath));
				// Writes an empty line, so each time a file is opened a blank separator line is
				// added.
				textWriter.WriteLine("");
			}
			catch (Exception )
			{
				// the file is locked or there's a permission error, 
				// disable logging to the file rather than breaking the
				// program
				disableLogging = true;
			}
		}
		/// <summary>
		/// Writes out queued lines, drops the rest and closes the writer. Errors while closing are
		/// ignored, including the case where the writer is null.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			FlushToFile();
			logTextQueue.Clear();
			try
			{
				textWriter.Dispose();
				textWriter = null;
			}
			catch (Exception ) {
            }
		}

		~FileLogHolder()
		{
			Dispose();
		}

		public void CacheOutputLine(string data)
		{
			// The timestamp is updated outside the lock. RemoveUnusedFiles uses it to find idle
			// holders.
			lastUsed = DateTime.Now;
			lock (logTextQueue)
			{
				logTextQueue.Enqueue(data);
				// When the 500th line arrives, the whole queue is cleared, including that line.
				if (logTextQueue.Count >= MAX_LOG_QUEUE_SIZE)
				{
					// the background thread isn't flushing the data
					// to disk in a timely fashion, so we drop all the
					// remaining messages by clearing the queue
					logTextQueue.Clear();
				}
			}
		}
		/// <summary>
		/// Flushes all the logged messages to disk
		/// </summary>
		public void FlushToFile()
		{
			if (!disableLogging)
			{
                string dataToLog;
                lock (logTextQueue) {
                    try {
                        // If a write throws, draining stops, and the lines not yet dequeued stay
                        // queued for the next flush.
                        while(logTextQueue.Count > 0) {
                            dataToLog = logTextQueue.Dequeue();
                            textWriter.WriteLine(dataToLog);
					    }
					    textWriter.Flush();
				    } catch {
                    }
				}
			}
		}

		public DateTime LastUsed { 
            get {
                return lastUsed;
            }
        }

		public string FilePath { get {
			return logFilePath;
		}}
	}
}
