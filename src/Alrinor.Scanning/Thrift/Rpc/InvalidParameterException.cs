// Generated Thrift code of the remote API that the first commit lacks, written in the pattern
// of the generated files beside it.
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Protocol;

namespace Thrift.Rpc
{
  [Serializable]
  public class InvalidParameterException : TException, TBase, TAbstractBase {
    /// <summary>
    /// Text describing the rejected parameter; null until assigned.
    /// </summary>
    private string _invalidParameterDescription;

    public string InvalidParameterDescription {
      get {
        return _invalidParameterDescription;
      }
      set {
        // Marks the field present on every assignment, including one made by Read and an
        // assignment of null.
        __isset.invalidParameterDescription = true;
        this._invalidParameterDescription = value;
      }
    }

    /// <summary>
    /// One flag per field; Read and Write never clear it, so a reused instance keeps earlier values
    /// for fields absent from a later read.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool invalidParameterDescription;
    }

    public InvalidParameterException() {
    }

    public void Read(Thrift.Protocol.TProtocol iprot) {
      // Paired with the decrement in finally, so a failed read leaves the protocol's nesting count
      // as it found it.
      iprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        // Loops until the Stop marker; fields are dispatched by id, so their order on the wire
        // does not matter.
        while (true) {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) {
            break;
          }
          switch (field.ID) {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                InvalidParameterDescription = iprot.ReadString();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("InvalidParameterException");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Both tests are needed: a description assigned null has its flag on but is left out, so
        // WriteString never receives null.
        if (InvalidParameterDescription != null && __isset.invalidParameterDescription) {
          field.Name = "invalidParameterDescription";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(InvalidParameterDescription);
          oprot.WriteFieldEnd();
        }
        // The stop marker is written even when no field is, so an empty exception serializes as
        // just that marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      } finally {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("InvalidParameterException(");
      bool __first = true;
      // Mirrors Write's test, so a null description prints InvalidParameterException() and "bad
      // range" prints InvalidParameterException(InvalidParameterDescription: bad range).
      if (InvalidParameterDescription != null && __isset.invalidParameterDescription) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("InvalidParameterDescription: ");
        __sb.Append(InvalidParameterDescription);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
