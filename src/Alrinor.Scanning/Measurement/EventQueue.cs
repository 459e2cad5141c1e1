using System;
using System.Collections.Generic;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// A bounded queue of the events waiting for a remote session; when full, the oldest event is dropped.
  /// </summary>
  public class EventQueue<T>
  {
    private readonly object syncRoot = new object();
    private readonly Queue<T> queue = new Queue<T>();
    private readonly int capacity;
    private TimeSpan waitTimeout = TimeSpan.Zero;

    public EventQueue(int capacity)
    {
      if (capacity <= 0)
        throw new ArgumentOutOfRangeException("capacity");
      this.capacity = capacity;
    }

    /// <summary>
    /// How long a reader waits for an event to arrive.
    /// </summary>
    public void SetWaitTimeout(TimeSpan timeout)
    {
      lock (syncRoot)
      {
        waitTimeout = timeout;
      }
    }

    public void Push(T item)
    {
      lock (syncRoot)
      {
        while (queue.Count >= capacity)
          queue.Dequeue();
        queue.Enqueue(item);
        System.Threading.Monitor.PulseAll(syncRoot);
      }
    }

    /// <summary>
    /// Takes the oldest event off, waiting at most the wait timeout for one; false when none came.
    /// </summary>
    public bool TryPop(out T item)
    {
      lock (syncRoot)
      {
        var end = DateTime.UtcNow + waitTimeout;
        while (queue.Count == 0)
        {
          var left = end - DateTime.UtcNow;
          if (left <= TimeSpan.Zero)
          {
            item = default(T);
            return false;
          }
          System.Threading.Monitor.Wait(syncRoot, left);
        }
        item = queue.Dequeue();
        return true;
      }
    }
  }
}
