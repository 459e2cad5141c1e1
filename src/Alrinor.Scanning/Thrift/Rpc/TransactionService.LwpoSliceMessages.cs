/*
 * Carries the requests and replies for three remote calls on a stored project slice: reading its
 * stream value, its type and its checksum. Each args class holds two 64-bit handles and two string
 * identifiers, which a caller fills through property setters; each setter also raises the matching
 * __isset flag. Write emits only flagged fields, and strings only when they are also non-null,
 * under field IDs 1 to 4. Read matches incoming fields by ID and wire type and skips anything
 * else. Each result class holds one success value or one of two exception structs under IDs 0, 1
 * and 2, and every Read and Write brackets its work with the protocol's recursion-depth counter.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift.Rpc {
  public partial class TransactionService {
    public partial class Transaction_GetLwpoSliceStream_args : TBase
    {

      /// <summary>
      /// One flag per field, set by the property setters. A default struct has every flag false, so
      /// a freshly built instance writes nothing but the stop marker.
      /// </summary>
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
        public bool sliceId;
      }

      /// <summary>
      /// Writes fields in ID order 1 to 4, each only when its flag is set. An assigned handle of 0
      /// is still sent because the flag, not the value, decides. A string needs both the flag and a
      /// non-null value: assigning ProjectId = null raises the flag but still writes nothing for ID
      /// 3.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        // The increment sits before the try and the decrement in the finally, so the depth count
        // stays balanced even when a write throws partway through.
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_GetLwpoSliceStream_args");
          oprot.WriteStructBegin(struc);
          // A single TField is reused for every field. Each block must therefore set Name, Type
          // and ID before WriteFieldBegin, or it would inherit values from the previous field.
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
          if (ProjectId != null && __isset.projectId) {
            field.Name = "projectId";
            field.Type = TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ProjectId);
            oprot.WriteFieldEnd();
          }
          if (SliceId != null && __isset.sliceId) {
            field.Name = "sliceId";
            field.Type = TType.String;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(SliceId);
            oprot.WriteFieldEnd();
          }
          // The stop marker ends the struct. Read loops until it sees this marker, so omitting it
          // would leave the reader consuming whatever follows.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Prints only flagged fields, and for strings only non-null ones, in ID order. __first keeps
      /// the separator off the first entry. For example, with only SessionHandle = 7 and SliceId =
      /// "s1" set, the result is "Transaction_GetLwpoSliceStream_args(SessionHandle: 7, SliceId:
      /// s1)".
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder sb = new StringBuilder("Transaction_GetLwpoSliceStream_args(");
        bool __first = true;
        if (__isset.sessionHandle) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("SessionHandle: ");
          sb.Append(SessionHandle);
        }
        if (__isset.instanceHandle) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("InstanceHandle: ");
          sb.Append(InstanceHandle);
        }
        if (ProjectId != null && __isset.projectId) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("ProjectId: ");
          sb.Append(ProjectId);
        }
        if (SliceId != null && __isset.sliceId) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("SliceId: ");
          sb.Append(SliceId);
        }
        sb.Append(")");
        return sb.ToString();
      }

    }


    /// <summary>
    /// Reply of the slice stream call: a 64-bit success value at ID 0, or an InvalidHandleException
    /// at ID 1 or an InvalidParameterException at ID 2.
    /// </summary>
    [Serializable]
    public class Transaction_GetLwpoSliceStream_result : TBase
    {
      /// <summary>
      /// Backing value. It means something only when __isset.success is true, because a default
      /// instance also reads 0 here.
      /// </summary>
      private long _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;

      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
      }
      /// <summary>
      /// Public, so callers can test or clear flags directly. The setters only ever raise flags and
      /// never lower them.
      /// </summary>
      public Isset __isset;
      /// <summary>
      /// The setter flags the value even when it is 0, so Write then sends a success field holding
      /// 0.
      /// </summary>
      public long Success {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
          return _success;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set {
          __isset.success = true;
          this._success = value;
        }
      }

      /// <summary>
      /// The setter raises the flag even when it is given null. Write and ToString both check for
      /// null separately, so a flagged null produces no output.
      /// </summary>
      public InvalidHandleException InvalidHandle
      {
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

      public InvalidParameterException InvalidParameter
      {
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

      [MethodImpl(MethodImplOptions.NoInlining)]
      public Transaction_GetLwpoSliceStream_result() {
      }

      /// <summary>
      /// Reads field headers until the stop marker and uses the ID to choose a target. When the
      /// wire type differs from the expected one, the value is skipped rather than misread. For
      /// example, an ID 0 field arriving as a string is skipped, and Success stays 0 and unflagged.
      /// Unknown IDs are skipped too, so extra fields do not break the read. If an ID repeats, the
      /// later value replaces the earlier one.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Read (TProtocol iprot)
      {
        // Same depth bracket as in Write. Nested exception reads raise the counter again inside
        // this one.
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
              case 0:
              // Only an I64 header is accepted for the success value.
              if (field.Type == TType.I64) {
                Success = iprot.ReadI64();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
              case 1:
              if (field.Type == TType.Struct) {
                // A fresh exception object replaces any earlier one rather than merging into it.
                // The setter raises the flag before the nested Read runs, so the flag is already
                // set even if that Read throws.
                InvalidHandle = new InvalidHandleException();
                InvalidHandle.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
              case 2:
              if (field.Type == TType.Struct) {
                // Same pattern as ID 1: a new object, flagged by the setter, then filled by its
                // own Read.
                InvalidParameter = new InvalidParameterException();
                InvalidParameter.Read(iprot);
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
              default: 
                // TProtocolUtil.Skip consumes the whole value of the given type, nested contents
                // included, so the next header lines up.
                TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            // Called after every field, skipped ones included, to keep the protocol's field state
            // in step.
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
      /// Writes at most one field. The else-if chain prefers success, then invalidHandle, then
      /// invalidParameter. For example, with both Success and InvalidHandle set, only Success goes
      /// out. If invalidHandle is flagged but null, the chain stops there and the struct holds only
      /// the stop marker, even when InvalidParameter is set.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_GetLwpoSliceStream_result");
          oprot.WriteStructBegin(struc);
          TField field = new TField();

          if (this.__isset.success) {
            field.Name = "Success";
            field.Type = TType.I64;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(Success);
            oprot.WriteFieldEnd();
          }
          else if (this.__isset.invalidHandle) {
            // The null test applies only inside the chosen branch and does not pass control on to
            // the invalidParameter branch.
            if (InvalidHandle != null) {
              field.Name = "InvalidHandle";
              field.Type = TType.Struct;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              // The exception writes its own nested struct, between this field's begin and end
              // markers.
              InvalidHandle.Write(oprot);
              oprot.WriteFieldEnd();
            }
          }
          else if (this.__isset.invalidParameter) {
            if (InvalidParameter != null) {
              field.Name = "InvalidParameter";
              field.Type = TType.Struct;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              InvalidParameter.Write(oprot);
              oprot.WriteFieldEnd();
            }
          }
          // The stop marker is written whether or not any field was emitted.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Unlike Write, this can list several entries, because each field is tested on its own.
      /// Success needs only its flag, and each exception needs both its flag and a non-null value.
      /// For example, with Success = 5 and a non-null flagged InvalidHandle, both appear, separated
      /// by ", ".
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder sb = new StringBuilder("Transaction_GetLwpoSliceStream_result(");
        bool __first = true;
        if (this.__isset.success) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("Success: ");
          sb.Append(Success);
        }
        if (InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("InvalidHandle: ");
          sb.Append(InvalidHandle== null ? "<null>" : InvalidHandle.ToString());
        }
        if (InvalidParameter != null && __isset.invalidParameter) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("InvalidParameter: ");
          sb.Append(InvalidParameter== null ? "<null>" : InvalidParameter.ToString());
        }
        sb.Append(")");
        return sb.ToString();
      }

    }


    /// <summary>
    /// Request for the slice type call. It has the same four fields, IDs and wire types as the
    /// stream request: handles at 1 and 2 as I64, and identifiers at 3 and 4 as strings.
    /// </summary>
    [Serializable]
    public class Transaction_GetLwpoSliceType_args : TBase
    {
      /// <summary>
      /// Backing fields. They stay 0 or null until a setter or Read assigns them.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;
      private string _projectId;
      private string _sliceId;

      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
        public bool sliceId;
      }
      /// <summary>
      /// Public flag set; see the setters, which raise a flag even for 0 or null.
      /// </summary>
      public Isset __isset;
      /// <summary>
      /// Assigning any value, including 0, marks the field for sending.
      /// </summary>
      public long SessionHandle
      {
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

      public long InstanceHandle
      {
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

      /// <summary>
      /// Assigning null still raises the flag, but Write and ToString skip a null string.
      /// </summary>
      public string ProjectId
      {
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

      public string SliceId
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _sliceId;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          __isset.sliceId = true;
          this._sliceId = value;
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public Transaction_GetLwpoSliceType_args() {
      }

      /// <summary>
      /// Field order on the wire does not matter because each value is routed by ID. A field with a
      /// mismatched type is skipped and leaves its property unflagged; for example, a string
      /// arriving at ID 1 is skipped and SessionHandle stays unset. A repeated ID overwrites the
      /// earlier value.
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
                // The setter flags the field even if the protocol yields an empty string.
                ProjectId = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
              case 4:
              if (field.Type == TType.String) {
                SliceId = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
              default: 
                TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            // This closes each field, read or skipped, before the next header is read.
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
      /// Uses the same rules as the other requests: flagged fields in ID order, and strings only
      /// when they are non-null.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        // The finally below guarantees the matching decrement.
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_GetLwpoSliceType_args");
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
          if (ProjectId != null && __isset.projectId) {
            field.Name = "projectId";
            field.Type = TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ProjectId);
            oprot.WriteFieldEnd();
          }
          if (SliceId != null && __isset.sliceId) {
            field.Name = "sliceId";
            field.Type = TType.String;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(SliceId);
            oprot.WriteFieldEnd();
          }
          // The stop marker ends the struct so the peer's read loop terminates.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Only fields that Write would send are listed, with the same flag and null tests.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder sb = new StringBuilder("Transaction_GetLwpoSliceType_args(");
        bool __first = true;
        if (__isset.sessionHandle) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("SessionHandle: ");
          sb.Append(SessionHandle);
        }
        if (__isset.instanceHandle) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("InstanceHandle: ");
          sb.Append(InstanceHandle);
        }
        if (ProjectId != null && __isset.projectId) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("ProjectId: ");
          sb.Append(ProjectId);
        }
        if (SliceId != null && __isset.sliceId) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("SliceId: ");
          sb.Append(SliceId);
        }
        sb.Append(")");
        return sb.ToString();
      }

    }


    /// <summary>
    /// Reply of the slice type call. The success value is an LwpoType enum carried on the wire as
    /// an I32 at ID 0, and exceptions sit at IDs 1 and 2.
    /// </summary>
    [Serializable]
    public class Transaction_GetLwpoSliceType_result : TBase
    {
      /// <summary>
      /// Holds the enum's default until it is assigned, so __isset.success tells an assigned value
      /// from a default one.
      /// </summary>
      private LwpoType _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;

      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
      }
      public Isset __isset;
      public LwpoType Success
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _success;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          __isset.success = true;
          this._success = value;
        }
      }

      public InvalidHandleException InvalidHandle
      {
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

      public InvalidParameterException InvalidParameter
      {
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

      [MethodImpl(MethodImplOptions.NoInlining)]
      public Transaction_GetLwpoSliceType_result() {
      }

      /// <summary>
      /// Same read loop as the other results, except that ID 0 must arrive as I32 before it is cast
      /// to LwpoType.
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
              case 0:
              if (field.Type == TType.I32) {
                // The cast accepts any 32-bit value, including one with no named LwpoType member;
                // such a value is kept as its number.
                Success = (LwpoType)iprot.ReadI32();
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
      /// Writes at most one field, with the same success, invalidHandle, invalidParameter priority
      /// as the stream reply.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_GetLwpoSliceType_result");
          oprot.WriteStructBegin(struc);
          TField field = new TField();

          if (this.__isset.success) {
            field.Name = "Success";
            field.Type = TType.I32;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            // The enum is cast to int to match the I32 header, which mirrors the cast in Read so a
            // value round-trips unchanged.
            oprot.WriteI32((int)Success);
            oprot.WriteFieldEnd();
          }
          else if (this.__isset.invalidHandle) {
            if (InvalidHandle != null) {
              field.Name = "InvalidHandle";
              field.Type = TType.Struct;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              InvalidHandle.Write(oprot);
              oprot.WriteFieldEnd();
            }
          }
          else if (this.__isset.invalidParameter) {
            if (InvalidParameter != null) {
              field.Name = "InvalidParameter";
              field.Type = TType.Struct;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              InvalidParameter.Write(oprot);
              oprot.WriteFieldEnd();
            }
          }
          // The stop marker is always written, even when the chosen exception branch was null and
          // emitted nothing.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Success is appended through the enum's own ToString, so a named member prints its name and
      /// an unnamed value prints its number.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder sb = new StringBuilder("Transaction_GetLwpoSliceType_result(");
        bool __first = true;
        if (this.__isset.success) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("Success: ");
          sb.Append(Success);
        }
        if (InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("InvalidHandle: ");
          sb.Append(InvalidHandle== null ? "<null>" : InvalidHandle.ToString());
        }
        if (InvalidParameter != null && __isset.invalidParameter) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("InvalidParameter: ");
          sb.Append(InvalidParameter== null ? "<null>" : InvalidParameter.ToString());
        }
        sb.Append(")");
        return sb.ToString();
      }

    }


    /// <summary>
    /// Request for the checksum call. It has the same four fields, IDs and wire types as the other
    /// two requests, so the three are filled the same way.
    /// </summary>
    [Serializable]
    public class Transaction_GetLwpoCrc32_args : TBase
    {
      /// <summary>
      /// Backing fields, read back only through the properties below.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;
      private string _projectId;
      private string _sliceId;

      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
        public bool sliceId;
      }
      /// <summary>
      /// Flags that decide which fields Write sends and ToString prints.
      /// </summary>
      public Isset __isset;
      public long SessionHandle
      {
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

      public long InstanceHandle
      {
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

      public string ProjectId
      {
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

      public string SliceId
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _sliceId;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          __isset.sliceId = true;
          this._sliceId = value;
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public Transaction_GetLwpoCrc32_args() {
      }

      /// <summary>
      /// Routes fields by ID, skips those with a mismatched type or an unknown ID, and stops at the
      /// stop marker.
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
              // Both handles must arrive as I64; any other type is skipped and the handle stays
              // unflagged.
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
                SliceId = iprot.ReadString();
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
      /// Emits flagged fields in ID order; a null string is left out even when it is flagged.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_GetLwpoCrc32_args");
          oprot.WriteStructBegin(struc);
          // The TField is shared across the blocks below, so each one sets all three of its
          // properties.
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
          if (ProjectId != null && __isset.projectId) {
            field.Name = "projectId";
            field.Type = TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ProjectId);
            oprot.WriteFieldEnd();
          }
          if (SliceId != null && __isset.sliceId) {
            field.Name = "sliceId";
            field.Type = TType.String;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(SliceId);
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
      /// For example, with only ProjectId = "p" set, the result is
      /// "Transaction_GetLwpoCrc32_args(ProjectId: p)".
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder sb = new StringBuilder("Transaction_GetLwpoCrc32_args(");
        bool __first = true;
        if (__isset.sessionHandle) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("SessionHandle: ");
          sb.Append(SessionHandle);
        }
        if (__isset.instanceHandle) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("InstanceHandle: ");
          sb.Append(InstanceHandle);
        }
        if (ProjectId != null && __isset.projectId) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("ProjectId: ");
          sb.Append(ProjectId);
        }
        if (SliceId != null && __isset.sliceId) {
          if(!__first) { sb.Append(", "); }
          __first = false;
          sb.Append("SliceId: ");
          sb.Append(SliceId);
        }
        sb.Append(")");
        return sb.ToString();
      }

    }


    [Serializable]
    public partial class Transaction_GetLwpoCrc32_result : TBase
    {
      /// <summary>
      /// The reply value is held as a signed 32-bit int.
      /// </summary>
      private int _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;

      /// <summary>
      /// Flags raised by the setters below. A value counts as received only when its flag is set.
      /// </summary>
      public Isset __isset;
      /// <summary>
      /// The setter flags the value even when it is 0, so a zero reply is still distinguishable
      /// from an unset one.
      /// </summary>
      public int Success
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _success;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          __isset.success = true;
          this._success = value;
        }
      }

      /// <summary>
      /// As in the other results, assigning null still raises the invalidHandle flag.
      /// </summary>
      public InvalidHandleException InvalidHandle
      {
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
    }

  }

}
