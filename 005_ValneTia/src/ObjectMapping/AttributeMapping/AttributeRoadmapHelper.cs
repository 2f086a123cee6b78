/*
 * Finds roadmap types by the ObjectTypeMappingAttribute declared on them. Each listing scans every
 * type of the given assembly and keeps those in exactly the given namespace whose attribute names
 * the given mapped type. Whole roadmaps are told apart from partial ones by the attribute's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ValneTia.ObjectMapping.AttributeMapping
{
    public static class AttributeRoadmapHelper
    {
        /// <summary>
        /// The attribute a roadmap type carries, whole or partial, or null.
        /// </summary>
        public static ObjectTypeMappingAttribute GetMappingAttribute(Type roadmapType)
        {
            // Inheritance is off, so only an attribute declared on the type itself counts; if
            // there are several, the first one returned is used.
            return (ObjectTypeMappingAttribute)roadmapType.GetCustomAttributes(typeof(ObjectTypeMappingAttribute), false).FirstOrDefault();
        }

        public static List<Type> GetAllRoadmapsMappedToTypeInNamespace(Type mappedType, string roadmapNamespace, Assembly roadmapAssembly)
        {
            return GetRoadmaps(mappedType, roadmapNamespace, roadmapAssembly, false);
        }

        public static List<Type> GetAllPartialRoadmapsMappedToTypeInNamespace(Type mappedType, string roadmapNamespace, Assembly roadmapAssembly)
        {
            return GetRoadmaps(mappedType, roadmapNamespace, roadmapAssembly, true);
        }

        static List<Type> GetRoadmaps(Type mappedType, string roadmapNamespace, Assembly roadmapAssembly, bool partial)
        {
            return roadmapAssembly.GetTypes()
                .Where(s => s.Namespace == roadmapNamespace)
                .Where(s =>
                {
                    var attr = GetMappingAttribute(s);
                    // The match uses MappedObjectType only, not the instance type override, and
                    // the partial flag keeps the two listings disjoint.
                    return attr != null && attr.MappedObjectType == mappedType && (attr is PartialObjectTypeMappingAttribute) == partial;
                })
                .ToList();
        }
    }
}
