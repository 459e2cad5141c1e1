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
  /// Seven optional fields with IDs 1 to 7, each paired with a flag in __isset that its setter
  /// raises. Read sets only what arrives and never fails on an absent field. Write and ToString
  /// include a field only when its flag is up and, for reference-typed fields, its value is
  /// non-null.
  /// </summary>
  [Serializable]
  public class Project : TBase, TAbstractBase {
    /// <summary>
    /// Backing fields hold the values only. Whether a field counts as present is kept apart in
    /// __isset, so a 0 or null here does not by itself mean the field was never set.
    /// </summary>
    private string _id;
    private string _name;
    private string _description;
    private string _creator;
    private DateTime _creationDate;
    private int _numberOfStations;
    private long _size;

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

    public string Description {
      get {
        return _description;
      }
      set {
        __isset.description = true;
        this._description = value;
      }
    }

    public string Creator {
      get {
        return _creator;
      }
      set {
        __isset.creator = true;
        this._creator = value;
      }
    }

    public DateTime CreationDate {
      get {
        return _creationDate;
      }
      set {
        __isset.creationDate = true;
        this._creationDate = value;
      }
    }

    public int NumberOfStations {
      get {
        return _numberOfStations;
      }
      set {
        __isset.numberOfStations = true;
        this._numberOfStations = value;
      }
    }

    public long Size {
      get {
        return _size;
      }
      set {
        __isset.size = true;
        this._size = value;
      }
    }

    /// <summary>
    /// Public and mutable. Clearing a flag here makes Write and ToString leave that field out while
    /// its value stays in the backing field. Setting a property to null still raises its flag, but
    /// the null checks keep such a field off the wire.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      /// <summary>
      /// One flag per field, all false by default, so a new Project writes only the struct header
      /// and the stop marker.
      /// </summary>
      public bool id;
      public bool name;
      public bool description;
      public bool creator;
      public bool creationDate;
      public bool numberOfStations;
      public bool size;
    }

    public Project() {
    }

    /// <summary>
    /// A recognised ID is taken only when its wire type matches: string for 1 to 4, struct for 5,
    /// I32 for 6 and I64 for 7. A mismatched type is skipped and leaves the flag down, and unknown
    /// IDs are skipped too.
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
          // Dispatch goes by field ID, not by position, so fields may arrive in any order. A
          // repeated ID overwrites the earlier value, because the setter just assigns.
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
              if (field.Type == Thrift.Protocol.TType.String) {
                Description = iprot.ReadString();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                Creator = iprot.ReadString();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // The new instance is assigned first, which raises __isset.creationDate, and then
                // fills itself from the stream through its own Read.
                CreationDate = new DateTime();
                CreationDate.Read(iprot);
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                NumberOfStations = iprot.ReadI32();
              } else {
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Size = iprot.ReadI64();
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
    /// Fields go out in ID order, and an absent field costs nothing on the wire. A Project with
    /// only Name and Size set writes fields 2 and 7 and then the stop marker.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Project");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // String fields need both a non-null value and a raised flag. A Project whose Id was set
        // to null therefore writes no field 1.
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
        if (Description != null && __isset.description) {
          field.Name = "description";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Description);
          oprot.WriteFieldEnd();
        }
        if (Creator != null && __isset.creator) {
          field.Name = "creator";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Creator);
          oprot.WriteFieldEnd();
        }
        if (CreationDate != null && __isset.creationDate) {
          field.Name = "creationDate";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          CreationDate.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // NumberOfStations and Size are value types, so the flag alone decides. A flag raised by
        // assigning 0 still writes the 0.
        if (__isset.numberOfStations) {
          field.Name = "numberOfStations";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(NumberOfStations);
          oprot.WriteFieldEnd();
        }
        if (__isset.size) {
          field.Name = "size";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Size);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      } finally {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Uses the same conditions as Write, so the text lists exactly the fields that would be sent.
    /// Name "A" and Size 3 alone give "Project(Name: A, Size: 3)", with __first suppressing the
    /// separator before the first entry.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("Project(");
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
      if (Description != null && __isset.description) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Description: ");
        __sb.Append(Description);
      }
      if (Creator != null && __isset.creator) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Creator: ");
        __sb.Append(Creator);
      }
      if (CreationDate != null && __isset.creationDate) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("CreationDate: ");
        // The enclosing check already excludes null, so inside this block the text always comes
        // from CreationDate.ToString().
        __sb.Append(CreationDate== null ? "<null>" : CreationDate.ToString());
      }
      if (__isset.numberOfStations) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("NumberOfStations: ");
        __sb.Append(NumberOfStations);
      }
      if (__isset.size) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Size: ");
        __sb.Append(Size);
      }
      __sb.Append(")");
      return __sb.ToString();
    }

  }
}
