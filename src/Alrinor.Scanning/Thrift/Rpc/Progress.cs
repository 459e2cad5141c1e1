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
  /// Pair of 64-bit counters, Current as field 1 and Final as field 2, that must both be present on
  /// the wire: Write sends both every time and Read rejects a struct that lacks either. Unlike
  /// Project it keeps no isset flags, so a default-constructed instance writes two zeros.
  /// </summary>
  [Serializable]
  public class Progress : TBase, TAbstractBase {
    private long _current;
    private long _final;

    public long Current {
      get {
        return _current;
      }
      set {
        this._current = value;
      }
    }

    public long Final {
      get {
        return _final;
      }
      set {
        this._final = value;
      }
    }

    public Progress() {
    }

    public Progress(long current, long final) : this() {
      this.Current = current;
      this.Final = final;
    }

    public void Read(Thrift.Protocol.TProtocol iprot) {
      iprot.IncrementRecursionDepth();
      try {
        // Local flags, not fields, record which of the two required counters arrived. A field
        // whose ID matches but whose type is not I64 is skipped and leaves its flag false, so it
        // counts as absent.
        bool isset_current = false;
        bool isset_final = false;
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
                Current = iprot.ReadI64();
                isset_current = true;
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Final = iprot.ReadI64();
                isset_final = true;
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default:
              // Unknown IDs are skipped, so a sender that adds fields can still be read.
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
        // Checked only after ReadStructEnd, so the whole struct is consumed before INVALID_DATA is
        // thrown. A counter that did arrive stays assigned on the object even though Read fails.
        if (!isset_current)
          throw new Thrift.Protocol.TProtocolException(Thrift.Protocol.TProtocolException.INVALID_DATA);
        if (!isset_final)
          throw new Thrift.Protocol.TProtocolException(Thrift.Protocol.TProtocolException.INVALID_DATA);
      } finally {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes both counters in ID order, followed by the stop marker. There is no isset check
    /// because both fields are required.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Progress");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        field.Name = "current";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Current);
        oprot.WriteFieldEnd();
        field.Name = "final";
        field.Type = Thrift.Protocol.TType.I64;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI64(Final);
        oprot.WriteFieldEnd();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      } finally {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// The __first flag puts ", " only between entries. For Progress(5, 10) the first check skips
    /// the separator and the second adds it, giving "Progress(Current: 5, Final: 10)".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Progress(");
      bool __first = true;
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("Current: ");
      __sb.Append(Current);
      if(!__first) { __sb.Append(", "); }
      __first = false;
      __sb.Append("Final: ");
      __sb.Append(Final);
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
