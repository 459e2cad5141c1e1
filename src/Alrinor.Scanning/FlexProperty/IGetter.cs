using System;

namespace Alrinor.Scanning.FlexProperty
{
    /// <summary>
    /// read access to a value with change notification
    /// </summary>
    /// <typeparam name="T">value type</typeparam>
    public interface IGetter<out T>
    {
        event Action<T, T> Changed;

        T Get();
    }
}
