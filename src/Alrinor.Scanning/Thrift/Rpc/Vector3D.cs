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
  /// Holds a vector of three doubles and moves it to and from a Thrift protocol stream. Each
  /// property setter marks its component in __isset. Write sends only the marked components, as
  /// field IDs 1, 2 and 3, and ToString lists only those. Read assigns through the properties, so
  /// any component read from the stream becomes marked and is sent again by the next Write. Read
  /// and Write raise the protocol's recursion depth and lower it again in finally, even when a call
  /// throws.
  /// </summary>
  [Serializable]
  public class Vector3D : TBase, TAbstractBase {
    /// <summary>
    /// Stays 0.0 until assigned, and an unassigned component is left out of Write whatever its
    /// value.
    /// </summary>
    private double _x;
    private double _y;
    private double _z;

    public double X {
      get {
        return _x;
      }
      set {
        // Assigning 0.0 still sets the flag, so an explicit zero is written while a never-assigned
        // zero is not.
        __isset.x = true;
        this._x = value;
      }
    }

    public double Y {
      get {
        return _y;
      }
      set {
        __isset.y = true;
        this._y = value;
      }
    }

    public double Z {
      get {
        return _z;
      }
      set {
        __isset.z = true;
        this._z = value;
      }
    }

    /// <summary>
    /// A public field: clearing a flag here drops that component from Write and ToString without
    /// changing the stored value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool x;
      public bool y;
      public bool z;
    }

    public Vector3D() {
    }

    public void Read(Thrift.Protocol.TProtocol iprot) {
      iprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true) {
          // Fields can come in any order; a repeated ID overwrites the earlier value, and the loop
          // ends only at a Stop field.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) {
            break;
          }
          switch (field.ID) {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Double) {
                X = iprot.ReadDouble();
              } else {
                // A known ID with a non-double type is skipped, not rejected, so that component
                // and its flag keep their earlier state.
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.Double) {
                Y = iprot.ReadDouble();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.Double) {
                Z = iprot.ReadDouble();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default:
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Vector3D");
        oprot.WriteStructBegin(struc);
        // One TField is reused for every component, and its name, type and ID are overwritten
        // before each write.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.x) {
          field.Name = "x";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(X);
          oprot.WriteFieldEnd();
        }
        if (__isset.y) {
          field.Name = "y";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(Y);
          oprot.WriteFieldEnd();
        }
        if (__isset.z) {
          field.Name = "z";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(Z);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the reader's field loop; with only Y set, the stream holds field 2
        // and then Stop.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      } finally {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Vector3D(");
      // Adds a separator only before the second and later components, so with Y = 1 and Z = 2 set
      // the result is "Vector3D(Y: 1, Z: 2)".
      bool __first = true;
      if (__isset.x) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("X: ");
        __sb.Append(X);
      }
      if (__isset.y) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Y: ");
        __sb.Append(Y);
      }
      if (__isset.z) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Z: ");
        __sb.Append(Z);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
