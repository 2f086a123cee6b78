using System;

namespace ValneTia.ObjectMapping.ImmutableObjects
{
    /// <summary>
    /// Converts a member whose type is a builder: to its object by Build, and from an object by
    /// loading a new builder with it.
    /// </summary>
    public class NestedBuilderConverter : ICustomNestedTypeConverter
    {
        private readonly ImmutableObjectConverter converter;

        public NestedBuilderConverter(ImmutableObjectConverter converter)
        {
            this.converter = converter;
        }

        public bool DetermineIfTypeIsSpecifiedNestedType(Type type)
        {
            return BuilderHelper.DetermineIfTypeIsBuilder(type);
        }

        public object ConvertFromNestedType(object nestedObject)
        {
            return ((IBuilder)nestedObject).Build();
        }

        public object ConvertToNestedType(Type nestedObjectType, object mappedSourceObject)
        {
            var builder = (IBuilder)Activator.CreateInstance(nestedObjectType);
            builder.LoadFromObject(mappedSourceObject);
            return builder;
        }
    }
}
