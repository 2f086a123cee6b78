/*
 * Maps enum values to display text through EnumDescriptionAttribute, falling back to the member
 * name. It maps text back to a value by scanning every member of the type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Shared
{
    public static class EnumHelper
    {
        public static string EnumToDescription(Enum value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            string str = value.ToString();
            // The member is looked up by its name, so value must be a single named member for a
            // field to be found.
            var field = value.GetType().GetField(str);
            var objs = field.GetCustomAttributes(typeof(EnumDescriptionAttribute), false) as EnumDescriptionAttribute[];

            if (objs != null && objs.Length > 0)
            {
                str = objs[0].Description;
            }

            return str;
        }

        public static T DescriptionToEnum<T>(string desc)
        {
            foreach( Enum e in Enum.GetValues(typeof(T)))
            {
                if( EnumToDescription(e) == desc )
                {
                    return (T)Convert.ChangeType(e, typeof(T));                
                }
            }

            // No member's text matched desc, so the type's default is returned, which for an enum
            // is its zero value.
            return default(T);
        }

        public static IList ToStringList(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            var list = new ArrayList();

            // The order follows Enum.GetValues, which sorts by underlying value.
            foreach (Enum value in Enum.GetValues(type))
            {
                list.Add(EnumToDescription(value));
            }

            return list;
        }

    }
}
