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
  /// Carries four optional fields with field IDs 1 to 4. Every property setter also raises the
  /// matching __isset flag, and Read, Write and ToString use those flags to decide which fields are
  /// present.
  /// </summary>
  [Serializable]
  public class Bundle : TBase, TAbstractBase {
    private string _id;
    private string _name;
    /// <summary>
    /// Inside namespace Thrift.Rpc the name DateTime resolves to the struct Thrift.Rpc.DateTime,
    /// not System.DateTime, so this field is a reference and can be null.
    /// </summary>
    private DateTime _creationTime;
    private int _modificationIndex;

    public string Id {
      get {
        return _id;
      }
      set {
        __isset.id = true;
        this._id = value;
      }
    }

    public string Name {
      get {
        return _name;
      }
      set {
        __isset.name = true;
        this._name = value;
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
    /// Records which properties have been assigned, including assignments of null. Nothing in this
    /// class clears a flag, so once set a field counts as present for as long as the object lives.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool id;
      public bool name;
      public bool creationTime;
      public bool modificationIndex;
    }

    public Bundle() {
    }

    /// <summary>
    /// Reads field headers until the Stop marker. An unknown ID, or a known ID with an unexpected
    /// wire type, is skipped, so fields that never arrive keep their default value with their flag
    /// false.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol iprot) {
      // The depth counter is raised before any nested struct is read and lowered in the finally
      // block, so it stays balanced even when reading throws.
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
              if (field.Type == Thrift.Protocol.TType.String) {
                Id = iprot.ReadString();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Name = iprot.ReadString();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // Assigning a fresh struct first sets __isset.creationTime. The nested struct then
                // fills itself from the stream through the reference the getter returns.
                CreationTime = new DateTime();
                CreationTime.Read(iprot);
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ModificationIndex = iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field IDs this class does not know are skipped whole, so a sender with extra fields
            // can still be read.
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
    /// Writes the fields in ID order, then the Stop marker. Each field is written only if its flag
    /// is set.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Bundle");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // A reference field also needs a non-null value. For example, Id = null raises __isset.id
        // but writes nothing, so a reader sees field 1 as absent.
        if (Id != null && __isset.id) {
          field.Name = "id";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Id);
          oprot.WriteFieldEnd();
        }
        if (Name != null && __isset.name) {
          field.Name = "name";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Name);
          oprot.WriteFieldEnd();
        }
        if (CreationTime != null && __isset.creationTime) {
          field.Name = "creationTime";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          CreationTime.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // An int has no null state, so the flag alone decides. A ModificationIndex of 0 is still
        // written once it has been assigned.
        if (__isset.modificationIndex) {
          field.Name = "modificationIndex";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ModificationIndex);
          oprot.WriteFieldEnd();
        }
        // Read's loop ends only on this Stop marker; without it the reader would take the
        // following bytes as more fields.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      } finally {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Lists only the fields that are present. With just Name = "a" and ModificationIndex = 3 set,
    /// the result is "Bundle(Name: a, ModificationIndex: 3)"; __first keeps a separator from
    /// appearing before the first entry.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Bundle(");
      bool __first = true;
      if (Id != null && __isset.id) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Id: ");
        __sb.Append(Id);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (CreationTime != null && __isset.creationTime) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CreationTime: ");
        __sb.Append(CreationTime== null ? "<null>" : CreationTime.ToString());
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
