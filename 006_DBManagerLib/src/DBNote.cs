/*
 * Wraps a Note and passes its text and timestamp through as properties, and adds two nullable
 * database keys, UniqueID and RowID. UniqueID, RowID and Note carry the Queryable marker;
 * Timestamp does not.
 */
using System;

namespace DBManagerLib
{
    public class DBNote
    {
        Note note;
        long? primaryKey;
        long? rowid;

        /// <summary>
        /// Both keys start null, so a freshly built note has no database identity until a caller
        /// assigns one.
        /// </summary>
        public DBNote(DateTime timestamp, string note)
        {
            this.note = new Note(note, timestamp);
            this.RowID = null;
            this.UniqueID = null;
        }

        [QueryableAttribute]
        public long? UniqueID
        {
            get { return this.primaryKey; }
            set { primaryKey = value; }
        }
        [QueryableAttribute]
        public long? RowID
        {
            get { return this.rowid; }
            set { this.rowid = value; }
        }

        public DateTime Timestamp
        {
            get { return note.Timestamp; }
            set { note.Timestamp = value; }
        }
        [QueryableAttribute]
        public string Note
        {
            get { return note.Value; }
            set { note.Value = value; }
        }
    }
}
