using System;

namespace Alrinor.Scanning.FlexProperty
{
    /// <summary>
    /// write access to a value with change notification
    /// </summary>
    /// <typeparam name="T">value type</typeparam>
    public interface ISetter<T>
    {
        event Action<T, T> Changed;

        void Set(T value);
    }
}
