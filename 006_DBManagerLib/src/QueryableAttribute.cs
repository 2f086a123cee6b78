using System;

namespace DBManagerLib
{
    /// <summary>
    /// Attribute marker so that reflection can see if this field should be propagated to the database reverse mapping
    /// and queryable from the brower.
    /// </summary>
    public class QueryableAttribute : Attribute
    {
        public QueryableAttribute()
        { }
    }
}
