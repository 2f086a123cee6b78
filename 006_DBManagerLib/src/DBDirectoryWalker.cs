using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

using FileLogLib;

namespace DBManagerLib {
	public static class DBDirectoryWalker {

		//Brutal as hell, but this just does some iterator madness to keep from loading ALL the directories into memory
		//used for the sake of sorting, so as to not overload memory if the directory tree is GIGANTIC (hopefully never, but if it is, yield return is amazing)
		/// <summary>
		/// Finds file infos for all files and folder in the given path arranged in the order specified.
		/// </summary>
		/// <param name="root"></param>
		/// <param name="start"></param>
		/// <param name="end"></param>
		/// <param name="order"></param>
		/// <returns></returns>
		public static IEnumerable<FileInfo> GetDirectories( string root, DateTime start, DateTime end, OrderType order ) {
			//Get directories
			//sort them
			if( root != null ) {
				foreach( var item in GetYears( root, start, end, order ) ) {
					yield return item;
				}
			}
		}

		/// <summary>
		/// MinValue to MaxValue covers every year, so all dated files are listed.
		/// </summary>
		public static IEnumerable<FileInfo> GetDirectories(string root, OrderType orderType ) {
			return GetDirectories( root, DateTime.MinValue, DateTime.MaxValue, orderType );
		}

		public static IEnumerable<DirectoryInfo> GetYearDirectories( string root, OrderType order ) {
			Stopwatch sw = new Stopwatch();
			sw.Start();

			string[] years = new string[0];
			//for some reason this throws a ton of exceptions even when not explicitely fed bad args
			try {
				// On any exception the empty array is kept, so a missing or unreadable root yields
				// nothing rather than throwing.
				years = Directory.GetDirectories( root, "y*", SearchOption.TopDirectoryOnly );
			}
			catch {
				//ignore, initial value will handle this
			}

			sw.Stop();
			// Only the directory listing is timed; sorting and the later walk are outside the
			// measured span.
			if( sw.ElapsedMilliseconds > 1000 ) {
				FileLog.Warning( "Took over 1 second to locate year directories for database." );
			}

			// Sorting numerically rather than by string keeps "y999" before "y1000".
			Array.Sort( years, compareYears );

			if( order == OrderType.DESCENDING ) {
				years = years.Reverse().ToArray();
			}

			foreach( string yearPath in years ) {
				DirectoryInfo year = new DirectoryInfo( yearPath );
				// Folders matched by "y*" with no trailing number (value -1) are skipped here,
				// after sorting, as are ones removed since the listing.
				if( GetNumberFromString( year.Name ) > 0 && year.Exists ) {
					yield return year;
				}
			}
		}

		private static int GetNumberFromString( string name ) {

			string num = "";
			
			// Scans from the last character back and stops at the first non-digit, so only the
			// trailing run of digits counts; "y2015" gives 2015 and a name ending in a letter
			// gives -1.
			int i = name.Length - 1;
			while( i > -1 ) {
				if( Char.IsDigit( name[i] ) ) {
					num += name[i];
				}
				else {
					break;
				}
				i--;
			}

			//check to make sure all's well and that we have something to parse
			if( !String.IsNullOrEmpty( num ) ) {
				//reverse it, cause it's backwards (could probably botch this with logic in the top, but meh, string are slow anyway)
				char[] all = num.ToCharArray();
				Array.Reverse( all );
				num = new string( all );
				// A trailing digit run longer than Int32 allows makes Int32.Parse throw, and this
				// is called from the sort and from the yield loop, so the exception reaches the
				// caller mid-enumeration.
				return Int32.Parse( num );
			}
			else {
				return -1;
			}
		}

		private static int compareYears( string year1, string year2 ) {
			int y1 = GetNumberFromString( year1 );
			int y2 = GetNumberFromString( year2 );

			// Orders by the trailing number only, so "y2015" and "yy2015" compare equal and their
			// relative order after Array.Sort is not fixed.
			if( y1 >= y2 ) {
				if( y1 <= y2 ) {
					return 0;
				}
				return 1;
			}
			return -1;
		}

