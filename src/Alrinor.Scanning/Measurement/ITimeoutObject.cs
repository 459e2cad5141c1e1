namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// An object held for a remote session that releases what it holds when the session times out.
  /// </summary>
  public interface ITimeoutObject
  {
    void OnSessionTimeout();
  }
}
