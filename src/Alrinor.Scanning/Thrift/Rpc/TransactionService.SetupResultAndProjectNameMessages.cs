/*
 * Defines the request and reply messages for the service's target-result, image-result,
 * project-name and project-description calls. Requests carry two 64-bit handles, a project id and
 * sometimes a setup id. Replies carry either a success value or one of two exception structs. Each
 * message keeps a private field per value and a public Isset struct whose flags are raised by the
 * property setters, so presence is tracked apart from the value. Read loops over incoming fields
 * by numeric ID until a Stop marker and assigns through those setters; Write sends only flagged
 * fields, and a reply sends at most one slot. Both wrap their work in the protocol's
 * recursion-depth counter, which is released in a finally block.
 */
namespace Thrift.Rpc {
  
  using System;
  public partial class TransactionService {

    public partial class Transaction_GetImageResultsInSetup_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      /// <summary>
      /// One flag per reply slot. A slot counts as present only when its flag is true, so a Success
      /// of 0 that was never assigned is distinct from one received as 0.
      /// </summary>
      [Serializable]
      public struct Isset {
          public bool success;
          public bool invalidHandle;
          public bool invalidParameter;
      }

      /// <summary>
      /// Writes a struct named after this reply: at most one field, chosen by the if/else chain
      /// below, then a Stop marker and the struct end.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        // Raises the protocol's nesting counter so deeply nested structs can be bounded. The
        // finally block lowers it again even if a write throws, which keeps the counter balanced
        // for later messages on the same protocol.
        oprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_GetImageResultsInSetup_result");
          oprot.WriteStructBegin(struc);
          // A single TField is reused; its Name, Type and ID are overwritten before each
          // WriteFieldBegin.
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();

          // Success takes precedence over both error slots: if its flag is set, neither exception
          // is written even when also flagged. Example: success and invalidHandle both true sends
          // only field 0 with the I64 value.
          if (this.__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(Success);
            oprot.WriteFieldEnd();
          } else if (this.__isset.invalidHandle) {
            // If the invalidHandle flag is set but the value is null, nothing is written and the
            // chain does not fall through to InvalidParameter, so the reply holds only the Stop
            // marker.
            if (InvalidHandle != null) {
              field.Name = "InvalidHandle";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              // The nested exception writes its own struct framing inside field 1.
              InvalidHandle.Write(oprot);
              oprot.WriteFieldEnd();
            }
          } else if (this.__isset.invalidParameter) {
            if (InvalidParameter != null) {
              field.Name = "InvalidParameter";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              InvalidParameter.Write(oprot);
              oprot.WriteFieldEnd();
            }
          }
          // The Stop marker is written in every case; the reader's loop ends only when it sees it.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Builds a text form such as "Transaction_GetImageResultsInSetup_result(Success: 5)" from
      /// the flagged fields. Unlike Write, it can list several slots at once, for example Success
      /// and InvalidHandle when both are flagged.
      /// </summary>
      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_GetImageResultsInSetup_result(");
        // __first suppresses the separator before the first listed field, so two fields render as
        // "A: x, B: y" with no leading comma.
        bool __first = true;
        if (__isset.success) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Success: ");
          __sb.Append(Success);
        }
        // An error slot is shown only when it is both flagged and non-null, so a flagged null
        // exception leaves no trace in the text.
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

    /// <summary>
    /// Request for target results in a setup: session and instance handles plus project and setup
    /// id strings, at field IDs 1 to 4.
    /// </summary>
    [Serializable]
    public class Transaction_GetTargetResultsInSetup_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;
      private string _projectId;
      private string _setupId;

      /// <summary>
      /// This is a public, mutable struct field. Setting a flag on it directly makes Write send the
      /// backing value even if the property was never assigned.
      /// </summary>
      public Isset __isset;
      [Serializable]
      public struct Isset {
          public bool sessionHandle;
          public bool instanceHandle;
          public bool projectId;
          public bool setupId;
      }

