using System;
using System.Collections.Generic;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// An event that hands each emitted value to every connected subscription's callback.
  /// </summary>
  public class PxxEvent<T>
  {
    private readonly object syncRoot = new object();
    private readonly List<Subscription<T>> subscriptions = new List<Subscription<T>>();

    /// <summary>
    /// Connects <paramref name="callback"/> through <paramref name="subscription"/>; a null
    /// subscription is created.
    /// </summary>
    public void Connect(ref Subscription<T> subscription, EventHandler<T> callback)
    {
      if (callback == null)
        throw new ArgumentNullException("callback");

      if (subscription == null)
        subscription = new Subscription<T>();

      lock (syncRoot)
      {
        subscription.Callback = callback;
        if (!subscriptions.Contains(subscription))
          subscriptions.Add(subscription);
      }
    }

    public bool IsSubscribed()
    {
      lock (syncRoot)
      {
        return subscriptions.Count > 0;
      }
    }

    public void Emit(T value)
    {
      Subscription<T>[] current;
      lock (syncRoot)
      {
        current = subscriptions.ToArray();
      }

      foreach (var subscription in current)
      {
        var callback = subscription.Callback;
        if (callback != null)
          callback(this, value);
      }
    }
  }
}
