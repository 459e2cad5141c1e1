/*
 * Declared from Information up to Fatal, so values rise in that order.
 */
namespace Alrinor.Scanning.Measurement
{
  public enum NotificationSeverity
  {
    Information,
    Warning,
    Error,
    Critical,
    Fatal,
  }
}
