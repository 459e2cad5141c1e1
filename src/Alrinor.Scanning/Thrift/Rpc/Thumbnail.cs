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
  /// Holds the two optional fields of a thumbnail reply. Setting either property also raises its
  /// flag in __isset, and the flags decide what Write sends and what ToString prints.
  /// </summary>
  [Serializable]
  public class Thumbnail : TBase, TAbstractBase {
    private long _streamHandle;
    private int _format;

    public long StreamHandle {
      get {
        return _streamHandle;
      }
      set {
        // The flag is raised before the value is stored. Writing to _streamHandle directly leaves
        // the flag off, and Write then drops the field.
        __isset.streamHandle = true;
        this._streamHandle = value;
      }
    }

    public int Format {
      get {
        return _format;
      }
      set {
        __isset.format = true;
        this._format = value;
      }
    }

    /// <summary>
    /// A new Thumbnail has both flags false, so Write emits only the stop marker and ToString
    /// returns "Thumbnail()".
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool streamHandle;
      public bool format;
    }

    public Thumbnail() {
    }

    /// <summary>
    /// Reads field headers until a Stop marker. Field 1 is taken only as an I64 and field 2 only as
    /// an I32. A known id with the wrong type, or any unknown id, is skipped, so extra fields do
    /// not break parsing. Fields missing from the input keep their current value and flag.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol iprot) {
      // The matching decrement sits in the finally block, so the protocol's depth count is
      // restored even when a read throws.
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
              if (field.Type == Thrift.Protocol.TType.I64) {
                StreamHandle = iprot.ReadI64();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Format = iprot.ReadI32();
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

    /// <summary>
    /// Writes the set fields in id order, then the stop marker. One TField instance is reused and
    /// overwritten for each field.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Thumbnail");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.streamHandle) {
          field.Name = "streamHandle";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(StreamHandle);
          oprot.WriteFieldEnd();
        }
        if (__isset.format) {
          field.Name = "format";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Format);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      } finally {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Thumbnail(");
      // Puts a comma only between printed fields. With both fields set, StreamHandle 7 and Format
      // 2 give "Thumbnail(StreamHandle: 7, Format: 2)".
      bool __first = true;
      if (__isset.streamHandle) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("StreamHandle: ");
        __sb.Append(StreamHandle);
      }
      if (__isset.format) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Format: ");
        __sb.Append(Format);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
