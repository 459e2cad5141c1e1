/*
 * Defines the request and reply structures for three link calls of TransactionService and converts
 * them to and from a Thrift TProtocol stream. Each args or result class keeps private fields plus
 * a nested Isset struct of flags, and every property setter raises its field's flag. Read, Write
 * and ToString all consult those flags to decide which fields are present. Read fills an object
 * field by field until the Stop marker, Write emits only flagged fields in ascending id order and
 * then Stop, and both bracket their work with the protocol's recursion-depth counter. Each result
 * class writes at most one outcome: a Link in field 0 or one of its exception structs.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift.Rpc {
  public partial class TransactionService {
    public partial class Transaction_GetLink_args : TBase, Thrift.Protocol.TAbstractBase
    {
      /// <summary>
      /// Field 2 on the wire. The setter raises the flag on any assignment, so a handle set to 0 is
      /// still sent, while a handle never assigned is left out of the message entirely.
      /// </summary>
      public long InstanceHandle
      {
        // NoInlining stops the JIT from inlining these accessors, so every property access stays a
        // real call; the attribute does not change what the accessors return or store.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _instanceHandle;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.instanceHandle = true;
          this._instanceHandle = value;
        }
      }

      /// <summary>
      /// Field 3. Assigning null still raises the flag, but Write and ToString also require a
      /// non-null value, so for example ProjectId = null leaves field 3 out of the encoded struct.
      /// </summary>
      public string ProjectId
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _projectId;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.projectId = true;
          this._projectId = value;
        }
      }

      /// <summary>
      /// Field 4, with the same null and flag rule as ProjectId.
      /// </summary>
      public string FromSetupId
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _fromSetupId;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.fromSetupId = true;
          this._fromSetupId = value;
        }
      }

      /// <summary>
      /// Field 5, with the same null and flag rule as ProjectId.
      /// </summary>
      public string ToSetupId
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _toSetupId;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.toSetupId = true;
          this._toSetupId = value;
        }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public Transaction_GetLink_args()
      {
      }

      /// <summary>
      /// One flag per field. All flags start false because bool defaults to false. Setters only
      /// raise flags and Read never lowers one, so an instance reused for a second Read keeps the
      /// flags from the first.
      /// </summary>
      [System.Serializable]
      public struct Isset {
        /// <summary>
        /// Gates field 1 in Write and ToString; it is raised whenever SessionHandle is assigned,
        /// including by Read.
        /// </summary>
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
        public bool fromSetupId;
        public bool toSetupId;
      }


      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Read (Thrift.Protocol.TProtocol iprot)
      {
        // Raising the depth counter before reading lets the protocol track nesting. The finally
        // block lowers it again even when a read throws, so the counter stays balanced for the
        // next message.
        iprot.IncrementRecursionDepth();
        try
        {
          TField field;
          iprot.ReadStructBegin();
          // Fields may arrive in any order because each one is dispatched by its ID. The loop ends
          // only at the Stop marker.
          while (true)
          {
            field = iprot.ReadFieldBegin();
            // A Stop field carries no payload, so the loop leaves before ReadFieldEnd.
            if (field.Type == TType.Stop) { 
              break;
            }
            // The ID chooses the target property, and the type check guards the read. For example,
            // an id 3 that arrives as I32 is skipped rather than misread, and ProjectId keeps
            // whatever value and flag it had before.
            switch (field.ID)
            {
              case 1:
                if (field.Type == TType.I64) {
                  // Storing through the property raises the flag, so writing back a just-read
                  // object re-sends exactly the fields that were received, apart from null
                  // strings.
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
                  FromSetupId = iprot.ReadString();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 5:
                if (field.Type == TType.String) {
                  ToSetupId = iprot.ReadString();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              // Unknown IDs are skipped whole, so a message carrying extra fields can still be
              // read.
              default: 
                TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            // Called after every field, including skipped ones, so the protocol can close each
            // field frame before the next header.
            iprot.ReadFieldEnd();
          }
          // Reached only after Stop. If a read throws, this call is bypassed, but the finally
          // block still runs.
          iprot.ReadStructEnd();
        }
        finally
        {
          iprot.DecrementRecursionDepth();
        }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          // The struct name goes to WriteStructBegin. The fields below are written in ascending id
          // order.
          TStruct struc = new TStruct("Transaction_GetLink_args");
          oprot.WriteStructBegin(struc);
          // A single TField is reused. Each block overwrites Name, Type and ID before calling
          // WriteFieldBegin, so no value leaks from one field into the next.
          TField field = new TField();
          // I64 fields are gated only by their flag. For example, if only InstanceHandle = 7 is
          // set, the output is field 2 (I64 7) followed by Stop.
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
          // String fields need both a non-null value and a raised flag. With FromSetupId = "a" and
          // InstanceHandle = 7 set, the output is field 2, then field 4, then Stop.
          if ((ProjectId != null) && __isset.projectId) {
            field.Name = "projectId";
            field.Type = TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ProjectId);
            oprot.WriteFieldEnd();
          }
          if ((FromSetupId != null) && __isset.fromSetupId) {
            field.Name = "fromSetupId";
            field.Type = TType.String;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(FromSetupId);
            oprot.WriteFieldEnd();
          }
          if ((ToSetupId != null) && __isset.toSetupId) {
            field.Name = "toSetupId";
            field.Type = TType.String;
            field.ID = 5;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ToSetupId);
            oprot.WriteFieldEnd();
          }
          // The Stop marker ends the struct; a reader's field loop depends on it to terminate.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override string ToString() {
        // The output lists only present fields, using the same tests as Write. For example, with
        // InstanceHandle = 7 and ProjectId = "p" the result is
        // Transaction_GetLink_args(InstanceHandle: 7, ProjectId: p).
        StringBuilder __sb = new StringBuilder("Transaction_GetLink_args(");
        bool __first = true;
        if (__isset.sessionHandle) {
          // __first suppresses the separator before the first printed field, so commas appear only
          // between entries.
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("SessionHandle: ");
          __sb.Append(SessionHandle);
        }
        if (__isset.instanceHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InstanceHandle: ");
          __sb.Append(InstanceHandle);
        }
        if ((ProjectId != null) && __isset.projectId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ProjectId: ");
          __sb.Append(ProjectId);
        }
        if ((FromSetupId != null) && __isset.fromSetupId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("FromSetupId: ");
          __sb.Append(FromSetupId);
        }
        if ((ToSetupId != null) && __isset.toSetupId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ToSetupId: ");
          __sb.Append(ToSetupId);
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }

    /// <summary>
    /// The reply for the GetLink call. It holds either a Link result in field 0 or one of three
    /// exception structs in fields 1 to 3.
    /// </summary>
    [Serializable]
    public class Transaction_GetLink_result : TBase, Thrift.Protocol.TAbstractBase
    {
      private Link _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;
      private ResourceMissingError _resourceMissingError;
      /// <summary>
      /// Public flags for the four outcomes. Write uses them to choose which single outcome to
      /// emit.
      /// </summary>
      public TransactionService.Transaction_GetLink_result.Isset __isset;

      public Link Success
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _success;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          // Raises the success flag even for a null Link; Write then checks for null separately.
          __isset.success = true;
          this._success = value;
        }
      }

      public InvalidHandleException InvalidHandle
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _invalidHandle;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.invalidHandle = true;
          this._invalidHandle = value;
        }
      }

      public InvalidParameterException InvalidParameter
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _invalidParameter;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.invalidParameter = true;
          this._invalidParameter = value;
        }
      }

      public ResourceMissingError ResourceMissingError
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _resourceMissingError;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.resourceMissingError = true;
          this._resourceMissingError = value;
        }
      }

      /// <summary>
      /// A fresh instance has every field null and every flag false, so writing it emits only Stop.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public Transaction_GetLink_result()
      {
      }

      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
        public bool resourceMissingError;
      }

      /// <summary>
      /// Every field is a struct. For each one, the matching branch creates a new instance and lets
      /// it read its own fields, which nests another depth increment inside this one.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Read (Thrift.Protocol.TProtocol iprot)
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
              // Id 0 carries the successful Link; ids 1 to 3 carry the exceptions.
              case 0:
                if (field.Type == TType.Struct) {
                  // A repeated field 0 replaces the earlier Link with a newly read one. If several
                  // different ids arrive, all of their flags end up raised.
                  Success = new Link();
                  Success.Read(iprot);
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
            // Called after each field, whether it was read or skipped.
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        }
        finally
        {
          iprot.DecrementRecursionDepth();
        }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_GetLink_result");
          oprot.WriteStructBegin(struc);
          TField field = new TField();

          // The else-if chain writes at most one field, in the order success, invalidHandle,
          // invalidParameter, resourceMissingError. For example, if both success and invalidHandle
          // are flagged, only field 0 is written. A flagged branch whose value is null writes no
          // field and does not fall through to the later branches.
          if (this.__isset.success) {
            if (Success != null) {
              // The Read methods here dispatch only on ID and Type, so the capitalised Name text
              // has no effect on reading.
              field.Name = "Success";
              field.Type = TType.Struct;
              field.ID = 0;
              oprot.WriteFieldBegin(field);
              Success.Write(oprot);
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
            if (ResourceMissingError != null) {
              field.Name = "ResourceMissingError";
              field.Type = TType.Struct;
              field.ID = 3;
              oprot.WriteFieldBegin(field);
              ResourceMissingError.Write(oprot);
              oprot.WriteFieldEnd();
            }
          }
          // Stop is written even when no outcome field was emitted, which gives an empty but
          // well-formed struct.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Unlike Write, this lists every flagged, non-null outcome, not only the first by
      /// precedence.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder __sb = new StringBuilder("Transaction_GetLink_result(");
        bool __first = true;
        if (Success != null && __isset.success) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Success: ");
          __sb.Append(Success== null ? "<null>" : Success.ToString());
        }
        if (InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(InvalidHandle== null ? "<null>" : InvalidHandle.ToString());
        }
        if (InvalidParameter != null && __isset.invalidParameter) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidParameter: ");
          __sb.Append(InvalidParameter== null ? "<null>" : InvalidParameter.ToString());
        }
        if (ResourceMissingError != null && __isset.resourceMissingError) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ResourceMissingError: ");
          __sb.Append(ResourceMissingError== null ? "<null>" : ResourceMissingError.ToString());
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }

    /// <summary>
    /// Request structure with the same five fields as the GetLink arguments, plus an int Type field
    /// carried as I32 with id 6.
    /// </summary>
    [Serializable]
    public class Transaction_AddLink_args : TBase, Thrift.Protocol.TAbstractBase
    {
      private long _sessionHandle;
      private long _instanceHandle;
      private string _projectId;
      private string _fromSetupId;
      private string _toSetupId;
      /// <summary>
      /// Backing field for Type. It is read and written as I32, so it holds any 32-bit value as it
      /// arrives.
      /// </summary>
      private int _type;
      public TransactionService.Transaction_AddLink_args.Isset __isset;

      public long SessionHandle
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _sessionHandle;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      public long InstanceHandle
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _instanceHandle;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.instanceHandle = true;
          this._instanceHandle = value;
        }
      }

      public string ProjectId
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _projectId;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.projectId = true;
          this._projectId = value;
        }
      }

      public string FromSetupId
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _fromSetupId;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.fromSetupId = true;
          this._fromSetupId = value;
        }
      }

      public string ToSetupId
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _toSetupId;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.toSetupId = true;
          this._toSetupId = value;
        }
      }

      /// <summary>
      /// The setter raises __isset.type, so Write sends field 6 even when Type is 0.
      /// </summary>
      public int Type
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _type;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.type = true;
          this._type = value;
        }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public Transaction_AddLink_args()
      {
      }

      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
        public bool fromSetupId;
        public bool toSetupId;
        public bool type;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Read (Thrift.Protocol.TProtocol iprot)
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
                  FromSetupId = iprot.ReadString();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 5:
                if (field.Type == TType.String) {
                  ToSetupId = iprot.ReadString();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              // Id 6 is accepted only as I32; any other wire type is skipped, and Type keeps its
              // previous value.
              case 6:
                if (field.Type == TType.I32) {
                  Type = iprot.ReadI32();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              default: 
                TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            // Closes every field frame, including those for skipped or unknown ids.
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        }
        finally
        {
          iprot.DecrementRecursionDepth();
        }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_AddLink_args");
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
          if ((ProjectId != null) && __isset.projectId) {
            field.Name = "projectId";
            field.Type = TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ProjectId);
            oprot.WriteFieldEnd();
          }
          if ((FromSetupId != null) && __isset.fromSetupId) {
            field.Name = "fromSetupId";
            field.Type = TType.String;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(FromSetupId);
            oprot.WriteFieldEnd();
          }
          if ((ToSetupId != null) && __isset.toSetupId) {
            field.Name = "toSetupId";
            field.Type = TType.String;
            field.ID = 5;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ToSetupId);
            oprot.WriteFieldEnd();
          }
          // Like the handles, this value field is gated only by its flag, with no null test.
          if (__isset.type) {
            field.Name = "type";
            field.Type = TType.I32;
            field.ID = 6;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(Type);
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
      /// For example, with SessionHandle = 1 and Type = 0 set, this yields
      /// Transaction_AddLink_args(SessionHandle: 1, Type: 0).
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder __sb = new StringBuilder("Transaction_AddLink_args(");
        bool __first = true;
        if (__isset.sessionHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("SessionHandle: ");
          __sb.Append(SessionHandle);
        }
        if (__isset.instanceHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InstanceHandle: ");
          __sb.Append(InstanceHandle);
        }
        if ((ProjectId != null) && __isset.projectId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ProjectId: ");
          __sb.Append(ProjectId);
        }
        if ((FromSetupId != null) && __isset.fromSetupId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("FromSetupId: ");
          __sb.Append(FromSetupId);
        }
        if ((ToSetupId != null) && __isset.toSetupId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ToSetupId: ");
          __sb.Append(ToSetupId);
        }
        if (__isset.type) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Type: ");
          __sb.Append(Type);
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }

    /// <summary>
    /// The reply for AddLink has no success field, only two exception slots. A reply in which
    /// neither is flagged is written as an empty struct containing only Stop.
    /// </summary>
    [Serializable]
    public class Transaction_AddLink_result : TBase, Thrift.Protocol.TAbstractBase
    {
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;
      /// <summary>
      /// Public flags for the two exception slots. They decide which slot Write emits.
      /// </summary>
      public TransactionService.Transaction_AddLink_result.Isset __isset;

      public InvalidHandleException InvalidHandle
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _invalidHandle;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.invalidHandle = true;
          this._invalidHandle = value;
        }
      }

      public InvalidParameterException InvalidParameter
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _invalidParameter;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.invalidParameter = true;
          this._invalidParameter = value;
        }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public Transaction_AddLink_result()
      {
      }

      [Serializable]
      public struct Isset {
        public bool invalidHandle;
        public bool invalidParameter;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Read (Thrift.Protocol.TProtocol iprot)
      {
        // Same pattern as the other readers: the counter is raised here and lowered in the finally
        // block.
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
              // Each exception struct reads its own fields from the stream, nesting deeper in the
              // recursion count.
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

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_AddLink_result");
          oprot.WriteStructBegin(struc);
          TField field = new TField();

          // If both flags are raised, only InvalidHandle (field 1) is written. If InvalidHandle is
          // flagged but null, nothing is written, even when InvalidParameter is set.
          if (this.__isset.invalidHandle) {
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
          // Stop closes the reply regardless of which branch ran.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder __sb = new StringBuilder("Transaction_AddLink_result(");
        bool __first = true;
        // The null test and the flag test together decide whether an entry is printed.
        if (InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(InvalidHandle== null ? "<null>" : InvalidHandle.ToString());
        }
        if (InvalidParameter != null && __isset.invalidParameter) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidParameter: ");
          __sb.Append(InvalidParameter== null ? "<null>" : InvalidParameter.ToString());
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }

    [Serializable]
    public partial class Transaction_DeleteLink_args : TBase, Thrift.Protocol.TAbstractBase
    {
      /// <summary>
      /// Backing fields for the two handles. They are assigned through the properties below, which
      /// also raise their flags.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;
      /// <summary>
      /// The three string backing fields start out null until they are assigned.
      /// </summary>
      private string _projectId;
      private string _fromSetupId;
      private string _toSetupId;
      /// <summary>
      /// Public flag struct for this class. Each property setter raises its own flag.
      /// </summary>
      public TransactionService.Transaction_DeleteLink_args.Isset __isset;

      /// <summary>
      /// The setter marks the handle as present before storing it, so assigning 0 still counts as
      /// set.
      /// </summary>
      public long SessionHandle
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _sessionHandle;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      /// <summary>
      /// Follows the same rule as SessionHandle: any assignment raises __isset.instanceHandle.
      /// </summary>
      public long InstanceHandle
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _instanceHandle;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.instanceHandle = true;
          this._instanceHandle = value;
        }
      }
    }
  }
}
