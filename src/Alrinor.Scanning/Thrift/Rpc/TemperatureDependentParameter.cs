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
  /// Holds three doubles. A separate flag per value records whether it was supplied, since a double
  /// cannot be null. Read raises the flags through the setters, and Write and ToString emit only
  /// the flagged values.
  /// </summary>
  [Serializable]
  public class TemperatureDependentParameter : TBase, TAbstractBase {
    /// <summary>
    /// The backing fields start at 0.0, and that is also what the getters return for a value that
    /// was never set or read.
    /// </summary>
    private double _base;
    private double _user;
    private double _temperatureGradient;

    public double Base {
      get {
        return _base;
      }
      set {
        // The flag is raised for any assignment, including 0.0, so Write then sends the zero
        // instead of omitting it.
        __isset.@base = true;
        this._base = value;
      }
    }

    public double User {
      get {
        return _user;
      }
      set {
        __isset.user = true;
        this._user = value;
      }
    }

    public double TemperatureGradient {
      get {
        return _temperatureGradient;
      }
      set {
        __isset.temperatureGradient = true;
        this._temperatureGradient = value;
      }
    }

    /// <summary>
    /// The flags are a public field, so clearing one directly keeps the stored value but drops it
    /// from Write and ToString.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool @base;
      public bool user;
      public bool temperatureGradient;
    }

    public TemperatureDependentParameter() {
    }

    public void Read(Thrift.Protocol.TProtocol iprot) {
      // Raising the depth first lets the protocol refuse nesting past its limit. The finally block
      // lowers it again even when a read throws.
      iprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true) {
          field = iprot.ReadFieldBegin();
          // Stop carries no ID or payload, so it is tested before the switch looks at the ID.
          if (field.Type == Thrift.Protocol.TType.Stop) {
            break;
          }
          switch (field.ID) {
            case 1:
              // The value is taken only for the Double wire type. Any other type under ID 1 is
              // skipped, and the flag stays false.
              if (field.Type == Thrift.Protocol.TType.Double) {
                Base = iprot.ReadDouble();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.Double) {
                User = iprot.ReadDouble();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.Double) {
                TemperatureGradient = iprot.ReadDouble();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped, not treated as errors, so extra fields from a peer do not
            // break the read.
            default:
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Every field is closed here, whether it was read or skipped, before the next header is
          // requested.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      } finally {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TemperatureDependentParameter");
        oprot.WriteStructBegin(struc);
        // One TField serves all three fields. Name, Type and ID are all overwritten before each
        // WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.@base) {
          field.Name = "@base";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(Base);
          oprot.WriteFieldEnd();
        }
        if (__isset.user) {
          field.Name = "user";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(User);
          oprot.WriteFieldEnd();
        }
        if (__isset.temperatureGradient) {
          field.Name = "temperatureGradient";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(TemperatureGradient);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the field list that the matching Read loop waits for.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      } finally {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// For example, with Base 3 and TemperatureGradient 2 set and User unset, it returns
    /// "TemperatureDependentParameter(Base: 3, TemperatureGradient: 2)".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("TemperatureDependentParameter(");
      // Suppresses the separator before the first printed value, so no leading comma appears
      // whichever values are missing.
      bool __first = true;
      if (__isset.@base) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Base: ");
        __sb.Append(Base);
      }
      if (__isset.user) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("User: ");
        __sb.Append(User);
      }
      if (__isset.temperatureGradient) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("TemperatureGradient: ");
        __sb.Append(TemperatureGradient);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
