using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DBManagerLib
{
    /// <summary>
    /// This is a reflection class to parse objects and retrieve their values.
    /// </summary>
    public class DBManagerReflection
    {
        /// <summary>
        /// The character to use when deliniating nesting levels in object paths.
        /// </summary>
        private char objectPathSeparator;

        /// <summary>
        /// Stores the mapping of field types to SQL field types.
        /// </summary>
        private Dictionary<Type, string> typeToSQL = new Dictionary<Type, string>();

        /// <summary>
        /// Default sets up for '.' object path separator
        /// </summary>
        public DBManagerReflection() : this('.') { }

        /// <summary>
        /// Determine whether or not this fieldType is the type of SQL we want to insert as a number.
        /// </summary>
        /// <param name="fieldType">The field type as reported by ReflectNameInfo</param>
        /// <returns>True if we want to store itput pu as a number, false if not.</returns>
        public static bool isNumberType(string fieldType)
        {
            // Anything that is not one of the four text-like column types counts as numeric,
            // including a custom type registered through ConsiderPrimitive.
            return !(fieldType == SQLiteDataType.Date || fieldType == SQLiteDataType.String || fieldType == SQLiteDataType.Bool || fieldType == SQLiteDataType.Char);
        }

        /// <summary>
        /// Constructs a DBManagerReflection object with a user defined object path separator character
        /// </summary>
        /// <param name="objectPathSeparator"></param>
        public DBManagerReflection(char objectPathSeparator)
        {
            this.objectPathSeparator = objectPathSeparator;

            // Several CLR types share one column type, for example byte and sbyte both map to
            // INT2, so the column type alone cannot recover the CLR type.
            typeToSQL.Add(typeof(bool), SQLiteDataType.Bool);
            typeToSQL.Add(typeof(SByte), SQLiteDataType.SByte);
            typeToSQL.Add(typeof(Byte), SQLiteDataType.Byte);
            typeToSQL.Add(typeof(Char), SQLiteDataType.Char);
            typeToSQL.Add(typeof(UInt16), SQLiteDataType.UInt16);
            typeToSQL.Add(typeof(Int16), SQLiteDataType.Int16);
            typeToSQL.Add(typeof(UInt32), SQLiteDataType.UInt32);
            typeToSQL.Add(typeof(Int32), SQLiteDataType.Int32);
            typeToSQL.Add(typeof(UInt64), SQLiteDataType.UInt64);
            typeToSQL.Add(typeof(Int64), SQLiteDataType.Int64);
            typeToSQL.Add(typeof(float), SQLiteDataType.Float);
            typeToSQL.Add(typeof(double), SQLiteDataType.Double);
            typeToSQL.Add(typeof(string), SQLiteDataType.String);
            typeToSQL.Add(typeof(System.DateTime), SQLiteDataType.Date);

            // DateTime and string are not CLR primitives, so they must be registered here or the
            // walk would recurse into their fields.
            primitiveMap.Add(typeof(System.DateTime), typeof(System.DateTime));
            primitiveMap.Add(typeof(string), typeof(string));
        }

        /// <summary>
        /// Decalre a type to be primitive
        /// </summary>
        /// <param name="type"></param>
        public void ConsiderPrimitive(Type type, string sqlType)
        {
            // Dictionary.Add throws if the type is already registered, including string or
            // DateTime registered by the constructor.
            typeToSQL.Add(type, sqlType);
            primitiveMap.Add(type, type);
        }


        private Dictionary<Type, Type> primitiveMap = new Dictionary<Type, Type>();

        /// <summary>
        /// Types being walked on the current recursion path of this thread.
        /// </summary>
        [ThreadStatic]
        private static HashSet<Type> typesInPath;

        /// <summary>
        /// Gets all the "Field" names of the object. Defaults to public/private instance variable retrieval.
        /// NOTE: For this to work, the object retrieval will have been told to only insert base system
        /// primitive types of object.
        /// </summary>
        /// <param name="type">The instance to get field names from</param>
        /// <returns></returns>
        public List<ReflectNameInfo> GetFieldNames(object type)
        {
            return GetFieldNames(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// Gets the field names of an instance with a set of binding flags.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        public List<ReflectNameInfo> GetFieldNames(object obj, BindingFlags flags)
        {
            List<ReflectNameInfo> columns = new List<ReflectNameInfo>();
            Type type = obj.GetType();
            // Starts at depth zero with no queryable ancestor. The root type's full name is passed
            // as the path but is never used at depth zero.
            GetFieldNames(0, obj.GetType(), obj, flags, type.FullName, columns, false);
            return columns;
        }

        /// <summary>
        /// Determines if a type is a primitive or registered as a primitive
        /// </summary>
        /// <param name="type"></param>
        /// <returns>TRUE if primitive</returns>
        private bool isPrimitive(Type fieldType)
        {
            // Enums count as leaves, so their values are stored as TEXT rather than recursed into.
            return fieldType.IsPrimitive || fieldType.IsEnum || primitiveMap.ContainsKey(fieldType);
        }

        /// <summary>
        /// Gets the fields of the object into the data table. Instances are recursed if they are not primitive.
        /// </summary>
        /// <param name="recurseLevel">The recurse level of object</param>
        /// <param name="type">The current type</param>
        /// <param name="obj">The instance of the object</param>
        /// <param name="flags">The binding flags to use (protected, private, instance, static, etc.)</param>
        /// <param name="objectGraphPath">The '.' path from object retrieved if not primitive</param>
        /// <param name="names">The column names to insert into</param>
        private void GetFieldNames(int recurseLevel, Type type, object obj, BindingFlags flags, string objectGraphPath, List<ReflectNameInfo> names, bool ancestorQueryable)
        {
            FieldInfo[] fields = type.GetFields(flags);
            Type queryableAttr = typeof(QueryableAttribute);
            foreach (var field in fields)
            {
                var fieldType = field.FieldType;
                // Checks only the field's own attribute, without inheritance. Queryability then
                // passes down to every nested field through ancestorQueryable.
                var attr = field.GetCustomAttributes(queryableAttr, false);
                if (isPrimitive(fieldType))
                {
                    object[] attrs = field.GetCustomAttributes(true);

                    string fieldName = "";
                    // Top-level names use the declaring type's short name, for example
                    // "PrimitiveObject.bigInt". Inherited fields therefore carry their base class
                    // name.
                    if (recurseLevel == 0)
                    {
                        fieldName = field.DeclaringType.Name + this.objectPathSeparator + field.Name;
                    }
                    else
                    {
                        fieldName = objectGraphPath + this.objectPathSeparator + field.Name;
                    }
                    // A null parent object still yields its columns, with null values, so the
                    // column set is the same for every instance of a type.
                    object value = obj == null ? null : field.GetValue(obj);

                    var sqlType = "";

                    if (fieldType.IsEnum)
                    {
                        sqlType = "TEXT";
                    }
                    else
                    {
                        // Throws KeyNotFoundException for a CLR primitive that is not registered,
                        // such as decimal-like or IntPtr types, because IsPrimitive admits it
                        // here.
                        sqlType = typeToSQL[fieldType];
                    }

                    ReflectNameInfo reflectInfo = new ReflectNameInfo(fieldName, sqlType, value, ancestorQueryable || (attr != null && (attr.Length > 0)), attrs);
                    names.Add(reflectInfo);
                }
                else
                {
                    string currentObjectPath = "";
                    if (recurseLevel == 0)
                    {
                        currentObjectPath = field.DeclaringType.Name + this.objectPathSeparator + field.Name;
                    }
                    else
                    {
                        currentObjectPath = objectGraphPath + this.objectPathSeparator + field.Name;
                    }

                    object value = obj == null ? null : field.GetValue(obj);
                    // Recursion follows declared field types, not runtime types. A field whose
                    // type is already being walked on the current path is skipped.
                    if (typesInPath == null)
                    {
                        typesInPath = new HashSet<Type>();
                    }
                    if (fieldType == type || typesInPath.Contains(fieldType))
                    {
                        continue;
                    }
                    bool added = typesInPath.Add(type);
                    try
                    {
                        GetFieldNames(recurseLevel + 1, fieldType, value, flags, currentObjectPath, names, ancestorQueryable || (attr != null && (attr.Length > 0)));
                    }
                    finally
                    {
                        if (added)
                        {
                            typesInPath.Remove(type);
                        }
                    }
                }
            }
        }
    }
}
