using System;

namespace ValneTia.ObjectMapping.AttributeMapping
{
    /// <summary>
    /// Marks a roadmap class as mapping to the given object type; its members map to the members
    /// of that type with the same name. The override, when given, is the type created instead.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public class ObjectTypeMappingAttribute : Attribute
    {
        public ObjectTypeMappingAttribute(Type mappedObjectType)
            : this(mappedObjectType, null)
        {
        }

        public ObjectTypeMappingAttribute(Type mappedObjectType, Type mappedObjectInstanceTypeOverride)
        {
            MappedObjectType = mappedObjectType;
            MappedObjectInstanceTypeOverride = mappedObjectInstanceTypeOverride;
        }

        public Type MappedObjectType { get; private set; }
        public Type MappedObjectInstanceTypeOverride { get; private set; }
    }
}
