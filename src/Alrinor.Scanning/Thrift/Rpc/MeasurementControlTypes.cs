/*
 * Defines the Thrift error structs, setting enums and handle constant that the measurement-control
 * calls use (the handler itself stands in MeasurementControlHandler.cs).
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift.Rpc {
  
  #region structs
  #region LocationError
  /// <summary>
  /// Thrift exception struct with two optional string fields, message as id 1 and location as id 2;
  /// Read and Write keep to these ids, so changing one breaks compatibility with peers.
  /// </summary>
  [Serializable]
  public class LocationError : TException, TBase
  {
    private string _message;
    private string _location;
    
    /// <summary>
    /// One flag per field, set by the property setters; Write and ToString emit a field only when
    /// its flag is set and its value is non-null.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool message;
      public bool location;
    }
    
    /// <summary>
    /// Public and mutable: clearing a flag here keeps the stored value but drops that field from
    /// Write and ToString.
    /// </summary>
    public Isset __isset;
    
    public string Message
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _message;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        // Assigning null still sets the flag, but Write skips null values, so such a field is left
        // off the wire.
        __isset.message = true;
        this._message = value;
      }
    }
    
    public string Location
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _location;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        __isset.location = true;
        this._location = value;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public LocationError() {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Read (TProtocol iprot)
    {
      // The depth is raised for the whole read and lowered in finally, so a failed read does not
      // leave the protocol's nesting count raised.
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        // Reads fields in any order until the Stop marker; a known id is read only with its
        // expected string type, and a wrong type is skipped rather than misread.
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.String) {
                // Assigning through the property also sets the flag, so a value that was read is
                // written back and shown by ToString.
                Message = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                Location = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown ids are skipped, so a peer that sends extra fields can still be read.
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try {
        var struc = new TStruct("LocationError");
        oprot.WriteStructBegin(struc);
        var field = new TField();
        // A field is written only when set and non-null; for example, with only Location set, the
        // output holds field 2 and then the stop marker.
        if (Message != null && __isset.message) {
          field.Name = "message";
          field.Type = TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Message);
          oprot.WriteFieldEnd();
        }
        if (Location != null && __isset.location) {
          field.Name = "location";
          field.Type = TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Location);
          oprot.WriteFieldEnd();
        }
        // The stop marker ends the struct; Read on the receiving side loops until it sees this
        // marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally {
        oprot.DecrementRecursionDepth();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string ToString() {
      var sb = new StringBuilder("LocationError(");
      // __first adds a separator only between fields: Message "a" and Location "b" give
      // "LocationError(Message: a, Location: b)", and no fields set give "LocationError()".
      bool __first = true;
      if (Message != null && __isset.message) {
        if(!__first) { sb.Append(", "); }
        __first = false;
        sb.Append("Message: ");
        sb.Append(Message);
      }
      if (Location != null && __isset.location) {
        if(!__first) { sb.Append(", "); }
        __first = false;
        sb.Append("Location: ");
        sb.Append(Location);
      }
      sb.Append(")");
      return sb.ToString();
    }
  }

  #endregion
  #region DependencyError
  /// <summary>
  /// Follows the same Thrift pattern as LocationError, with a single optional string field,
  /// missingComponentName, as id 1.
  /// </summary>
  [Serializable]
  public class DependencyError : TException, TBase
  {
    private string _missingComponentName;
    
    [Serializable]
    public struct Isset {
      public bool missingComponentName;
    }
    
    public Isset __isset;
    
    public string MissingComponentName
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _missingComponentName;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        // As in LocationError, even a null assignment sets the flag, yet Write skips the field
        // while the value is null.
        __isset.missingComponentName = true;
        this._missingComponentName = value;
      }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public DependencyError() {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Read (TProtocol iprot)
    {
      // Depth handling, field loop and skipping of unknown or mistyped fields work as in
      // LocationError.Read.
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.String) {
                MissingComponentName = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try {
        var struc = new TStruct("DependencyError");
        oprot.WriteStructBegin(struc);
        var field = new TField();
        // Emitted only when set and non-null; otherwise the struct is just the stop marker.
        if (MissingComponentName != null && __isset.missingComponentName) {
          field.Name = "missingComponentName";
          field.Type = TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(MissingComponentName);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally {
        oprot.DecrementRecursionDepth();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string ToString() {
      var sb = new StringBuilder("DependencyError(");
      bool __first = true;
      // With the single field unset, the result is "DependencyError()".
      if (MissingComponentName != null && __isset.missingComponentName) {
        if(!__first) { sb.Append(", "); }
        __first = false;
        sb.Append("MissingComponentName: ");
        sb.Append(MissingComponentName);
      }
      sb.Append(")");
      return sb.ToString();
    }
  }

  #endregion

  #endregion

  #region enums
  #region TaskType
  /// <summary>
  /// The numeric values are what travel over Thrift and must match peers; default(TaskType) is
  /// RangeScan because it is 0.
  /// </summary>
  public enum TaskType
  {
    RangeScan = 0,
    Imaging = 1,
    RangeAndImaging = 2,
  }
  #endregion
  #region ScannerState
  /// <summary>
  /// Value 7 is not assigned; a received 7 still casts to ScannerState without error but matches no
  /// named member, and default(ScannerState) is Failure.
  /// </summary>
  public enum ScannerState
  {
    Failure = 0,
    Calculating = 1,
    Imaging = 2,
    Paused = 3,
    CalibratingTiltSensor = 4,
    PreparingScan = 5,
    Scanning = 6,
    Ready = 8,
    Initializing = 9,
    Running = 10,
  }
  #endregion
  #region PictureResolution
  /// <summary>
  /// The members carry the number in their names as their values, not 0-based indexes, so
  /// default(PictureResolution) is 0 and matches no member.
  /// </summary>
  public enum PictureResolution
  {
    Res1920 = 1920,
    Res960 = 960,
    Res640 = 640,
  }
  #endregion
  #region WhiteBalance
  /// <summary>
  /// default(WhiteBalance) is Sunny, so an unset WhiteBalance field means Sunny rather than None.
  /// </summary>
  public enum WhiteBalance
  {
    Sunny = 0,
    Cloudy = 1,
    ColdLight = 2,
    WarmLight = 3,
    Custom = 4,
    None = 5,
  }
  #endregion
  #region StorageLocation
  /// <summary>
  /// default(StorageLocation) is Scanner, since Scanner is 0.
  /// </summary>
  public enum StorageLocation
  {
    Scanner = 0,
    UsbStick = 1,
  }
  #endregion
  #region LookupTableTemperature
  /// <summary>
  /// default(LookupTableTemperature) is Low, not Calibration.
  /// </summary>
  public enum LookupTableTemperature
  {
    Low = 0,
    Calibration = 1,
    High = 2,
  }
  #endregion
  #region LwpoType
  /// <summary>
  /// Values 0–2; default(LwpoType) is Intensity.
  /// </summary>
  public enum LwpoType
  {
    Intensity = 0,
    Range = 1,
    Validity = 2,
  }
  #endregion
  #region TiltCompensation
  /// <summary>
  /// On is 0, so an unset TiltCompensation value means On; AlwaysOff is a separate value from Off.
  /// </summary>
  public enum TiltCompensation
  {
    On = 0,
    Off = 1,
    AlwaysOff = 2,
  }
  #endregion
  #region TiltOutOfRangeHandling
  /// <summary>
  /// default(TiltOutOfRangeHandling) is CancelScan.
  /// </summary>
  public enum TiltOutOfRangeHandling
  {
    CancelScan = 0,
    FlagData = 1,
  }
  #endregion
  #region ScanMode
  /// <summary>
  /// Sent only when HasRangeModeAndSensitivity is true; default(ScanMode) is Speed.
  /// </summary>
  public enum ScanMode
  {
    Speed = 0,
    Range = 1,
    MediumRange = 2,
    LongRange = 3,
  }
  #endregion
  #region ScanSensitivity
  /// <summary>
  /// Also sent only on the HasRangeModeAndSensitivity path; default(ScanSensitivity) is Normal.
  /// </summary>
  public enum ScanSensitivity
  {
    Normal = 0,
    High = 1,
  }
  #endregion
  #region ScanResolution
  /// <summary>
  /// Used by both overloads in the handler; values run 0 to 6 in declaration order, and
  /// default(ScanResolution) is Res50mmAt10m.
  /// </summary>
  public enum ScanResolution
  {
    Res50mmAt10m = 0,
    Res25mmAt10m = 1,
    Res12mm5At10m = 2,
    Res6mm3At10m = 3,
    Res3mm1At10m = 4,
    Res1mm6At10m = 5,
    Res0mm8At10m = 6,
  }
  #endregion
  #region ScanQuality
  /// <summary>
  /// Sent only when HasRangeModeAndSensitivity is false; the members are numbered from 0, so
  /// Quality1 is 0 and Quality4 is 3.
  /// </summary>
  public enum ScanQuality
  {
    Quality1 = 0,
    Quality2 = 1,
    Quality3 = 2,
    Quality4 = 3,
  }
  #endregion
  #endregion

  #region constants
  /// <summary>
  /// As a const, InvalidHandle's value of 0 is compiled into every caller that uses it, so changing
  /// it requires those callers to be rebuilt.
  /// </summary>
  public static class HandleConstants
  {
    public const long InvalidHandle = 0;
  }
  #endregion
}