      /// <summary>
      /// The setter always raises the flag, so any assignment, including 0, marks the handle as
      /// present and makes Write send it.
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
      /// Assigning null still raises the flag, but Write and ToString both skip a null string, so
      /// the field is then neither sent nor shown.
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
      /// Leaves every flag false; callers must assign each property they want sent.
      /// </summary>
      public Transaction_GetTargetResultsInSetup_args() {
      }

      /// <summary>
      /// Reads fields until Stop and dispatches on field ID. Each accepted value goes through its
      /// property setter, which raises the matching flag, so after Read the flags show exactly
      /// which fields arrived.
      /// </summary>
      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            // Stop is the only exit from the loop; a stream that never sends it keeps the reader
            // consuming fields.
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            // These IDs match the ones Write uses: 1 is the session handle, 2 the instance handle,
            // 3 the project id and 4 the setup id.
            switch (field.ID)
            {
              case 1:
                // A known ID with an unexpected wire type is skipped rather than failing, and the
                // property and its flag stay untouched. Example: field 3 arriving as I64 is
                // skipped, leaving ProjectId null and projectId false.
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
              // Unknown IDs are skipped whole, so a message carrying extra fields can still be
              // read.
              default: 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            // ReadFieldEnd runs after every field, read or skipped, which keeps the protocol's
            // framing aligned.
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        }
        finally
        {
          // The decrement sits in finally so the depth stays balanced if a read throws partway
          // through the struct.
          iprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Writes each flagged field in ID order, then the Stop marker. Nothing here checks that
      /// required values are present, so an unassigned request goes out with only the Stop marker.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_GetTargetResultsInSetup_args");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Handles depend on their flag alone; a handle never assigned is omitted rather than
          // sent as 0.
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
          // Strings need both a non-null value and a raised flag before they are written.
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
      /// Produces text such as "Transaction_GetTargetResultsInSetup_args(SessionHandle: 7,
      /// ProjectId: p)"; unset or null fields are left out.
      /// </summary>
      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_GetTargetResultsInSetup_args(");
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

    /// <summary>
    /// Reply for target results, with the same shape as the image-results reply: a 64-bit success
    /// value at ID 0, or an InvalidHandleException at ID 1 or an InvalidParameterException at ID 2.
    /// </summary>
    [Serializable]
    public class Transaction_GetTargetResultsInSetup_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;

      public Isset __isset;
      [Serializable]
      public struct Isset {
          public bool success;
          public bool invalidHandle;
          public bool invalidParameter;
      }

      /// <summary>
      /// Setting Success does not clear the error flags; only the ordering in Write decides which
      /// slot is sent.
      /// </summary>
      public long Success {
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


      public Transaction_GetTargetResultsInSetup_result() {
      }

      /// <summary>
      /// Unlike Write, Read can fill several slots if the peer sends several fields, and each field
      /// found raises its own flag. Callers checking the outcome must therefore look at the flags,
      /// not assume only one is set.
      /// </summary>
      public void Read(Thrift.Protocol.TProtocol iprot) {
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
                if (field.Type == Thrift.Protocol.TType.I64) {
                  Success = iprot.ReadI64();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 1:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  // A fresh exception object is created for each occurrence of this field and
                  // filled by its own Read, which consumes the nested struct. A repeated field ID
                  // replaces the earlier object.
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
      /// Sends the single chosen slot. Precedence is success, then invalidHandle, then
      /// invalidParameter, and a flagged null exception stops the chain with nothing written.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_GetTargetResultsInSetup_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();

          // Success is a value type, so a raised flag always produces field 0, even when the value
          // is 0.
          if (this.__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(Success);
            oprot.WriteFieldEnd();
          } else if (this.__isset.invalidHandle) {
            if (InvalidHandle != null) {
              field.Name = "InvalidHandle";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              InvalidHandle.Write(oprot);
              oprot.WriteFieldEnd();
            }
          } else if (this.__isset.invalidParameter) {
            if (InvalidParameter != null) {
              field.Name = "InvalidParameter";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              InvalidParameter.Write(oprot);
              oprot.WriteFieldEnd();
            }
          }
          // The Stop marker closes the struct whatever branch was taken, including when no field
          // was written.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Lists every flagged slot in ID order. Error slots also need a non-null value, but Success
      /// needs only its flag.
      /// </summary>
      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_GetTargetResultsInSetup_result(");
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

    /// <summary>
    /// Request for a project's name: session and instance handles plus a project id, at field IDs 1
    /// to 3.
    /// </summary>
    [Serializable]
    public class Transaction_GetProjectName_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;
      private string _projectId;

      public Isset __isset;
      [Serializable]
      public struct Isset {
          public bool sessionHandle;
          public bool instanceHandle;
          public bool projectId;
      }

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


      /// <summary>
      /// All flags start false, so each handle and the id must be assigned to be sent.
      /// </summary>
      public Transaction_GetProjectName_args() {
      }

      /// <summary>
      /// Same read loop as the other requests: mismatched types and unknown IDs are skipped, and
      /// accepted values raise their flags through the setters.
      /// </summary>
      public void Read(Thrift.Protocol.TProtocol iprot) {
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
              // The project id is accepted only as a String; any other type at ID 3 is skipped and
              // ProjectId stays as it was.
              case 3:
                if (field.Type == Thrift.Protocol.TType.String) {
                  ProjectId = iprot.ReadString();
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
      /// Writes flagged fields 1 to 3 and then Stop; ProjectId also needs to be non-null.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_GetProjectName_args");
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
          // A flagged null ProjectId is silently dropped from the output rather than sent as an
          // empty value.
          if (ProjectId != null && __isset.projectId) {
            field.Name = "projectId";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ProjectId);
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
      /// Shows only flagged fields, and ProjectId only when it is non-null as well.
      /// </summary>
      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_GetProjectName_args(");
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
        __sb.Append(")");
        return __sb.ToString();
      }

    }

    /// <summary>
    /// Reply carrying the project name as a string at ID 0, or one of the two exception structs at
    /// IDs 1 and 2.
    /// </summary>
    [Serializable]
    public class Transaction_GetProjectName_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private string _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;

      public Isset __isset;
      [Serializable]
      public struct Isset {
          public bool success;
          public bool invalidHandle;
          public bool invalidParameter;
      }

      /// <summary>
      /// The setter raises the flag even for a null name, and that changes what Write sends.
      /// </summary>
      public string Success {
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


      public Transaction_GetProjectName_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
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
                if (field.Type == Thrift.Protocol.TType.String) {
                  // A name sent with any other type is skipped, leaving Success null and its flag
                  // false.
                  Success = iprot.ReadString();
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_GetProjectName_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();

          // Here success also needs a non-null string. If the flag is set but Success is null,
          // nothing is written and the error slots are never examined, even if flagged, so the
          // reply holds only the Stop marker.
          if (this.__isset.success) {
            if (Success != null) {
              field.Name = "Success";
              field.Type = Thrift.Protocol.TType.String;
              field.ID = 0;
              oprot.WriteFieldBegin(field);
              oprot.WriteString(Success);
              oprot.WriteFieldEnd();
            }
          } else if (this.__isset.invalidHandle) {
            if (InvalidHandle != null) {
              field.Name = "InvalidHandle";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              InvalidHandle.Write(oprot);
              oprot.WriteFieldEnd();
            }
          } else if (this.__isset.invalidParameter) {
            if (InvalidParameter != null) {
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
      /// Unlike the 64-bit replies, Success appears here only when it is non-null as well as
      /// flagged.
      /// </summary>
      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_GetProjectName_result(");
        bool __first = true;
        if (Success != null && __isset.success) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Success: ");
          __sb.Append(Success);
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
        __sb.Append(")");
        return __sb.ToString();
      }

    }

    [Serializable]
    public partial class Transaction_GetProjectDescription_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      /// <summary>
      /// Backing fields for the description request: two handles and a project id, with presence
      /// tracked by the Isset flags below.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;
      private string _projectId;

      public Isset __isset;

      /// <summary>
      /// Any assignment, including 0, raises the sessionHandle flag.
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
      /// A null assignment still raises the projectId flag.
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
      /// All three flags start false until each property is assigned.
      /// </summary>
      public Transaction_GetProjectDescription_args() {
      }
    }
  }
}
