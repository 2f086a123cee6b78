/*
 * Stores reflected objects in one SQLite file and rebuilds them from query results. Insert
 * flattens an object's fields into ReflectNameInfo entries and adds any missing columns to the
 * Objects table. It then writes one Objects row plus a matching FTSObjects row of searchable text,
 * and writes each unsaved note into Notes while appending the note's text to that FTS row.
 * QueryDatabase and QueryDatabaseCount run SQL produced by an SQLiteDatabaseQuery. QueryDatabase
 * turns each distinct AutoIncID into a DBObject by recreating the stored type and filling its
 * fields from columns named by their dotted field path. Queries, transaction starts and new-object
 * inserts first call ReadyDB, which opens the connection and builds the schema on first open.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.Reflection;

namespace DBManagerLib
{
    /// <summary>
    /// 
    /// </summary>
    public class SQLiteDBFile : DBFileAccessor, IDisposable
    {
        /// <summary>
        /// Name of the fts3 virtual table; its row for an object is found by a rowid equal to that
        /// object's AutoIncID.
        /// </summary>
        public const string FTS_TABLE_NAME = "FTSObjects";
        public const string FTS_QUERY_DATA = "QueryData";

        public const string CLASS_NAME = "ClassName";

        /// <summary>
        /// Holds only the time of day; QueryDatabase puts it onto dayOfFile's date to rebuild the
        /// full time.
        /// </summary>
        public const string TIME_OF_DAY = "TimeOfDay";
        /// <summary>
        /// Column name shared by the Objects and Notes tables; in Objects it holds the formatted
        /// time plus an eight-character suffix, and QueryDatabaseCount takes its max and min.
        /// </summary>
        public const string TIME_STAMP = "TimeStamp";
        public const string OBJECTS_TABLE_NAME = "Objects";
        public const string OBJECTS_PRIMARYKEY = "AutoIncID";

        /// <summary>
        /// Note count per object: set from the wrapper's Count on first insert and raised by
        /// IncrementObjectNoteCount for notes added later.
        /// </summary>
        public const string OBJECTS_NUM_NOTES = "NumberNotes";
        
        public const string DBNOTE_PRIMARYKEY  = "AutoIncID";
        public const string DBNOTE_TABLE_NAME = "Notes";
        public const string DBNOTE_NOTE_NAME = "Note";
        /// <summary>
        /// Notes column that points back to the owning object's AutoIncID, so one object can own
        /// several notes.
        /// </summary>
        public const string DBNOTE_ROWID = "RowID";

        /// <summary>
        /// Placed after every value appended to the FTS text so adjacent values never run together.
        /// </summary>
        public const string FTS_DELINEATOR = "  ";

       
        /// <summary>
        /// Joins field names into column names, e.g. field x inside field pos of class Sample is
        /// the column Sample.pos.x; reading must use the same names the columns were created with.
        /// </summary>
        private string objectGraphSeparator;
        /// <summary>
        /// Counts Insert calls; at 1000 it resets together with the two timing totals declared at
        /// the end of the class.
        /// </summary>
        private int insertCount = 0;
        

        private string filepath;
        /// <summary>
        /// Only its date part is used: QueryDatabase places each row's stored time of day onto this
        /// date.
        /// </summary>
        private DateTime dayOfFile;

        private SQLiteConnection connection;
        /// <summary>
        /// Converters keyed by exact field type, consulted before the built-in conversions when
        /// reading fields; the constructor registers DateTime.
        /// </summary>
        private Dictionary<Type, DBObjectConverter> conversionMap;
        private Dictionary<string, ReflectNameInfo> columnHash;
        
        /// <summary>
        /// Rolling suffix for TimeStamp values; starts at a random value and grows by one per
        /// InsertData call.
        /// </summary>
        private long uniqueDateTimeAppend;


       
        /// <summary>
        /// Only prepares the connection string and state; the connection stays closed and the file
        /// untouched until ReadyDB opens it. A null or empty path is rejected immediately.
        /// </summary>
        public SQLiteDBFile(string filepath, DateTime dayOfFile)
        {
            if (string.IsNullOrEmpty(filepath))
            {
                throw new ArgumentException("Filepath cannot be null or empty.");
            }

            this.filepath = filepath;
            this.dayOfFile = dayOfFile;
            this.connection = new SQLiteConnection("Data Source=" + filepath + "; version=3;");
            this.objectGraphSeparator = ".";
            this.columnHash = new Dictionary<string, ReflectNameInfo>();
        
            this.conversionMap = new Dictionary<Type, DBObjectConverter>();
            this.conversionMap.Add(typeof(DateTime), new DateTimeDBConverter());

            // Random.Next excludes its upper bound, so the start lies in 0 to 10,000,000
            // inclusive, at most eight digits as GetDateTimeAppend expects.
            int maxrand = (int)Math.Pow(10, 7)+1;
            uniqueDateTimeAppend = (new Random()).Next(0, maxrand);
           
        }

        public string GetFileID() { return FilePath; }



        public string FilePath
        {
            get
            {
                return filepath;
            }
        }
        /// <summary>
        /// Closes and releases the connection, logging instead of throwing if Close fails, then
        /// drops references. Afterwards connection is null, so any later member that touches it,
        /// ReadyDB included, fails with a NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            // try to clean up connection
            if (connection != null)
            {
                try
                {
                    connection.Close();
                }
                catch (Exception e)
                {
                    Console.WriteLine("While disposing " + GetType().Name + " : " + e);
                }
                connection.Dispose();
                connection = null;
            }
            // dereference data
            filepath = null;
            conversionMap = null;
            columnHash = null;
            
            // suppress finalize in preparation for finalization
            GC.SuppressFinalize(this);
        }
        ~SQLiteDBFile()
        {
        }


        /// <summary>
        /// Opens the database if needed and runs a one-row select on Objects; only an
        /// SQLiteException turns into false, any other exception propagates to the caller.
        /// </summary>
        public bool ConnectionIsValid {
            get {
                try
                {
                    ReadyDB();
                    SQLiteCommand command = connection.CreateCommand();
                    command.CommandText = "select * from " + OBJECTS_TABLE_NAME + " LIMIT 1;";
                    object value = command.ExecuteScalar();
                    return true;
                }
                catch (SQLiteException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Uses Dictionary.Add, so registering a type that already has a converter, DateTime
        /// included, throws ArgumentException.
        /// </summary>
        public void AddObjectConverter(Type type, DBObjectConverter convert)
        {
            conversionMap.Add(type, convert);
        }
        public bool ColumnExists(string columnName)
        {
            // Looks only at columnHash; the database schema itself is not consulted.
            return columnHash.ContainsKey(columnName);
        }

        /// <summary>
        /// 
        /// </summary>
        public bool FileExists
        {
            // Count and GetColumnNames check this before calling ReadyDB, since opening a
            // connection to a missing path would create the file.
            get {
                return System.IO.File.Exists(filepath);
            }
        }

        #region initialization



        /// <summary>
        /// Opens the connection and builds the schema; any exception from either step is swallowed
        /// and reported only as false, a result ReadyDB does not look at.
        /// </summary>
        private bool CreateDatabase()
        {
            try
            {
                connection.Open();
                CreateTables();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The whole schema is created only when FTSObjects is absent, so a file that already has
        /// that table is assumed to have the other tables and indexes as well.
        /// </summary>
        private void CreateTables()
        {
            // check to see if fts table exists - sqlite fts module does not
            // take kindly to 'ecs table if not exist'
            SQLiteCommand testCommand = connection.CreateCommand();
            // sqlite_master lists tables and indexes by name; any returned row means the FTS table
            // is already there.
            testCommand.CommandText = "SELECT name FROM sqlite_master WHERE name='" + FTS_TABLE_NAME + "';";
            
            bool ftsExists = false;
            using(SQLiteDataReader reader = testCommand.ExecuteReader())
            {
                ftsExists = reader.HasRows;
                reader.Close();

            }
            
            if (!ftsExists)
            {
                
                // The fts3 table has the single QueryData column, holding the concatenated
                // searchable values and note texts of one object.
                string ftsQuery = string.Format("CREATE VIRTUAL TABLE {0} USING fts3({1});", FTS_TABLE_NAME, FTS_QUERY_DATA);
                SQLiteCommand vCommand = connection.CreateCommand();
                vCommand.CommandText = ftsQuery;
                vCommand.ExecuteNonQuery();
           
                /*
                 * 
                 * Property    :   The Property Holder Table
                 * 
                 */
                string createPropsQuery = "CREATE TABLE IF NOT EXISTS " + OBJECTS_TABLE_NAME + "(" +
                                                                OBJECTS_PRIMARYKEY + "" +
                                                                " INTEGER PRIMARY KEY REFERENCES FTSObjects([rowid]), " +
                                                                TIME_STAMP + " STRING, " +
                                                                TIME_OF_DAY + " DATETIME, " +
                                                                OBJECTS_NUM_NOTES + " INT2, " +
                                                                CLASS_NAME + " STRING);";
                // Objects starts with only these fixed columns; one column per reflected field is
                // added later by InsertColumns through ALTER TABLE. AutoIncID, being INTEGER
                // PRIMARY KEY, is the row's rowid.
                SQLiteCommand propertyCommand = connection.CreateCommand();
                propertyCommand.CommandText = createPropsQuery;
                propertyCommand.CommandType = CommandType.Text;
                propertyCommand.ExecuteNonQuery();

               
                // Indexes on TimeStamp, TimeOfDay and ClassName, built one after another by
                // reusing the same two variables.
                string propsTable_TimeStamp_index = @"CREATE INDEX IF NOT EXISTS 'Objects.TimeStamp.idx' ON " +
                                                    OBJECTS_TABLE_NAME + "([" + TIME_STAMP + "]);";
                SQLiteCommand propsIdx_TimeStamp = connection.CreateCommand();
                propsIdx_TimeStamp.CommandText = propsTable_TimeStamp_index;
                propsIdx_TimeStamp.ExecuteNonQuery();

                propsTable_TimeStamp_index = @"CREATE INDEX IF NOT EXISTS 'Objects.TimeOfDay.idx' ON " +
                                                    OBJECTS_TABLE_NAME + "([" + TIME_OF_DAY + "]);";
                propsIdx_TimeStamp = connection.CreateCommand();
                propsIdx_TimeStamp.CommandText = propsTable_TimeStamp_index;
                propsIdx_TimeStamp.ExecuteNonQuery();

                propsTable_TimeStamp_index = @"CREATE INDEX IF NOT EXISTS 'ClassName.idx' ON " +
                                                    OBJECTS_TABLE_NAME + "([" + CLASS_NAME + "]);";
                propsIdx_TimeStamp = connection.CreateCommand();
                propsIdx_TimeStamp.CommandText = propsTable_TimeStamp_index;
                propsIdx_TimeStamp.ExecuteNonQuery();
           

                /* 
                 * 
                 * Notes     :   The Notes Holder Table
                 * 
                 */
                string createNotesQuery = string.Format("CREATE TABLE IF NOT EXISTS {0}(" +
                                                   "{1} INTEGER PRIMARY KEY, " +
                                                   "{2} INTEGER references {3}({4}), " +
                                                   "{5} DATE, " +
                                                   "{6} STRING);", DBNOTE_TABLE_NAME, DBNOTE_PRIMARYKEY, DBNOTE_ROWID,
                                                                                        OBJECTS_TABLE_NAME, OBJECTS_PRIMARYKEY,
                                                                                        TIME_STAMP, DBNOTE_NOTE_NAME);
                                                                  
                // Notes rows link to their object through RowID, which the following index covers
                // along with TimeStamp and Note.
                SQLiteCommand notesCommand = connection.CreateCommand();
                notesCommand.CommandText = createNotesQuery;
                notesCommand.CommandType = CommandType.Text;
                notesCommand.ExecuteNonQuery();

                
                string iRowID = @"CREATE INDEX IF NOT EXISTS 'RowID.idx' ON Notes([RowID]);";
                SQLiteCommand idxForRowID = connection.CreateCommand();
                idxForRowID.CommandText = iRowID;
                idxForRowID.ExecuteNonQuery();

                
                string iTime = @"CREATE INDEX IF NOT EXISTS 'Notes.TimeStamp.idx' ON Notes([TimeStamp]);";
                SQLiteCommand idxForTime = connection.CreateCommand();
                idxForTime.CommandText = iTime;
                idxForTime.ExecuteNonQuery();


                string iName = @"CREATE INDEX IF NOT EXISTS 'Note.idx' ON Notes([Note]);";
                SQLiteCommand idxForNote = connection.CreateCommand();
                idxForNote.CommandText = iName;
                idxForNote.ExecuteNonQuery();

              
            }

            
        }

        #endregion

       
        /// <summary>
        /// Returns 0 without opening anything when the file is missing; otherwise counts Objects
        /// rows, one per stored object.
        /// </summary>
        public long Count
        {
            get{
                
                if (FileExists)
                {
                    ReadyDB();
                    string countQuery = "select count(*) from " + OBJECTS_TABLE_NAME;
                    SQLiteCommand countCommand = connection.CreateCommand();
                    countCommand.CommandText = countQuery;
                    using(SQLiteDataReader reader = countCommand.ExecuteReader())
                    {
                        // An unaliased result column is named by its expression text, so the count
                        // is found under "count(*)".
                        int countIdx = reader.GetOrdinal("count(*)");
                        reader.Read();
                        long count = reader.GetInt64(countIdx);
                        reader.Close();
                        return count;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Drops Objects, Notes and FTSObjects, each in its own try so a missing table does not
        /// stop the other drops; all errors are discarded.
        /// </summary>
        private void dropTable()
        {

            string dropQuery = "drop table " + OBJECTS_TABLE_NAME + ";";
            string dropNotesQuery = "drop table " + DBNOTE_TABLE_NAME + ";";
            string dropFTSQuery = "drop table " + FTS_TABLE_NAME + ";";
            SQLiteCommand c;

            try
            {
                c = connection.CreateCommand();
                c.CommandText = dropQuery;
                c.ExecuteNonQuery();
            }
            catch
            {
            }
            try
            {
                c = connection.CreateCommand();
                c.CommandText = dropNotesQuery;
                c.ExecuteNonQuery();
            }
            catch
            {
            }
            try
            {
                c = connection.CreateCommand();
                c.CommandText = dropFTSQuery;
                c.ExecuteNonQuery();
            }
            catch
            {
            }


        }


        /// <summary>
        /// Builds a note from one result row, or returns null when the Note column is null or
        /// empty. The note's time is parsed from the TimeOfDay column text, and its RowID and
        /// UniqueID come from the RowID and AutoIncID columns.
        /// </summary>
        private DBNote ParseNote(SQLiteDataReader reader)
        {
            DBNote note = null; 
            object groupnames = getValue(reader, DBNOTE_NOTE_NAME);
            if (groupnames != null)
            {
                string gnames = (groupnames.ToString());
                if (!gnames.Equals(""))
                {
                    // build datetime
                    object value = getValue(reader, TIME_OF_DAY);
                    DateTime time = DateTime.Parse(value.ToString());
                    long rowid = (long)getValue(reader, DBNOTE_ROWID);
                    long id = (long)getValue(reader, DBNOTE_PRIMARYKEY);
                   
                    note = new DBNote(time, gnames);
                    note.RowID = rowid;
                    note.UniqueID = id;
                    return note;
                }
            }
            
            return note;
        }


        public DatabaseOffsetInfo QueryDatabaseCount(SQLiteDatabaseQuery query, DBManager manager)
        {
            ReadyDB();
            long count = -1;

            string begDate = "";
            string endDate = "";
            
            SQLiteCommand command = connection.CreateCommand();
            string queryArgs = query.CreateQueryCountString();

            // max and min act on TimeStamp strings; the fixed-width format from DateTimeToString
            // makes text order follow time order, so these give the latest and earliest match. The
            // same expression strings are used as column names when reading.
            string maxStamp = "max(" + TIME_STAMP + ")";
            string minStamp = "min(" + TIME_STAMP + ")";
            command.CommandText = "select " + maxStamp + ", " + minStamp + ", count(*) from (" + queryArgs + ")";
            string ftsQueryParam = query.GetFTSQueryParams();
            command.Parameters.AddWithValue("@ftsQueryParam", (string)ftsQueryParam);
            SQLiteDataReader reader = null;

            // A failing query is written to the console together with its SQL and then rethrown.
            try
            {
                reader = command.ExecuteReader();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception querying database: " + e);
                Console.WriteLine(queryArgs);
                throw e;
            }

            if (reader != null)
            {
                if (reader.Read())
                {
                    object firstvalue = getValue(reader, maxStamp);
                    object lastvalue = getValue(reader, minStamp);
                    object countvalue = getValue(reader, "count(*)");
                    count = (long)countvalue;
                    
                    // With no matches, max and min are NULL, so both dates are set to empty
                    // strings.
                    if (count == 0)
                    {
                        begDate = "";
                        endDate = "";
                    }
                    else
                    {
                        // begDate receives the maximum TimeStamp and endDate the minimum.
                        begDate = "" + firstvalue;
                        endDate = "" + lastvalue;
                    }
                }
                reader.Close();
            }

            // The count is narrowed to int; it stays -1 when the reader returns no row at all.
            DatabaseOffsetInfo info = new DatabaseOffsetInfo((int)count, begDate, endDate);
            return info;

        }

        /// <summary>
        /// Runs the query's SQL, which can return several rows for the same AutoIncID, each with
        /// its own note columns, and folds them into one DBObject per AutoIncID carrying all those
        /// notes. Console output reports throughput and the time spent rebuilding objects.
        /// </summary>
        public List<DBObject> QueryDatabase(SQLiteDatabaseQuery dbQuery, DBManager manager)
        {
            double parseTime = 0;

            ReadyDB();

            DateTime now = DateTime.Now;

            SQLiteCommand c = connection.CreateCommand();
            string queryArgs = dbQuery.CreateQueueryString();
          

            c.CommandText = queryArgs;
            c.Parameters.AddWithValue("@ftsQueryParam", dbQuery.GetFTSQueryParams());
            List<DBObject> objectlist = new List<DBObject>();
            // Keyed by a DBObject built from the AutoIncID alone, this tells whether an object was
            // already rebuilt; the rebuilt instance itself is kept in objectlist.
            Dictionary<DBObject, DBObject> hash = new Dictionary<DBObject, DBObject>();
           
            SQLiteDataReader reader = null;
            try{
                reader = c.ExecuteReader();
            }catch(Exception e){
                Console.WriteLine("Exception querying database: " + e);
                Console.WriteLine(queryArgs);
                throw e;
            }

            if (reader != null)
            {
                 bool hasRows = reader.HasRows;
                long previousAutoId = long.MinValue;

                while (reader.Read())
                {
                    // ClassName holds the assembly-qualified type name written by Insert and is
                    // used to recreate the object.
                    int propertyIndex = reader.GetOrdinal(CLASS_NAME);
                    string objType = reader.GetString(propertyIndex);

                    // Every row may carry a note, so it is parsed whether or not its object was
                    // seen before.
                    DBNote note = ParseNote(reader);

                    DBObject obj = null;
                    if (objType != null)
                    {
                        // Read through ToString and long.Parse, so any integer type the provider
                        // returns is accepted.
                        object autoIDValue = getValue(reader, "AutoIncID");
                        long autoID = long.Parse(autoIDValue.ToString());
                        previousAutoId = Math.Max( previousAutoId, autoID);

                        obj = new DBObject(autoID);

                        // First row for this AutoIncID: the stored type is rebuilt from the row's
                        // columns and wrapped; later rows only fetch the existing wrapper.
                        if (!hash.ContainsKey(obj))
                        {
                            hash.Add(obj, obj);
                            DateTime startTime = DateTime.Now;
                            object someobj = UnmarshallObject(reader, objType);
                            TimeSpan parse = DateTime.Now - startTime;
                            parseTime += parse.TotalSeconds;


                            object timeItem = getValue(reader, TIME_OF_DAY);
                            // Only the time of day is kept and placed on dayOfFile's date; a
                            // stored 13:45:30 becomes 13:45:30 on the file's day.
                            DateTime addTime = (DateTime)timeItem;
                            TimeSpan diff = addTime - addTime.Date;
                            addTime = dayOfFile.Date.Add(diff);
                            obj = new DBObject(addTime,
                                              someobj,
                                              autoID,
                                              manager);
                            objectlist.Add(obj);
                        }
                        else
                        {
                            // IndexOf compares with Equals and returns the instance added on the
                            // first row for this id, so the note lands on the object already in
                            // the result.
                            int index = objectlist.IndexOf(obj);
                            obj = objectlist[index];
                        }
                        if (note != null && obj != null)
                        {
                            obj.AddNote(note, false);
                        }
                    }
                }
                    reader.Close();
            }

            TimeSpan time = DateTime.Now - now;
            // Elapsed time is a double, so a zero duration yields infinity or NaN here rather than
            // an exception.
            Console.WriteLine("Querying " + (objectlist.Count / time.TotalSeconds) + " objects/sec. objects=" + objectlist.Count + ", secs=" + time.TotalSeconds);
            Console.WriteLine("Parsing data took : " + parseTime + " seconds");
            return objectlist;
        }

        /// <summary>
        /// Resolves the stored assembly-qualified name and creates the instance with
        /// Activator.CreateInstance, so the type must be loadable and have a public parameterless
        /// constructor. An unresolved name raises NullReferenceException naming the type.
        /// </summary>
        private object UnmarshallObject(SQLiteDataReader reader, string assembyQualifiedName)
        {

            Type type = Type.GetType(assembyQualifiedName);
            
            if (type == null)
            {
                throw new NullReferenceException("Did not recognize '" + assembyQualifiedName + "', may be missing reference.");
            }
            
            object obj = Activator.CreateInstance(type);
            

            try
            {
                // The root type is seeded into the path set, so a field of that same type is
                // skipped instead of being recursed into.
                RecursiveUnmarshallObject(0, reader, type.FullName, obj, new HashSet<Type> { type });
               
            }
            catch (Exception e)
            {
                throw e;
            }
            

            return obj;

        }


        /// <summary>
        /// Fills every instance field of obj from the current row. Primitives and strings are
        /// converted from one column each, enums are parsed by name, types with a registered
        /// converter are rebuilt from their text, and any other type is created and filled
        /// recursively under a longer column path.
        /// </summary>
        private void RecursiveUnmarshallObject(int level, SQLiteDataReader reader, string path, object obj, HashSet<Type> typesInPath)
        {
            // Called on the runtime type, GetFields returns inherited public and protected fields
            // but not private fields declared in base classes, so those are never filled.
            FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            int fieldCount = reader.FieldCount;
           
            foreach (FieldInfo field in fields)
            {




                // Strings share the primitive path because each maps to exactly one column.
                if (field.FieldType.IsPrimitive || field.FieldType == typeof(string))
                {
                    string tName = "";


                    // At the top level the prefix is the declaring class name, so an inherited
                    // field uses its base class name; deeper, the parent's full column name is the
                    // prefix. For example int x of a Point held in field pos of class Sample is
                    // read from Sample.pos.x.
                    if (level == 0)
                    {
                        tName = field.DeclaringType.Name + objectGraphSeparator + field.Name;
                    }
                    else
                    {
                        tName = path + objectGraphSeparator + field.Name;
                    }
                    object value = getValue(reader, tName);

                    // A null or empty char column becomes the NUL character, so the char branch
                    // below always has a character to take; Convert.ToString gives an empty string
                    // for DBNull too.
                    if (field.FieldType == typeof(char))
                    {
                        if (string.IsNullOrEmpty(Convert.ToString(value)))
                        {
                            value = "\x00";
                        }
                    }

                    // getValue returns null when the column could not be read; the field then
                    // keeps its current value.
                    if (value != null)
                    {


                        // A registered converter takes precedence over the built-in cases and
                        // receives the column's text.
                        if (conversionMap.ContainsKey(field.FieldType))
                        {
                            Type t1 = value.GetType();
                            if (t1 != typeof(DBNull))
                            {
                                object tempObj = conversionMap[field.FieldType].Unserialize(value.ToString());
                                field.SetValue(obj, tempObj);
                            }

                        }
                        else if (field.FieldType == typeof(bool))
                        {
                            Type t1 = value.GetType();
                            if (t1 != typeof(DBNull))
                            {
                                // Any text other than "0" counts as true.
                                field.SetValue(obj, (((string)value != "0") ? true : false));
                            }
                        }
                        else if (field.FieldType == typeof(float))
                        {

                            Type t1 = value.GetType();
                            if (t1 != typeof(DBNull))
                            {
                                field.SetValue(obj, Convert.ToSingle(value));
                            }
                        }
                        else if (field.FieldType == typeof(sbyte))
                        {
                            // Integer columns arrive as Int64; narrower types keep the low-order
                            // bytes of its byte image, so on a little-endian machine 300 read into
                            // a byte gives 44 and -1 read into a ushort gives 65535. DBNull
                            // becomes 0.
                            Type t1 = value.GetType();
                            long l = 0;
                            if (t1 != typeof(DBNull))
                            {
                                l = (long)value;
                            }
                            sbyte[] bytebuffer = new sbyte[1];
                            Buffer.BlockCopy(BitConverter.GetBytes(l), 0, bytebuffer, 0, 1);
                            sbyte b = bytebuffer[0];
                            field.SetValue(obj, b);
                        }
                        else if (field.FieldType == typeof(byte))
                        {
                            Type t1 = value.GetType();
                            long l = 0;
                            if (t1 != typeof(DBNull))
                            {
                                l = (long)value;
                            }
                            byte b = BitConverter.GetBytes(l)[0];
                            field.SetValue(obj, b);
                        }
                        else if (field.FieldType == typeof(short))
                        {
                            Type t1 = value.GetType();
                            long l = 0;
                            if (t1 != typeof(DBNull))
                            {
                                l = (long)value;
                            }
                            short s = BitConverter.ToInt16(BitConverter.GetBytes(l), 0);
                            field.SetValue(obj, s);
                        }
                        else if (field.FieldType == typeof(ushort))
                        {
                            long l = 0;
                            Type t1 = value.GetType();
                            if (t1 != typeof(DBNull))
                            {
                                l = (long)value;
                            }
                            ushort us = BitConverter.ToUInt16(BitConverter.GetBytes(l), 0);
                            field.SetValue(obj, us);

                        }
                        else if (field.FieldType == typeof(int))
                        {
                            Type t1 = value.GetType();
                            long l = 0;
                            if (t1 != typeof(DBNull))
                            {
                                l = (long)value;
                            }
                            int i = BitConverter.ToInt32(BitConverter.GetBytes(l), 0);
                            field.SetValue(obj, i);

                        }
                        else if (field.FieldType == typeof(uint))
                        {
                            long l = 0;
                            Type t1 = value.GetType();
                            if (t1 != typeof(DBNull))
                            {
                                l = (long)value;
                            }
                            byte[] bytebuffer = BitConverter.GetBytes(l);
                            uint ui = BitConverter.ToUInt32(bytebuffer, 0);
                            field.SetValue(obj, ui);
                        }
                        else if (field.FieldType == typeof(ulong))
                        {
                            long l = 0;
                            Type t1 = value.GetType();
                            if (t1 != typeof(DBNull))
                            {
                                l = (long)value;
                            }
                            // Reverses the bit-for-bit storage used by InsertData: a ulong saved
                            // as -1 comes back as ulong.MaxValue.
                            byte[] bytebuffer = BitConverter.GetBytes(l);
                            ulong ul = BitConverter.ToUInt64(bytebuffer, 0);
                            field.SetValue(obj, ul);
                        }
                        else if (field.FieldType == typeof(char))
                        {
                            string s = "";
                            Type t1 = value.GetType();
                            if (t1 != typeof(DBNull))
                            {
                                s = "" + value;
                            }
                            // After the substitution above, s always has at least one character;
                            // an empty column yields the NUL character.
                            char c = s[0];
                            field.SetValue(obj, c);
                        }
                        else
                        {
                            Type t1 = value.GetType();
                            // Remaining primitives and strings take the value as returned, with
                            // DBNull turned into null.
                            if (value is DBNull)
                            {
                                value = null;
                            }
                            field.SetValue(obj, value);
                        }





                    }
                }
                else if (field.FieldType.IsEnum)
                {
                    string tName = "";


                    if (level == 0)
                    {
                        tName = field.DeclaringType.Name + objectGraphSeparator + field.Name;
                    }
                    else
                    {
                        tName = path + objectGraphSeparator + field.Name;
                    }
                    object value = getValue(reader, tName);
                    // Enums are stored by name, so they are parsed back by name ignoring case; an
                    // empty or null column passes null to SetValue.
                    string svalue = getValue(reader, tName) + "";
                    object enumValue = null;
                    if (!string.IsNullOrEmpty(svalue))
                    {
                        enumValue = Enum.Parse(field.FieldType, svalue, true);
                    }

                    field.SetValue(obj, enumValue);

                }
                else
                {
                    if (conversionMap.ContainsKey(field.FieldType))
                    {
                        string tName = "";


                        if (level == 0)
                        {
                            tName = field.DeclaringType.Name + objectGraphSeparator + field.Name;
                        }
                        else
                        {
                            tName = path + objectGraphSeparator + field.Name;
                        }
                        object value = getValue(reader, tName);
                        // A DBNull column hands the converter its ToString text, the empty string.
                        object actualvalue = conversionMap[field.FieldType].Unserialize(value.ToString());
                        field.SetValue(obj, actualvalue);
                    }
                    else
                    {

                        string tName = "";


                        if (level == 0)
                        {
                            tName = field.DeclaringType.Name + objectGraphSeparator + field.Name;
                        }
                        else
                        {
                            tName = path + objectGraphSeparator + field.Name;
                        }
                        // A field whose type is already being read on the current path has no
                        // columns, as Insert skipped it, so it is left null.
                        if (typesInPath.Contains(field.FieldType))
                        {
                            continue;
                        }
                        // Nested types are created with Activator.CreateInstance, so they need a
                        // public parameterless constructor; value types always have one.
                        object subobj = Activator.CreateInstance(field.FieldType);

                        // The type is in the set only while its own subtree is read, so two
                        // sibling fields of the same type are both filled; only a repeat along one
                        // parent chain is skipped.
                        typesInPath.Add(field.FieldType);
                        RecursiveUnmarshallObject(level + 1, reader, tName, subobj, typesInPath);
                        typesInPath.Remove(field.FieldType);
                        field.SetValue(obj, subobj);

                    }
                }


            }
        }

        /// <summary>
        /// Concatenation turns a null column value into the empty string.
        /// </summary>
        private string GetStringValue(SQLiteDataReader reader, string fieldName)
        {
            
            int ordinal = reader.GetOrdinal(fieldName);
            return "" + reader.GetValue(ordinal);

        }

        /// <summary>
        /// Any error from GetValue is swallowed and reported as null, which callers treat as a
        /// value that could not be read.
        /// </summary>
        private object getValue(SQLiteDataReader reader, string fieldName)
        {
            int ordinal = reader.GetOrdinal(fieldName);
            object value = null;
            if (ordinal > -1)
            {
                try
                {
                    value = reader.GetValue(ordinal);
                }
                catch (Exception)
                {
                }
            }

            return value;
        }

        private string getStringField(SQLiteDataReader reader, string fieldName)
        {
            return getValue(reader, fieldName) + "";
        }

        private List<ReflectNameInfo> GetColumnNames()
        {
            List<ReflectNameInfo> infoObjs = new List<ReflectNameInfo>();
            if (FileExists)
            {
                ReadyDB();
                string getColsQuery = "pragma table_info(" + OBJECTS_TABLE_NAME + ");";
                SQLiteCommand getColsCommand = connection.CreateCommand();
                getColsCommand.CommandText = getColsQuery;
                SQLiteDataReader reader = getColsCommand.ExecuteReader();

                while (reader.Read())
                {
                    int nameIdx = reader.GetOrdinal("name");
                    int typeIdx = reader.GetOrdinal("type");
                    string type = reader.GetString(typeIdx);
                    string name = reader.GetString(nameIdx);
                    infoObjs.Add(new ReflectNameInfo(name, type, null, false, new object[0]));
                }

                reader.Close();
            }
            return infoObjs;
        }

        private void InsertColumns(List<ReflectNameInfo> fieldNames)
        {
            ReadyDB();

            string alterSQL = "ALTER TABLE " + OBJECTS_TABLE_NAME + " ADD ";
            List<ReflectNameInfo> columnInfos = GetColumnNames();


            foreach (ReflectNameInfo info in fieldNames)
            {
                bool found = false;
                foreach (ReflectNameInfo infoObj in columnInfos)
                {
                    if (infoObj.Equals(info))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    
                    try
                    {
                        SQLiteCommand alterCommand = connection.CreateCommand();

                        alterCommand.CommandText = alterSQL + "'" + info.fieldName + "' " + info.fieldType + ";";
                        alterCommand.ExecuteNonQuery();

                        if (info.Queryable)
                        {
                            // now add the indexes.
                            string createIndexQuery = @"CREATE INDEX '" + info.fieldName + ".idx' ON " + OBJECTS_TABLE_NAME + "([" + info.fieldName + "]);";
                            SQLiteCommand createIndexCommand = connection.CreateCommand();
                            createIndexCommand.CommandText = createIndexQuery;
                            createIndexCommand.ExecuteNonQuery();
                        }

                    }
                    catch (Exception e)
                    {
                        throw new Exception("Exception creating new column in table.", e);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a closed connection, on first use or after Close, and through CreateDatabase
        /// creates the schema if the file lacks it; an open connection is left as it is.
        /// </summary>
        private void ReadyDB()
        {
            DateTime startTime = DateTime.Now;

            if (connection.State == ConnectionState.Closed)
            {
                CreateDatabase();
                
            }
            double elapsed = (DateTime.Now - startTime).TotalMilliseconds;
        }

        /// <summary>
        /// Formats a DateTime object to be compatible with the SQLite query parser.
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string DateTimeToString(DateTime time)
        {
            // Fixed-width, zero-padded, 24-hour fields with milliseconds make string comparison
            // match chronological order, which the TimeStamp max and min depend on.
            string timeFormat = "yyyy-MM-dd HH:mm:ss.fff";
            return time.ToString(timeFormat);
        }

        /// <summary>
        /// Returns the current suffix as exactly eight characters and then advances it. Short
        /// values are right-padded with zeros, so 123 becomes 12300000, and values of nine or more
        /// digits are cut to their first eight; if incrementing overflows, the counter restarts at
        /// 0.
        /// </summary>
        string GetDateTimeAppend()
        {
            string val = uniqueDateTimeAppend.ToString().PadRight(8, '0');
            uniqueDateTimeAppend++;
            if (uniqueDateTimeAppend < 0)
            {
                uniqueDateTimeAppend = 0;
            }
            if (val.Length > 8)
            {
                val = val.Substring(0, 8);
            }

            return val;
        }

        /// <summary>
        /// Inserts sample data and returns the auto-incremented ID associated with that 
        /// insert.  Each query is defined by two tables : Properties and Notes.
        /// 
        /// Properties - Defines the original sample or query (values, time, etc)
        /// Notes - Query Events that have a modified query.  i.e. the original query might have
        ///         been {A, B} when the original was {A, C} as a property.  In this instance,
        ///         the time, volts, and amps would be those from the property, but values would
        ///         be {A, B}
        /// </summary>
        /// <param name="time"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public int InsertData(DateTime time, string className, List<ReflectNameInfo> data, int numberNotes)
        {
            DateTime begin2 = DateTime.Now;
            // The TimeStamp value formed next is the millisecond time, a dot, then the
            // eight-character suffix, ending for example in 12:00:00.000.12300000.
            ReadyDB();
            // format the time
            string parameterizedTime = DateTimeToString(time) + "." + GetDateTimeAppend();
            // TimeSpan text such as 13:45:30 or 13:45:30.5000000, stored in the TimeOfDay column
            // and read back by QueryDatabase.
            string timePart = time.TimeOfDay.ToString();

            //
            // Insert for the Properties
            //
            string queryString1 = "'{0}', '{1}', '{2}', '{3}', ";
            // Column names and placeholders are built in step: the four fixed columns first, then
            // each field whose value is not null, so the nth name always matches the nth
            // placeholder.
            string propertyInsert1 = string.Format(queryString1, CLASS_NAME, TIME_STAMP, TIME_OF_DAY, OBJECTS_NUM_NOTES);
            string queryString2 = "@{0}, @{1}, @{2}, @{3}, ";
            string parameterized1 = string.Format(queryString2, CLASS_NAME, TIME_STAMP, TIME_OF_DAY, OBJECTS_NUM_NOTES);
            string ftsValue = "";
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].value != null)
                {
                    propertyInsert1 += "'" + data[i].fieldName + "'";
                    propertyInsert1 += ", ";
                    if (data[i].Queryable)
                    {
                        // Queryable values are also gathered, each followed by the separator, into
                        // the text for the FTS row.
                        ftsValue = ftsValue + data[i].value + FTS_DELINEATOR;

                    }

                    // Parameter names cannot contain dots, so Sample.pos.x is bound as
                    // @Sample_pos_x; the binding loop below applies the same mapping.
                    parameterized1 = parameterized1 + "@" + data[i].fieldName.Replace('.', '_') + ", ";
                }
            }

            // Drops the trailing comma and space; the fixed columns guarantee one is present even
            // when data is empty.
            propertyInsert1 = propertyInsert1.Remove(propertyInsert1.Length - 2, 2);
            parameterized1 = parameterized1.Remove(parameterized1.Length - 2, 2);

            string insertSQL = string.Format("INSERT INTO {0}({1}) VALUES ({2});", OBJECTS_TABLE_NAME, propertyInsert1, parameterized1);


            SQLiteCommand command = new SQLiteCommand(insertSQL, connection);
            command.Parameters.AddWithValue("@" + CLASS_NAME.Replace('.', '_'), className);
            command.Parameters.AddWithValue("@" + TIME_STAMP.Replace('.', '_'), parameterizedTime);
            command.Parameters.AddWithValue("@" + TIME_OF_DAY.Replace('.', '_'), timePart);

            command.Parameters.AddWithValue("@" + OBJECTS_NUM_NOTES.Replace('.', '_'), numberNotes);



            // A parameter is added for every entry, including null ones not named in the SQL.
            // Values are first turned into forms SQLite stores: chars to strings, bools to 1 or 0,
            // ulong reinterpreted bit for bit as long (ulong.MaxValue becomes -1), DateTime to
            // DateTimeToString text, and enums to their name, or empty when the value has no name.
            foreach (ReflectNameInfo info in data)
            {
                string p = "@" + info.fieldName.Replace('.', '_');
                object value = info.value;
                if (value is string || value is char)
                {
                    value = value + "";
                }
                else if (value is bool)
                {
                    value = ((bool)value) ? 1 : 0;
                }
                else if (value is ulong)
                {
                    byte[] bytebuffer = BitConverter.GetBytes((ulong)value);
                    value = BitConverter.ToInt64(bytebuffer, 0);
                }
                else if (value is DateTime)
                {
                    value = DateTimeToString((DateTime)value) + "";
                }
                else if (value != null && value.GetType().IsEnum)
                {

                    string sValue = Enum.GetName(value.GetType(), value);
                    value = ((sValue != null) ? sValue : "");

                }

                command.Parameters.AddWithValue(p, value);

            }

            begin2 = DateTime.Now;
            command.ExecuteNonQuery();

            DateTime now = DateTime.Now;
            // Read right after the Objects insert and before the FTS insert, which would replace
            // the last inserted rowid.
            string rowIDselect = "select last_insert_rowid();";
            SQLiteCommand getRowCmd = new SQLiteCommand(rowIDselect, connection);
            object o = getRowCmd.ExecuteScalar();
            // ExecuteScalar gives a long here; null falls back to -1.
            int autoIDValue = ((int?)(long?)o) ?? -1;
            //
            // Insert the fts data
            //

            string data3Value = "@FTSValues";
            // The FTS row is inserted without an explicit rowid right after its Objects row;
            // UpdateQueryData and GetFTSQueryData find it later by a rowid equal to that
            // AutoIncID, so the two inserts must stay paired.
            string dataInsert = string.Format("INSERT INTO {0} VALUES({1});", FTS_TABLE_NAME, data3Value);
            SQLiteCommand propertyCommand = new SQLiteCommand(dataInsert, connection);
            propertyCommand.Parameters.AddWithValue(data3Value, ftsValue);
            propertyCommand.ExecuteNonQuery();

            double ftsTime = (DateTime.Now - now).TotalMilliseconds;

            //
            // Return the Auto-Incrementing version of the index for that particular
            // property.
            //
            return autoIDValue;

        }

        /// <summary>
        /// Closes but keeps the connection object, so the next ReadyDB reopens it.
        /// </summary>
        public void Close()
        {
            connection.Close();
        }

        /// <summary>
        /// Begins an explicit transaction, opening the database first if needed; later statements
        /// on this connection belong to it until EndTransaction.
        /// </summary>
        public void StartTransaction()
        {
             ReadyDB();
            using (SQLiteCommand create = new SQLiteCommand("begin", connection))
            {
                create.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// END is SQLite's synonym for COMMIT. There is no ReadyDB call here, so StartTransaction
        /// must have opened the connection first.
        /// </summary>
        public void EndTransaction()
        {
            using (SQLiteCommand create = new SQLiteCommand("end", connection))
            {
                create.ExecuteNonQuery();
            }
        }

        private void UpdateRebuildQueryableColumn(int objectRowID)
        {
            string queryData = "";
          
            string selectNoteWithRowID1 = "select * from " + DBNOTE_TABLE_NAME + " where [Note] = " + objectRowID + ";";
            SQLiteCommand selectNoteCommand1 = new SQLiteCommand(selectNoteWithRowID1, connection);
            SQLiteDataReader reader0 = selectNoteCommand1.ExecuteReader();
            string className = (string)getValue(reader0, CLASS_NAME);
            Type type = Type.GetType(className);
            object objToUpdate = Activator.CreateInstance(type);
            List<ReflectNameInfo> columns = ReflectionUtil.GetFieldNames(objToUpdate);
            foreach (ReflectNameInfo info in columns)
            {
                if (info.Queryable)
                {
                    queryData += getValue(reader0, info.fieldName) + FTS_DELINEATOR;
                }
            }

            reader0.Close();
            reader0 = null;
            // query all notes
            string selectNoteWithRowID = "select * from " + OBJECTS_TABLE_NAME + " where [" + OBJECTS_PRIMARYKEY + "] = " + objectRowID + ";";
            SQLiteCommand selectNoteCommand = new SQLiteCommand(selectNoteWithRowID, connection);
            reader0 = selectNoteCommand.ExecuteReader();
            while (reader0.NextResult())
            {
                string val = getValue(reader0, DBNOTE_NOTE_NAME).ToString();
                queryData += val + FTS_DELINEATOR;
            }
             
            reader0.Close();
            reader0 = null;
            UpdateQueryData(objectRowID, queryData);

        }

        /// <summary>
        /// Replaces the whole QueryData text of the FTS row whose rowid is the given id; the text
        /// is bound as a parameter while the id is formatted into the SQL.
        /// </summary>
        private void UpdateQueryData(int rowid, string queryData)
        {
            string updateString = "update {0} SET [{1}] = @queryData where {2} = {3};";
            string sql = string.Format(updateString, FTS_TABLE_NAME, FTS_QUERY_DATA, "rowid", rowid);
            SQLiteCommand updateCommand = new SQLiteCommand(sql, connection);
            updateCommand.Parameters.AddWithValue("@queryData", queryData);
            updateCommand.ExecuteNonQuery();
        }
    
        /// <summary>
        /// Returns the FTS text for the object id, or null when no FTS row has that rowid.
        /// </summary>
        private string GetFTSQueryData(int rowid)
        {
            string s = "select {0} from {1} where [{2}]={3};";
            string selData = string.Format(s, FTS_QUERY_DATA, FTS_TABLE_NAME, "rowid", rowid);
            SQLiteCommand cmd = new SQLiteCommand(selData, connection);
            object o = cmd.ExecuteScalar();
            if (o == null)
            {
                return null;
            }
            else
            {
                return o.ToString();
            }

        }

        /// <summary>
        /// Reads NumberNotes and writes it back plus one; a null read, as when no object has that
        /// id, counts as 0.
        /// </summary>
        public void IncrementObjectNoteCount(int objectRowID)
        {
            // update the number of notes
            string selectNumNotes = @"SELECT NumberNotes FROM Objects WHERE AutoIncID=" + objectRowID; 
            SQLiteCommand select1 = connection.CreateCommand();
            select1.CommandText = selectNumNotes;
            object o = select1.ExecuteScalar();
            long num = (long?)o ?? 0;
            num++;

            string updateNumNotes = @"UPDATE {0} SET {1}={2} where {3}={4}";
            string sCommand = string.Format(updateNumNotes, OBJECTS_TABLE_NAME, OBJECTS_NUM_NOTES, num, "AutoIncID", objectRowID);
            SQLiteCommand o1 = connection.CreateCommand();
            o1.CommandText = sCommand;
            o1.ExecuteNonQuery();

        }

        /// <summary>
        /// Appends the note text and separator to the object's FTS text, optionally raises
        /// NumberNotes, inserts the Notes row and returns its id. A null FTS text concatenates as
        /// empty, so the note becomes the first entry.
        /// </summary>
        private int InsertNote(int objectRowID, DBNote note, bool updateNoteCount)
        {

            string fts = GetFTSQueryData(objectRowID);
            fts = fts + note.Note + FTS_DELINEATOR;
            UpdateQueryData(objectRowID, fts);


            if (updateNoteCount)
            {
                IncrementObjectNoteCount(objectRowID);
            }


            string noteTimeStamp = DateTimeToString(note.Timestamp);

            //
            // Add a note row.
            //
            string insertNoteSQL = @"INSERT INTO {0}([{1}], [{2}], [{3}]) VALUES({4}, @noteTimeStamp, @note);";
            string sql1 = string.Format(insertNoteSQL, DBNOTE_TABLE_NAME, DBNOTE_ROWID, TIME_STAMP,
                                        DBNOTE_NOTE_NAME, objectRowID);

            SQLiteCommand insertNoteCommand = new SQLiteCommand(sql1, connection);
            insertNoteCommand.Parameters.AddWithValue("@noteTimeStamp", noteTimeStamp);
            insertNoteCommand.Parameters.AddWithValue("@note", note.Note);
            insertNoteCommand.ExecuteNonQuery();

            // The FTS and count changes above are UPDATE statements, which leave last_insert_rowid
            // alone, so this returns the id of the note row just inserted.
            string lastid = @"select last_insert_rowid();";
            SQLiteCommand rowidcommand = new SQLiteCommand(lastid, connection);
            object obj = rowidcommand.ExecuteScalar();
            int ival = (int?)(long?)obj ?? -1;
            return ival;


        }

        /// <summary>
        /// Stores a DBObject and returns its AutoIncID. Without a RowID the object is new: its
        /// fields are reflected, missing columns added and the row written with the wrapper's note
        /// count. With a RowID only notes are written. Notes that already have a RowID are skipped,
        /// and new ones receive theirs.
        /// </summary>
        public int Insert(DBObject wrapper)
        {


            object item = wrapper.Data;
            DateTime time = wrapper.Timestamp;

            int autoidIndex = 0;
            // Only notes added to an existing object raise NumberNotes; a new object's count
            // already came from wrapper.Count in InsertData.
            bool posttime = wrapper.RowID.HasValue;
            if (!wrapper.RowID.HasValue)
            {
                List<ReflectNameInfo> columnNames = ReflectionUtil.GetFieldNames(item);
                InsertColumns(columnNames);
                try
                {
                    autoidIndex = InsertData(time, item.GetType().AssemblyQualifiedName, columnNames, wrapper.Count);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            else
            {
                // The stored RowID is narrowed to int, as every id in this class is.
                autoidIndex = (int)(wrapper.RowID.Value);
            }


            DateTime startTime = DateTime.Now;
            foreach (DBNote note in wrapper)
            {
                if (!note.RowID.HasValue)
                {
                    int noteAutoIDIndex = InsertNote(autoidIndex, note, posttime);
                    note.RowID = (long?)noteAutoIDIndex;

                }

            }
            insertDataTime2 += (DateTime.Now-startTime).TotalMilliseconds;
            insertCount ++;
            // Every 1000 inserts the counter and both timing totals start again from zero.
            if (insertCount == 1000)
            {
                insertCount = 0;
                insertDataTime = 0;
                insertDataTime2 = 0;
            }
            return autoidIndex;

        }

        /// <summary>
        /// Millisecond totals reset every 1000 inserts; insertDataTime2 accumulates the time spent
        /// writing notes.
        /// </summary>
        private double insertDataTime = 0;
        private double insertDataTime2 = 0;
    }
}
