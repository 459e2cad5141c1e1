/*
 * Defines the request and reply structures for setting, reading and removing a setup's stored
 * pose, and how each is written to and read from a Thrift protocol. Each class keeps private
 * backing fields plus an Isset struct whose flags record which fields were assigned. Property
 * setters raise the flags, Write emits only flagged fields (strings only when also non-null), and
 * Read assigns through the setters so the flags reflect what arrived. Read and Write bracket their
 * work with recursion-depth increments that are released in finally blocks, and they skip unknown
 * or mistyped fields rather than rejecting them. Result structures send at most one outcome: Write
 * checks the flags in field-ID order and emits only the first one that is set.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using Thrift.Rpc;
using SessionHandle = System.Int64;
using InstanceHandle = System.Int64;
using ProjectId = System.String;
using SetupId = System.String;
using Pose = System.String;
namespace Thrift
{
  namespace Rpc
  {
    public partial class TransactionService 
    {
  /// <summary>
  /// Request payload for setting a pose: two 64-bit handles followed by three strings, numbered 1
  /// to 5 on the wire. A field counts as present only once its setter has run, so a freshly
  /// constructed instance writes an empty struct.
  /// </summary>
  [Serializable]
  public class Transaction_SetSetupPose_args : TBase
  {
    /// <summary>
    /// Backing fields hold the values, and presence is tracked separately in __isset because a long
    /// of 0 cannot show whether it was ever assigned.
    /// </summary>
    private long _sessionHandle;
    private long _instanceHandle;
    private string _projectId;
    private string _setupId;
    private string _pose;

    /// <summary>
    /// Public, so callers can inspect or clear presence directly; clearing a flag makes Write and
    /// ToString leave that field out without touching its value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool sessionHandle;
      public bool instanceHandle;
      public bool projectId;
      public bool setupId;
      public bool pose;
    }

    /// <summary>
    /// Leaves every flag false, so all five fields start absent.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Transaction_SetSetupPose_args() {
    }

    /// <summary>
    /// Each setter raises the matching flag before storing, even when the stored value is 0 or
    /// null; the getters never look at the flags.
    /// </summary>
    public long SessionHandle {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _sessionHandle;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.sessionHandle = true;
        this._sessionHandle = value;
      }
    }

    public long InstanceHandle {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _instanceHandle;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.instanceHandle = true;
        this._instanceHandle = value;
      }
    }

    public string ProjectId {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _projectId;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.projectId = true;
        this._projectId = value;
      }
    }

    public string SetupId {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _setupId;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.setupId = true;
        this._setupId = value;
      }
    }

    /// <summary>
    /// Carried as an opaque string; nothing here parses or checks its content.
    /// </summary>
    public string Pose {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _pose;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.pose = true;
        this._pose = value;
      }
    }

    /// <summary>
    /// Fills this object from the protocol by looping over fields until the Stop marker, assigning
    /// through the setters so each received field also raises its flag. Fields set before the call
    /// keep their values unless the stream carries a replacement.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Read (TProtocol iprot)
    {
      // Counts nesting against the protocol's depth limit; the finally block below undoes it even
      // when a read throws, so the counter of a reused protocol stays balanced.
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        // The returned struct header is not used, so no type name on the wire is compared with
        // this class.
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // The Stop marker ends the struct; without this check the loop would not terminate.
          if (field.Type == TType.Stop) { 
            break;
          }
          // Dispatch is by numeric field ID only; the field name plays no part in matching.
          switch (field.ID)
          {
            case 1:
              // A matching ID with a different wire type is skipped, not converted, so
              // SessionHandle keeps its prior value and its flag stays as it was.
              if (field.Type == TType.I64) {
                SessionHandle = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                InstanceHandle = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.String) {
                ProjectId = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.String) {
                SetupId = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.String) {
                Pose = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped so that a sender with extra fields can still be read; Skip
            // consumes the whole value, including nested structs.
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Closes every field, including skipped ones, so the protocol is positioned at the next
          // field header.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        // Runs whether the loop ends normally or by exception, pairing with the increment above.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Serialises flagged fields in ID order, followed by a Stop marker. A single TField is reused,
    /// and its name, type and ID are overwritten before each field.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Transaction_SetSetupPose_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // Numeric fields depend only on their flag, so a value of 0 that was set is still sent.
        if (__isset.sessionHandle) {
          field.Name = "sessionHandle";
          field.Type = TType.I64;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(SessionHandle);
          oprot.WriteFieldEnd();
        }
        if (__isset.instanceHandle) {
          field.Name = "instanceHandle";
          field.Type = TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(InstanceHandle);
          oprot.WriteFieldEnd();
        }
        // String fields need both the flag and a non-null value. Assigning null through the setter
        // raises the flag but writes nothing, so the reader leaves ProjectId absent.
        if (ProjectId != null && __isset.projectId) {
          field.Name = "projectId";
          field.Type = TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ProjectId);
          oprot.WriteFieldEnd();
        }
        if (SetupId != null && __isset.setupId) {
          field.Name = "setupId";
          field.Type = TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(SetupId);
          oprot.WriteFieldEnd();
        }
        // Pose follows the same rule: the flag plus a non-null value, otherwise field 5 is omitted
        // entirely.
        if (Pose != null && __isset.pose) {
          field.Name = "pose";
          field.Type = TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Pose);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is mandatory because Read on the other side loops until it sees one.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a debug string that lists only present fields, separated by commas. Example: with
    /// SessionHandle = 7 and Pose = "p" set and nothing else, the result is
    /// Transaction_SetSetupPose_args(SessionHandle: 7, Pose: p).
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString() {
      var __sb__ = new StringBuilder("Transaction_SetSetupPose_args(");
      // Tracks whether a separator is needed; only the first appended field omits the leading
      // comma.
      bool __first__ = true;
      if (__isset.sessionHandle) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("SessionHandle: ");
        __sb__.Append(SessionHandle);
      }
      if (__isset.instanceHandle) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("InstanceHandle: ");
        __sb__.Append(InstanceHandle);
      }
      if (ProjectId != null && __isset.projectId) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("ProjectId: ");
        __sb__.Append(ProjectId);
      }
      if (SetupId != null && __isset.setupId) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("SetupId: ");
        __sb__.Append(SetupId);
      }
      if (Pose != null && __isset.pose) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("Pose: ");
        __sb__.Append(Pose);
      }
      __sb__.Append(")");
      return __sb__.ToString();
    }

  }


  /// <summary>
  /// Reply for the set call. It has no success value, only the two error structs with IDs 1 and 2,
  /// so an empty struct means neither error was reported.
  /// </summary>
  [Serializable]
  public class Transaction_SetSetupPose_result : TBase
  {
    /// <summary>
    /// Error objects received in a reply; both start null.
    /// </summary>
    private InvalidHandleException _invalidHandle;
    private InvalidParameterException _invalidParameter;

    /// <summary>
    /// Each error slot has its own flag, which its setter raises even when null is assigned.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool invalidHandle;
      public bool invalidParameter;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Transaction_SetSetupPose_result() {
    }

    public InvalidHandleException InvalidHandle {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _invalidHandle;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.invalidHandle = true;
        this._invalidHandle = value;
      }
    }

    public InvalidParameterException InvalidParameter {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _invalidParameter;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.invalidParameter = true;
        this._invalidParameter = value;
      }
    }

    /// <summary>
    /// Reads the error structs nested at IDs 1 and 2. Each case creates a fresh exception object
    /// and lets it consume its own fields from the same stream.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Read (TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct) {
                // A new instance replaces any earlier one, so a repeated field ID keeps only the
                // last value read.
                InvalidHandle = new InvalidHandleException();
                InvalidHandle.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                InvalidParameter = new InvalidParameterException();
                InvalidParameter.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes at most one error, because the else-if chain stops at the first raised flag in ID
    /// order. Example: with both InvalidHandle and InvalidParameter assigned, only field 1 is sent,
    /// and the reader sees only the invalid-handle error.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Transaction_SetSetupPose_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();

        if (this.__isset.invalidHandle) {
          // If the invalidHandle flag is set but the object is null, this branch writes nothing,
          // and the else-if keeps InvalidParameter from being written, which leaves an empty
          // struct.
          if (InvalidHandle != null) {
            field.Name = "InvalidHandle";
            field.Type = TType.Struct;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            InvalidHandle.Write(oprot);
            oprot.WriteFieldEnd();
          }
        } else if (this.__isset.invalidParameter) {
          if (InvalidParameter != null) {
            field.Name = "InvalidParameter";
            field.Type = TType.Struct;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            InvalidParameter.Write(oprot);
            oprot.WriteFieldEnd();
          }
        }
        // An empty field list still ends with Stop so that the reader terminates.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Unlike Write, this lists every present error, so two assigned errors both appear here even
    /// though only one would be serialised.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString() {
      var __sb__ = new StringBuilder("Transaction_SetSetupPose_result(");
      bool __first__ = true;
      // A flagged but null error is omitted here as well, in line with Write's null check.
      if (InvalidHandle != null && __isset.invalidHandle) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("InvalidHandle: ");
        __sb__.Append(InvalidHandle== null ? "<null>" : InvalidHandle.ToString());
      }
      if (InvalidParameter != null && __isset.invalidParameter) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("InvalidParameter: ");
        __sb__.Append(InvalidParameter== null ? "<null>" : InvalidParameter.ToString());
      }
      __sb__.Append(")");
      return __sb__.ToString();
    }

  }

  public partial class Transaction_GetSetupPose_result : TBase
  {
    /// <summary>
    /// Presence flags for the get reply, in wire order: success at ID 0, then the three error slots
    /// at IDs 1 to 3.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool success;
      public bool invalidHandle;
      public bool invalidParameter;
      public bool resourceMissingError;
    }

    /// <summary>
    /// Starts with every flag false, which is a reply carrying no outcome.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Transaction_GetSetupPose_result() {
    }

    /// <summary>
    /// Error slot for field 3. The setter raises its flag even for null, which Write then treats as
    /// set while sending nothing.
    /// </summary>
    public ResourceMissingError ResourceMissingError {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _resourceMissingError;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.resourceMissingError = true;
        this._resourceMissingError = value;
      }
    }

    /// <summary>
    /// Reads the pose string at field 0 and the error structs at IDs 1 to 3, assigning through the
    /// setters so each flag reflects what arrived.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Read (TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            // Field 0 is the success value. It is a plain string, so a received empty string still
            // counts as present.
            case 0:
              if (field.Type == TType.String) {
                Success = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 1:
              if (field.Type == TType.Struct) {
                InvalidHandle = new InvalidHandleException();
                InvalidHandle.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                InvalidParameter = new InvalidParameterException();
                InvalidParameter.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct) {
                // Field 3 carries the missing-resource error object, which reads its own fields
                // from the stream.
                ResourceMissingError = new ResourceMissingError();
                ResourceMissingError.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Sends at most one outcome, checked in the order success, invalid handle, invalid parameter,
    /// missing resource. Example: with Success = "p" and ResourceMissingError both set, only field
    /// 0 is written.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Transaction_GetSetupPose_result");
        oprot.WriteStructBegin(struc);
        TField field = new TField();

        if (this.__isset.success) {
          // A flagged but null Success writes nothing and also blocks the error branches, since
          // they are else-if alternatives.
          if (Success != null) {
            field.Name = "Success";
            field.Type = TType.String;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(Success);
            oprot.WriteFieldEnd();
          }
        } else if (this.__isset.invalidHandle) {
          if (InvalidHandle != null) {
            field.Name = "InvalidHandle";
            field.Type = TType.Struct;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            InvalidHandle.Write(oprot);
            oprot.WriteFieldEnd();
          }
        } else if (this.__isset.invalidParameter) {
          if (InvalidParameter != null) {
            field.Name = "InvalidParameter";
            field.Type = TType.Struct;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            InvalidParameter.Write(oprot);
            oprot.WriteFieldEnd();
          }
        } else if (this.__isset.resourceMissingError) {
          // Field 3 is reached only when the success flag and both other error flags are clear.
          if (ResourceMissingError != null) {
            field.Name = "ResourceMissingError";
            field.Type = TType.Struct;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            ResourceMissingError.Write(oprot);
            oprot.WriteFieldEnd();
          }
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Lists every present outcome, so it can show more than Write would send.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString() {
      var __sb__ = new StringBuilder("Transaction_GetSetupPose_result(");
      bool __first__ = true;
      if (Success != null && __isset.success) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("Success: ");
        __sb__.Append(Success);
      }
      if (InvalidHandle != null && __isset.invalidHandle) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("InvalidHandle: ");
        __sb__.Append(InvalidHandle== null ? "<null>" : InvalidHandle.ToString());
      }
      if (InvalidParameter != null && __isset.invalidParameter) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("InvalidParameter: ");
        __sb__.Append(InvalidParameter== null ? "<null>" : InvalidParameter.ToString());
      }
      if (ResourceMissingError != null && __isset.resourceMissingError) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("ResourceMissingError: ");
        __sb__.Append(ResourceMissingError== null ? "<null>" : ResourceMissingError.ToString());
      }
      __sb__.Append(")");
      return __sb__.ToString();
    }

  }


  /// <summary>
  /// Request for removing a pose: the same four identifiers as the set request, with IDs 1 to 4,
  /// and no pose string.
  /// </summary>
  [Serializable]
  public class Transaction_RemoveSetupPose_args : TBase
  {
    private long _sessionHandle;
    private long _instanceHandle;
    private string _projectId;
    private string _setupId;

    /// <summary>
    /// The flags are raised only by the setters, which Read also uses.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool sessionHandle;
      public bool instanceHandle;
      public bool projectId;
      public bool setupId;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Transaction_RemoveSetupPose_args() {
    }

    /// <summary>
    /// The setter marks presence even for 0, so Write sends the handle whenever it was assigned.
    /// </summary>
    public long SessionHandle {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _sessionHandle;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.sessionHandle = true;
        this._sessionHandle = value;
      }
    }

    public long InstanceHandle {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _instanceHandle;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.instanceHandle = true;
        this._instanceHandle = value;
      }
    }

    public string ProjectId {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _projectId;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.projectId = true;
        this._projectId = value;
      }
    }

    public string SetupId {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _setupId;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.setupId = true;
        this._setupId = value;
      }
    }

    /// <summary>
    /// Same reading loop as the set request, stopping at Stop. A field 5 sent here falls to the
    /// default case and is skipped.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Read (TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I64) {
                SessionHandle = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                InstanceHandle = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.String) {
                ProjectId = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.String) {
                SetupId = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Field 0 and every ID above 4 end up here and are discarded.
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes each handle whenever its flag is set, and each string only when flagged and non-null,
    /// then the Stop marker.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Transaction_RemoveSetupPose_args");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.sessionHandle) {
          field.Name = "sessionHandle";
          field.Type = TType.I64;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(SessionHandle);
          oprot.WriteFieldEnd();
        }
        if (__isset.instanceHandle) {
          field.Name = "instanceHandle";
          field.Type = TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(InstanceHandle);
          oprot.WriteFieldEnd();
        }
        // A null ProjectId is omitted even if its flag is set.
        if (ProjectId != null && __isset.projectId) {
          field.Name = "projectId";
          field.Type = TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ProjectId);
          oprot.WriteFieldEnd();
        }
        if (SetupId != null && __isset.setupId) {
          field.Name = "setupId";
          field.Type = TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(SetupId);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Example: with only SetupId = "s" set, this produces
    /// Transaction_RemoveSetupPose_args(SetupId: s).
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString() {
      var __sb__ = new StringBuilder("Transaction_RemoveSetupPose_args(");
      bool __first__ = true;
      if (__isset.sessionHandle) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("SessionHandle: ");
        __sb__.Append(SessionHandle);
      }
      if (__isset.instanceHandle) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("InstanceHandle: ");
        __sb__.Append(InstanceHandle);
      }
      if (ProjectId != null && __isset.projectId) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("ProjectId: ");
        __sb__.Append(ProjectId);
      }
      if (SetupId != null && __isset.setupId) {
        if(!__first__) { __sb__.Append(", "); }
        __first__ = false;
        __sb__.Append("SetupId: ");
        __sb__.Append(SetupId);
      }
      __sb__.Append(")");
      return __sb__.ToString();
    }

  }


  [Serializable]
  public partial class Transaction_RemoveSetupPose_result : TBase
  {
    /// <summary>
    /// Three error slots with IDs 1 to 3, each paired with a flag in __isset that its setter
    /// raises.
    /// </summary>
    private InvalidHandleException _invalidHandle;
    private InvalidParameterException _invalidParameter;
    private ResourceMissingError _resourceMissingError;

    /// <summary>
    /// Presence flags for the three error slots, raised by the setters below.
    /// </summary>
    public Isset __isset;

    /// <summary>
    /// Starts with all error slots absent.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Transaction_RemoveSetupPose_result() {
    }

    public InvalidHandleException InvalidHandle {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _invalidHandle;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.invalidHandle = true;
        this._invalidHandle = value;
      }
    }

    public InvalidParameterException InvalidParameter {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _invalidParameter;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.invalidParameter = true;
        this._invalidParameter = value;
      }
    }

    public ResourceMissingError ResourceMissingError {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _resourceMissingError;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        __isset.resourceMissingError = true;
        this._resourceMissingError = value;
      }
    }

    /// <summary>
    /// Reads up to three nested error structs. Each matching field builds a new object and
    /// delegates the nested read to it, while unknown or mistyped fields are skipped.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Read (TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          // Each header gives a type and an ID, and a Stop type ends the loop.
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct) {
                InvalidHandle = new InvalidHandleException();
                InvalidHandle.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                InvalidParameter = new InvalidParameterException();
                InvalidParameter.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct) {
                // A repeated field 3 replaces the earlier object, keeping only the last one.
                ResourceMissingError = new ResourceMissingError();
                ResourceMissingError.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Every field, whether read or skipped, is closed before the next header is read.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        // Released in finally so a failed read does not leave the depth counter raised.
        iprot.DecrementRecursionDepth();
      }
    }
  }
}
}

}
