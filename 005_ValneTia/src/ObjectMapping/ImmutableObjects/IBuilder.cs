namespace ValneTia.ObjectMapping.ImmutableObjects
{
    /// <summary>
    /// Interface class designed to build an immutable object
    /// </summary>
    public interface IBuilder
    {
        /// <summary>
        /// Loads the current builder from the given immutable object by copying over all available properties
        /// </summary>
        /// <param name="obj">Immutable object to load from</param>
        void LoadFromObject(object obj);

        /// <summary>
        /// Builds an immutable object from the properties in the current builder object
        /// </summary>
        /// <returns>An immutable objeect built from the current builder's properties</returns>
        object Build();
    }

    /// <summary>
    /// Generic IBuilder class designed to construct an object of type T. Allows for loading from an
    /// immutable object via IBuilder.LoadFromObject(immutableObj). Generic Builder classes must inherit from BaseObject. Inheriting
    /// class must provide a static ToBuilder() function of type Builder.
    /// </summary>
    /// <example>An example object with the appropriate Builder Class:
    /// <![CDATA[
    ///	public class MyImmutableObject : IObject
    ///	{
    ///		private string _property1;
    ///		private int? _property2;
    ///
    ///		public MyImmutableObject(string prop1, int prop2)
    ///		{
    ///			_property1 = prop1;
    ///			_property2 = prop2;
    ///		}
    ///	
    ///		public static MyImmutableObject FromBuilder(Builder build)
    ///		{
    ///			return new MyImmmutableObject(prop1, prop2.Value);
    ///		}
    ///
    ///		public class Builder : BaseObject, IBuilder<MyImmutableObject>
    ///		{
    ///			public string Prop1{get;set;}
    ///			public int? Prop2{get;set;}
    ///
    ///			public ToIObject()
    ///			{
    ///				return MyImmutableObject.FromBuilder(this); // Creates the immutable object based off its own builder
    ///			}
    ///		}
    ///	}
    ///	]]>
    /// </example>
    public interface IBuilder<T> : IBuilder
    {
        /// <summary>
        /// Loads the builder from the given immutable object by copying over the mutable's properties
        /// </summary>
        /// <param name="obj">Immutable object to load from</param>
        void LoadFromObject(T obj);

        /// <summary>
        /// Builds an object of type T from the current properties of the builder
        /// </summary>
        /// <returns>An immutable object built from the builder's classes</returns>
        new T Build();
    }

}
