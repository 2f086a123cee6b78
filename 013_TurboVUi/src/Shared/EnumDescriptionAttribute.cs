/*
 * Holds one display text for an enum type or member, set once in the constructor and read by
 * EnumHelper to map values to text.
 */
using System;

namespace Shared
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum, AllowMultiple = false)]
    public sealed class EnumDescriptionAttribute : Attribute
    {
        public string Description
        {
            get;
            private set;
        }

        public EnumDescriptionAttribute(string description) 
        {
            this.Description = description;
        }
    }
}
