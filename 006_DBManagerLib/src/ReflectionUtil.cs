using System.Collections.Generic;
using System.Reflection;
using System;
using System.Text;

namespace DBManagerLib
{

    /// <summary>
    /// Utility methods for getting field names info for sqlite.
    /// 
    /// We have limited types we want to index, and each one has a unique name and specification.
    /// 
    /// This class provides methods for determining what the name of fields should be and what type
    /// they should go to in sqlite.
    /// </summary>
    public class ReflectionUtil
    {
        // Thanks to the way this implementation works, you can't reinstantiate the reflection object since it uses static
        // reference methods where they check internally the type struct already was created and reuse the created types.
        // (for speed and codegen type constraints).
        static readonly DBManagerReflection reflection = new DBManagerReflection();

        // Do not make this class instantiable.
        private ReflectionUtil()
        { }

        // Gets the type name to store for the type in sqlite database.
        public static string GetTypeName(Type t)
        {
            // Stored class names are assembly-qualified, so they change when an assembly's version
            // or identity changes. This matches the ClassName filter built by the query.
            return t.AssemblyQualifiedName;
        }
        public static void ConsiderPrimitive(Type type, string sqlType)
        {
            reflection.ConsiderPrimitive(type, sqlType);
        }
        public static List<ReflectNameInfo> GetFieldNames(object obj, BindingFlags flags)
        {
            return reflection.GetFieldNames(obj, flags);
        }
        public static List<ReflectNameInfo> GetFieldNames(object obj)
        {
            return reflection.GetFieldNames(obj);
        }

        /// <summary>
        /// This always returns "", and the local variables are unused.
        /// </summary>
        public static string GetFieldNameFor(FieldInfo info)
        {
            Type fieldType = info.FieldType;
            Type memberType = info.DeclaringType;

            Type objType = typeof(object);

            return "";
        }

        /// <summary>
        /// Writes one "type : name = value" line per reflected field, for debugging.
        /// </summary>
        public static string DumpObject(object obj, BindingFlags flags)
        {
            List<ReflectNameInfo> list = ReflectionUtil.GetFieldNames(obj, flags);
            StringBuilder builder = new StringBuilder();
            foreach (ReflectNameInfo info in list)
            {
                builder.Append(info.fieldType + " : " + info.fieldName + " = " + info.value);
                builder.Append("\n");
            }
            return builder.ToString();
        }
    }
}
