using System;
using System.Runtime.CompilerServices;


namespace Alrinor.Scanning.FlexProperty
{
  /// <summary>
  /// A simple implementation of IGetter which can be used for flex properties.
  /// </summary>
  /// <typeparam name="T">Type of the value to get</typeparam>
  public class DelegateGetter<T> : SetterGetterBase<T>, IGetter<T>
  {
    /// <summary>
    /// Current buffered value, updated with RefreshImpl()
    /// </summary>
    protected T Value;

    private readonly Func<T, T> valueGetterMethod;

    /// <summary>
    /// Initializes a new instance of the <see cref="DelegateGetter{T}" /> class.
    /// </summary>
    /// <param name="valueGetterMethod">Method to get value of this instance.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DelegateGetter(Func<T, T> valueGetterMethod)
    {
      this.valueGetterMethod = valueGetterMethod;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DelegateGetter{T}" /> class.
    /// </summary>
    /// <param name="valueGetterMethod">Method to get value of this instance.</param>
    /// <param name="intialValue">The intial value.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DelegateGetter(Func<T, T> valueGetterMethod, T intialValue)
      : this(valueGetterMethod)
    {
      Value = intialValue;
    }

    event Action<T, T> IGetter<T>.Changed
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
    T IGetter<T>.Get()
    {
      return GetImpl();
    }

    /// <summary>
    /// Calls the valueGetterMethod method and triggers change notification event
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Refresh()
    {
      lock (this)
      {
        RefreshImpl();
      }
    }

    /// <summary>
    /// Simply returns the current buffered value.
    /// </summary>
    /// <returns>Current buffered value</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual T GetImpl()
    {
      lock (this)
      {
        return Value;
      }
    }

    /// <summary>
    /// Refreshes the value by invoking valueGetterMethod and executes change notification
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void RefreshImpl()
    {
      var oldValue = Value;
      var newValue = valueGetterMethod(oldValue);
      Value = newValue;
      NotifyValueChange(oldValue, newValue);
    }
  }
}
