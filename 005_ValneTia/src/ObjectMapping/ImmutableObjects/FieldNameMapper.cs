/*
 * Maps members between a builder type and the type it builds by matching their names.
 * GetTypeMapping finds the partner type through BuilderHelper and checks that both sides expose
 * the same non-ignored property names with compatible types; if not, it throws ArgumentException.
 * The two field-mapping methods run that check on the member's reflected type. They then look up a
 * property or field of the same name on the partner type. Values are read and written only through
 * the first element of the member array, which the mapping methods fill with exactly one member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ValneTia.Common.ExtensionMethods;
using ValneTia.Common.HelperObjects;

namespace ValneTia.ObjectMapping.ImmutableObjects
{
    /// <summary>
    /// Mapps properties together if they have the same name.
    /// </summary>
	public class FieldNameMapper : IObjectMapper
	{
        /// <summary>
        /// Maps properties on the roadmap object to properties on the original object by name.
        /// </summary>
        /// <param name="roadmapEntityProperty"></param>
        /// <returns></returns>
        public MemberInfo[] MapFieldFromObjectToRoadmapObject(MemberInfo roadmapProperty)
        {
            // The check runs on the member's reflected type and repeats the full name and type
            // validation on every call. A member reached through a derived type resolves against
            // that type's partner.
            var valueType = GetTypeMapping(roadmapProperty.ReflectedType);
            if (valueType == null)
                throw new ArgumentException("The type '" + roadmapProperty.ReflectedType.Name + " doesn't contain a mapping to another object.");

            var entityProperty = GetPropertyInfoByNameForType(valueType, roadmapProperty.Name);

            if (entityProperty == null)
                throw new ArgumentException("No mapping from " + roadmapProperty.Name + " to " + valueType.Name);


            return new MemberInfo[] {entityProperty};
        }

        /// <summary>
        /// Maps properties on the roadmap object to properties on the original object by name.
        /// </summary>
        /// <param name="roadmapEntityProperty"></param>
        /// <returns></returns>
        public MemberInfo[] MapFieldFromRoadmapObjectToObject(MemberInfo roadmapProperty)
        {
            // Both directions share one lookup, because after GetTypeMapping has validated the
            // pair, names correspond one to one.
            return MapFieldFromObjectToRoadmapObject(roadmapProperty);
        }

	    private MemberInfo GetPropertyInfoByNameForType(Type type, string name)
        {
            MemberInfo foundMember = null;
            // Public properties come before fields in the union, so a property wins over a field
            // of the same name. If the match was declared on a base type, the search repeats on
            // that declaring type so the returned member's DeclaringType equals its ReflectedType.
            // For example, Name declared on Base and found through Derived is looked up again on
            // Base. A miss on any pass returns null.
            while (foundMember == null || foundMember.DeclaringType != foundMember.ReflectedType)
            {
                if (foundMember != null)
                    type = foundMember.DeclaringType;
                foundMember = type.GetProperties().Cast<MemberInfo>().Union(type.GetFields()).FirstOrDefault(s => s.Name == name);
                if (foundMember == null)
                    break;
            }
            return foundMember;
        }

	    /// <summary>
	    /// Returns the type that the builder or object to map to will use.
	    /// </summary>
	    /// <param name="type">Type to get the mappable type from.</param>
	    /// <returns></returns>
	    public Type GetTypeMapping(Type type)
	    {
	        Type valueType = null;

	        // For a builder, the partner is its generic argument. For any other type,
	        // BuilderHelper supplies the matching builder type.
	        if (BuilderHelper.DetermineIfTypeIsBuilder(type))
	        {
	            valueType = BuilderHelper.GetGenericArgumentFromBuilder(type);
	        }
	        else
	        {
	            valueType = BuilderHelper.GetBuilderForType(type);
	        }

	        // The builder type is always passed first, so the error messages name the side that is
	        // actually missing the properties.
	        if (BuilderHelper.DetermineIfTypeIsBuilder(type))
	            EnsureTypesAndNamesMatch(type, valueType);
	        else
	            EnsureTypesAndNamesMatch(valueType, type);

	        return valueType;
	    }

	    private void EnsureTypesAndNamesMatch(Type builderType, Type valueType)
	    {
	        // The value side includes static and non-public properties. The builder side gets only
	        // the public instance properties collected by GetPropertiesForType. Either side can
	        // exclude a property with IgnoreObjectPropertyMappingAttribute, which is also looked
	        // up on inherited members.
	        var valuePropertiesFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
	        var valueNames = from s in valueType.GetProperties(valuePropertiesFlags)
	            where s.GetCustomAttributes(typeof (IgnoreObjectPropertyMappingAttribute), true).Length == 0
	            select new { Type = s.PropertyType, Name = s.Name };
	        var builderNames = from s in GetPropertiesForType(builderType)
	            where s.GetCustomAttributes(typeof (IgnoreObjectPropertyMappingAttribute), true).Length == 0
	            select new { Type = s.PropertyType, Name = s.Name };

	        // Three checks run in order: builder names absent from the value type, then value
	        // names absent from the builder, then shared names whose types differ. The first check
	        // that fails throws.
	        var names = from s in builderNames
	                    where !valueNames.Any(t => t.Name == s.Name)
	                    select s;
	        if(names.Any())
	            throw new ArgumentException("Missing " + names.Count() + " properties in " + valueType + " (" + string.Join(",", names.Select(s => s.Name).ToArray()) + ")");

            names = from s in valueNames
                    where !builderNames.Any(t => t.Name == s.Name)
                    select s;
            if (names.Any())
                throw new ArgumentException("Missing " + names.Count() + " properties in " + builderType + " (" + string.Join(",", names.Select(s => s.Name).ToArray()) + ")");

            var mismatchNames = from s in valueNames
                                where builderNames.Any(t => t.Name == s.Name && !DetermineIfTypesAreEqual(t.Type, s.Type))
                                select s;
            if (mismatchNames.Any())
                throw new ArgumentException("Mismatching types in " + mismatchNames.Count() + " properties (" + string.Join(", ", mismatchNames.Select(s => s.Name).ToArray()) + ")");
        }

        private IEnumerable<PropertyInfo> GetPropertiesForType(Type type)
        {
            List<PropertyInfo> infos = new List<PropertyInfo>();
            // Each level's GetProperties already includes inherited public properties, so a name
            // can appear more than once. The name checks only use Any, so repeats do not change
            // their outcome.
            while (type != typeof(Object))
            {
                var newInfo = type.GetProperties();
                infos.AddRange(newInfo);
                type = type.BaseType;
            }
            return infos;
        }

	    private bool DetermineIfTypesAreEqual(Type builderType, Type valueType)
	    {
            // Arrays and IList types are reduced to their element type before comparing. For
            // example, List<X> and X[] both compare as X.
            Type builderArrayType = GetArrayType(builderType);
            Type valuePropertyArrayType = GetArrayType(valueType);
	        
            // Only the builder side is unwrapped. A builder element type is replaced by the type
            // it builds, so a builder-typed collection can match a collection of built objects.
            if (BuilderHelper.DetermineIfTypeIsBuilder(builderArrayType))
	        {
	            builderArrayType = BuilderHelper.GetGenericArgumentFromBuilder(builderArrayType);
	        }
	        

            return builderArrayType == valuePropertyArrayType;
	    }

	    private Type GetArrayType(Type type)
	    {
	        if (type.IsArray)
	        {
	            type = type.GetElementType();
	        }
	        else if (typeof (IList).IsAssignableFrom(type))
	        {
	            type = GenericsHelper.GetArgumentTypeFromGenericInterface(type, typeof (IList<>));
	        }
	        return type;
	    }

        /// <summary>
        /// Determines if the object mapper can map the specified source to object to the target object.
        /// </summary>
        /// <param name="sourceType">Type of the source object.</param>
        /// <param name="targetType">Type of the target object.</param>
        /// <returns>Type of mapping the mapper should do.</returns>
        public ObjectMappingDirection DetermineObjectMappingDirection(Type sourceType, Type targetType)
        {
            if (sourceType == null)
                throw new ArgumentNullException("sourceType");
            if (targetType == null)
                throw new ArgumentNullException("targetType");

            ObjectMappingDirection direction;
            // The source is checked first, so when both types are builders the result is MapFrom.
            if (BuilderHelper.DetermineIfTypeIsBuilder(sourceType))
            {
                direction = ObjectMappingDirection.MapFrom;
            }
            else if (BuilderHelper.DetermineIfTypeIsBuilder(targetType))
            {
                direction = ObjectMappingDirection.MapTo;
            }
            else
            {
                throw new Exception("Unable to map objects of type " + sourceType.Name + " and " + targetType.Name + " because neither is a builder.");
            }

            return direction;
        }

        /// <summary>
        /// Gets the value from the mapped object property.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="builderProperty">The builder property.</param>
        /// <returns></returns>
        public object GetValueFromMappedObjectProperty(object roadmapObject, MemberInfo[] roadmapProperties)
        {
            // Only the first member is used, which matches the single-element arrays the mapping
            // methods return.
            return roadmapProperties[0].GetValueOfCorrespondingObject(roadmapObject);
        }


        /// <summary>
        /// Sets the builder property value.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="builderPropertyAttribute">The builder property attribute.</param>
        /// <param name="value">The value.</param>
        public void SetValueOnMappedObjectProperty(object roadmapObject, MemberInfo[] roadmapProperty, object value)
        {
            roadmapProperty[0].SetValueOfCorrespondingObject(roadmapObject, value);
        }
    }

}
