using System;

namespace ValneTia.ObjectMapping
{
    /// <summary>
    /// Represents a "custom nested type". A type we want a custom converter for, but its nested recursively. For example, an immutable object builder to
    ///  the immutable object. We can use this converter instead of having to be specified on all fields of all classes we map to/from
    /// </summary>
    public interface ICustomNestedTypeConverter
    {
        /// <summary>
        /// Gets the type of the nested object that conversions are supported
        /// </summary>
        /// <param name="type">The type to determine if it is the specified nested object type</param>
        /// <returns>True if the type is the nested object type, false otherwise</returns>
        bool DetermineIfTypeIsSpecifiedNestedType(Type type);

        /// <summary>
        /// Converts from the nested type the converter represents to its appropriate type
        /// </summary>
        /// <param name="nestedObject">The nested object to convert to</param>
        /// <returns>The the converted to type</returns>
        object ConvertFromNestedType(object nestedObject);
        
        /// <summary>
        /// Converts from the nested type (given by type) to the appropriate object
        /// </summary>
        /// <param name="nestedObjectType">The nested object type to convert to</param>
        /// <param name="mappedSourceObject">The source object from the mapping (this is not the nested object)</param>
        /// <returns>The converted-to object</returns>
        object ConvertToNestedType(Type nestedObjectType, object mappedSourceObject);
    }

    /// <summary>
    /// Represents a "custom nested type". A type we want a custom converter for, but its nested recursively. For example, an immutable object builder to
    ///  the immutable object. We can use this converter instead of having to be specified on all fields of all classes we map to/from
    /// </summary>
    public interface ICustomNestedTypeConverter<TNestedObjectType> : ICustomNestedTypeConverter
    {
        /// <summary>
        /// Converts from the given nested object to the appropriate type
        /// </summary>
        /// <param name="nestedObject">Object of type TNestedObjectType to to covnert</param>
        /// <returns>The converted-from object</returns>
        object ConvertFromNestedType(TNestedObjectType nestedObject);

        /// <summary>
        /// Converts from the nested type (given by type) to the approprite object
        /// </summary>
        /// <param name="nestedObjectType">The nested object type to convert to</param>
        /// <param name="mappedSourceObject">The source object from the mapping (this is not the nested object)</param>
        /// <returns>The converted-to object</returns>
        TNestedObjectType ConvertToNestedType(Type nestedObjectType, object mappedSourceObject);
    }
}
