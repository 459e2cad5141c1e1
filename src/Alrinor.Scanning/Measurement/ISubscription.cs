namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// A subscription of any event type, as a session keeps them.
  /// </summary>
  public interface ISubscription
  {
  }
}
