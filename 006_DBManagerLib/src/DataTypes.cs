using System;
using System.Linq;

namespace DBManagerLib
{
    /// <summary>
    /// These are all the types used by the client using the database.
    /// </summary>
    public class ReflectNameInfo
    {
        /// <summary>
        /// The field name of the field.
        /// </summary>
        public string fieldName;
        /// <summary>
        /// The string represetnation of the type.
        /// </summary>
        public string fieldType;
        /// <summary>
        /// The value of the field
        /// </summary>
        public object value;
        /// <summary>
        /// TRUE if queryable
        /// </summary>
        private bool isQueryable;
        /// <summary>
        /// This holds all the attributes for the field.
        /// </summary>
        private object[] attributes;

        /// <summary>
        /// TRUE if queryable (has queryable attribute somewhere in its ancestor chain)
        /// </summary>
        public bool Queryable { get { return isQueryable; } }

        /// <summary>
        /// Constructs the field name
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldType"></param>
        /// <param name="value"></param>
        /// <param name="isQueryable"></param>
        public ReflectNameInfo(string fieldName, string fieldType, object value, bool isQueryable, object[] attributes)
        {
            // Stores the attribute array as given; GetAttribute iterates it, so a null array makes
            // that call throw.
            this.fieldName = fieldName;
            this.fieldType = fieldType;
            this.value = value;
            this.isQueryable = isQueryable;
            this.attributes = attributes;
        }

        /// <summary>
        /// Gets the attribute for this field or null if it does not exist
        /// </summary>
        /// <param name="attrType"></param>
        /// <returns></returns>
        public object GetAttribute(Type attrType)
        {
            // Matches on the exact runtime type, so an attribute derived from attrType is not
            // returned.
            foreach (var attr in attributes)
            {
                if (attr.GetType() == attrType)
                {
                    return attr;
                }
            }
            return null;
        }

        /// <summary>
        /// A string representation.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.fieldName + " " + this.fieldType;
        }

        /// <summary>
        /// Overridden object equals.
        /// </summary>
        /// <param name="obj">other object</param>
        /// <returns>true if field name and member type are the same</returns>
        public override bool Equals(object obj)
        {
            // Equality is by name and column type only; the value and queryable flag are ignored.
            // GetHashCode is not overridden, so hashed collections will not group equal instances.
            if (obj is ReflectNameInfo)
            {
                ReflectNameInfo copy = (ReflectNameInfo)obj;
                // Throws if this instance has a null fieldName or fieldType.
                return this.fieldName.Equals(copy.fieldName) && this.fieldType.Equals(copy.fieldType);
            }
            return false;
        }
    }

    /// <summary>
    /// The data types available to use in SQLite tables.
    /// </summary>
    public class SQLiteDataType
    {
        /// <summary>
        /// The type bool
        /// </summary>
        public const string Bool = "VARCHAR(1)";
        /// <summary>
        /// The type sbyte
        /// </summary>
        public const string SByte = "INT2";
        /// <summary>
        /// The type byte
        /// </summary>
        public const string Byte = "INT2";
        /// <summary>
        /// The type char
        /// </summary>
        public const string Char = "CHAR(1)";
        /// <summary>
        /// The type short
        /// </summary>
        public const string Int16 = "INT4";
        /// <summary>
        /// The type ushort
        /// </summary>
        public const string UInt16 = "INT4";
        /// <summary>
        /// The type int
        /// </summary>
        public const string Int32 = "INT4";
        /// <summary>
        /// The type uint
        /// </summary>
        public const string UInt32 = "BIGINT";
        /// <summary>
        /// The type long
        /// </summary>
        public const string Int64 = "BIGINT";
        /// <summary>
        /// The type ulong
        /// </summary>
        public const string UInt64 = "BIGINT";
        /// <summary>
        /// The type float
        /// </summary>
        public const string Float = "FLOAT";
        /// <summary>
        /// The type double
        /// </summary>
        public const string Double = "DOUBLE";
        /// <summary>
        /// The type string
        /// </summary>
        public const string String = "TEXT";
        /// <summary>
        /// The format to store dates.
        /// </summary>
        public const string Date = "TEXT";
    }
}
