using System;
using System.Collections;
using System.Collections.Generic;

namespace DBManagerLib
{
    /// <summary>
    /// Used by the db manager to sort database objects.
    /// </summary>
    public class DBObjectComparer : IComparer<DBObject>
    {
        /// <summary>
        /// Orders by timestamp only, so objects with equal times compare as equal.
        /// </summary>
        public int Compare(DBObject x, DBObject y)
        {
            return x.Timestamp.CompareTo(y.Timestamp);
        }
    }


    /// <summary>
    /// Represents a key pairing in the database, timestamp and object. Notes are added via dboject,
    /// NOT via the db manager.
    /// </summary>
    public class DBObject : IEnumerable // make it listy so WPF can use the details list
    {
        // Creates an empty DBObject, should only be used for queries since notes can't be added
        // without a DBManaager.
        public DBObject()
            : this(DateTime.Now, new object(), null, null)
        { }

        readonly Object NoteLock = new Object();
        /// <summary>
        /// This constructor leaves manager null and obj null.
        /// </summary>
        public DBObject(long uniqueID)
        {
           uniqueRowID = uniqueID;
           this.notes = new List<DBNote>();
        }


        public DBObject(DateTime time, object obj, long? uniqueID, DBManager manager)
        {
            this.obj = obj;
            this.timestamp = time;
            this.notes = new List<DBNote>();
            this.manager = manager;
            this.uniqueRowID = uniqueID;
        }

        /// <summary>
        /// Objects that have a row id hash by that id, truncated to int, so two instances of the
        /// same row hash alike. Objects without an id fall back to reference identity.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.RowID != null)
            {
                int hashcode = (int)this.RowID;
                return hashcode;
            }
            else
            {
                return base.GetHashCode();
            }
        }
        /// <summary>
        /// Two objects are equal when both have row ids and the ids match; otherwise equality is by
        /// reference.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is DBObject && this.RowID != null)
            {
                DBObject other = obj as DBObject;
                if (other.RowID != null)
                {
                    return this.RowID.Value == other.RowID.Value;
                }
                else
                    return base.Equals(obj);
            }
            else
                return base.Equals(obj);
        }

        ///////////////////////////////////////////////
        // DATA
        ///////////////////////////////////////////////
        object obj;
        List<DBNote> notes;
        DateTime timestamp;
        long? uniqueRowID;
        DBManager manager;


        public long? RowID
        {
            get { return this.uniqueRowID; }
            set { this.uniqueRowID = value; }
        }
        public DateTime Timestamp
        {
            get { return this.timestamp; }
        }
        public object Data
        {
            get { return this.obj; }
        }

        /// <summary>
        /// Holds NoteLock for the whole enumeration, so AddNote from another thread blocks until
        /// enumeration ends. Use GetNotes for a snapshot instead.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            lock (NoteLock)
            {
                foreach (DBNote note in notes)
                {
                    yield return note;
                }
            }
        }

        public IEnumerable<DBNote> GetNotes()
        {
            // Have to run inside a lock.
            lock (NoteLock)
            {
                List<DBNote> copy = new List<DBNote>();
                foreach (DBNote note in notes)
                    copy.Add(note);
                return copy;
            }
        }

        // Note that this is NOT the same as "GetNotes", which is an enumerator
        // and which will create a copy of the enumeration when its called.
        public DBNote GetNote(int index)
        {
            lock (NoteLock)
                return notes[index];
        }

        public void AddNote(DBNote note)
        {
            AddNote(note, true);
        }

        /// <summary>
        /// An object that is not yet stored only collects notes. A stored object is reinserted
        /// through its manager, which needs a non-null manager. The insert happens outside the
        /// lock.
        /// </summary>
        public void AddNote(DBNote note, bool autoInsertIfChanged)
        {
            if (RowID == null)
            {
                lock (NoteLock)
                    notes.Add(note);
            }
            else
            {
                lock (NoteLock)
                    notes.Add(note);
                if (autoInsertIfChanged)
                {
                    manager.Insert(this);
                }
            }
        }

        public int Count
        {
            get
            {
                lock (NoteLock)
                    return notes.Count;
            }
        }
    }
}
