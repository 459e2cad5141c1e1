namespace Alrinor.Scanning.ScanControl
{
  using Alrinor.Scanning;
  using Alrinor.Scanning.Control;
  using Alrinor.Scanning.Data;
  using System;
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;
  using System.Threading;

  /// <summary>
  /// Exception thrown when the tilt is out of the allowed range
  /// </summary>
  public class TiltOutOfRangeException : Exception
  {
    /// <summary>
    /// Initializes a new instance of the TiltOutOfRangeException class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public TiltOutOfRangeException()
    {
    }
  }

  /// <summary>
  /// Class containing the current execution state
  /// </summary>
  public class ActivityState
  {
    /// <summary>
    /// Current state
    /// </summary>
    private ScanControlState currentState;

    /// <summary>
    /// Event for changed flags
    /// </summary>
    private EventHandler<EventArgs> currentChangedEvent;

    /// <summary>
    /// Gets the current state.
    /// </summary>
    public ScanControlState Current
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        lock (this)
        {
          return this.currentState;
        }
      }
    }

    /// <summary>
    /// Sets a state flag.
    /// </summary>
    /// <param name="flag">Flag</param>
    /// <param name="value">New value</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Set(ScanControlState flag, bool value = true)
    {
      lock (this)
      {
        if (value)
        {
          if ((this.currentState & flag) == flag)
          {
            return;
          }

          this.currentState |= flag;

          this.OnCurrentChanged();
        }
        else
        {
          if ((this.currentState & flag) != flag)
          {
            return;
          }

          this.currentState &= ~flag;

          this.OnCurrentChanged();
        }
      }
    }

    /// <summary>
    /// clears a state flag
    /// </summary>
    /// <param name="flag">Flag</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Clear(ScanControlState flag)
    {
      lock (this)
      {
        if ((this.currentState & flag) != flag)
        {
          return;
        }

        this.currentState &= ~flag;

        this.OnCurrentChanged();
      }
    }

    /// <summary>
    /// Checks a state flag.
    /// </summary>
    /// <param name="flag">Flag</param>
    /// <returns>True if the flag is set.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool CheckFlag(ScanControlState flag)
    {
      lock (this)
      {
        return (this.currentState & flag) == flag;
      }
    }

    /// <summary>
    /// Event fires if the current state changed
    /// </summary>
    public event EventHandler<EventArgs> CurrentChanged
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      add
      {
        EventHandler<EventArgs> initialValue;
        EventHandler<EventArgs> currentValue = this.currentChangedEvent;
        do
        {
          initialValue = currentValue;
          EventHandler<EventArgs> newValue = (EventHandler<EventArgs>)Delegate.Combine(initialValue, value);
          currentValue = Interlocked.CompareExchange(ref this.currentChangedEvent, newValue, initialValue);
        }
        while (currentValue != initialValue);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      remove
      {
        EventHandler<EventArgs> initialValue;
        EventHandler<EventArgs> currentValue = this.currentChangedEvent;
        do
        {
          initialValue = currentValue;
          EventHandler<EventArgs> newValue = (EventHandler<EventArgs>)Delegate.Remove(initialValue, value);
          currentValue = Interlocked.CompareExchange(ref this.currentChangedEvent, newValue, initialValue);
        }
        while (currentValue != initialValue);
      }
    }

    /// <summary>
    /// Raises the event if clients are registered
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnCurrentChanged()
    {
      EventHandler<EventArgs> handler = this.currentChangedEvent;
      if (handler != null)
      {
        handler(this, EventArgs.Empty);
      }
    }
  }
}
