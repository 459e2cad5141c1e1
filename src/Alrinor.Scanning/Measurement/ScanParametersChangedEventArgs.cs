using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// Raised when the scan parameters changed; tells whether the 360° scan setting changed with them.
  /// </summary>
  [DataContract]
  public class ScanParametersChangedEventArgs : EventArgs
  {
    public ScanParametersChangedEventArgs(bool field360ScanSettingChanged)
    {
      Field360ScanSettingChanged = field360ScanSettingChanged;
    }

    [DataMember]
    public bool Field360ScanSettingChanged { get; private set; }
  }
}
