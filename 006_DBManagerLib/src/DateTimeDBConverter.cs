/*
 * Turns DateTime values into database text with SQLiteDBFile.DateTimeToString and reads them back
 * with DateTime.Parse, storing them in TEXT columns.
 */
using System;
using CustomSerializer;


namespace DBManagerLib
{
    public class DateTimeDBConverter : DBObjectConverter
    {
        #region DBObjectConverter Members

        public string Serialize(object obj)
        {
            // Unboxing throws if the argument is null or is not a DateTime.
            DateTime dt = (DateTime)obj;
            return SQLiteDBFile.DateTimeToString(dt);
        }

        public object Unserialize(string s)
        {
            /// this is a little slow ..
            return DateTime.Parse(s);
        }

        public string GetDBDataType()
        {
            return "TEXT";
        }
        #endregion
    }
}
