using System;
using System.Runtime.CompilerServices;


namespace Alrinor.Scanning.FlexProperty
{
  /// <summary>
  /// Provides a change notification class for simple values. This is used for flex properties with a simple value.
  /// </summary>
  /// <typeparam name="T">Type of the value</typeparam>
  public class ValueSetterGetter<T> : SetterGetterBase<T>, ISetter<T>, IGetter<T>
  {
    private T value;

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueSetterGetter{T}"/> class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ValueSetterGetter()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueSetterGetter{T}" /> class.
    /// </summary>
    /// <param name="intialValue">The intial value.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ValueSetterGetter(T intialValue)
    {
      value = intialValue;
    }

    event Action<T, T> IGetter<T>.Changed
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      add { throw new InvalidOperationException(); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      remove { throw new InvalidOperationException(); }
    }

    event Action<T, T> ISetter<T>.Changed
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      add
      {
        lock (this)
        {
          Changed += value;
        }
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      remove
      {
        lock (this)
        {
          Changed -= value;
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ISetter<T>.Set(T value)
    {
      lock (this)
      {
        var oldValue = this.value;
        var newValue = value;
        this.value = newValue;
        NotifyValueChange(oldValue, newValue);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    T IGetter<T>.Get()
    {
      lock (this)
      {
        return value;
      }
    }
  }
}
