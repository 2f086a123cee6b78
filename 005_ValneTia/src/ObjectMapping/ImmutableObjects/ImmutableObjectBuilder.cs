using System;

namespace ValneTia.ObjectMapping.ImmutableObjects
{
    /// <summary>
    /// Builds a specific object type.  Properties on this type must match those on the type it will build.
    /// </summary>
    public class ImmutableObjectBuilder<T> : IBuilder<T>, IBuilder where T : class
    {
        private ImmutableObjectConverter converter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImmutableObjectBuilder&lt;T&gt;"/> class.
        /// </summary>
        public ImmutableObjectBuilder()
        {
            converter = new ImmutableObjectConverter();
        }

        /// <summary>
        /// Loads the builder from the provided object.
        /// </summary>
        /// <param name="value">Object to load from.</param>
        public void LoadFromObject(T value)
        {
            // Fills this builder from value; the property check in FieldNameMapper requires names
            // and types to match T.
            converter.FillCorrespondingMappedObject<ImmutableObjectBuilder<T>, T>(this, value);
        }

        /// <summary>
        /// Builds the builder.
        /// </summary>
        /// <returns></returns>
        public virtual T Build()
        {
            // Creates a new T from the values currently held in the builder.
            return converter.ConvertToMappedObject<T, ImmutableObjectBuilder<T>>(this);
        }

        /// <summary>
        /// The untyped form casts to T, so an object of any other type throws InvalidCastException.
        /// </summary>
        public void LoadFromObject(object obj)
        {
            LoadFromObject((T)obj);
        }

        object IBuilder.Build()
        {
            return Build();
        }
    }

}
