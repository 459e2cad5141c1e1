/*
 * Carries the arguments and replies of three remote calls on a station setup across a Thrift
 * protocol: each args class holds two 64-bit handles and two string identifiers, and each result
 * class holds one return value or one of two error structs. Every property setter also sets a
 * matching flag in a per-instance Isset struct. Those flags, not the stored values, decide what
 * Write puts on the wire and what ToString prints. Read and Write match fields by numeric ID and
 * wire type, skip anything unexpected, and bracket their work with the protocol's recursion-depth
 * counter.
 */
#pragma warning disable 1591

namespace Thrift.Rpc
{
  using System;

  public partial class TransactionService {
    [Serializable]
    public partial class Transaction_GetSetupMethod_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      /// <summary>
      /// Backing fields for the four request values; on the wire they are field IDs 1 and 2 as
      /// 64-bit integers and IDs 3 and 4 as strings.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;
      private string _projectId;
      private string _setupId;

      /// <summary>
      /// One flag per field, set to true by the matching property setter and therefore also by
      /// Read; a fresh instance has all four false, so nothing is written until a property is
      /// assigned.
      /// </summary>
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
        public bool setupId;
      }

      /// <summary>
      /// Public and mutable, so a caller can clear a flag to keep a field out of Write and ToString
      /// while its value stays stored.
      /// </summary>
      public Isset __isset;
      /// <summary>
      /// Assigning any value, including 0, marks the field as set; a handle of 0 that was assigned
      /// is therefore written, while one never assigned is left out.
      /// </summary>
      public long SessionHandle {
        get {
          return _sessionHandle;
        }
        set { 
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      public long InstanceHandle {
        get {
          return _instanceHandle;
        }
        set { 
          __isset.instanceHandle = true;
          this._instanceHandle = value;
        }
      }

      /// <summary>
      /// Assigning null still sets the flag, but Write and ToString also test for null, so a null
      /// ProjectId is never sent or printed.
      /// </summary>
      public string ProjectId {
        get {
          return _projectId;
        }
        set { 
          __isset.projectId = true;
          this._projectId = value;
        }
      }

      /// <summary>
      /// Field ID 4; like ProjectId, a null value leaves the flag set but the field unwritten.
      /// </summary>
      public string SetupId {
        get {
          return _setupId;
        }
        set { 
          __isset.setupId = true;
          this._setupId = value;
        }
      }

      /// <summary>
      /// Leaves every value at its default and every Isset flag false.
      /// </summary>
      public Transaction_GetSetupMethod_args() {
      }

      /// <summary>
      /// Consumes one struct from the protocol, filling values through the property setters so each
      /// field found also gets its Isset flag; flags for fields absent from the stream are not
      /// cleared, so reading into a reused instance keeps its earlier values.
      /// </summary>
      public void Read (Thrift.Protocol.TProtocol iprot)
      {
        // Paired with the decrement in the finally block so the protocol's depth count returns to
        // its prior value even when reading throws.
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          // Runs until the Stop marker; field order on the wire does not matter because each field
          // is matched by its ID.
          while (true)
          {
            field = iprot.ReadFieldBegin();
            // A Stop field carries no ID or payload, so this check must come before the switch.
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            // The IDs here must agree with the IDs Write assigns, 1 to 4, or values land in the
            // wrong property or are dropped.
            switch (field.ID)
            {
              case 1:
                // A known ID with an unexpected type is skipped rather than read; for example, ID
                // 1 arriving as a string leaves SessionHandle at 0 with its flag false.
                if (field.Type == Thrift.Protocol.TType.I64) {
                  SessionHandle = iprot.ReadI64();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == Thrift.Protocol.TType.I64) {
                  InstanceHandle = iprot.ReadI64();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 3:
                if (field.Type == Thrift.Protocol.TType.String) {
                  ProjectId = iprot.ReadString();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 4:
                if (field.Type == Thrift.Protocol.TType.String) {
                  SetupId = iprot.ReadString();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              // Unknown IDs, such as a field 9 sent by a peer with a wider struct, are skipped
              // whole so the stream stays aligned for the next field.
              default: 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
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
      /// Emits only flagged fields, in ID order 1 to 4, then the Stop marker; one TField instance
      /// is reused, with its name, type and ID overwritten before each field.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_GetSetupMethod_args");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (__isset.sessionHandle) {
            field.Name = "sessionHandle";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(SessionHandle);
            oprot.WriteFieldEnd();
          }
          if (__isset.instanceHandle) {
            field.Name = "instanceHandle";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(InstanceHandle);
            oprot.WriteFieldEnd();
          }
          // A string field needs both its flag and a non-null value; if either is missing, ID 3 is
          // left out of the stream.
          if (ProjectId != null && __isset.projectId) {
            field.Name = "projectId";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ProjectId);
            oprot.WriteFieldEnd();
          }
          if (SetupId != null && __isset.setupId) {
            field.Name = "setupId";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(SetupId);
            oprot.WriteFieldEnd();
          }
          // The Stop marker ends the struct for the reader's loop; without it, Read would keep
          // consuming bytes past this struct.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Lists only flagged fields, with a comma separator before every field after the first; for
      /// example, SessionHandle 7 and SetupId S1 set give
      /// Transaction_GetSetupMethod_args(SessionHandle: 7, SetupId: S1), and nothing set gives
      /// Transaction_GetSetupMethod_args().
      /// </summary>
      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_GetSetupMethod_args(");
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
        if (ProjectId != null && __isset.projectId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ProjectId: ");
          __sb.Append(ProjectId);
        }
        if (SetupId != null && __isset.setupId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("SetupId: ");
          __sb.Append(SetupId);
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class Transaction_GetSetupMethod_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      /// <summary>
      /// Reply to the setup-method query: an int result as field 0, an InvalidHandleException as
      /// field 1, or an InvalidParameterException as field 2.
      /// </summary>
      private int _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;

      /// <summary>
      /// Flags mark which of the three outcomes holds; more than one may be set on an instance, but
      /// Write sends at most one.
      /// </summary>
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
      }

      public Isset __isset;
      /// <summary>
      /// Setting Success marks the reply as successful, which gives it priority over any error in
      /// Write.
      /// </summary>
      public int Success {
        get {
          return _success;
        }
        set { 
          __isset.success = true;
          this._success = value;
        }
      }

      public InvalidHandleException InvalidHandle {
        get {
          return _invalidHandle;
        }
        set { 
          __isset.invalidHandle = true;
          this._invalidHandle = value;
        }
      }

      public InvalidParameterException InvalidParameter {
        get {
          return _invalidParameter;
        }
        set { 
          __isset.invalidParameter = true;
          this._invalidParameter = value;
        }
      }

      /// <summary>
      /// All three flags start false, so a result written straight after construction holds only
      /// the Stop marker.
      /// </summary>
      public Transaction_GetSetupMethod_result() {
      }

      /// <summary>
      /// Reads whichever outcome fields arrive; an error field is built as a new exception instance
      /// that reads its own nested struct from the same protocol.
      /// </summary>
      public void Read (Thrift.Protocol.TProtocol iprot)
      {
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            switch (field.ID)
            {
              // Field 0 carries the return value, while the error structs take IDs 1 and 2.
              case 0:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  Success = iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 1:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  // The property is assigned before its Read, so the invalidHandle flag is already
                  // set even if the nested Read throws partway through.
                  InvalidHandle = new InvalidHandleException();
                  InvalidHandle.Read(iprot);
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  InvalidParameter = new InvalidParameterException();
                  InvalidParameter.Read(iprot);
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
        }
        finally
        {
          iprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Writes a single outcome, chosen in the order success, invalid handle, invalid parameter;
      /// for example, with Success set to 3 and InvalidHandle also set, only field 0 holding 3 goes
      /// out.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_GetSetupMethod_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();

          // Only the flag is tested, so a Success of 0 that was assigned still counts as a
          // successful reply.
          if (this.__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(Success);
            oprot.WriteFieldEnd();
          } else if (this.__isset.invalidHandle) {
            // An error that is flagged but null writes no field at all, leaving a struct that
            // holds only the Stop marker.
            if (InvalidHandle != null && __isset.invalidHandle) {
              field.Name = "InvalidHandle";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              InvalidHandle.Write(oprot);
              oprot.WriteFieldEnd();
            }
          } else if (this.__isset.invalidParameter) {
            if (InvalidParameter != null && __isset.invalidParameter) {
              field.Name = "InvalidParameter";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              InvalidParameter.Write(oprot);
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
      /// Unlike Write, this prints every flagged outcome, so an instance with both Success and an
      /// error set shows both.
      /// </summary>
      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_GetSetupMethod_result(");
        bool __first = true;
        if (__isset.success) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Success: ");
          __sb.Append(Success);
        }
        // An error is printed only when it is flagged and non-null.
        if (InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(InvalidHandle == null ? "<null>" : InvalidHandle.ToString());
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
    public partial class Transaction_GetSetupHeightOverPoint_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      /// <summary>
      /// Holds the same four request values, with the same wire IDs and types, as the setup-method
      /// args, here for the height-over-point query.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;
      private string _projectId;
      private string _setupId;

      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
        public bool setupId;
      }

      public Isset __isset;
      public long SessionHandle {
        get {
          return _sessionHandle;
        }
        set { 
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      public long InstanceHandle {
        get {
          return _instanceHandle;
        }
        set { 
          __isset.instanceHandle = true;
          this._instanceHandle = value;
        }
      }

      public string ProjectId {
        get {
          return _projectId;
        }
        set { 
          __isset.projectId = true;
          this._projectId = value;
        }
      }

      public string SetupId {
        get {
          return _setupId;
        }
        set { 
          __isset.setupId = true;
          this._setupId = value;
        }
      }

      public Transaction_GetSetupHeightOverPoint_args() {
      }

      /// <summary>
      /// Matches fields like the other args readers: IDs 1 and 2 need I64, IDs 3 and 4 need String,
      /// and anything else is skipped.
      /// </summary>
      public void Read (Thrift.Protocol.TProtocol iprot)
      {
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            switch (field.ID)
            {
              case 1:
                if (field.Type == Thrift.Protocol.TType.I64) {
                  SessionHandle = iprot.ReadI64();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == Thrift.Protocol.TType.I64) {
                  InstanceHandle = iprot.ReadI64();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 3:
                if (field.Type == Thrift.Protocol.TType.String) {
                  ProjectId = iprot.ReadString();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 4:
                if (field.Type == Thrift.Protocol.TType.String) {
                  SetupId = iprot.ReadString();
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
        }
        finally
        {
          iprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Writes flagged fields in ID order under the struct name
      /// Transaction_GetSetupHeightOverPoint_args, ending with Stop.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_GetSetupHeightOverPoint_args");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (__isset.sessionHandle) {
            field.Name = "sessionHandle";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(SessionHandle);
            oprot.WriteFieldEnd();
          }
          if (__isset.instanceHandle) {
            field.Name = "instanceHandle";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(InstanceHandle);
            oprot.WriteFieldEnd();
          }
          // The project identifier is written only when it is both flagged and non-null.
          if (ProjectId != null && __isset.projectId) {
            field.Name = "projectId";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ProjectId);
            oprot.WriteFieldEnd();
          }
          if (SetupId != null && __isset.setupId) {
            field.Name = "setupId";
            field.Type = Thrift.Protocol.TType.String;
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
      /// Prints flagged fields in ID order, with comma separators between them, inside the struct
      /// name and parentheses.
      /// </summary>
      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_GetSetupHeightOverPoint_args(");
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
        if (ProjectId != null && __isset.projectId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ProjectId: ");
          __sb.Append(ProjectId);
        }
        if (SetupId != null && __isset.setupId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("SetupId: ");
          __sb.Append(SetupId);
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class Transaction_GetSetupHeightOverPoint_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      /// <summary>
      /// The height comes back as a double in field 0; the errors use the same IDs 1 and 2 as the
      /// setup-method result.
      /// </summary>
      private double _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;

      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
      }

      public Isset __isset;
      public double Success {
        get {
          return _success;
        }
        set { 
          __isset.success = true;
          this._success = value;
        }
      }

      /// <summary>
      /// Assigning an error here does not clear Success; if Success was set earlier, Write still
      /// sends the value and drops the error.
      /// </summary>
      public InvalidHandleException InvalidHandle {
        get {
          return _invalidHandle;
        }
        set { 
          __isset.invalidHandle = true;
          this._invalidHandle = value;
        }
      }

      public InvalidParameterException InvalidParameter {
        get {
          return _invalidParameter;
        }
        set { 
          __isset.invalidParameter = true;
          this._invalidParameter = value;
        }
      }

      /// <summary>
      /// Starts with no outcome flagged.
      /// </summary>
      public Transaction_GetSetupHeightOverPoint_result() {
      }

      public void Read (Thrift.Protocol.TProtocol iprot)
      {
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            switch (field.ID)
            {
              case 0:
                // Only a Double-typed field 0 is accepted; an I32 there is skipped and Success
                // stays unset.
                if (field.Type == Thrift.Protocol.TType.Double) {
                  Success = iprot.ReadDouble();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 1:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  InvalidHandle = new InvalidHandleException();
                  InvalidHandle.Read(iprot);
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  InvalidParameter = new InvalidParameterException();
                  InvalidParameter.Read(iprot);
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
        }
        finally
        {
          iprot.DecrementRecursionDepth();
        }
      }

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_GetSetupHeightOverPoint_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();

          // Uses the same precedence as the setup-method result: a set Success hides any error
          // flagged alongside it.
          if (this.__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.Double;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteDouble(Success);
            oprot.WriteFieldEnd();
          } else if (this.__isset.invalidHandle) {
            if (InvalidHandle != null && __isset.invalidHandle) {
              field.Name = "InvalidHandle";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              InvalidHandle.Write(oprot);
              oprot.WriteFieldEnd();
            }
          } else if (this.__isset.invalidParameter) {
            if (InvalidParameter != null && __isset.invalidParameter) {
              field.Name = "InvalidParameter";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              InvalidParameter.Write(oprot);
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
      /// Shows Success with the default double formatting of StringBuilder.Append, followed by any
      /// flagged non-null errors.
      /// </summary>
      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_GetSetupHeightOverPoint_result(");
        bool __first = true;
        if (__isset.success) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Success: ");
          __sb.Append(Success);
        }
        if (InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(InvalidHandle == null ? "<null>" : InvalidHandle.ToString());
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
    public partial class Transaction_GetSetupSize_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      /// <summary>
      /// Request values for the setup-size query, with the same IDs and types as the two other args
      /// types.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;
      private string _projectId;
      private string _setupId;

      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
        public bool setupId;
      }

      public Isset __isset;
      public long SessionHandle {
        get {
          return _sessionHandle;
        }
        set { 
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      public long InstanceHandle {
        get {
          return _instanceHandle;
        }
        set { 
          __isset.instanceHandle = true;
          this._instanceHandle = value;
        }
      }

      public string ProjectId {
        get {
          return _projectId;
        }
        set { 
          __isset.projectId = true;
          this._projectId = value;
        }
      }

      public string SetupId {
        get {
          return _setupId;
        }
        set { 
          __isset.setupId = true;
          this._setupId = value;
        }
      }

      public Transaction_GetSetupSize_args() {
      }

      /// <summary>
      /// Uses the same ID and type matching as the other args readers, and its finally block
      /// restores the depth count.
      /// </summary>
      public void Read (Thrift.Protocol.TProtocol iprot)
      {
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            switch (field.ID)
            {
              case 1:
                if (field.Type == Thrift.Protocol.TType.I64) {
                  SessionHandle = iprot.ReadI64();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == Thrift.Protocol.TType.I64) {
                  InstanceHandle = iprot.ReadI64();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 3:
                if (field.Type == Thrift.Protocol.TType.String) {
                  ProjectId = iprot.ReadString();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 4:
                if (field.Type == Thrift.Protocol.TType.String) {
                  // Field 4 carries the setup identifier; a non-string type here is skipped and
                  // SetupId keeps its prior value.
                  SetupId = iprot.ReadString();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              // Unknown IDs are skipped whole so that the next field header, and finally the Stop
              // marker, are still found.
              default: 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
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
    }

  }
}
