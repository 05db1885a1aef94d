using System.Collections.Generic;
using System.Linq;

namespace TORRAREL.Shared.Extensions
{
    /// <summary>
    /// Null and emptiness checks of objects and collections, written on the value itself.
    /// </summary>
    public static class ObjectExtensions
    {
        public static bool IsNull(this object value)
        {
            return value == null;
        }

        public static bool IsNotNull(this object value)
        {
            return value != null;
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> values)
        {
            return values == null || !values.Any();
        }

        public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> values)
        {
            return !values.IsNullOrEmpty();
        }
    }
}
