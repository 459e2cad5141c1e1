using System;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// The link between one <see cref="PxxEvent{T}"/> and one callback. Created by the subscriber,
  /// filled by <see cref="PxxEvent{T}.Connect"/>.
  /// </summary>
  public class Subscription<T> : ISubscription
  {
    internal EventHandler<T> Callback { get; set; }
  }
}
