using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// A message of the scanner to its clients: what happened, where and how grave it is.
  /// </summary>
  [DataContract]
  public class Notification : EventArgs
  {
    public Notification(NotificationCode code, NotificationCategory category, NotificationSeverity severity)
    {
      Code = code;
      Category = category;
      Severity = severity;
    }

    [DataMember]
    public NotificationCode Code { get; private set; }

    [DataMember]
    public NotificationCategory Category { get; private set; }

    [DataMember]
    public NotificationSeverity Severity { get; private set; }

    public override string ToString()
    {
      return string.Format("{0} {1}: {2}", Severity, Category, Code);
    }
  }
}
