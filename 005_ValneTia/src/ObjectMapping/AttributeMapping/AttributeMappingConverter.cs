using System;
using System.Collections.Generic;
using System.Reflection;

namespace ValneTia.ObjectMapping.AttributeMapping
{
    /// <summary>
    /// Reflection converter whose maps come from attributes on roadmap types in one namespace of
    /// one assembly. Built maps are cached per result type.
    /// </summary>
    public class AttributeMappingConverter : ReflectionConverter
	{
		//Members
	    private readonly string roadmapNamespaceName;
	    private readonly Assembly roadmapAssembly;
	    private readonly Dictionary<Type, AttributeRoadmap> mapCache;
        /// <summary>
        /// Guards mapCache so that concurrent first requests build and add a type's roadmap only
        /// once.
        /// </summary>
        readonly object mapLock = new object();

	    public AttributeMappingConverter(string roadmapNamespaceName, Assembly roadmapAssembly)
            : base(new AttributeMapper(roadmapNamespaceName, roadmapAssembly))
		{
	        this.roadmapNamespaceName = roadmapNamespaceName;
	        this.roadmapAssembly = roadmapAssembly;
			mapCache = new Dictionary<Type, AttributeRoadmap>();

            //By default add a converter for nested mapped objects
            CustomTypeConverters.Add(new NestedMappedObjectConverter(this));
		}

	    /// <summary>
	    /// Custom converters are added after the default nested-object converter, so for types both
	    /// could claim the nested converter is tried first.
	    /// </summary>
	    public AttributeMappingConverter(string roadmapNamespaceName, Assembly roadmapAssembly, List<ICustomNestedTypeConverter> customConverters)
	        : this(roadmapNamespaceName, roadmapAssembly)
	    {
	        if(customConverters != null)
                CustomTypeConverters.AddRange(customConverters);
	    }

		//Methods
		public AttributeRoadmap GetMapsForResultType(Type mapResultType)
		{
            AttributeRoadmap result = null;
            
            // The check and the add both happen under the lock, because Dictionary.Add would throw
            // on a duplicate key.
            lock (mapLock)
            {
                //Check for the map in the cache
                if (!mapCache.ContainsKey(mapResultType))
                {
                    //Attempt to get maps for this type
                    var objectTypeMaps = AttributeRoadmapHelper.GetAllRoadmapsMappedToTypeInNamespace(mapResultType, roadmapNamespaceName, roadmapAssembly);

                    //Get any partial maps too
                    var partialTypeMaps = AttributeRoadmapHelper.GetAllPartialRoadmapsMappedToTypeInNamespace(mapResultType, roadmapNamespaceName, roadmapAssembly);

                    //Check that there are maps for this object
                    if (objectTypeMaps.Count == 0 && partialTypeMaps.Count == 0)
                        throw new Exception("Unable to convert to type '" + mapResultType.FullName +
                                            "' because no objects are mapped to it.");

                    //Create a new roadmap for this type and cache it
                    var addedRoadmap = new AttributeRoadmap(mapResultType, objectTypeMaps, partialTypeMaps);
                    // Only successful lookups are cached. A type with no maps throws again on
                    // every request.
                    mapCache.Add(mapResultType, addedRoadmap);
                }

                //Get the value from the cache
                result = mapCache[mapResultType];
            }
            
			return result;
		}
	}
}
