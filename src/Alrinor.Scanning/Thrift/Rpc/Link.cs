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
  public class Link : TBase, TAbstractBase {
    /// <summary>
    /// Six fields, numbered 1 to 6 on the wire in this order: FromId, ToId, CreationTime, Type,
    /// BundleId, ModificationIndex.
    /// </summary>
    private string _fromId;
    private string _toId;
    /// <summary>
    /// CreationTime is carried as a nested struct, read and written through its own Read and Write
    /// rather than as a plain value.
    /// </summary>
    private DateTime _creationTime;
    private short _type;
    private string _bundleId;
    private int _modificationIndex;

    public string FromId {
      get {
        return _fromId;
      }
      set {
        // Each setter raises its flag before storing, so after Read exactly the fields that
        // arrived with the expected type are flagged.
        __isset.fromId = true;
        this._fromId = value;
      }
    }

    public string ToId {
      get {
        return _toId;
      }
      set {
        __isset.toId = true;
        this._toId = value;
      }
    }

    public DateTime CreationTime {
      get {
        return _creationTime;
      }
      set {
        __isset.creationTime = true;
        this._creationTime = value;
      }
    }

    public short Type {
      get {
        return _type;
      }
      set {
        __isset.type = true;
        this._type = value;
      }
    }

    public string BundleId {
      get {
        return _bundleId;
      }
      set {
        __isset.bundleId = true;
        this._bundleId = value;
      }
    }

    public int ModificationIndex {
      get {
        return _modificationIndex;
      }
      set {
        __isset.modificationIndex = true;
        this._modificationIndex = value;
      }
    }

    /// <summary>
    /// Write and ToString omit any field whose flag is off, so a Type of 0 is sent only after Type
    /// was assigned.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool fromId;
      public bool toId;
      public bool creationTime;
      public bool type;
      public bool bundleId;
      public bool modificationIndex;
    }

    public Link() {
    }

    /// <summary>
    /// Reads into the existing instance: fields absent from the stream keep their previous values
    /// and flags.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol iprot) {
      iprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true) {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) {
            break;
          }
          // Each case accepts one wire type; a field with the right id but another type is skipped
          // exactly like an unknown id.
          switch (field.ID) {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                FromId = iprot.ReadString();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                ToId = iprot.ReadString();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A fresh instance is assigned, raising the creation-time flag, and then Read
                // consumes the nested struct from the stream.
                CreationTime = new DateTime();
                CreationTime.Read(iprot);
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              // Type travels as I16 and ModificationIndex as I32, matching the short and int
              // properties.
              if (field.Type == Thrift.Protocol.TType.I16) {
                Type = iprot.ReadI16();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.String) {
                BundleId = iprot.ReadString();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ModificationIndex = iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default:
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // ReadFieldEnd follows every field, whether it was read or skipped.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Link");
        oprot.WriteStructBegin(struc);
        // One TField is reused for every field, each block overwriting name, type and id before
        // WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Reference fields need both a non-null value and their flag, so a FromId assigned null is
        // skipped rather than passed to WriteString.
        if (FromId != null && __isset.fromId) {
          field.Name = "fromId";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(FromId);
          oprot.WriteFieldEnd();
        }
        if (ToId != null && __isset.toId) {
          field.Name = "toId";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ToId);
          oprot.WriteFieldEnd();
        }
        // The nested struct writes itself between the field begin and end markers.
        if (CreationTime != null && __isset.creationTime) {
          field.Name = "creationTime";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          CreationTime.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Value fields depend on the flag alone, so an assigned 0 is sent while an unassigned one
        // is not.
        if (__isset.type) {
          field.Name = "type";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Type);
          oprot.WriteFieldEnd();
        }
        if (BundleId != null && __isset.bundleId) {
          field.Name = "bundleId";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(BundleId);
          oprot.WriteFieldEnd();
        }
        if (__isset.modificationIndex) {
          field.Name = "modificationIndex";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ModificationIndex);
          oprot.WriteFieldEnd();
        }
        // Ends the field list; with no field set, the struct is only this stop marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      } finally {
        // Runs even if a nested write throws, keeping the protocol's depth count balanced.
        oprot.DecrementRecursionDepth();
      }
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Link(");
      // __first puts a comma only between printed fields: with FromId "a" and Type 2 set, the
      // result is Link(FromId: a, Type: 2).
      bool __first = true;
      if (FromId != null && __isset.fromId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("FromId: ");
        __sb.Append(FromId);
      }
      if (ToId != null && __isset.toId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ToId: ");
        __sb.Append(ToId);
      }
      // Printing uses Write's tests for every field, so the string shows exactly the fields that
      // would be sent.
      if (CreationTime != null && __isset.creationTime) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CreationTime: ");
        __sb.Append(CreationTime== null ? "<null>" : CreationTime.ToString());
      }
      if (__isset.type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Type: ");
        __sb.Append(Type);
      }
      if (BundleId != null && __isset.bundleId) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("BundleId: ");
        __sb.Append(BundleId);
      }
      if (__isset.modificationIndex) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("ModificationIndex: ");
        __sb.Append(ModificationIndex);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
