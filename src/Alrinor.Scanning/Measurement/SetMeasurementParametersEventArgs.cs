using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// Raised when measurement parameters were set remotely; tells whether the scan parameters changed.
  /// </summary>
  [DataContract]
  public class SetMeasurementParametersEventArgs : EventArgs
  {
    public SetMeasurementParametersEventArgs(bool scanParameterChanged)
    {
      ScanParameterChanged = scanParameterChanged;
    }

    [DataMember]
    public bool ScanParameterChanged { get; private set; }
  }
}
