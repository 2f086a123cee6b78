using System;
using System.Linq;

namespace ValneTia.Common.HelperObjects
{
    public static class GenericsHelper
    {
        /// <summary>
        /// The first type argument of the openGeneric interface that type is or implements, for
        /// example int for List&lt;int&gt; and IList&lt;&gt;; null when it implements none.
        /// </summary>
        public static Type GetArgumentTypeFromGenericInterface(Type type, Type openGeneric)
        {
            var found = new[] { type }.Concat(type.GetInterfaces())
                .FirstOrDefault(s => s.IsGenericType && s.GetGenericTypeDefinition() == openGeneric);
            return found == null ? null : found.GetGenericArguments()[0];
        }
    }
}
