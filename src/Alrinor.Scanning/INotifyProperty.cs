using System;

namespace Alrinor.Scanning
{
    /// <summary>
    /// common interface for all source data containers
    /// </summary>
    /// <typeparam name="T">value type</typeparam>
    public interface INotifyProperty<out T>
    {
        /// <summary>
        /// Is raised on changes.
        /// </summary>
        event Action<T, T> ValueChanged;

        /// <summary>
        /// Gets the value of this property.
        /// </summary>
        /// <value>The value.</value>
        T Value { get; }
    }
}
