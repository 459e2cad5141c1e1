using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// Raised when the scanner was turned upside down or back.
  /// </summary>
  [DataContract]
  public class UpsideDownEventArgs : EventArgs
  {
    public UpsideDownEventArgs(bool upsideDown)
    {
      UpsideDown = upsideDown;
    }

    [DataMember]
    public bool UpsideDown { get; private set; }
  }
}
