using System;
using System.Collections.Generic;
using System.Text;

namespace BradeTra.Payload
{
    /// <summary>
    /// Is extended by Log Search request fields.
    /// </summary>
    public abstract class CompleteSearchField : IComparable
    {
        private SearchFields _field;

        /// <summary>
        /// The logging search field ID.
        /// </summary>
        public SearchFields SearchField
        {
            get { return _field; }
            set { _field = value; }
        }
        
        /// <summary>
        /// Returns the bytes representing the field.
        /// </summary>
        /// <returns>the bytes of the field</returns>
        public abstract byte[] GetBytes();

        /// <summary>
        /// Orders by numeric field ID; null or a different type always compares as -1.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj != null && obj is CompleteSearchField)
            {
            CompleteSearchField cf = (CompleteSearchField) obj;
            int diff = (int)SearchField - (int)cf.SearchField;
            if (diff < 0) return -1;
            if (diff > 0) return 1;
            return 0;
            }
            else return -1; //unequal
        }
    }

    /// <summary>
    /// Represents a field containing no data (placeholder for flag type fields which have a known value - such as Reverse).
    /// </summary>
    public class CompleteSearchFieldAdapter : CompleteSearchField
    {
        public CompleteSearchFieldAdapter(SearchFields field)
        {
            SearchField = field;
        }
        public override byte[] GetBytes()
        {
            return new byte[0];
        }
    }

    /// <summary>
    /// Represents a field with a uint variable value (one or more octets).
    /// </summary>
    public class UIntVarField : CompleteSearchField
    {
        private uint _value;

        public UIntVarField(SearchFields field)
        {
            this.SearchField = field;
        }

        public uint Value
        {
            get { return _value; }
            set { _value = value; }
        }

        #region CompleteSearchField Members

        /// <summary>
        /// Encodes into a 10-byte scratch buffer and returns only the formatSize bytes the encoder
        /// reports using.
        /// </summary>
        public override byte[] GetBytes()
        {
            uint uValue = Value;
            uint formatSize = 0;
            uint maxBytes = 10;
            byte[] formatBytes = new byte[maxBytes];
            bool parsed = SpriteFormat.uintvar(ref uValue, formatBytes, maxBytes, ref formatSize);
            // A failed encoding throws instead of returning partial bytes.
            if (!parsed) throw new SpriteProtocolException("Failed to format unintvar in " + typeof(UIntVarField).Name);
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < formatSize; i++)
            {
                bytes.Add(formatBytes[i]);
            }
            return bytes.ToArray();
        }

        #endregion
    }

    /// <summary>
    /// Search field to include the entire report counter value as a return in the log entry if available
    /// </summary>
    public class RequestUnreturnedCountField : CompleteSearchFieldAdapter
    {
        public RequestUnreturnedCountField() : base(SearchFields.RequestUnreturnedCount) { }
    }

    /// <summary>
    /// An optional search field indicating the maximum allowed number of reports to be sparsed by the log.
    /// </summary>
    public class SparseReportsField : UIntVarField
    {
        public SparseReportsField() : base(SearchFields.SparseReports) { }
    }

    /// <summary>
    /// Has a DateTime at its core - which is formatted as the SpriteProtocol's DATE-TIME format.
    /// </summary>
    public class TimeSearchField : CompleteSearchField
    {
        private DateTime _time;

        public TimeSearchField(SearchFields field, DateTime time)
        {
            SearchField = field;
            Time = time;
        }

        public DateTime Time
        {
            get { return _time; }
            set { _time = value; }
        }

        #region CompleteSearchField Members

        public override byte[] GetBytes()
        {
            DateTime unformatted = Time;
            uint maxBytes = 10;
            byte[] formattedOctets = new byte[maxBytes];
            uint actualSize = 0;
            bool parsed = SpriteFormat.datetime(ref unformatted, formattedOctets, maxBytes, ref actualSize);
            if (!parsed) throw new SpriteProtocolException("Failed to format date time.");
            // Only actualSize bytes are kept; the rest of the 10-byte buffer is dropped.
            byte[] outBytes = new byte[actualSize];
            Array.Copy(formattedOctets, 0, outBytes, 0, actualSize);
            return outBytes;
        }

        #endregion
    }

    public class LogStatusField : CompleteSearchField
    {
        private byte logStatusSetMask;
        private byte logStatusClearMask;

        public LogStatusField()
        {
            SearchField = SearchFields.LogStatus;
            logStatusSetMask = 0;
            logStatusClearMask = 0;
        }

        /// <summary>
        /// Each call adds one bit indexed by the enum value; earlier bits are kept.
        /// </summary>
        public void AddSetMask(LogStatusMask mask)
        {
            logStatusSetMask = BitUtils.SetBit((int)mask, logStatusSetMask, true);
        }

        public void AddClearMask(LogStatusMask mask)
        {
            logStatusClearMask = BitUtils.SetBit((int)mask, logStatusClearMask, true);
        }

        #region CompleteSearchField Members

        public override byte[] GetBytes()
        {
            // Always two bytes, set mask then clear mask, even when both are zero.
            return new byte[] { logStatusSetMask, logStatusClearMask };
        }

        #endregion
    }

    public class LogIDField : UIntVarField
    {
        public LogIDField(uint nextLogID) : base(SearchFields.LogID)
        {
            Value = nextLogID;
        }
    }

    public class MaxResultsField : UIntVarField
    {
        public MaxResultsField(uint maxResults) : base(SearchFields.MaxResult)
        {
            Value = maxResults;
        }
    }

    public class ReverseSearchField : CompleteSearchFieldAdapter
    {
        public ReverseSearchField() : base(SearchFields.ReverseOrder) { ; }
    }

    public class StartTimeSearchField : TimeSearchField
    {
        public StartTimeSearchField(DateTime time) : base(SearchFields.StartTime, time) { ; }
    }
    public class EndTimeSearchField : TimeSearchField
    {
        public EndTimeSearchField(DateTime time) : base(SearchFields.EndTime, time) { ; }
    }

    public class SearchForm
    {
        private readonly List<CompleteSearchField> searchFields;

        public SearchForm()
        {
            searchFields = new List<CompleteSearchField>();
        }

        public void AddField(CompleteSearchField fields)
        {
            // Contains uses the default Equals, so only the same instance is filtered; another
            // instance with the same SearchField is still added.
            if (!searchFields.Contains(fields))
            {
                searchFields.Add(fields);
                // Kept sorted by field ID after every add because GetBytes appends field data in
                // list order, which must follow the mask bit order.
                searchFields.Sort();
            }
        }

        /// <summary>
        /// Get the number of search fields.
        /// </summary>
        public int NumberSearchFields
        {
            get { return searchFields.Count; }
        }

        /// <summary>
        /// Get the search field at <code>index</code> in the ordered list.
        /// </summary>
        /// <param name="index">the index of the search field desired</param>
        /// <returns>the search field at <code>index</code> in the ordered list.</returns>
        public CompleteSearchField GetField(int index)
        {
            return searchFields[index];
        }

        /// <summary>
        /// Produce the bit mask for the search fields selected and the adjoining data that follows.
        /// </summary>
        /// <returns>the bit mask followed by the bytes of each field</returns>
        public byte[] GetBytes()
        {
            // With an empty form this stays at Int32.MinValue, giving a single zero mask byte and
            // no field data.
            int highestField = Int32.MinValue; //for max value sorting
            foreach (CompleteSearchField field in searchFields)
            {
                CompleteSearchField logSearchField = field;
                int searchField = (int) logSearchField.SearchField;
                highestField = Math.Max(highestField, searchField);
            }
            // Field IDs 0 to 6 fit in the first mask byte; any ID of 7 or above needs a second
            // byte.
            int aggregateFieldBytes = highestField > 6 ? 2 : 1;
            byte[] bit = new byte[aggregateFieldBytes];

            if (bit.Length > 1)
                bit[0] = BitUtils.SetBit(7, bit[0], true);

            foreach (CompleteSearchField field in searchFields) {
                CompleteSearchField logSearchField = field;
                int searchField = (int) logSearchField.SearchField;
                if (searchField < 7) bit[0] = BitUtils.SetBit(searchField, bit[0], true);
                else bit[1] = BitUtils.SetBit(searchField - 7, bit[1], true);
            }
            List<byte> allBytes = new List<byte>();
            allBytes.AddRange(bit);

            // Data follows the mask in ascending field ID, as sorted by AddField.
            foreach (CompleteSearchField logSearchField1 in searchFields)
            {
                CompleteSearchField field = logSearchField1;
                byte[] fieldBytes = field.GetBytes();
                allBytes.AddRange(fieldBytes);
            }

            return allBytes.ToArray();
        }
    }
}
