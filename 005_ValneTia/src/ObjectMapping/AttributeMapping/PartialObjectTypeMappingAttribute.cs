/*
 * Class or struct attribute that extends ObjectTypeMappingAttribute with a single extra flag,
 * IsOptionalMapping, marking the mapping to the given object type as optional. Both constructors
 * hand their type arguments straight to the base, including the optional instance type override,
 * and store only the flag themselves; AllowMultiple is false, so a type carries at most one of
 * this attribute.
 */
using System;

namespace ValneTia.ObjectMapping.AttributeMapping
{
    /// <summary>
    /// Attribute used to signify that this class partially maps to the specified object type
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public class PartialObjectTypeMappingAttribute : ObjectTypeMappingAttribute
    {
        public PartialObjectTypeMappingAttribute(Type mappedObjectType, bool currentMappingOptional)
            : base(mappedObjectType)
        {
            IsOptionalMapping = currentMappingOptional;
        }

        public PartialObjectTypeMappingAttribute(Type mappedObjectType, Type mappedObjectInstanceTypeOverride, bool currentMappingOptional)
            : base(mappedObjectType, mappedObjectInstanceTypeOverride)
        {
            IsOptionalMapping = currentMappingOptional;
        }

        public bool IsOptionalMapping { get; private set; }
    }
}
