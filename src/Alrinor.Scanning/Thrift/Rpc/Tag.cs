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
  /// Thrift struct with eleven optional fields, ids 1 to 11. Each setter marks its field in
  /// __isset, and Read, Write and ToString all use those marks to decide whether a field is
  /// present.
  /// </summary>
  [Serializable]
  public class Tag : TBase, TAbstractBase {
    /// <summary>
    /// The backing fields hold only the values. Presence is tracked in __isset, so assigning a
    /// backing field directly would leave that field out of Write and ToString.
    /// </summary>
    private string _uuid;
    private string _name;
    private string _description;
    /// <summary>
    /// Field 4 is read and written as a Thrift struct with its own Read and Write methods. C#
    /// searches the enclosing namespaces before the using System directive, so this DateTime
    /// resolves to that struct type.
    /// </summary>
    private DateTime _creationTime;
    private int _modificationIndex;
    private bool _hasPosition;
    private Vector3D _position;
    private bool _hasBlob;
    private string _mimeType;
    private string _filename;
    private bool _hasThumbnail;

    public string Uuid {
      get {
        return _uuid;
      }
      set {
        // Setting marks the field present even when the value is null. Write and ToString still
        // skip a null string.
        __isset.uuid = true;
        this._uuid = value;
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

    public string Description {
      get {
        return _description;
      }
      set {
        __isset.description = true;
        this._description = value;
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
        // For value-typed fields the flag alone decides presence. For example, once 0 is assigned,
        // field 5 is written as 0.
        __isset.modificationIndex = true;
        this._modificationIndex = value;
      }
    }

    public bool HasPosition {
      get {
        return _hasPosition;
      }
      set {
        // HasPosition and Position are separate fields with separate flags. Nothing in this class
        // keeps the two consistent.
        __isset.hasPosition = true;
        this._hasPosition = value;
      }
    }

    public Vector3D Position {
      get {
        return _position;
      }
      set {
        // A null Position is marked present here but is left out by Write and ToString because of
        // their null checks.
        __isset.position = true;
        this._position = value;
      }
    }

    public bool HasBlob {
      get {
        return _hasBlob;
      }
      set {
        // HasBlob is written whenever its flag is set, including when the value is false.
        __isset.hasBlob = true;
        this._hasBlob = value;
      }
    }

    public string MimeType {
      get {
        return _mimeType;
      }
      set {
        __isset.mimeType = true;
        this._mimeType = value;
      }
    }

    public string Filename {
      get {
        return _filename;
      }
      set {
        __isset.filename = true;
        this._filename = value;
      }
    }

    public bool HasThumbnail {
      get {
        return _hasThumbnail;
      }
      set {
        __isset.hasThumbnail = true;
        this._hasThumbnail = value;
      }
    }

    /// <summary>
    /// Public flags, so a caller can clear one to stop Write and ToString from emitting that field.
    /// Clearing a flag leaves the stored value unchanged.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool uuid;
      public bool name;
      public bool description;
      public bool creationTime;
      public bool modificationIndex;
      public bool hasPosition;
      public bool position;
      public bool hasBlob;
      public bool mimeType;
      public bool filename;
      public bool hasThumbnail;
    }

    /// <summary>
    /// A new Tag has all flags false, so Write emits a struct with only the Stop marker and
    /// ToString gives "Tag()".
    /// </summary>
    public Tag() {
    }

    /// <summary>
    /// Fills fields by id. Unknown ids and fields whose wire type does not match are skipped, so
    /// data from a peer with a different set of fields is tolerated. Flags are only set here, never
    /// cleared, so reading into a reused Tag keeps earlier fields that the new data lacks.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol iprot) {
      // Depth is raised before nested structs are read and lowered in finally, so the protocol's
      // recursion count is restored even when a read throws.
      iprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true) {
          field = iprot.ReadFieldBegin();
          // The Stop field ends the loop, and fields may arrive in any order before it.
          if (field.Type == Thrift.Protocol.TType.Stop) {
            break;
          }
          switch (field.ID) {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                Uuid = iprot.ReadString();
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
              if (field.Type == Thrift.Protocol.TType.String) {
                Description = iprot.ReadString();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A new object is created before reading, so an earlier CreationTime is replaced,
                // not merged into.
                CreationTime = new DateTime();
                CreationTime.Read(iprot);
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ModificationIndex = iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                HasPosition = iprot.ReadBool();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // Position is likewise replaced with a freshly read object.
                Position = new Vector3D();
                Position.Read(iprot);
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                HasBlob = iprot.ReadBool();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.String) {
                MimeType = iprot.ReadString();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.String) {
                Filename = iprot.ReadString();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                HasThumbnail = iprot.ReadBool();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default:
              // Skip consumes the whole value of the given wire type, so reading continues at the
              // next field.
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
    /// Writes fields in id order. Reference fields need both the flag and a non-null value, while
    /// value fields need only the flag.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Tag");
        oprot.WriteStructBegin(struc);
        // One TField instance is reused, and its name, type and id are overwritten before each
        // WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (Uuid != null && __isset.uuid) {
          field.Name = "uuid";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Uuid);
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
        if (Description != null && __isset.description) {
          field.Name = "description";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Description);
          oprot.WriteFieldEnd();
        }
        // CreationTime is written as a nested struct through its own Write, inside this field's
        // begin and end markers.
        if (CreationTime != null && __isset.creationTime) {
          field.Name = "creationTime";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          CreationTime.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (__isset.modificationIndex) {
          field.Name = "modificationIndex";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ModificationIndex);
          oprot.WriteFieldEnd();
        }
        if (__isset.hasPosition) {
          field.Name = "hasPosition";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(HasPosition);
          oprot.WriteFieldEnd();
        }
        if (Position != null && __isset.position) {
          field.Name = "position";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          Position.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (__isset.hasBlob) {
          field.Name = "hasBlob";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(HasBlob);
          oprot.WriteFieldEnd();
        }
        if (MimeType != null && __isset.mimeType) {
          field.Name = "mimeType";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(MimeType);
          oprot.WriteFieldEnd();
        }
        if (Filename != null && __isset.filename) {
          field.Name = "filename";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Filename);
          oprot.WriteFieldEnd();
        }
        if (__isset.hasThumbnail) {
          field.Name = "hasThumbnail";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(HasThumbnail);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is what ends the field loop in Read on the receiving side.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      } finally {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Lists only the fields that Write would emit, joined by ", ". For example, with Name "A" and
    /// ModificationIndex 3 set, the result is "Tag(Name: A, ModificationIndex: 3)".
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Tag(");
      // __first suppresses the separator before the first listed field and is cleared as soon as
      // one field is appended.
      bool __first = true;
      if (Uuid != null && __isset.uuid) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Uuid: ");
        __sb.Append(Uuid);
      }
      if (Name != null && __isset.name) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Name: ");
        __sb.Append(Name);
      }
      if (Description != null && __isset.description) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Description: ");
        __sb.Append(Description);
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
      if (__isset.hasPosition) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("HasPosition: ");
        __sb.Append(HasPosition);
      }
      if (Position != null && __isset.position) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Position: ");
        __sb.Append(Position== null ? "<null>" : Position.ToString());
      }
      if (__isset.hasBlob) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("HasBlob: ");
        __sb.Append(HasBlob);
      }
      if (MimeType != null && __isset.mimeType) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("MimeType: ");
        __sb.Append(MimeType);
      }
      if (Filename != null && __isset.filename) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Filename: ");
        __sb.Append(Filename);
      }
      if (__isset.hasThumbnail) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("HasThumbnail: ");
        __sb.Append(HasThumbnail);
      }
      // The closing parenthesis is appended even when no field is present.
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
