// Generated Thrift code of the remote API that the first commit lacks, written in the pattern
// of the generated files beside it.
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Protocol;

namespace Thrift.Rpc
{
  /// <summary>
  /// Thrift struct with fourteen optional fields, ids 1 to 14, read and written in that id order;
  /// each property setter records presence in __isset, and Read, Write and ToString all consult
  /// those flags, so a field's presence and its value are tracked separately.
  /// </summary>
  [Serializable]
  public class MeasurementParameters : TBase, TAbstractBase {
    /// <summary>
    /// Backing values start at their type defaults; for the enum fields that means member 0, except
    /// _picResolution, whose default 0 matches no PictureResolution member.
    /// </summary>
    private string _projectId;
    private string _setupName;
    private bool _hasRangeModeAndSensitivity;
    private TaskType _taskType;
    private ScanMode _scanMode;
    private ScanResolution _scanResolution;
    private ScanSensitivity _scanSensitivity;
    private ScanQuality _scanQuality;
    private bool _doubleScan;
    private PictureResolution _picResolution;
    private bool _autoExposure;
    private double _integrationTimeMilliseconds;
    private WhiteBalance _whiteBalance;
    private bool _useHdr;

    /// <summary>
    /// Only Read and callers go through these setters; there is no way to unset a field through a
    /// property, only by clearing its __isset flag directly.
    /// </summary>
    public string ProjectId {
      get {
        return _projectId;
      }
      // Setting null still sets the flag, but Write and ToString test for null as well, so a null
      // ProjectId is left out of both.
      set {
        __isset.projectId = true;
        this._projectId = value;
      }
    }

    public string SetupName {
      get {
        return _setupName;
      }
      set {
        __isset.setupName = true;
        this._setupName = value;
      }
    }

    /// <summary>
    /// Although the enum docs tie ScanMode and ScanSensitivity to true and ScanQuality to false,
    /// nothing in this class reads this value to choose fields; Read and Write treat it as one more
    /// independent bool.
    /// </summary>
    public bool HasRangeModeAndSensitivity {
      get {
        return _hasRangeModeAndSensitivity;
      }
      set {
        __isset.hasRangeModeAndSensitivity = true;
        this._hasRangeModeAndSensitivity = value;
      }
    }

    public TaskType TaskType {
      get {
        return _taskType;
      }
      set {
        __isset.taskType = true;
        this._taskType = value;
      }
    }

    public ScanMode ScanMode {
      get {
        return _scanMode;
      }
      set {
        __isset.scanMode = true;
        this._scanMode = value;
      }
    }

    public ScanResolution ScanResolution {
      get {
        return _scanResolution;
      }
      set {
        __isset.scanResolution = true;
        this._scanResolution = value;
      }
    }

    public ScanSensitivity ScanSensitivity {
      get {
        return _scanSensitivity;
      }
      set {
        __isset.scanSensitivity = true;
        this._scanSensitivity = value;
      }
    }

    public ScanQuality ScanQuality {
      get {
        return _scanQuality;
      }
      set {
        __isset.scanQuality = true;
        this._scanQuality = value;
      }
    }

    public bool DoubleScan {
      get {
        return _doubleScan;
      }
      set {
        __isset.doubleScan = true;
        this._doubleScan = value;
      }
    }

    public PictureResolution PicResolution {
      get {
        return _picResolution;
      }
      set {
        __isset.picResolution = true;
        this._picResolution = value;
      }
    }

    public bool AutoExposure {
      get {
        return _autoExposure;
      }
      set {
        __isset.autoExposure = true;
        this._autoExposure = value;
      }
    }

    /// <summary>
    /// Stored and sent as a Thrift double with no range or sign check; any value the caller sets,
    /// including zero or negative, is written as is.
    /// </summary>
    public double IntegrationTimeMilliseconds {
      get {
        return _integrationTimeMilliseconds;
      }
      set {
        __isset.integrationTimeMilliseconds = true;
        this._integrationTimeMilliseconds = value;
      }
    }

    public WhiteBalance WhiteBalance {
      get {
        return _whiteBalance;
      }
      set {
        __isset.whiteBalance = true;
        this._whiteBalance = value;
      }
    }

