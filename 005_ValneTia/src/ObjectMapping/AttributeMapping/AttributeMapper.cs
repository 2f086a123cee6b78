/*
 * Decides which side of a mapping is the roadmap and resolves each roadmap member to the member of
 * the same name on its mapped type, as a path of members. A value is read by walking the path from
 * the mapped object. A value is written by walking all but the last member and setting the last
 * one on the object reached.
 */
using System;
using System.Linq;
using System.Reflection;
using ValneTia.Common.ExtensionMethods;

namespace ValneTia.ObjectMapping.AttributeMapping
{
    /// <summary>
    /// Maps the members of a roadmap type (one carrying ObjectTypeMappingAttribute, in the given
    /// namespace and assembly) to the members of the same name on its mapped type.
    /// </summary>
    public class AttributeMapper : IObjectMapper
    {
        private readonly string roadmapNamespaceName;
        private readonly Assembly roadmapAssembly;

        public AttributeMapper(string roadmapNamespaceName, Assembly roadmapAssembly)
        {
            this.roadmapNamespaceName = roadmapNamespaceName;
            this.roadmapAssembly = roadmapAssembly;
        }

        public bool IsRoadmap(Type type)
        {
            // All three must hold: a type that carries the attribute but lies outside the given
            // assembly or namespace is not a roadmap here.
            return type.Assembly == roadmapAssembly && type.Namespace == roadmapNamespaceName
                && AttributeRoadmapHelper.GetMappingAttribute(type) != null;
        }

        public ObjectMappingDirection DetermineObjectMappingDirection(Type sourceType, Type destinationType)
        {
            // The destination is checked first, so when both types are roadmaps the direction is
            // MapTo.
            if (IsRoadmap(destinationType))
                return ObjectMappingDirection.MapTo;
            if (IsRoadmap(sourceType))
                return ObjectMappingDirection.MapFrom;
            throw new Exception("Unable to map objects of type " + sourceType.Name + " and " + destinationType.Name + " because neither is a roadmap.");
        }

        public MemberInfo[] MapFieldFromObjectToRoadmapObject(MemberInfo roadmapProperty)
        {
            var attr = AttributeRoadmapHelper.GetMappingAttribute(roadmapProperty.ReflectedType);
            if (attr == null)
                throw new ArgumentException("The type '" + roadmapProperty.ReflectedType.Name + "' doesn't contain a mapping to another object.");

            var mappedType = attr.MappedObjectInstanceTypeOverride ?? attr.MappedObjectType;
            // Public properties come before public fields, so a property wins over a field of the
            // same name. The name match is exact and case-sensitive.
            var member = mappedType.GetProperties().Cast<MemberInfo>().Union(mappedType.GetFields())
                .FirstOrDefault(s => s.Name == roadmapProperty.Name);
            return member == null ? null : new[] { member };
        }

        public MemberInfo[] MapFieldFromRoadmapObjectToObject(MemberInfo roadmapProperty)
        {
            // The lookup is the same in both directions, because member names match on both sides.
            return MapFieldFromObjectToRoadmapObject(roadmapProperty);
        }

        public object GetValueFromMappedObjectProperty(object mappedObject, MemberInfo[] mappedProperties)
        {
            object value = mappedObject;
            foreach (var member in mappedProperties)
            {
                // A null partway along ends the walk and yields null; an empty path yields
                // mappedObject itself.
                if (value == null)
                    break;
                value = member.GetValueOfCorrespondingObject(value);
            }
            return value;
        }

        public void SetValueOnMappedObjectProperty(object mappedObject, MemberInfo[] mappedProperties, object value)
        {
            // For a path [A, B] this reads mappedObject.A and sets B on it; for a one-member path
            // the target is mappedObject. The path needs at least one member, or Last fails.
            object target = GetValueFromMappedObjectProperty(mappedObject, mappedProperties.Take(mappedProperties.Length - 1).ToArray());
            mappedProperties.Last().SetValueOfCorrespondingObject(target, value);
        }
    }
}
