using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;


namespace Alrinor.Scanning.FlexProperty
{
  /// <summary>
  /// Provides the base for implementing an flex property with change notification.
  /// </summary>
  /// <typeparam name="T">Type of the value</typeparam>
  public class SetterGetterBase<T>
  {
    private Task workerTask;

    /// <summary>
    /// Creates a new instance of the <see cref="SetterGetterBase{T}"/> class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected SetterGetterBase()
    {
      if (!typeof(T).IsValueType)
        EqualityComparerMethod = (x, y) => ReferenceEquals(x, null) ? ReferenceEquals(y, null) : x.Equals(y);
      else
        EqualityComparerMethod = (x, y) => x.Equals(y);
    }

    /// <summary>
    /// Name of this value
    /// </summary>
    public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    /// <summary>
    /// Tracer (Optional)
    /// </summary>
    public TraceSource Tracer { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Gets or sets the equality comparer method.
    /// </summary>
    /// <value>
    /// The equality comparer method.
    /// </value>
    public Func<T, T, bool> EqualityComparerMethod { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Occurs when one of the following value is changed.
    /// </summary>
    protected event Action<T, T> Changed;

    /// <summary>
    /// Notify value changed
    /// </summary>
    /// <param name="oldValue">The old value.</param>
    /// <param name="newValue">The new value.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void NotifyValueChange(T oldValue, T newValue)
    {
      var changed = Changed;
      if (changed == null || EqualityComparerMethod(oldValue, newValue))
        return;
      var oldTask = workerTask;
      workerTask = new Task(() =>
      {
        if (oldTask != null)
        {
          try
          {
            oldTask.Wait();
          }
          catch (AggregateException)
          {
          }
        }
        changed(oldValue, newValue);
      });

      workerTask.ContinueWith(a =>
      {
        var ex = a.Exception;
        var tracer = Tracer;
        if (tracer != null)
          tracer.TraceEvent(TraceEventType.Error, 0, "Change notification of '{0}' failed: {1}", Name, ex);
      }, TaskContinuationOptions.OnlyOnFaulted);
      workerTask.Start();
    }
  }
}
