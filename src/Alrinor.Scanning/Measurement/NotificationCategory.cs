/*
 * Areas of the scanner that a Notification can come from.
 */
namespace Alrinor.Scanning.Measurement
{
  public enum NotificationCategory
  {
    ScanControl,
    Activity,
    Measure,
    Power,
    ApplicationProgram,
  }
}
