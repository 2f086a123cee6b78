using System;

namespace DBManagerLib
{
    /// <summary>
    /// A class to store a note used for finding an object.
    /// </summary>
    public class Note
    {
        string note;
        DateTime timestamp;

        public Note(string note, DateTime timestamp)
        {
            this.note = note;
            this.timestamp = timestamp;
        }

        public string Value
        {
            get { return note; }
            set { note = value; }
        }
        public DateTime Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }
    }
}
