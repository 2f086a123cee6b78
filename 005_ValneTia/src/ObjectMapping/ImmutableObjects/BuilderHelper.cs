/*
 * Reflection helpers for finding the builder of an immutable type. GetBuilderForType scans the
 * type's public nested types, keeps those implementing IBuilder<T> whose type argument is the
 * scanned type itself, and demands exactly one match.
 */
using ValneTia.Common.HelperObjects;
using System;
using System.Linq;

namespace ValneTia.ObjectMapping.ImmutableObjects
{
    public class BuilderHelper
    {
        public static bool DetermineIfTypeIsBuilder(Type type)
        {
            var interfaces = type.GetInterfaces();
            // Compares the generic definition, so any closed IBuilder<X> counts, while the
            // non-generic IBuilder alone does not.
            bool generic = interfaces.Any(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IBuilder<>));

            return generic;
        }

        public static Type GetGenericArgumentFromBuilder(Type builderType)
        {
            return GenericsHelper.GetArgumentTypeFromGenericInterface(builderType, typeof(IBuilder<>));
        }

        public static Type GetBuilderForType(Type type)
        {
            // Example: for Foo with nested Foo.Builder : IBuilder<Foo>, the result is Foo.Builder;
            // a nested class implementing IBuilder<Bar> is skipped.
            var validBuilders = type.GetNestedTypes(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                .Where(s => DetermineIfTypeIsBuilder(s) && GetGenericArgumentFromBuilder(s) == type);
            if (!validBuilders.Any())
                throw new ArgumentException("No nested builder class for " + type);

            if (validBuilders.Count() > 1)
                throw new ArgumentException("More than one nested builder class for type " + type);

            var result = validBuilders.First();
            return result;
        }
    }
}
