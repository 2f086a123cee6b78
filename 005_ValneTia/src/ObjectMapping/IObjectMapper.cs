using System;
using System.Reflection;

namespace ValneTia.ObjectMapping
{
	/// <summary>
	/// Maps members between an object and a roadmap object and reads and writes values through the
	/// resulting member paths.
	/// </summary>
	public interface IObjectMapper
    {
        /// <summary>
        /// Determines the ObjectMappingDirection given a source and destination type
        /// </summary>
        /// <param name="sourceType">source objec type</param>
        /// <param name="destinationType">destination object type</param>
        /// <returns>An ObjectMappingDirection representing the direction to map</returns>
        ObjectMappingDirection DetermineObjectMappingDirection(Type sourceType, Type destinationType);

		/// <summary>
		/// Maps a roadmap IObject property to an object property
		/// </summary>
		/// <param name="roadmapProperty">roadmap IObject property</param>
		/// <returns>PropertyInfo of the mapping for the given input</returns>
		MemberInfo[] MapFieldFromObjectToRoadmapObject(MemberInfo roadmapProperty);

		/// <summary>
		/// Maps an object property to a roadmap IObject property
		/// </summary>
		/// <param name="roadmapProperty">roadmap IObject property output</param>
		/// <returns>PropertyInfo of the mapping for the given input</returns>
		MemberInfo[] MapFieldFromRoadmapObjectToObject(MemberInfo roadmapProperty);

		/// <summary>
		/// Gets a value from the given roadmap object's property
		/// </summary>
		/// <param name="mappedObject">object to get the property value from</param>
		/// <param name="mappedProperties">property info describing the roadmap object's property to get</param>
		/// <returns>The value of the given object's property</returns>
		object GetValueFromMappedObjectProperty(object mappedObject, MemberInfo[] mappedProperties);

		/// <summary>
		/// Sets a value on the given roadmap object's property
		/// </summary>
		/// <param name="mappedObject">object to set the property value on</param>
		/// <param name="mappedProperties">property info describing the roadmap object's property to set</param>
		/// <param name="value">Value to set on the property</param>
		void SetValueOnMappedObjectProperty(object mappedObject, MemberInfo[] mappedProperties, object value);
    }
}
