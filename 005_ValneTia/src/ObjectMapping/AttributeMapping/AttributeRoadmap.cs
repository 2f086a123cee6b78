using System;
using System.Collections.Generic;

namespace ValneTia.ObjectMapping.AttributeMapping
{
    /// <summary>
    /// The roadmap types, whole and partial, that map to one result type.
    /// </summary>
    public class AttributeRoadmap
    {
        public AttributeRoadmap(Type mapResultType, List<Type> objectTypeMaps, List<Type> partialTypeMaps)
        {
            MapResultType = mapResultType;
            ObjectTypeMaps = objectTypeMaps;
            PartialTypeMaps = partialTypeMaps;
        }

        public Type MapResultType { get; private set; }
        public List<Type> ObjectTypeMaps { get; private set; }
        public List<Type> PartialTypeMaps { get; private set; }
    }
}
