using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DBManagerLib
{
    /// <summary>
    /// This is used by the caller of the query functions to build a query. Once built it is passed to the manager
    /// to perform the actual query.
    /// </summary>
    public class SQLiteDatabaseQuery
    {
        // CAREFUL. The timestamp field name actually has to match what string is stored in the DB.
        private const string timestampField = "TimeStamp";
        /// <summary>
        /// Appended after the timestamp and a dot so a start bound sorts before every row in its
        /// second and an end bound after every row in it.
        /// </summary>
        public const string MIN_TIME_APPEND = "00000000";
        public const string MAX_TIME_APPEND = "99999999";
        public const string FTSQueryParam = "@ftsQueryParam";

        private IEnumerable<string> userQuery;
        private long limit;
        private BooleanExpression conditions;
        Dictionary<Type, List<ReflectNameInfo>> objGraphHash;
        List<Type> filterTypes;

        // The query fields are anded if this is true.
        private bool fieldsAllMustMatch;
        private bool showOnlyObjectsWithNotes;

        // Note we have to include times to make sure the time queries are upper and lower bound inclusive.
        // We insert an 8 digit hex string of increasing int values, since 2 rows can have the same timestamp
        // in seconds (we only store resolution to seconds)
        private DateTime startTime;
        /// <summary>
        /// Defaults make a fresh query cover the whole first and last second inclusively.
        /// </summary>
        private string startTimeAppend = MIN_TIME_APPEND;
        private DateTime endTime;
        private string endTimeAppend = MAX_TIME_APPEND;

        /// <summary>
        /// Builds "(+ClassName='...' OR +ClassName='...')" from the filter types, then ANDs the
        /// condition tree. With no filter types and no conditions it returns an empty string, and
        /// the callers then add no filter clause at all.
        /// </summary>
        public string FilterConditions
        {
            get
            {
                string[] typeNames;
                // Only the read of filterTypes is locked; the FilterTypes setter locks
                // objGraphHash and replaces the whole list instead of editing it.
                lock (filterTypes)
                {
                    typeNames = new string[filterTypes.Count];
                    for (int i = 0; i < filterTypes.Count; i++)
                    {
                        Type type = filterTypes[i];
                        string s = "'" + type.AssemblyQualifiedName + "'";
                        s = "+ClassName=" + s;
                        typeNames[i] = s;
                    }
                }
                // The type alternatives are wrapped in parentheses here, so the AND added below
                // applies to all of them.
                string typeNameCondString = typeNames.Length > 0 ? "(" + String.Join(" OR ", typeNames) + ")" : "";

                string rval = typeNameCondString;
                if (conditions != null)
                {
                    rval += (rval.Length > 0 ? " AND " : "") + conditions.Representation(0);
                }
                return rval;
            }
        }
        /// <summary>
        /// Joins keywords with a space when all must match and with " OR " otherwise, then trims
        /// the trailing separator. For example, {"a","b"} gives "a b" or "a OR b". An empty keyword
        /// list gives "".
        /// </summary>
        public string KeywordsInQuery
        {
            get
            {
                string rval = "";
                foreach (string s in userQuery)
                {
                    rval += s;

                    if (fieldsAllMustMatch)
                    {
                        rval += " ";
                    }
                    else
                    {
                        rval += " OR ";
                    }
                }
                if (rval.Length > 0)
                {
                    if (fieldsAllMustMatch)
                    {
                        // Removes the one trailing space.
                        rval = rval.Substring(0, rval.Length - 1);
                    }
                    else
                    {
                        // Removes the trailing " OR ", which is four characters.
                        rval = rval.Substring(0, rval.Length - 4);
                    }
                }
                return rval;
            }
        }

        public IEnumerable<string> Keywords
        {
            get { return userQuery; }
            set { userQuery = value; }
        }
        public bool FieldsAllMustMatch
        {
            get { return fieldsAllMustMatch; }
        }
        public bool ShowOnlyObjectsWithNotes
        {
            get { return showOnlyObjectsWithNotes; }
        }
        public IEnumerable<Type> FilterTypes
        {
            get { return filterTypes.AsReadOnly(); }
            // Rebuilds the per-type field name map from scratch on every set. A null value leaves
            // an empty filter list.
            set
            {
                lock (objGraphHash)
                {
                    objGraphHash.Clear();

                    List<Type> types = new List<Type>();
                    if (value != null)
                    {
                        foreach (Type e in value)
                        {
                            types.Add(e);
                            List<ReflectNameInfo> names;
                            // Each filter type needs a public parameterless constructor, because
                            // an instance is created only to read its field names.
                            names = ReflectionUtil.GetFieldNames(Activator.CreateInstance(e));
                            objGraphHash[e] = names;
                        }
                    }
                    this.filterTypes = types;
                }
            }
        }

        /// <summary>
        /// Copies every setting, including the limit and the condition tree. The condition tree is
        /// shared by reference, not cloned.
        /// </summary>
        public SQLiteDatabaseQuery(SQLiteDatabaseQuery query)
            : this(query.startTime, query.endTime, query.fieldsAllMustMatch, query.showOnlyObjectsWithNotes,
                  query == null ? null : query.userQuery, query.filterTypes, query.Ordering)
        {
            this.conditions = query.conditions;
            this.limit = query.Limit;
        }

        public SQLiteDatabaseQuery(DateTime startTime, DateTime endTime, bool fieldsAllMustMatch,
            bool showOnlyObjectsWithNotes, IEnumerable<string> userQuery, IEnumerable<Type> filterBy)
            : this(startTime, endTime, fieldsAllMustMatch, showOnlyObjectsWithNotes,
                  userQuery, filterBy, OrderType.ASCENDING)
        { }


        public SQLiteDatabaseQuery(DateTime startTime, DateTime endTime, bool fieldsAllMustMatch, bool showOnlyObjectsWithNotes,
            IEnumerable<string> userQuery, IEnumerable<Type> filterBy, OrderType orderType)
        {
            SetSearchTime(startTime, MIN_TIME_APPEND, endTime, MAX_TIME_APPEND);

            this.showOnlyObjectsWithNotes = showOnlyObjectsWithNotes;
            this.fieldsAllMustMatch = fieldsAllMustMatch;
            objGraphHash = new Dictionary<Type, List<ReflectNameInfo>>();

            FilterTypes = filterBy;

            if (userQuery != null)
            {
                this.userQuery = userQuery;
            }
            else
            {
                this.userQuery = new List<string>();
            }

            // The default row cap is 100 unless Limit is set.
            limit = 100;

            tableName = "Objects";
            ordering = orderType;
        }

        public SQLiteDatabaseQuery(DateTime startTime, DateTime endTime, BooleanExpression conditions)
            : this(startTime, endTime, conditions, OrderType.ASCENDING)
        { }

        /// <summary>
        /// This constructor starts with an empty filter type list until the FilterTypes setter
        /// is called.
        /// </summary>
        public SQLiteDatabaseQuery(DateTime startTime, DateTime endTime, BooleanExpression conditions, OrderType ordering)
        {
            SetSearchTime(startTime, MIN_TIME_APPEND, endTime, MAX_TIME_APPEND);
            this.userQuery = new string[] { };
            this.conditions = conditions;

            limit = 100;

            tableName = "Objects";
            this.ordering = ordering;
            objGraphHash = new Dictionary<Type, List<ReflectNameInfo>>();
            FilterTypes = null;
        }

        string tableName;
        public string TableName
        {
            get { return tableName; }
        }
        OrderType ordering;
        public OrderType Ordering
        {
            get { return ordering; }
        }

        /// <summary>
        /// Both times must be UTC and in order, because they are turned into strings and compared
        /// as text against the stored timestamps.
        /// </summary>
        public void SetSearchTime(DateTime startTime, string startAppend, DateTime endTime, string endAppend)
        {
            if (startTime > endTime)
                throw new ArgumentException("Start time cannot be after end time. Time out of order.");
            if (startTime.Kind != DateTimeKind.Utc)
                throw new ArgumentException("Start time for query was not in UTC.");
            if (endTime.Kind != DateTimeKind.Utc)
                throw new ArgumentException("End time for query was not in UTC.");

            this.startTime = startTime;
            this.startTimeAppend = startAppend;
            this.endTime = endTime;
            this.endTimeAppend = endAppend;
        }

        public DateTime StartTime
        {
            get { return this.startTime; }
        }
        public string StartTimeAppend
        {
            get { return this.startTimeAppend; }
        }
        public DateTime EndTime
        {
            get { return this.endTime; }
        }
        public string EndTimeAppend
        {
            get { return this.endTimeAppend; }
        }
        public long Limit
        {
            get { return limit; }
            set { limit = value; }
        }

        private string CreateFieldComparison(int level, List<Expression> typeCond)
        {
            string results = "";
            foreach (Expression cond in typeCond)
            {
                results += cond.Representation(level) + " OR ";
            }
            return results;
        }

        /// <summary>
        /// Each bound is "&lt;timestamp string&gt;.&lt;8-character suffix&gt;", which matches the
        /// stored sort key so that string comparison gives time order.
        /// </summary>
        private string[] getStartEndTimes()
        {
            string startDate = SQLiteDBFile.DateTimeToString(startTime) + "." + startTimeAppend;
            string endDate = "";

            endDate = SQLiteDBFile.DateTimeToString(endTime) + "." + endTimeAppend;
            return new string[] { startDate, endDate };
        }

        private string GetOrderBySyntax()
        {
            string orderString = "ASC";
            switch (Ordering)
            {
                case OrderType.ASCENDING:
                    orderString = "ASC";
                    break;
                case OrderType.DESCENDING:
                    orderString = "DESC";
                    break;
                default:
                    throw new ArgumentException("Unhandled " + typeof(OrderType).Name + " : " + ordering);
            }
            return orderString;
        }

        /// <summary>
        /// Ascending queries exclude the start bound and include the end bound; descending queries
        /// do the opposite. This lets paging continue from the last row seen without repeating it.
        /// </summary>
        private string GetTimestampBoundsCheck(string startDate, string endDate)
        {
            if (Ordering == OrderType.ASCENDING)
            {
                return "o.TimeStamp > '" + startDate + "' AND o.TimeStamp <= '" + endDate + "'";
            }
            else
            {
                return "o.TimeStamp >= '" + startDate + "' AND o.TimeStamp < '" + endDate + "'";
            }
        }

        public string GetFTSQueryParams()
        {
            // Note that parameters in sqlite are just enclosed in single quotes so make sure not to do anything
            // too nuts in the "query syntax"
            string keywords = this.KeywordsInQuery;
            if (!string.IsNullOrEmpty(keywords))
                return keywords;
            return "";
        }

        /// <summary>
        /// Despite its name, this selects rows rather than counting them, and it is capped by
        /// Limit.
        /// </summary>
        public string CreateQueryCountString()
        {
            string userString = this.KeywordsInQuery;
            string condString = this.FilterConditions;
            string[] timeStrings = getStartEndTimes();
            string startDate = timeStrings[0];
            string endDate = timeStrings[1];

            string searchQuerySyntax = "";
            if (!string.IsNullOrEmpty(userString))
            {
                // The FTS match is appended after the condition branch below, whether or not
                // condString is empty.
                searchQuerySyntax = " AND [QueryData] match @ftsQueryParam ";
            }
            string queryString = "select * from Objects o, FTSObjects f where o.AutoIncID = f.rowid AND " +
                GetTimestampBoundsCheck(startDate, endDate);
            if (!string.IsNullOrEmpty(condString))
            {
                queryString = queryString + " AND (" + condString + ")";
            }
            queryString += searchQuerySyntax;
            if (showOnlyObjectsWithNotes)
            {
                // This fragment has no leading space, so it relies on the preceding text ending in
                // a space.
                queryString += "AND o.NumberNotes > 0 ";
            }

            string orderByString = this.GetOrderBySyntax();

            queryString = queryString + " order by o.TimeStamp " + orderByString;
            queryString = queryString + " LIMIT " + Limit;

            return queryString;
        }

        /// <summary>
        /// Turn a query into a sqlite query. Large queries like this:
        /// grep "timestamp > mintime AND timestamp > maxtime" AND ((condition 1) AND ((d1>2 OR d1==3 OR d1==4) OR (d2==5 OR d2==7)) over keyword sets.
        /// </summary>
        public string CreateQueueryString()
        {
            // The full text search keywords are passed as the @ftsQueryParam parameter instead of being pasted in.

            StringBuilder html_stringBuilder = new StringBuilder();

            string[] timeStrings = getStartEndTimes();
            string startDate = timeStrings[0];
            string endDate = timeStrings[1];

            string s1 = KeywordsInQuery;
            string s2 = FilterConditions;
            string additionalFtsCriteria = "";
            if (!string.IsNullOrEmpty(s1))
            {
                additionalFtsCriteria = " AND [QueryData] match @ftsQueryParam";
            }
            if (showOnlyObjectsWithNotes)
            {
                // Does inner join to pair up objects and notes, and show only those that have notes. (have to use inner join here
                // or it will show everything)
                html_stringBuilder.Append(string.Format("SELECT * FROM {0} o, FTSObjects f, Notes n WHERE f.rowid = o.{1} AND f.rowid = n.RowID AND " + GetTimestampBoundsCheck(startDate, endDate),
                    TableName, "AutoIncID"));

                if (!string.IsNullOrEmpty(s2))
                {
                    html_stringBuilder.Append(" AND (" + s2 + ")");
                }
                html_stringBuilder.Append(additionalFtsCriteria);
                html_stringBuilder.Append(" AND o.NumberNotes > 0");
            }
            else
            {
                // The left outer join keeps objects without notes, with the note columns null.
                html_stringBuilder.Append(string.Format("SELECT * FROM {0} o, FTSObjects f LEFT OUTER JOIN {1} n ON f.rowid = n.RowID WHERE f.rowid = o.AutoIncID AND " + GetTimestampBoundsCheck(startDate, endDate),
                    this.TableName, "Notes"));
                if (!string.IsNullOrEmpty(s2))
                {
                    html_stringBuilder.Append(" AND (" + s2 + ")");
                }
                html_stringBuilder.Append(additionalFtsCriteria);
            }

            string orderString = GetOrderBySyntax();

            html_stringBuilder.Append(" ORDER BY o.TimeStamp " + orderString);

            html_stringBuilder.Append(" LIMIT " + limit);
            return html_stringBuilder.ToString();
        }
    }
}
