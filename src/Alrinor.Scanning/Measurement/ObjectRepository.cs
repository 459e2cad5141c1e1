using System.Collections.Generic;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// Hands out numeric handles for the objects a remote session holds.
  /// </summary>
  public class ObjectRepository<T> where T : class
  {
    private readonly object syncRoot = new object();
    private readonly Dictionary<long, T> objects = new Dictionary<long, T>();
    private long lastHandle;

    public long Register(T item)
    {
      lock (syncRoot)
      {
        var handle = ++lastHandle;
        objects.Add(handle, item);
        return handle;
      }
    }

    /// <summary>
    /// The object of <paramref name="handle"/>, or null for an unknown handle.
    /// </summary>
    public T Find(long handle)
    {
      lock (syncRoot)
      {
        T item;
        return objects.TryGetValue(handle, out item) ? item : null;
      }
    }

    /// <summary>
    /// Drops the object of <paramref name="handle"/>; false for an unknown handle.
    /// </summary>
    public bool Unregister(long handle)
    {
      lock (syncRoot)
      {
        return objects.Remove(handle);
      }
    }

    /// <summary>
    /// Drops every object; those that are <see cref="ITimeoutObject"/>s are told the session timed out.
    /// </summary>
    public void Clear()
    {
      List<T> items;
      lock (syncRoot)
      {
        items = new List<T>(objects.Values);
        objects.Clear();
      }

      foreach (var item in items)
      {
        var timeoutObject = item as ITimeoutObject;
        if (timeoutObject != null)
          timeoutObject.OnSessionTimeout();
      }
    }
  }
}