    public bool UseHdr {
      get {
        return _useHdr;
      }
      set {
        __isset.useHdr = true;
        this._useHdr = value;
      }
    }

    /// <summary>
    /// Public and mutable; clearing a flag keeps the stored value but drops that field from Write
    /// and ToString, and setting a flag by hand makes Write send whatever value is stored, default
    /// or not.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool projectId;
      public bool setupName;
      public bool hasRangeModeAndSensitivity;
      public bool taskType;
      public bool scanMode;
      public bool scanResolution;
      public bool scanSensitivity;
      public bool scanQuality;
      public bool doubleScan;
      public bool picResolution;
      public bool autoExposure;
      public bool integrationTimeMilliseconds;
      public bool whiteBalance;
      public bool useHdr;
    }

    /// <summary>
    /// A new instance has every flag false, so Write on it emits only the empty struct and stop
    /// marker, and ToString returns "MeasurementParameters()".
    /// </summary>
    public MeasurementParameters() {
    }

    /// <summary>
    /// Only fields present in the input are assigned, so a reused instance keeps values and flags
    /// from before for any id the peer did not send; create a fresh instance to get a clean read.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol iprot) {
      iprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true) {
          field = iprot.ReadFieldBegin();
          // The Stop marker written by the peer's WriteFieldStop is the only exit from this loop.
          if (field.Type == Thrift.Protocol.TType.Stop) {
            break;
          }
          switch (field.ID) {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                ProjectId = iprot.ReadString();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                SetupName = iprot.ReadString();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                HasRangeModeAndSensitivity = iprot.ReadBool();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The raw i32 is cast without a range check, so a received 5 becomes a TaskType
                // with no named member, and Write sends it back as 5.
                TaskType = (TaskType)iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ScanMode = (ScanMode)iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ScanResolution = (ScanResolution)iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ScanSensitivity = (ScanSensitivity)iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ScanQuality = (ScanQuality)iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                DoubleScan = iprot.ReadBool();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The wire value is the pixel number itself, so 1920 reads as Res1920, while a
                // 0-based index such as 1 reads as an unnamed value.
                PicResolution = (PictureResolution)iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                AutoExposure = iprot.ReadBool();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.Double) {
                // The type check uses TType.Double, so a peer that sends this id as an integer
                // type has it skipped and the property keeps its earlier value.
                IntegrationTimeMilliseconds = iprot.ReadDouble();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.I32) {
                WhiteBalance = (WhiteBalance)iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 14:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                UseHdr = iprot.ReadBool();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Ids outside 1 to 14 are skipped by type, so extra fields from a newer peer are read
            // past without error.
            default:
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Called after every field, including skipped ones, to keep the protocol's field framing
          // balanced.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      } finally {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes set fields in ascending id order, reusing one TField and overwriting its name, type
    /// and id before each WriteFieldBegin; the recursion depth is restored in finally even if the
    /// protocol throws.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementParameters");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Strings need both a set flag and a non-null value; value-type fields below depend on the
        // flag alone.
        if (ProjectId != null && __isset.projectId) {
          field.Name = "projectId";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ProjectId);
          oprot.WriteFieldEnd();
        }
        if (SetupName != null && __isset.setupName) {
          field.Name = "setupName";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(SetupName);
          oprot.WriteFieldEnd();
        }
        // A set flag writes the bool even when it is false, so the peer can tell an explicit false
        // from an absent field.
        if (__isset.hasRangeModeAndSensitivity) {
          field.Name = "hasRangeModeAndSensitivity";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(HasRangeModeAndSensitivity);
          oprot.WriteFieldEnd();
        }
        // Enums go out as their underlying int; for example, TaskType.RangeAndImaging writes 2.
        if (__isset.taskType) {
          field.Name = "taskType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)TaskType);
          oprot.WriteFieldEnd();
        }
        // Written whenever its flag is set, independent of HasRangeModeAndSensitivity; the same
        // holds for scanSensitivity and scanQuality.
        if (__isset.scanMode) {
          field.Name = "scanMode";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)ScanMode);
          oprot.WriteFieldEnd();
        }
        if (__isset.scanResolution) {
          field.Name = "scanResolution";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)ScanResolution);
          oprot.WriteFieldEnd();
        }
        if (__isset.scanSensitivity) {
          field.Name = "scanSensitivity";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)ScanSensitivity);
          oprot.WriteFieldEnd();
        }
        // Quality1 is sent as 0, so an explicitly set Quality1 and an absent field differ only by
        // whether this field appears.
        if (__isset.scanQuality) {
          field.Name = "scanQuality";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)ScanQuality);
          oprot.WriteFieldEnd();
        }
        if (__isset.doubleScan) {
          field.Name = "doubleScan";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(DoubleScan);
          oprot.WriteFieldEnd();
        }
        if (__isset.picResolution) {
          field.Name = "picResolution";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          // Sends the member's pixel value, for example 960 for Res960, not a position in the
          // enum.
          oprot.WriteI32((int)PicResolution);
          oprot.WriteFieldEnd();
        }
        if (__isset.autoExposure) {
          field.Name = "autoExposure";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(AutoExposure);
          oprot.WriteFieldEnd();
        }
        if (__isset.integrationTimeMilliseconds) {
          field.Name = "integrationTimeMilliseconds";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          // Written as a Thrift double, so the full value, fraction included, reaches the peer.
          oprot.WriteDouble(IntegrationTimeMilliseconds);
          oprot.WriteFieldEnd();
        }
        if (__isset.whiteBalance) {
          field.Name = "whiteBalance";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)WhiteBalance);
          oprot.WriteFieldEnd();
        }
        if (__isset.useHdr) {
          field.Name = "useHdr";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 14;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(UseHdr);
          oprot.WriteFieldEnd();
        }
        // The stop marker ends the struct and is what ends the field loop in the peer's Read.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      } finally {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Lists set fields in id order with ", " between them; for example, only TaskType Imaging and
    /// UseHdr true give "MeasurementParameters(TaskType: Imaging, UseHdr: True)".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("MeasurementParameters(");
      bool __first = true;
      if (ProjectId != null && __isset.projectId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ProjectId: ");
        __sb.Append(ProjectId);
      }
      if (SetupName != null && __isset.setupName) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("SetupName: ");
        __sb.Append(SetupName);
      }
      // Bools print as True or False and are shown whenever their flag is set, false included.
      if (__isset.hasRangeModeAndSensitivity) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("HasRangeModeAndSensitivity: ");
        __sb.Append(HasRangeModeAndSensitivity);
      }
      // Enum values print by member name, while an unnamed value such as a received 5 prints as
      // the number.
      if (__isset.taskType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TaskType: ");
        __sb.Append(TaskType);
      }
      if (__isset.scanMode) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ScanMode: ");
        __sb.Append(ScanMode);
      }
      if (__isset.scanResolution) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ScanResolution: ");
        __sb.Append(ScanResolution);
      }
      if (__isset.scanSensitivity) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ScanSensitivity: ");
        __sb.Append(ScanSensitivity);
      }
      if (__isset.scanQuality) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ScanQuality: ");
        __sb.Append(ScanQuality);
      }
      if (__isset.doubleScan) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("DoubleScan: ");
        __sb.Append(DoubleScan);
      }
      if (__isset.picResolution) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("PicResolution: ");
        __sb.Append(PicResolution);
      }
      if (__isset.autoExposure) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("AutoExposure: ");
        __sb.Append(AutoExposure);
      }
      if (__isset.integrationTimeMilliseconds) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("IntegrationTimeMilliseconds: ");
        // The double is formatted with the current culture, so the decimal separator in this text
        // depends on the machine's settings.
        __sb.Append(IntegrationTimeMilliseconds);
      }
      if (__isset.whiteBalance) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("WhiteBalance: ");
        __sb.Append(WhiteBalance);
      }
      if (__isset.useHdr) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("UseHdr: ");
        __sb.Append(UseHdr);
      }
      // The closing parenthesis is appended even when no field was set.
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
