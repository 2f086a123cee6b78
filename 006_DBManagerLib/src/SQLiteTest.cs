/*
 * Runs an end-to-end SQLite check. ExecutePrimitiveTest removes today's data directory and inserts
 * one initialized PrimitiveObject through a DBManager. It then queries a two-minute window around
 * now and blocks on resetEvent until the query reports a page or an error. The handlers pass the
 * outcome back to the waiting caller through resetEvent and ExceptionOcurringInQuery.
 * CompareInputDataToOutput then checks every returned record against a fresh reference object,
 * field by field, throwing on the first mismatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace DBManagerLib
{
    /// <summary>
    /// This class rollsup a series of tests for the SQLite databases.
    /// </summary>
    public class SQLiteTest
    {
        private ManualResetEvent resetEvent;

        public SQLiteTest()
        {
            this.resetEvent = new ManualResetEvent(false);
        }

        /// <summary>
        /// Deletes the day directory recursively. A failure surfaces as a rethrown exception, not
        /// as a false result.
        /// </summary>
        private bool DeleteDatabase(string rootpath, DateTime date)
        {
            try
            {
                var path = DBManager.GetDayDirectory(date, rootpath);
                System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(path);
                directory.Delete(true);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Throws ArgumentException when the old directory survives deletion or when the wait times
        /// out, and rethrows any query error. Otherwise it returns the comparison result. The using
        /// block disposes the DBManager on every one of these paths.
        /// </summary>
        public bool ExecutePrimitiveTest(string rootpath, int msTimeout)
        {
            DateTime today = DateTime.Now;
            string dbdirectory = DBManager.GetDayDirectory(today, rootpath);
            bool dbExists = System.IO.Directory.Exists(dbdirectory);

            if (dbExists)
            {
                var result = DeleteDatabase(rootpath, today);

                if (!result)
                {
                    throw new ArgumentException("Failed to delete previous test database. Previous test database may be in use. Cannot continue test.");
                }

                if (System.IO.Directory.Exists(dbdirectory))
                {
                    throw new ArgumentException("Failed to delete old database file. File exists after calling delete successfully.");
                }
            }
            bool success = false;
            using (DBManager dbmanager = new DBManager(rootpath, new SQLiteDBFileFactory()))
            {
                PrimitiveObject obj = new PrimitiveObject();
                obj.InitializeTestData();
                dbmanager.Insert(DateTime.UtcNow, obj);
                dbmanager.FlushQueue();

                string[] searchables = new string[] { };
                Type[] testObj = new Type[] { (obj.GetType()) };

                // The window runs from one minute before to one minute after the current UTC time,
                // so it covers the row just inserted with DateTime.UtcNow.
                DateTime queryBegin = DateTime.UtcNow.AddMinutes(-1);
                DateTime queryEnd = DateTime.UtcNow.AddMinutes(1);
                SQLiteDatabaseQuery query = new SQLiteDatabaseQuery(queryBegin, queryEnd, false, false, searchables, testObj, OrderType.ASCENDING);
                DatabaseQueryResult result = dbmanager.QueryDatabase(query);
                result.OnQueryPageComplete += new QueryPageComplete(result_OnQueryPageComplete);
                result.OnErrorOccured += new ErrorOccurred(result_OnErrorOccured);
                result.OnQueryComplete += new QueryComplete(done);
                // The handlers are attached, and the event and captured error are reset, before
                // Start, so a signal or exception left from an earlier run is not mistaken for
                // this query's outcome. The done handler does nothing, so only a finished page or
                // an error ends the wait.
                this.resetEvent.Reset();
                this.ExceptionOcurringInQuery = null;
                result.Start();

                // Wait for the query to return
                bool signaled = this.resetEvent.WaitOne(msTimeout, false);

                if (!signaled)
                {
                    success = false;
                    throw new ArgumentException("Unable to read from database within " + msTimeout + " ms.");
                }

                // An error captured by the handler is rethrown here on the caller's thread,
                // instead of the comparison running.
                if (ExceptionOcurringInQuery != null)
                {
                    throw ExceptionOcurringInQuery;
                }

                success = this.CompareInputDataToOutput(result);
            }

            return success;
        }

        private bool CompareInputDataToOutput(DatabaseQueryResult result)
        {
            // This has been iterated from 1... not 0 so i need to access the first page.
            DatabasePageInfo dbPage = result.GetPage(1);
            if (dbPage == null)
            {
                throw new ArgumentNullException("DatabasePageInfo was null.");
            }

            List<DBObject> dbObjects = dbPage.Records;
            if (dbObjects == null || dbObjects.Count == 0)
            {
                throw new ArgumentException("No records were returned from the database.");
            }

            foreach (var record in dbObjects)
            {
                if (record == null)
                {
                    throw new ArgumentNullException("DBObject object was null.");
                }

                object data = record.Data;
                if (data == null)
                {
                    throw new ArgumentNullException("Unable to unmarshall PrimitiveTest, null was returned.");
                }

                if (!(data is PrimitiveObject))
                {
                    throw new ArgumentException("Object other than PrimitiveTest unmarshalled.");
                }

                PrimitiveObject df = (PrimitiveObject)data;
                // Each field of the read-back object is matched by fieldName against the reference
                // list, using a linear scan that takes the first hit.
                var fieldnames = ReflectionUtil.GetFieldNames(df);
                // Create a second primitve to do the comparison reflection for the field names
                var fieldnamesCompare = ReflectionUtil.GetFieldNames(new PrimitiveObject().InitializeTestData());

                foreach (var field in fieldnames)
                {
                    ReflectNameInfo fieldCompare = null;
                    foreach (var fieldCompareTmp in fieldnamesCompare)
                    {
                        if (field.fieldName == fieldCompareTmp.fieldName)
                        {
                            fieldCompare = fieldCompareTmp;
                            break;
                        }
                    }

                    // Boxed Equals requires the same runtime type as well as the same value. For
                    // example, a boxed long 5 and a boxed int 5 are not equal, so a value read
                    // back as a different numeric type fails here.
                    bool valuesEqual = field.value.Equals(fieldCompare.value);
                    if (!valuesEqual)
                    {
                        throw new ArgumentException("Field " + field.fieldName + " did not match. " + field.value + " != " + fieldCompare.value);
                    }
                }
            }

            return true;
        }

        private void done(DatabaseQueryResult result)
        {
        }

        private Exception ExceptionOcurringInQuery { get; set; }

        private void result_OnErrorOccured(DatabaseQueryResult result, DBFileAccessor accessor, Exception e)
        {
            // The exception is stored before Set, so the woken caller finds it and rethrows it.
            this.ExceptionOcurringInQuery = e;
            Console.WriteLine(e);
            this.resetEvent.Set();
        }

        private void result_OnQueryPageComplete(DatabaseQueryResult result, DatabasePage newPage)
        {
            this.resetEvent.Set();
        }
    }
}
