/*
 * Defines the request and reply messages for three remote calls: counting the bundles in a
 * project, listing the setups in a bundle, and fetching a project's thumbnail. Each message has an
 * Isset struct whose flags are raised by the property setters and checked by Write and ToString,
 * so only assigned fields reach the wire or the text form. Read walks the incoming fields until
 * the stop marker, picks each one by field ID and skips any field whose ID or type it does not
 * expect. A reply puts its success value in field 0 and its error structs in fields 1 and up, and
 * Write sends at most one of them, with success checked first. Every Read and Write wraps its work
 * in the protocol's recursion depth counter inside try/finally.
 */
using System;

namespace Thrift.Rpc
{
  public partial class TransactionService {
    public partial class Transaction_GetNumberOfBundlesInProject_args : Thrift.Protocol.TBase
    {
      /// <summary>
      /// Presence flags for the three request fields. Write and ToString include a field only when
      /// its flag is true, which lets a handle that is explicitly 0 be told apart from one never
      /// assigned.
      /// </summary>
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
      }

      /// <summary>
      /// NoInlining stops the JIT from inlining this method, so it stays a separate frame in stack
      /// traces and profiles.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Write(Thrift.Protocol.TProtocol oprot)
      {
        // Raises the protocol's nesting counter before any output. The finally block lowers it
        // again, so an exception from the transport cannot leave the counter off by one for later
        // messages on the same protocol.
        oprot.IncrementRecursionDepth();
        try
        {
          var struc = new Thrift.Protocol.TStruct("Transaction_GetNumberOfBundlesInProject_args");
          oprot.WriteStructBegin(struc);
          // One TField instance is reused for every field. Each block overwrites Name, Type and ID
          // before WriteFieldBegin, so any new block must set all three or it will carry over the
          // previous field's values.
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Handles are 64-bit and are written only when flagged. An unset handle is left out of
          // the message entirely rather than sent as 0.
          if (__isset.sessionHandle)
          {
            field.Name = "sessionHandle";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(SessionHandle);
            oprot.WriteFieldEnd();
          }
          if (__isset.instanceHandle)
          {
            field.Name = "instanceHandle";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(InstanceHandle);
            oprot.WriteFieldEnd();
          }
          // A string field needs both a non-null value and its flag. If null was assigned, the
          // flag is raised but nothing is written, and the receiver treats the field as absent.
          if (ProjectId != null && __isset.projectId)
          {
            field.Name = "projectId";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ProjectId);
            oprot.WriteFieldEnd();
          }
          // The stop marker ends the field list. The reader's loop breaks only on this marker, so
          // it must follow the last field even when no field was written at all.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          // Runs on both success and failure, keeping the increment and decrement paired.
          oprot.DecrementRecursionDepth();
        }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override string ToString()
      {
        // Example: with only InstanceHandle 7 and ProjectId "p" flagged, the result is
        // Transaction_GetNumberOfBundlesInProject_args(InstanceHandle: 7, ProjectId: p).
        var __sb = new System.Text.StringBuilder("Transaction_GetNumberOfBundlesInProject_args(");
        // Starts true so the first printed field gets no leading comma. Every later field first
        // appends ", " and then clears the flag.
        bool __first = true;
        if (__isset.sessionHandle)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("SessionHandle: ");
          __sb.Append(SessionHandle);
        }
        if (__isset.instanceHandle)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InstanceHandle: ");
          __sb.Append(InstanceHandle);
        }
        // Uses the same non-null-and-flagged test as Write, so the text shows exactly the fields
        // that would be sent.
        if (ProjectId != null && __isset.projectId)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ProjectId: ");
          __sb.Append(ProjectId);
        }
        // The closing parenthesis is appended even when nothing was flagged, giving
        // Transaction_GetNumberOfBundlesInProject_args().
        __sb.Append(")");
        return __sb.ToString();
      }
    }

    /// <summary>
    /// Reply to the bundle count request. Field 0 holds the count as a 32-bit integer, and fields 1
    /// and 2 hold the handle and parameter error structs. Write sends only one of them.
    /// </summary>
    [Serializable]
    public class Transaction_GetNumberOfBundlesInProject_result : Thrift.Protocol.TBase
    {
      /// <summary>
      /// One flag per reply field. Callers test these after Read to learn whether the count or one
      /// of the errors arrived.
      /// </summary>
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
      }

      private int _success;
      public int Success
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _success;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          // Raises the flag even for 0, so a project with no bundles still sends Success 0 rather
          // than an empty reply. A reader then sees __isset.success true with value 0.
          __isset.success = true;
          this._success = value;
        }
      }

      private InvalidHandleException _invalidHandle;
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
          // Assigning null still raises the flag. Write then takes the invalidHandle branch, finds
          // the value null and writes no field for it.
          __isset.invalidHandle = true;
          this._invalidHandle = value;
        }
      }

      private InvalidParameterException _invalidParameter;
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


      /// <summary>
      /// Public so callers can check which reply field arrived after Read. The code here only
      /// raises flags through setters and never clears them.
      /// </summary>
      public Isset __isset;

      /// <summary>
      /// A new result has every flag false. Writing it at once produces only the struct start, the
      /// stop marker and the struct end.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public Transaction_GetNumberOfBundlesInProject_result() {
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Read(Thrift.Protocol.TProtocol iprot)
      {
        // Nested error structs read below raise this counter again, so the depth reflects how deep
        // the reader currently is in the message.
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          // Loops until the stop marker. Fields may arrive in any order, and a repeated ID simply
          // overwrites the earlier value.
          while (true)
          {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            // Fields are chosen by numeric ID, not by name, and each case also checks the wire
            // type. A field with a known ID but an unexpected type is skipped rather than misread,
            // and its flag stays false.
            switch (field.ID)
            {
              case 0:
                // The count must arrive as I32. A peer that sends it as I64 has the value skipped,
                // and Success stays unset.
                if (field.Type == Thrift.Protocol.TType.I32) {
                  Success = iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 1:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  // A fresh exception object is assigned first, which raises the flag through the
                  // setter. It is then filled by its own Read.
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
              // Unknown IDs are skipped whole, including any nested structs or lists, so a peer
              // that sends extra fields does not break this reader.
              default: 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            // Closes each field before the next ReadFieldBegin, keeping the protocol's field
            // framing in step.
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        }
        finally
        {
          // Always lowers the counter raised at the top, even if a field read throws.
          iprot.DecrementRecursionDepth();
        }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          var struc = new Thrift.Protocol.TStruct("Transaction_GetNumberOfBundlesInProject_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();

          // The else-if chain writes at most one field, and success wins. If both Success and
          // InvalidHandle were assigned, only the count goes out, and the receiver sees a normal
          // reply.
          if (this.__isset.success)
          {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(Success);
            oprot.WriteFieldEnd();
          }
          else if (this.__isset.invalidHandle) {
            // The null check stops a field header from being written without a body. With a raised
            // flag but a null object, this branch is still chosen, so the reply carries no field
            // at all.
            if (InvalidHandle != null) {
              field.Name = "InvalidHandle";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              InvalidHandle.Write(oprot);
              oprot.WriteFieldEnd();
            }
          }
          else if (this.__isset.invalidParameter) { 
            if (InvalidParameter != null) {
              field.Name = "InvalidParameter";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              InvalidParameter.Write(oprot);
              oprot.WriteFieldEnd();
            }
          }
          // Written whichever branch ran, so even a reply with no field is properly ended.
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
        var __sb = new System.Text.StringBuilder("Transaction_GetNumberOfBundlesInProject_result(");
        bool __first = true;
        // Unlike Write, ToString checks each field separately. A result with several flags raised
        // prints all of them, for example Transaction_GetNumberOfBundlesInProject_result(Success:
        // 3, InvalidHandle: ...).
        if (this.__isset.success)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Success: ");
          __sb.Append(Success);
        }
        if ((InvalidHandle != null) && __isset.invalidHandle)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(InvalidHandle== null ? "<null>" : InvalidHandle.ToString());
        }
        if ((InvalidParameter != null) && __isset.invalidParameter)
        {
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
    /// Request for the setups of one bundle. It carries the same session, instance and project
    /// fields as the other requests, plus BundleId as string field 4.
    /// </summary>
    [Serializable]
    public class Transaction_GetSetupsInBundle_args : Thrift.Protocol.TBase
    {
      /// <summary>
      /// One flag per request field, including bundleId. They are raised only through the matching
      /// property setters.
      /// </summary>
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
        public bool bundleId;
      }

      /// <summary>
      /// Read assigns this through SessionHandle, never directly, so the flag is raised together
      /// with the value.
      /// </summary>
      private long _sessionHandle;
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
          // The setter raises the flag before storing the value, so an assignment in Read marks
          // the field present as a side effect. Write and ToString later rely on this.
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      private long _instanceHandle;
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

      /// <summary>
      /// A null ProjectId can still be flagged. Write and ToString both also require a non-null
      /// value before using it.
      /// </summary>
      private string _projectId;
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
      /// The string field beyond the three shared by the other requests. Sender and receiver must
      /// agree on its ID, 4, not on its name.
      /// </summary>
      private string _bundleId;
      public string BundleId
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _bundleId;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.bundleId = true;
          this._bundleId = value;
        }
      }


      /// <summary>
      /// Starts with every flag false. A handle received as 0 is still marked present, because Read
      /// goes through the setter.
      /// </summary>
      public Isset __isset;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public Transaction_GetSetupsInBundle_args() {
      }

      /// <summary>
      /// Fills the request from the stream in whatever order the fields arrive. A field that never
      /// arrives keeps its default value and a false flag.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
              // Field 1 must arrive as I64. A session handle sent as any other type falls to Skip
              // and stays unset; it is not converted.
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
              // Project and bundle IDs must arrive as strings. The setter then records them as
              // present, even if they are empty.
              case 3:
                if (field.Type == Thrift.Protocol.TType.String) {
                  ProjectId = iprot.ReadString();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 4:
                if (field.Type == Thrift.Protocol.TType.String) {
                  BundleId = iprot.ReadString();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              // Skips any field ID beyond 4, so extra fields from a peer are ignored rather than
              // rejected.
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
      /// Mirrors Read. Fields go out in ID order 1 to 4, each only when flagged, and string fields
      /// only when also non-null.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          var struc = new Thrift.Protocol.TStruct("Transaction_GetSetupsInBundle_args");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (__isset.sessionHandle)
          {
            field.Name = "sessionHandle";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(SessionHandle);
            oprot.WriteFieldEnd();
          }
          if (__isset.instanceHandle)
          {
            field.Name = "instanceHandle";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(InstanceHandle);
            oprot.WriteFieldEnd();
          }
          if (ProjectId != null && __isset.projectId)
          {
            field.Name = "projectId";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ProjectId);
            oprot.WriteFieldEnd();
          }
          // Same rule as ProjectId: a BundleId assigned null raises its flag but is not sent, so
          // the receiver treats it as missing.
          if (BundleId != null && __isset.bundleId)
          {
            field.Name = "bundleId";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(BundleId);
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
      /// Example: SessionHandle 5 and BundleId "b" set give
      /// Transaction_GetSetupsInBundle_args(SessionHandle: 5, BundleId: b).
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override string ToString() {
        var __sb = new System.Text.StringBuilder("Transaction_GetSetupsInBundle_args(");
        bool __first = true;
        if (__isset.sessionHandle)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("SessionHandle: ");
          __sb.Append(SessionHandle);
        }
        if (__isset.instanceHandle)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InstanceHandle: ");
          __sb.Append(InstanceHandle);
        }
        if (ProjectId != null && __isset.projectId)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ProjectId: ");
          __sb.Append(ProjectId);
        }
        if (BundleId != null && __isset.bundleId)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("BundleId: ");
          __sb.Append(BundleId);
        }
        __sb.Append(")");
        return __sb.ToString();
      }
    }

    /// <summary>
    /// Reply to the setups query. Field 0 is a 64-bit integer here, unlike the 32-bit count in the
    /// bundle reply, so the two reply types read and write different wire types for the same ID.
    /// </summary>
    [Serializable]
    public class Transaction_GetSetupsInBundle_result : Thrift.Protocol.TBase
    {
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
      }

      /// <summary>
      /// Stored as long to match the I64 field read and written below.
      /// </summary>
      private long _success;
      public long Success
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _success;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          __isset.success = true;
          this._success = value;
        }
      }

      private InvalidHandleException _invalidHandle;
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

      private InvalidParameterException _invalidParameter;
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


      public Isset __isset;

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public Transaction_GetSetupsInBundle_result() {
      }

      /// <summary>
      /// Same loop as the bundle reply's Read, except that case 0 expects I64. Error structs are
      /// read into new objects, which raises their flags.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
              // Case 0 requires I64. A value sent as I32 is skipped and Success stays unset, so a
              // caller checking __isset.success sees no result.
              case 0:
                if (field.Type == Thrift.Protocol.TType.I64) {
                  Success = iprot.ReadI64();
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

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          var struc = new Thrift.Protocol.TStruct("Transaction_GetSetupsInBundle_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();

          // Success is checked first, so a result with both a value and an error flag sends only
          // the value.
          if (this.__isset.success)
          {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(Success);
            oprot.WriteFieldEnd();
          }
          else if (this.__isset.invalidHandle) {
            // A raised invalidHandle flag with a null object ends the chain here, and
            // invalidParameter is not checked.
            if (InvalidHandle != null) {
              field.Name = "InvalidHandle";
              field.Type = Thrift.Protocol.TType.Struct;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              InvalidHandle.Write(oprot);
              oprot.WriteFieldEnd();
            }
          }
          else if (this.__isset.invalidParameter) { 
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
      /// Prints every flagged field with a non-null error, independent of the single field Write
      /// would choose.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override string ToString() {
        var __sb = new System.Text.StringBuilder("Transaction_GetSetupsInBundle_result(");
        bool __first = true;
        if (this.__isset.success)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Success: ");
          __sb.Append(Success);
        }
        if ((InvalidHandle != null) && __isset.invalidHandle)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(InvalidHandle== null ? "<null>" : InvalidHandle.ToString());
        }
        if ((InvalidParameter != null) && __isset.invalidParameter)
        {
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
    /// Request for a project's thumbnail. It has the same three fields and IDs as the bundle count
    /// request, so one field layout serves both calls.
    /// </summary>
    [Serializable]
    public class Transaction_GetProjectThumbnail_args : Thrift.Protocol.TBase
    {
      /// <summary>
      /// Presence flags for the three request fields, raised by the setters below.
      /// </summary>
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
      }

      private long _sessionHandle;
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

      private long _instanceHandle;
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

      /// <summary>
      /// A null value may be flagged. Write and ToString skip it unless it is also non-null.
      /// </summary>
      private string _projectId;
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


      public Isset __isset;
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public Transaction_GetProjectThumbnail_args() {
      }

      /// <summary>
      /// Accepts fields 1 and 2 only as I64 and field 3 only as a string. Anything else is skipped
      /// and leaves its flag false.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
              // Assigning through SessionHandle raises the flag, so a handle received as 0 is
              // still marked present.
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
      /// Writes the flagged fields in ID order and then the stop marker. The recursion counter is
      /// restored in finally even if the transport throws.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          var struc = new Thrift.Protocol.TStruct("Transaction_GetProjectThumbnail_args");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (__isset.sessionHandle)
          {
            field.Name = "sessionHandle";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(SessionHandle);
            oprot.WriteFieldEnd();
          }
          if (__isset.instanceHandle)
          {
            field.Name = "instanceHandle";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(InstanceHandle);
            oprot.WriteFieldEnd();
          }
          // ProjectId is sent only when it is both flagged and non-null.
          if (ProjectId != null && __isset.projectId)
          {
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
      /// Example: all three fields set to 1, 2 and "x" give
      /// Transaction_GetProjectThumbnail_args(SessionHandle: 1, InstanceHandle: 2, ProjectId: x).
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override string ToString() {
        var __sb = new System.Text.StringBuilder("Transaction_GetProjectThumbnail_args(");
        bool __first = true;
        if (__isset.sessionHandle)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("SessionHandle: ");
          __sb.Append(SessionHandle);
        }
        if (__isset.instanceHandle)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InstanceHandle: ");
          __sb.Append(InstanceHandle);
        }
        if (ProjectId != null && __isset.projectId)
        {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ProjectId: ");
          __sb.Append(ProjectId);
        }
        __sb.Append(")");
        return __sb.ToString();
      }
    }

    [Serializable]
    public partial class Transaction_GetProjectThumbnail_result : Thrift.Protocol.TBase
    {
      /// <summary>
      /// Four flags: the thumbnail reply adds resourceMissingError to the two errors the other
      /// replies carry.
      /// </summary>
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
        public bool resourceMissingError;
      }

      /// <summary>
      /// Success is a Thumbnail object reference, so unlike the numeric replies its flag can be
      /// raised while the value is null.
      /// </summary>
      private Thumbnail _success;
      public Thumbnail Success
      {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
          return _success;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
          // Raised on any assignment, including null, so callers should check the value as well as
          // the flag.
          __isset.success = true;
          this._success = value;
        }
      }

      private InvalidHandleException _invalidHandle;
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

      private InvalidParameterException _invalidParameter;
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

      /// <summary>
      /// Holds the error for a missing resource, the only reply field that the count and setup
      /// replies do not have.
      /// </summary>
      private ResourceMissingError _resourceMissingError;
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
          // Raises the flag like the other setters, so a caller can tell this error apart from the
          // handle and parameter errors by checking __isset.
          __isset.resourceMissingError = true;
          this._resourceMissingError = value;
        }
      }


      /// <summary>
      /// Public flags that callers inspect to learn which of the four reply fields is present.
      /// </summary>
      public Isset __isset;

      /// <summary>
      /// A new thumbnail result starts with no value and every flag false.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public Transaction_GetProjectThumbnail_result() {
      }
    }
  }
}
