using System;
using System.Linq.Expressions;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// The name of the property that an expression reads, e.g. PropertyName.Get(() => CurrentCulture).
    /// </summary>
    public static class PropertyName
    {
        public static string Get<T>(Expression<Func<T>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }
    }
}
