using System.Collections.Generic;
using System.Linq;

namespace Alrinor.Scanning
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Gets whether <paramref name="value"/> equals one of <paramref name="values"/>.
        /// </summary>
        public static bool In<T>(this T value, params T[] values)
        {
            return values.Contains(value, EqualityComparer<T>.Default);
        }
    }
}