		private static IEnumerable<FileInfo> GetYears( string root, DateTime start, DateTime end, OrderType order ) {
			//iterate over all the yxxxx folders in order to get all the values
			foreach( DirectoryInfo yearDir in GetYearDirectories( root, order ) ) {
				int year = GetNumberFromString( yearDir.Name );
				// Filters by year alone; month and day limits are applied further down, only in
				// the boundary years and months.
				if( year >= start.Year && year <= end.Year ) {
					foreach( FileInfo month in GetMonths( root, yearDir, year, start, end, order ) ) {
						yield return month;
					}
				}
			}
		}

		private class MonthData {
			public string Path { get; private set; }
			public int MonthIndex { get; private set; }
			public MonthData( string name, int monthIndex ) {
				this.Path = name;
				this.MonthIndex = monthIndex;
			}
		}

		private static IEnumerable<MonthData> GetMonthDirectories( string root, DirectoryInfo yearDir, int year, DateTime start, DateTime end, OrderType order ) {
			// Zero-based start so the loop below begins at month 1; a start in March sets 2 and
			// the loop starts at 3.
			int monthStart = 0;
			int monthEnd = 12;
			//check for month
			if( year == start.Year )
				monthStart = start.Month - 1;
			if( year == end.Year )
				monthEnd = end.Month;

			List<MonthData> monthNames = new List<MonthData>();

			// Months are built in ascending order and reversed afterwards, so DESCENDING gives
			// December to January within a year.
			for( int month = monthStart + 1; month <= monthEnd; month++ ) {
				//for goodness sakes may this be better...
				string monthName = DBManager.GetMonthDirectoryNameFor( new DateTime( year, month, 1 ) );
				string path = Path.Combine( yearDir.FullName, monthName );
				if( Directory.Exists( path ) ) {
					monthNames.Add( new MonthData( path, month ) );
				}
			}

			if( order == OrderType.DESCENDING )
				monthNames.Reverse();

			return monthNames;
		}

		private static IEnumerable<FileInfo> GetMonths( string root, DirectoryInfo yearDir, int year, DateTime start, DateTime end, OrderType order ) {
			//for the start month, get start day through end
			//for the end month, get 1st day through end day
			//for other months, get all;
			foreach( MonthData monthData in GetMonthDirectories( root, yearDir, year, start, end, order ) ) {

				string dirName = monthData.Path;
				int month = monthData.MonthIndex;

				if( Directory.Exists( dirName ) ) {

					DirectoryInfo monthDir = new DirectoryInfo( dirName );

					foreach( FileInfo day in GetDays( root, monthDir, year, month, start, end, order ) ) {
						yield return day;
					}
				}
			}
		}

		private static IEnumerable<FileInfo> GetDays( string root, DirectoryInfo monthDir, int year, int month, DateTime start, DateTime end, OrderType order ) {
			int dayStart = 0;
			// A range ending on 15 March 2016 sets dayEnd to 15; otherwise the full month length
			// (29 for February 2016) is used.
			int dayEnd = DateTime.DaysInMonth( year, month );
			//check for day
			if( start.Year == year && start.Month == month )
				dayStart = start.Day - 1;
			if( end.Year == year && end.Month == month )
				dayEnd = end.Day;

			List<FileInfo> items = new List<FileInfo>();

			for( int day = dayStart + 1; day <= dayEnd; day++ ) {

				string dayName = DBManager.GetDayDirectoryNameFor( new DateTime( year, month, day ) );
				string path = Path.Combine( monthDir.FullName, dayName );
				if( Directory.Exists( path ) ) {
					// A day folder with no database file gives null and is left out, so empty day
					// folders produce no entry.
					FileInfo db = DBManager.GetDBFileInfo( root, new DateTime( year, month, day ) );
					if( db != null ) {
						items.Add( db );
					}
				}
			}

			if( order == OrderType.DESCENDING )
				items.Reverse();

			return items;
		}

	}
}
