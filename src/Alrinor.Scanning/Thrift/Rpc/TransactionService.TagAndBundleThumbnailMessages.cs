/*
 * Nested message classes of TransactionService that carry one call's inputs or outcome across an
 * Apache Thrift protocol. Each args class holds two long handles and string identifiers, and each
 * result class holds one Thumbnail or one of three error structs. Every property setter also
 * raises a matching flag in the class's Isset struct, and Write and ToString check those flags, so
 * a value is only sent or printed once it has been assigned, either by caller code or by Read.
 * Read and Write wrap their work in a recursion depth increment that a finally block undoes, so
 * nested struct reads share one depth count on the protocol. Field IDs tie each value to its slot
 * on the wire: ID 0 holds a success thumbnail, IDs 1 to 3 hold errors in results, and IDs 1 to 4
 * hold handles and identifiers in args.
 */
using System;
using System.Text;
using System.Linq;
using System.Runtime.CompilerServices;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift.Rpc
{
  public partial class TransactionService
  {
    [Serializable]
    public partial class Transaction_GetTagThumbnail_result : TBase
    {
      /// <summary>
      /// One flag per result member. ToString checks each flag together with a null test to decide
      /// which members it prints.
      /// </summary>
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
        public bool resourceMissingError;
      }


      /// <summary>
      /// Builds a text form that names only members that are both flagged and non-null, joined by
      /// ", ". With only InvalidHandle set, the output is
      /// "Transaction_GetTagThumbnail_result(InvalidHandle: " followed by that error's own text and
      /// ")".
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder __sb = new StringBuilder("Transaction_GetTagThumbnail_result(");
        // Stays true until the first member is printed, so no separator comes before it. If
        // nothing is set, the output is just the class name with empty parentheses.
        bool __first = true;
        if (Success != null && __isset.success) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Success: ");
          __sb.Append(this.Success == null ? "<null>" : this.Success.ToString());
        }
        if (InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(this.InvalidHandle== null ? "<null>" : this.InvalidHandle.ToString());
        }
        if (InvalidParameter != null && __isset.invalidParameter) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidParameter: ");
          __sb.Append(this.InvalidParameter== null ? "<null>" : this.InvalidParameter.ToString());
        }
        if (ResourceMissingError != null && __isset.resourceMissingError) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ResourceMissingError: ");
          __sb.Append(this.ResourceMissingError== null ? "<null>" : this.ResourceMissingError.ToString());
        }
        __sb.Append(")");
        return __sb.ToString();
      }
    }

    [Serializable]
    public partial class Transaction_RemoveTagThumbnail_args : TBase
    {
      /// <summary>
      /// Backing values for the four request parameters. The longs start at zero and the strings
      /// start at null until a setter or Read assigns them.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;
      private string _projectId;
      private string _tagId;

      /// <summary>
      /// The field is public, so a caller can clear a flag directly. That keeps Write from sending
      /// the field without changing the value stored behind it.
      /// </summary>
      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
        public bool tagId;
      }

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
          // The flag is raised on every assignment, including assignment of zero, which is why
          // Write sends a zero handle as long as the setter was called.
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
          // Assigning null still raises the flag. Write and ToString add their own null check, so
          // a null ProjectId is treated as absent.
          __isset.projectId = true;
          this._projectId = value;
        }
      }

      public string TagId
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _tagId;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          __isset.tagId = true;
          this._tagId = value;
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public Transaction_RemoveTagThumbnail_args() {
      }

      /// <summary>
      /// Decodes fields until the Stop marker, in whatever order they arrive. It dispatches on the
      /// field ID and accepts the value only if the wire type matches. Any other ID, or a known ID
      /// with a different type, is consumed with TProtocolUtil.Skip and dropped, so the read keeps
      /// its place in the stream instead of failing. A parameter that never appears keeps its prior
      /// value and flag.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Read (TProtocol iprot)
      {
        // Paired with the decrement in the finally block, so the protocol's depth count returns to
        // its old value even when decoding throws.
        iprot.IncrementRecursionDepth();
        try
        {
          TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            // A Stop field marks the end of this struct. Its ID is not used, so the loop exits
            // before the switch.
            if (field.Type == TType.Stop) { 
              break;
            }
            switch (field.ID)
            {
              case 1:
                if (field.Type == TType.I64) {
                  // Going through the setter raises the flag, so an object that is read and then
                  // written again sends the same fields it received.
                  SessionHandle = iprot.ReadI64();
                } else { 
                  // A value with the wrong type for ID 1 is skipped whole. SessionHandle keeps its
                  // old value and its flag stays as it was.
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
                  TagId = iprot.ReadString();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              // IDs outside 1 to 4 are skipped by their declared type, which for a nested struct
              // or container consumes all of its contents.
              default: 
                TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            // Called after every field, whether it was read or skipped, so the protocol's
            // per-field framing stays balanced.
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
      /// Encodes each flagged parameter with its fixed name, type and ID, then ends with a Stop
      /// field, which the receiving Read loop needs in order to finish. String parameters are sent
      /// only when they are also non-null.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_RemoveTagThumbnail_args");
          oprot.WriteStructBegin(struc);
          // A single TField is reused. Name, type and ID are overwritten before each
          // WriteFieldBegin, so every block must set all three.
          TField field = new TField();
          // Longs are sent whenever flagged, whatever their value. A handle set to 0 still goes
          // out as field 1.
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
          // A flagged but null ProjectId is left out entirely, so the receiver's Read sees no
          // field 3 and keeps its own default.
          if (ProjectId != null && __isset.projectId) {
            field.Name = "projectId";
            field.Type = TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(ProjectId);
            oprot.WriteFieldEnd();
          }
          if (TagId != null && __isset.tagId) {
            field.Name = "tagId";
            field.Type = TType.String;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(TagId);
            oprot.WriteFieldEnd();
          }
          // Written even when no field was, so an empty request still forms a valid struct for the
          // reader.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Lists the flagged parameters in ID order. With SessionHandle 7 and TagId "a" set, it
      /// yields "Transaction_RemoveTagThumbnail_args(SessionHandle: 7, TagId: a)". Longs are
      /// appended as decimal numbers.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder __sb = new StringBuilder("Transaction_RemoveTagThumbnail_args(");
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
        if (TagId != null && __isset.tagId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("TagId: ");
          __sb.Append(TagId);
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class Transaction_RemoveTagThumbnail_result : TBase
    {
      /// <summary>
      /// This result has no success member, so it only ever carries one of these three errors. When
      /// none is flagged, Write sends just the Stop marker.
      /// </summary>
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;
      private ResourceMissingError _resourceMissingError;


      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool invalidHandle;
        public bool invalidParameter;
        public bool resourceMissingError;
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

      public ResourceMissingError ResourceMissingError
      {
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

      [MethodImpl(MethodImplOptions.NoInlining)]
      public Transaction_RemoveTagThumbnail_result() {
      }

      /// <summary>
      /// Reads IDs 1 to 3 as nested structs. Each one gets a fresh error object whose own Read
      /// continues on the same protocol, which raises the recursion depth one level further.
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
                  // The property is assigned, and its flag raised, before the nested struct is
                  // decoded into it. If that nested Read throws, the flag is already set on a
                  // partly filled object.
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
      /// Sends at most one error. The else-if chain checks flags in the order InvalidHandle,
      /// InvalidParameter, ResourceMissingError, and the first flagged one decides the outcome.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_RemoveTagThumbnail_result");
          oprot.WriteStructBegin(struc);
          TField field = new TField();
          // If this flag is set but the value is null, the chain stops here and nothing is
          // written. For example, with InvalidHandle flagged as null and InvalidParameter set, the
          // output holds only the Stop marker.
          if (__isset.invalidHandle) {
            if (InvalidHandle != null) {
              field.Name = "InvalidHandle";
              field.Type = TType.Struct;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              InvalidHandle.Write(oprot);
              oprot.WriteFieldEnd();
            }
          } else if (__isset.invalidParameter) {
            if (InvalidParameter != null) {
              field.Name = "InvalidParameter";
              field.Type = TType.Struct;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              InvalidParameter.Write(oprot);
              oprot.WriteFieldEnd();
            }
          } else if (__isset.resourceMissingError) {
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
      /// Unlike Write, this checks every member on its own. If two errors are flagged and non-null,
      /// both are printed even though Write sends only the first.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder __sb = new StringBuilder("Transaction_RemoveTagThumbnail_result(");
        bool __first = true;
        if (InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(this.InvalidHandle== null ? "<null>" : this.InvalidHandle.ToString());
        }
        if (InvalidParameter != null && __isset.invalidParameter) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidParameter: ");
          __sb.Append(this.InvalidParameter== null ? "<null>" : this.InvalidParameter.ToString());
        }
        if (ResourceMissingError != null && __isset.resourceMissingError) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ResourceMissingError: ");
          __sb.Append(this.ResourceMissingError== null ? "<null>" : this.ResourceMissingError.ToString());
        }
        __sb.Append(")");
        return __sb.ToString();
      }
    }

    [Serializable]
    public partial class Transaction_GetBundleThumbnail_args : TBase
    {
      /// <summary>
      /// Same layout as the tag removal request, but ID 4 carries BundleId instead of a tag
      /// identifier.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;
      private string _projectId;
      private string _bundleId;

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool projectId;
        public bool bundleId;
      }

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

      public string BundleId
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _bundleId;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          __isset.bundleId = true;
          this._bundleId = value;
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public Transaction_GetBundleThumbnail_args() {
      }


      /// <summary>
      /// Follows the same decoding pattern as the other args classes. Fields 1 and 2 must be I64
      /// and fields 3 and 4 must be String, or they are skipped.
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
                  // The setter raises bundleId's flag, so a later Write sends the identifier back
                  // out as field 4.
                  BundleId = iprot.ReadString();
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
      /// Encodes the flagged parameters in ID order 1 to 4 and ends with a Stop field. Strings are
      /// also sent only when non-null.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_GetBundleThumbnail_args");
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
          if (BundleId != null && __isset.bundleId) {
            field.Name = "bundleId";
            field.Type = TType.String;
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

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        // With only ProjectId "p" and BundleId "b" set, the result is
        // "Transaction_GetBundleThumbnail_args(ProjectId: p, BundleId: b)".
        StringBuilder __sb = new StringBuilder("Transaction_GetBundleThumbnail_args(");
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
        if (BundleId != null && __isset.bundleId) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("BundleId: ");
          __sb.Append(BundleId);
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [Serializable]
    public partial class Transaction_GetBundleThumbnail_result : TBase
    {
      /// <summary>
      /// Success sits at ID 0 and the errors sit at IDs 1 to 3. Only one of them is meant to be
      /// sent, as Write's else-if chain enforces.
      /// </summary>
      private Thumbnail _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;
      private ResourceMissingError _resourceMissingError;


      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
        public bool resourceMissingError;
      }

      public Thumbnail Success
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

      public ResourceMissingError ResourceMissingError
      {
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

      [MethodImpl(MethodImplOptions.NoInlining)]
      public Transaction_GetBundleThumbnail_result() {
      }


      /// <summary>
      /// Accepts the Thumbnail at ID 0 and the three error structs at IDs 1 to 3. Each one is
      /// created fresh and filled by its own Read on the same protocol.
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
                if (field.Type == TType.Struct) {
                  // The Thumbnail is created and flagged before its contents are decoded, which
                  // matches how the error members are handled.
                  Success = new Thumbnail();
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
      /// Sends at most one outcome, chosen in the order Success, InvalidHandle, InvalidParameter,
      /// ResourceMissingError. If both Success and an error are flagged, only the Thumbnail goes
      /// out as field 0.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("Transaction_GetBundleThumbnail_result");
          oprot.WriteStructBegin(struc);
          TField field = new TField();

          // A flagged but null Success stops the chain as well, so no error is sent after it. The
          // struct then carries only the Stop marker.
          if (__isset.success) {
            if (Success != null) {
              field.Name = "Success";
              field.Type = TType.Struct;
              field.ID = 0;
              oprot.WriteFieldBegin(field);
              Success.Write(oprot);
              oprot.WriteFieldEnd();
            }
          } else if (__isset.invalidHandle) {
            if (InvalidHandle != null) {
              field.Name = "InvalidHandle";
              field.Type = TType.Struct;
              field.ID = 1;
              oprot.WriteFieldBegin(field);
              InvalidHandle.Write(oprot);
              oprot.WriteFieldEnd();
            }
          } else if (__isset.invalidParameter) {
            if (InvalidParameter != null) {
              field.Name = "InvalidParameter";
              field.Type = TType.Struct;
              field.ID = 2;
              oprot.WriteFieldBegin(field);
              InvalidParameter.Write(oprot);
              oprot.WriteFieldEnd();
            }
          } else if (__isset.resourceMissingError) {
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
      /// Prints every member that is flagged and non-null, in ID order. It can therefore show more
      /// members than Write would send.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder __sb = new StringBuilder("Transaction_GetBundleThumbnail_result(");
        bool __first = true;
        if (Success != null && __isset.success) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Success: ");
          __sb.Append(this.Success == null ? "<null>" : this.Success.ToString());
        }
        if (InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(this.InvalidHandle== null ? "<null>" : this.InvalidHandle.ToString());
        }
        if (InvalidParameter != null && __isset.invalidParameter) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidParameter: ");
          __sb.Append(this.InvalidParameter== null ? "<null>" : this.InvalidParameter.ToString());
        }
        if (ResourceMissingError != null && __isset.resourceMissingError) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ResourceMissingError: ");
          __sb.Append(this.ResourceMissingError== null ? "<null>" : this.ResourceMissingError.ToString());
        }
        __sb.Append(")");
        return __sb.ToString();
      }
    }

    [Serializable]
    public partial class Transaction_SetBundleThumbnail_args : TBase
    {
      /// <summary>
      /// Request parameters for setting a bundle's thumbnail. They add a 32-bit _format value to
      /// the handles and identifiers used by the other bundle requests.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;
      private string _projectId;
      private string _bundleId;
      private int _format;

      /// <summary>
      /// Public flags, as in the other classes. The setter below raises sessionHandle so that the
      /// handle counts as present.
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
          // Any assignment, including zero, marks the handle as set.
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }
    }
  }
}
