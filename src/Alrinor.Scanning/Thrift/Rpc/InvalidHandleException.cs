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
  public class InvalidHandleException : TException, TBase, TAbstractBase {
    /// <summary>
    /// Holds the rejected handle; it reads as 0 until assigned, and a 0 that was never assigned is
    /// not sent, because Write tests the flag rather than the value.
    /// </summary>
    private long _handle;

    public long Handle {
      get {
        return _handle;
      }
      set {
        // The flag is raised on every assignment, including the one made by Read, so an explicit 0
        // counts as present and is written.
        __isset.handle = true;
        this._handle = value;
      }
    }

    /// <summary>
    /// One flag per field; Read and Write never clear it, so an instance reused for a second read
    /// keeps the flag from the first.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool handle;
    }

    public InvalidHandleException() {
    }

    public void Read(Thrift.Protocol.TProtocol iprot) {
      // The matching decrement sits in finally, so the protocol's depth count stays balanced when
      // a read throws.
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
            // Field 1 is accepted only as an I64; the same id with another type is skipped like an
            // unknown id, which keeps the stream aligned at the next field.
            case 1:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Handle = iprot.ReadI64();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("InvalidHandleException");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.handle) {
          field.Name = "handle";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Handle);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      } finally {
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("InvalidHandleException(");
      bool __first = true;
      // With Handle 42 assigned this yields InvalidHandleException(Handle: 42); with nothing
      // assigned it yields InvalidHandleException().
      if (__isset.handle) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Handle: ");
        __sb.Append(Handle);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
