using System;
using System.Threading;


namespace Alrinor.Scanning
{
  using Alrinor.Scanning.Control;

  /// <summary>
  /// Helpers for the ISensorControl interface
  /// </summary>
  public static class SensorControlExtenstions
  {
    /// <summary>
    /// Waits for the specified state.
    /// </summary>
    /// <param name="sensorControl">The sensor control.</param>
    /// <param name="state">The state to wait for.</param>
    /// <param name="timeout">The timeout in ms.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <exception cref="TimeoutException"/>
    public static void WaitForState(this ISensorControl sensorControl, SensorControlState state, int timeout, ICancellationTokenEx cancellationToken)
    {
      timeout /= 10;
      while (timeout-- > 0)
      {
        if (cancellationToken != null)
          cancellationToken.ThrowIfCancellationRequested();
        if (sensorControl.State == state)
          return;
        Thread.Sleep(10);
      }
      if (sensorControl.State == state)
        return;
      throw new TimeoutException();
    }

    /// <summary>
    /// Waits while an in the given state.
    /// </summary>
    /// <param name="sensorControl">The sensor control.</param>
    /// <param name="state">The state to wait to change.</param>
    /// <param name="timeout">The timeout in ms.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <exception cref="TimeoutException"/>
    public static void WaitWhileState(this ISensorControl sensorControl, SensorControlState state, int timeout, ICancellationTokenEx cancellationToken)
    {
      timeout /= 10;
      while (timeout-- > 0)
      {
        if (cancellationToken != null)
          cancellationToken.ThrowIfCancellationRequested();
        if (sensorControl.State != state)
          return;
        Thread.Sleep(10);
      }
      if (sensorControl.State != state)
        return;
      throw new TimeoutException();
    }

    /// <summary>
    /// Waits until a condition defined by a predicate is fulfilled.
    /// </summary>
    /// <param name="sensorControl">The sensor control.</param>
    /// <param name="predicate">The condition to wait for</param>
    /// <param name="timeout">The timeout in ms.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <exception cref="TimeoutException"/>
    public static void WaitUntil(this ISensorControl sensorControl,
      Func<bool> predicate, int timeout, ICancellationTokenEx cancellationToken)
    {
      timeout /= 10;
      while (timeout-- > 0)
      {
        if (cancellationToken != null)
          cancellationToken.ThrowIfCancellationRequested();
        if (predicate())
          return;
        Thread.Sleep(10);
      }
      if (predicate())
        return;
      throw new TimeoutException();
    }

    /// <summary>
    /// Waits while a condition defined by a predicate is fulfilled.
    /// </summary>
    /// <param name="sensorControl">The sensor control.</param>
    /// <param name="predicate">The condition to wait while fulfilled</param>
    /// <param name="timeout">The timeout in ms.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <exception cref="TimeoutException"/>
    public static void WaitWhileState(this ISensorControl sensorControl,
      Func<bool> predicate, int timeout, ICancellationTokenEx cancellationToken)
    {
      WaitUntil(sensorControl, () => !predicate(), timeout, cancellationToken);
    }
  }
}
