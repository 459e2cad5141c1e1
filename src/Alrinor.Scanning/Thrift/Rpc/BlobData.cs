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
  public class BlobData : TBase, TAbstractBase {
    /// <summary>
    /// Length is its own field and is not derived from Data; neither Read nor Write compares it
    /// with the size of the array.
    /// </summary>
    private int _length;
    private byte[] _data;

    public int Length {
      get {
        return _length;
      }
      set {
        __isset.length = true;
        this._length = value;
      }
    }

    public byte[] Data {
      get {
        return _data;
      }
      set {
        __isset.data = true;
        this._data = value;
      }
    }

    /// <summary>
    /// Records which fields were assigned through the setters, including by Read; Write and
    /// ToString emit only the fields that are flagged.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool length;
      public bool data;
    }

    public BlobData() {
    }

    /// <summary>
    /// Reads fields until a Stop marker and matches them by ID: 1 as I32 into Length, 2 as binary
    /// into Data. A known ID with the wrong type, or any unknown ID, is skipped rather than
    /// failing.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol iprot) {
      // The depth is raised before reading and lowered in finally, so a throw in the middle still
      // restores it.
      iprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true) {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) {
            break;
          }
          switch (field.ID) {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Length = iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Data = iprot.ReadBinary();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BlobData");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.length) {
          field.Name = "length";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Length);
          oprot.WriteFieldEnd();
        }
        // Data also needs a non-null value, so assigning null sets the flag but still leaves field
        // 2 out of the output.
        if (Data != null && __isset.data) {
          field.Name = "data";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteBinary(Data);
          oprot.WriteFieldEnd();
        }
        // The Stop field ends the struct, which is the marker that Read's loop waits for.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      } finally {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("BlobData(");
      bool __first = true;
      if (__isset.length) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Length: ");
        __sb.Append(Length);
      }
      if (Data != null && __isset.data) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Data: ");
        // There is no byte-array overload here, so this appends the array's type name, not its
        // contents.
        __sb.Append(Data);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
