using System;

namespace ValneTia.ObjectMapping
{
    /// <summary>
    /// Simple attribute that marks a property as being ignored from a specific mapping
    /// </summary>
    public class IgnoreObjectPropertyMappingAttribute : System.Attribute
    {
        /// <summary>
        /// Marker only; properties carrying it are skipped by the mapping, as on the builder's own
        /// state.
        /// </summary>
        public IgnoreObjectPropertyMappingAttribute()
        {
        }
    }
}
