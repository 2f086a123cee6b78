/*
 * Creates an object through its parameterless constructor, reaching private and internal
 * constructors as well as public ones. A null type throws ArgumentNullException, and a type with
 * no parameterless instance constructor throws ArgumentException.
 */
using System;
using System.Linq;

namespace ValneTia.PCLHelpers
{
    using Type = System.Type;


    public static class PrivateActivator
    {
        public static object CreateInstance(Type type, bool nonPublic)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            object result = null;
            var bindingFlags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            var constructors = type.GetConstructors(bindingFlags);
            // Only a zero-parameter constructor qualifies; a class whose only constructor is
            // Foo(int) ends in the exception below.
            var ctor = constructors.Where(c => c.GetParameters().Length == 0).FirstOrDefault();
            if (ctor != null)
                result = ctor.Invoke(null);
            else
            {
                throw new ArgumentException("Unable to create instance of " + type.FullName + " Missing an empty-arg constructor");
            }

            return result;
        }
    }
}
