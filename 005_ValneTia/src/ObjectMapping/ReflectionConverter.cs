/*
 * Copies member values between two objects whose member correspondence comes from an
 * IObjectMapper, in a direction the mapper chooses from the two types. In both directions, the
 * members walked belong to the roadmap-side object. For MapTo, that object is the destination, and
 * its values are read from the source through a member chain. Otherwise it is the source, and
 * values are written into the destination through a chain. Each value is rebuilt as a list, passed
 * through the first matching custom converter, or copied as is. CustomTypeConverters starts empty
 * and is filled by subclasses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using ValneTia.Common.ExtensionMethods;
using ValneTia.Common.HelperObjects;
using ValneTia.PCLHelpers;

namespace ValneTia.ObjectMapping
{
	public class ReflectionConverter
	{
	
		public ReflectionConverter(IObjectMapper mapper)
		{
			ObjectMapper = mapper;
		    CustomTypeConverters = new List<ICustomNestedTypeConverter>();
		}

	    protected IObjectMapper ObjectMapper { get; set; }
        protected List<ICustomNestedTypeConverter> CustomTypeConverters { get; set; }

	    /// <summary>
	    /// Builds a new destination through PrivateActivator and fills it from sourceObject under
	    /// the rules of FillCorrespondingMappedObject.
	    /// </summary>
	    public TMappedObjectType ConvertToMappedObject<TMappedObjectType, TSourceObjectType>(TSourceObjectType sourceObject)
		{
			TMappedObjectType mappedObject = (TMappedObjectType)PrivateActivator.CreateInstance(typeof(TMappedObjectType), true);
			FillCorrespondingMappedObject(mappedObject, sourceObject);
			return mappedObject;
		}

		public void FillCorrespondingMappedObject<TMappedObjectType, TSourceObjectType>(TMappedObjectType mappedObject, TSourceObjectType sourceObject)
		{
			if (sourceObject == null)
				throw new ArgumentNullException("sourceObject");

			//Create the mapped object
			if (mappedObject == null)
				mappedObject = (TMappedObjectType)Activator.CreateInstance(typeof(TMappedObjectType));

            // The direction decides which object supplies the member list and which pair of
            // accessors is used below.
            var objectMappingDirection = ObjectMapper.DetermineObjectMappingDirection(typeof(TSourceObjectType), typeof(TMappedObjectType));

            Type objectTypeForMembers;
            Func<object, MemberInfo, object> getValueFunc;
            Action<object, object, MemberInfo> setValueFunc;
            // MapTo: the destination supplies the members. Values are read from the source through
            // MapFieldFromObjectToRoadmapObject and set straight onto the destination member.
            if(objectMappingDirection == ObjectMappingDirection.MapTo)
            {
                objectTypeForMembers = mappedObject.GetType();
                getValueFunc = GetValueFromMappedObjectForProperty;
                setValueFunc = SetValueOnRoadmapObjectForProperty;
            }
            else
            {
                // Otherwise the source supplies the members. Each value is read directly from it
                // and set into the destination through MapFieldFromRoadmapObjectToObject.
                objectTypeForMembers = sourceObject.GetType();
                getValueFunc = GetValueFromRoadmapObjectForProperty;
                setValueFunc = SetValueOnMappedObjectForProperty;
            }
			//Loop through the mapped object properties
			var members = new List<MemberInfo>();
            // GetProperties without flags returns public properties, static ones as well, while
            // the fields are limited to public instance ones.
            members.AddRange(objectTypeForMembers.GetProperties());
            members.AddRange(objectTypeForMembers.GetFields(BindingFlags.Instance | BindingFlags.Public));
            
			// Members carrying IgnoreObjectPropertyMappingAttribute are left out.
			var membersToMap = members.Where(s => s.GetCustomAttributes(typeof(IgnoreObjectPropertyMappingAttribute), true).Length == 0);

			foreach (var mappedMember in membersToMap)
			{
			    var mappedMemberType = mappedMember.GetUnderlyingType();

                //Get the value of the corresponding roadmap object member
				var mappedMemberValue = getValueFunc(sourceObject, mappedMember);
				// A null value, including the null returned when a member has no chain, leaves the
				// destination member untouched instead of clearing it.
				if (mappedMemberValue == null)
					continue;

                object valueToSet = null;

                //Construct the appropriate value to set based on mapped member type
                var typeConverter = GetCustomConverterForType(mappedMemberType);
				// Arrays and any IList type take the list path before converters are consulted. A
				// converter for the list type itself is never used here; converters reach only the
				// list elements, inside CreateListFromSourceForPropertyUsingMapping.
				if (DetermineIfTypeIsArray(mappedMemberType) || DetermineIfTypeIsList(mappedMemberType))
				{
				    valueToSet = CreateListFromSourceForPropertyUsingMapping((IList)mappedMemberValue, mappedMember, objectMappingDirection);
				}
                else if(typeConverter != null)
                {
                    //If there is a type converter for this nested type use it to convert to or from the nested type
                    //Use the map chain to get the underlying type from the nested type
                    var mapChain = (objectMappingDirection == ObjectMappingDirection.MapTo ? new[] { mappedMember } : ObjectMapper.MapFieldFromRoadmapObjectToObject(mappedMember));
                    var mapChainLast = mapChain.Last();
                        
                    valueToSet = (objectMappingDirection == ObjectMappingDirection.MapTo ?
                        typeConverter.ConvertToNestedType(mapChainLast.GetUnderlyingType(), mappedMemberValue) :
                        typeConverter.ConvertFromNestedType(mappedMemberValue));
                }
                else
                {
                    valueToSet = mappedMemberValue;
                }

				//Set the value of the destination object
				setValueFunc(valueToSet, mappedObject, mappedMember);
			}
		}

        private object GetValueFromRoadmapObjectForProperty(object roadmapObject, MemberInfo roadmapPropertyInfo)
        {
            var roadmapValue = roadmapPropertyInfo.GetValueOfCorrespondingObject(roadmapObject);
            return roadmapValue;
        }

        private object GetValueFromMappedObjectForProperty(object mappedObject, MemberInfo roadmapPropertyInfo)
        {
            object mappedValue = null;
            // A null or empty chain means the member has no counterpart. Null is returned, and the
            // caller then skips the member.
            var mappedMemberChain = ObjectMapper.MapFieldFromObjectToRoadmapObject(roadmapPropertyInfo);
            if (mappedMemberChain != null && mappedMemberChain.Length > 0)
            {
                mappedValue = ObjectMapper.GetValueFromMappedObjectProperty(mappedObject, mappedMemberChain);
            }

            return mappedValue;
        }

        private void SetValueOnRoadmapObjectForProperty(object value, object roadmapObject, MemberInfo roadmapPropertyInfo)
        {
            roadmapPropertyInfo.SetValueOfCorrespondingObject(roadmapObject, value);
        }

        /// <summary>
        /// A null chain means the destination has no counterpart for this member, and the value is
        /// dropped.
        /// </summary>
        private void SetValueOnMappedObjectForProperty(object value, object mappedObject, MemberInfo roadmapPropertyInfo)
        {
            var mappedMemberChain = ObjectMapper.MapFieldFromRoadmapObjectToObject(roadmapPropertyInfo);
            if(mappedMemberChain != null)
                ObjectMapper.SetValueOnMappedObjectProperty(mappedObject, mappedMemberChain, value);
        }

        /// <summary>
        /// Rebuilds a source list as the destination's collection type, element by element. The
        /// destination type is the last link of the chain: the roadmap member itself for MapTo, or
        /// the far end of the mapper's chain otherwise.
        /// </summary>
        private IList CreateListFromSourceForPropertyUsingMapping(IList listFromSource, MemberInfo roadmapPropertyInfo, ObjectMappingDirection mappingDirection)
        {
            IList listFromMapping = null;

            var mapChain = (mappingDirection == ObjectMappingDirection.MapTo ? new[] { roadmapPropertyInfo } : ObjectMapper.MapFieldFromRoadmapObjectToObject(roadmapPropertyInfo));
            var mapChainLast = mapChain.Last();

            if (mapChainLast != null)
            {
                //Get generic arguments
                var roadmapChildType = GenericsHelper.GetArgumentTypeFromGenericInterface(roadmapPropertyInfo.GetUnderlyingType(), typeof(IList<>));
                var mappedChildType = GenericsHelper.GetArgumentTypeFromGenericInterface(mapChainLast.GetUnderlyingType(), typeof(IList<>));
					
                //Create a new array for the child type
                var mappedArray = Array.CreateInstance(mappedChildType, listFromSource.Count);

                //Fill the new array with the children
                var roadmapTypeConverter = GetCustomConverterForType(roadmapChildType);
                // The converter is chosen by the roadmap side's element type and applied to each
                // element. In MapTo, each element is converted to the destination element type.
                if (roadmapTypeConverter != null)
                {
                    mappedArray = Array.CreateInstance(mappedChildType, listFromSource.Count);
                    for (var i = 0; i < listFromSource.Count; i++)
                    {
                        var mappedChild = (mappingDirection == ObjectMappingDirection.MapTo ? 
                            roadmapTypeConverter.ConvertToNestedType(mappedChildType, listFromSource[i]) :
                            roadmapTypeConverter.ConvertFromNestedType(listFromSource[i])
                        );
                        mappedArray.SetValue(mappedChild, i);
                    }
                }
                else
                {
                    // Without a converter, elements are copied as they are, so each must fit the
                    // destination element type or Array.SetValue throws.
                    for (var i = 0; i < listFromSource.Count; i++)
                    {
                        mappedArray.SetValue(listFromSource[i], i);
                    }
                }

                //Create the mapped object
                var mappedChildListType = GenericsHelper.GetArgumentTypeFromGenericInterface(mapChainLast.GetUnderlyingType(), typeof(IList<>));
                // For int elements: an int[] destination receives the filled array itself.
                // IList<int> can hold a ReadOnlyCollection<int>, so it receives one that wraps the
                // array. List<int> cannot hold one, so a new List<int> is built from the array.
                if (mapChainLast.GetUnderlyingType().IsArray) //check to see if the underlying type is an Array
                    listFromMapping = mappedArray;
                else
                {
                    //if not then the assumption is the type is an IList implementor so create and return that
                    var readOnlyCollectionType = typeof(ReadOnlyCollection<>).MakeGenericType(new[] { mappedChildListType });

                    // A non-array destination that cannot hold a read-only collection is built by
                    // passing the filled array to its constructor, so that type needs a constructor
                    // that takes an array or IEnumerable.
                    listFromMapping = !mapChainLast.GetUnderlyingType().IsAssignableFrom(readOnlyCollectionType)
                        ? (IList)Activator.CreateInstance(mapChainLast.GetUnderlyingType(), mappedArray)
                        : (IList)Activator.CreateInstance(readOnlyCollectionType, mappedArray);
                }
            }
            // Null when the chain's last link is null; the caller passes that null on to the
            // setter.
            return listFromMapping;
        }

	    /// <summary>
	    /// Arrays implement IList too, so they also satisfy this check.
	    /// </summary>
	    private bool DetermineIfTypeIsList(Type type)
	    {
	        return typeof (IList).IsAssignableFrom(type);
	    }

	    private bool DetermineIfTypeIsArray(Type type)
	    {
	        return type.IsArray;
	    }

	    /// <summary>
	    /// The first converter in list order that claims the type wins, so the order of
	    /// registration sets precedence. AttributeMappingConverter adds its
	    /// NestedMappedObjectConverter before any caller-supplied converters.
	    /// </summary>
	    private ICustomNestedTypeConverter GetCustomConverterForType(Type type)
	    {
	        ICustomNestedTypeConverter typeConverter = null;

	        foreach (var ctc in CustomTypeConverters)
	        {
	            if(ctc.DetermineIfTypeIsSpecifiedNestedType(type))
	            {
	                typeConverter = ctc;
	                break;
	            }
	        }

	        return typeConverter;

	    }
	}
}
