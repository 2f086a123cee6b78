/*
 * Converts between a roadmap member and its mapped object. Each direction creates the object to
 * fill, then Fill calls ReflectionConverter.FillCorrespondingMappedObject on the held converter,
 * closed over the runtime types of the two objects.
 */
using System;
using System.Reflection;
using ValneTia.PCLHelpers;

namespace ValneTia.ObjectMapping.AttributeMapping
{
    /// <summary>
    /// Converts a member whose type is itself a roadmap: to and from its mapped object through the
    /// same converter.
    /// </summary>
    public class NestedMappedObjectConverter : ICustomNestedTypeConverter
    {
        /// <summary>
        /// Looked up once by name; Invoke needs converter to be an instance of ReflectionConverter.
        /// </summary>
        private static readonly MethodInfo fillMethod = typeof(ReflectionConverter).GetMethod("FillCorrespondingMappedObject");
        private readonly AttributeMappingConverter converter;

        public NestedMappedObjectConverter(AttributeMappingConverter converter)
        {
            this.converter = converter;
        }

        public bool DetermineIfTypeIsSpecifiedNestedType(Type type)
        {
            // Unlike AttributeMapper.IsRoadmap, this accepts any type with the attribute, whatever
            // its assembly or namespace.
            return AttributeRoadmapHelper.GetMappingAttribute(type) != null;
        }

        public object ConvertFromNestedType(object nestedObject)
        {
            // nestedObject must be non-null and its type must carry the attribute, which
            // DetermineIfTypeIsSpecifiedNestedType tests.
            var attr = AttributeRoadmapHelper.GetMappingAttribute(nestedObject.GetType());
            var mapped = PrivateActivator.CreateInstance(attr.MappedObjectInstanceTypeOverride ?? attr.MappedObjectType, true);
            return Fill(mapped, nestedObject);
        }

        public object ConvertToNestedType(Type nestedObjectType, object mappedSourceObject)
        {
            var roadmap = PrivateActivator.CreateInstance(nestedObjectType, true);
            // The new roadmap is passed as the first argument, the one being filled, so one
            // generic method serves both directions.
            return Fill(roadmap, mappedSourceObject);
        }

        object Fill(object mappedObject, object sourceObject)
        {
            fillMethod.MakeGenericMethod(mappedObject.GetType(), sourceObject.GetType())
                .Invoke(converter, new[] { mappedObject, sourceObject });
            return mappedObject;
        }
    }
}
