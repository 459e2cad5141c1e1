using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// Raised when a measurement was initialised: the project and the setup created for it.
  /// </summary>
  [DataContract]
  public class InitMeasurementEventArgs : EventArgs
  {
    public InitMeasurementEventArgs(Guid projectId, Guid setupId)
    {
      ProjectId = projectId;
      SetupId = setupId;
    }

    [DataMember]
    public Guid ProjectId { get; private set; }

    [DataMember]
    public Guid SetupId { get; private set; }
  }
}
