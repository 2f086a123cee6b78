using System;
using System.Reflection;

namespace ValneTia.Common.ExtensionMethods
{
    /// <summary>
    /// Treats properties and fields alike: their type, and reading or writing their value on an
    /// object.
    /// </summary>
    public static class MemberInfoExtensions
    {
        public static Type GetUnderlyingType(this MemberInfo member)
        {
            switch (member.MemberType)
            {
                case MemberTypes.Property:
                    return ((PropertyInfo)member).PropertyType;
                case MemberTypes.Field:
                    return ((FieldInfo)member).FieldType;
                default:
                    throw new ArgumentException("Member must be a property or a field: " + member.Name);
            }
        }

        public static object GetValueOfCorrespondingObject(this MemberInfo member, object obj)
        {
            if (member.MemberType == MemberTypes.Property)
                return ((PropertyInfo)member).GetValue(obj, null);
            return ((FieldInfo)member).GetValue(obj);
        }

        /// <summary>
        /// A property is written through its setter of any visibility.
        /// </summary>
        public static void SetValueOfCorrespondingObject(this MemberInfo member, object obj, object value)
        {
            if (member.MemberType == MemberTypes.Property)
                ((PropertyInfo)member).SetValue(obj, value, null);
            else
                ((FieldInfo)member).SetValue(obj, value);
        }
    }
}
