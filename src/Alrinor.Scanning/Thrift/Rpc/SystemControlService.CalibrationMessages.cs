/*
 * Message classes for the SystemControl service's tilt-handling, kinematic-parameter and
 * lookup-table calls. Each class keeps an Isset struct of per-field flags. Property setters raise
 * these flags, and Read, Write and ToString all consult them. Read walks the incoming fields by
 * numeric ID until a Stop marker and assigns values through the properties, so every field it
 * accepts is flagged. Write emits only flagged fields, followed by a Stop marker. Both Read and
 * Write bracket their work with IncrementRecursionDepth and DecrementRecursionDepth on the
 * protocol.
 */
namespace Thrift.Rpc
{
  using System.Runtime.CompilerServices;
  using System.Text;
  using Thrift;
  using Thrift.Collections;
  using Thrift.Protocol;

  public partial class SystemControlService
  {
    public partial class SystemControl_GetTiltOutOfRangeHandling_result : TBase
    {
      /// <summary>
      /// Presence flags for the two possible outcomes of this call. Write and ToString use them to
      /// decide which member to emit.
      /// </summary>
      [global::System.Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      /// <summary>
      /// Serializes the call outcome. Success is tested first, and the else-if means at most one
      /// field is written. An InvalidHandle is emitted only when it is both flagged and non-null.
      /// With neither, the struct holds only the Stop marker.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        // The decrement sits in the finally block, so the protocol's depth count is restored even
        // if a nested Write throws.
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("SystemControl_GetTiltOutOfRangeHandling_result");
          oprot.WriteStructBegin(struc);
          TField field = new TField();

          if (this.__isset.success) {
            field.Name = "Success";
            field.Type = TType.I32;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            // The value is cast to int because it travels as an I32 on the wire.
            oprot.WriteI32((int)this.Success);
            oprot.WriteFieldEnd();
          } else if (this.__isset.invalidHandle && InvalidHandle != null) {
            field.Name = "InvalidHandle";
            field.Type = TType.Struct;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            InvalidHandle.Write(oprot);
            oprot.WriteFieldEnd();
          }
          // The Stop marker ends the field list. A reader's field loop runs until it sees this
          // marker.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Lists flagged members only. The __first flag keeps a separator from appearing before the
      /// first entry. For example, a result with only Success set prints as the class name followed
      /// by "(Success: " plus the value and ")".
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SystemControl_GetTiltOutOfRangeHandling_result(");
        bool __first = true;
        if (this.__isset.success) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Success: ");
          __sb.Append(this.Success);
        }
        // Both the flag and a non-null value are needed, so a flagged but null InvalidHandle is
        // left out of the text.
        if (InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(this.InvalidHandle== null ? "<null>" : InvalidHandle.ToString());
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [global::System.Serializable]
    public partial class SystemControl_SetTiltOutOfRangeHandling_args : TBase
    {
      /// <summary>
      /// Backing fields. Their values count as present only when the matching __isset flag is true,
      /// since Write and ToString check the flag and never the value.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;
      private Thrift.Rpc.TiltOutOfRangeHandling _outOfRangeHandling;
      /// <summary>
      /// Public, so callers can also clear or set a flag directly without touching the value.
      /// </summary>
      public Isset __isset;

      [global::System.Serializable]
      public struct Isset {
        /// <summary>
        /// One flag per argument, each raised by that argument's property setter.
        /// </summary>
        public bool sessionHandle;
        public bool instanceHandle;
        public bool outOfRangeHandling;
      }

      /// <summary>
      /// The setter raises the flag whatever the value. Assigning 0 makes Write emit field 1 with
      /// the value 0, while never assigning leaves the field off the wire entirely.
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
      /// Carried on the wire as an I32 through an int cast in both directions.
      /// </summary>
      public Thrift.Rpc.TiltOutOfRangeHandling OutOfRangeHandling
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _outOfRangeHandling;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          __isset.outOfRangeHandling = true;
          this._outOfRangeHandling = value;
        }
      }

      /// <summary>
      /// The constructor leaves every flag false, so a fresh instance writes an empty struct: only
      /// the Stop marker.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public SystemControl_SetTiltOutOfRangeHandling_args() {
      }

      /// <summary>
      /// Reads fields until the Stop marker and matches each one by ID. A field whose wire type
      /// differs from the expected one is skipped, as is any unknown ID. Fields that never arrive
      /// keep their flags false. If an ID appears twice, the later value overwrites the earlier
      /// one.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Read (TProtocol iprot)
      {
        // Raises the depth count for this nested struct. The finally block lowers it again on
        // every exit path, including exceptions.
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
            // IDs 1 to 3 match the IDs Write assigns: sessionHandle, instanceHandle and
            // outOfRangeHandling.
            switch (field.ID)
            {
              case 1:
                if (field.Type == TType.I64) {
                  SessionHandle = iprot.ReadI64();
                } else { 
                  // Skip consumes the value's bytes, so the next ReadFieldBegin starts at the
                  // following field header instead of mid-value.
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
                if (field.Type == TType.I32) {
                  // The cast accepts any int, including values with no named enum member. No range
                  // check is made here.
                  OutOfRangeHandling = (Thrift.Rpc.TiltOutOfRangeHandling)iprot.ReadI32();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              default: 
                // Unknown IDs are consumed and discarded rather than raising an error.
                TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            // Called after every field, whether it was read or skipped, to close it before the
            // next header is read.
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
      /// Emits the flagged arguments in ID order 1, 2, 3, each with the same ID and wire type that
      /// Read expects.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("SystemControl_SetTiltOutOfRangeHandling_args");
          oprot.WriteStructBegin(struc);
          TField field = new TField();
          // Example: after only SessionHandle = 7 and OutOfRangeHandling are assigned, fields 1
          // and 3 are written and field 2 is absent.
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
          if (__isset.outOfRangeHandling) {
            field.Name = "outOfRangeHandling";
            field.Type = TType.I32;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)OutOfRangeHandling);
            oprot.WriteFieldEnd();
          }
          // The Stop marker is written even when no field was emitted.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Builds a summary of flagged arguments only. For example, with SessionHandle 5 and
      /// InstanceHandle 9 set, the output is the class name followed by "(SessionHandle: 5,
      /// InstanceHandle: 9)".
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SystemControl_SetTiltOutOfRangeHandling_args(");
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
        if (__isset.outOfRangeHandling) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("OutOfRangeHandling: ");
          // The enum is appended through its ToString, giving the member name, or the number when
          // the value has no named member.
          __sb.Append(OutOfRangeHandling);
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [global::System.Serializable]
    public partial class SystemControl_SetTiltOutOfRangeHandling_result : TBase
    {
      /// <summary>
      /// This result has no success value. Its only member is the InvalidHandle exception.
      /// </summary>
      private Thrift.Rpc.InvalidHandleException _invalidHandle;
      public Isset __isset;

      [global::System.Serializable]
      public struct Isset {
        /// <summary>
        /// Raised by the InvalidHandle setter, including when null is assigned.
        /// </summary>
        public bool invalidHandle;
      }

      public Thrift.Rpc.InvalidHandleException InvalidHandle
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

      [MethodImpl(MethodImplOptions.NoInlining)]
      public SystemControl_SetTiltOutOfRangeHandling_result() {
      }

      /// <summary>
      /// Accepts only ID 1 as a struct. Every other field is skipped, so an empty struct leaves
      /// InvalidHandle null and unflagged.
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
                  // A new instance is assigned before its contents are read, so the flag is
                  // already true. If the nested Read throws, the property holds a partly filled
                  // exception.
                  InvalidHandle = new Thrift.Rpc.InvalidHandleException();
                  InvalidHandle.Read(iprot);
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
      /// An instance with nothing flagged writes only the Stop marker, which is how a normal
      /// completion of this void call is represented in Thrift results.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("SystemControl_SetTiltOutOfRangeHandling_result");
          oprot.WriteStructBegin(struc);
          TField field = new TField();

          // Both the flag and a non-null reference are needed, so flagging with null produces an
          // empty struct.
          if (this.__isset.invalidHandle && InvalidHandle != null) {
            field.Name = "InvalidHandle";
            field.Type = TType.Struct;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            InvalidHandle.Write(oprot);
            oprot.WriteFieldEnd();
          }
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Prints an empty pair of parentheses after the class name when no exception is present.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SystemControl_SetTiltOutOfRangeHandling_result(");
        bool __first = true;
        if (InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(this.InvalidHandle== null ? "<null>" : InvalidHandle.ToString());
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [global::System.Serializable]
    public partial class SystemControl_GetKinematicParameters_args : TBase
    {
      /// <summary>
      /// The session and instance handles are the call's only inputs. Their presence is tracked in
      /// __isset like every other argument.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;
      public Isset __isset;

      [global::System.Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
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
          // Raising the flag here is what makes Write send the handle, even when the value is 0.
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

      [MethodImpl(MethodImplOptions.NoInlining)]
      public SystemControl_GetKinematicParameters_args() {
      }

      /// <summary>
      /// Same read loop as the other argument structs: ID 1 and ID 2 are read as I64, and anything
      /// else is skipped.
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
      /// Writes sessionHandle as ID 1 and instanceHandle as ID 2, each only when flagged.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("SystemControl_GetKinematicParameters_args");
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
        StringBuilder __sb = new StringBuilder("SystemControl_GetKinematicParameters_args(");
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
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [global::System.Serializable]
    public partial class SystemControl_GetKinematicParameters_result : TBase
    {
      /// <summary>
      /// Success holds the returned parameter struct, and InvalidHandle holds the failure. Read can
      /// set both if both appear on the wire.
      /// </summary>
      private Thrift.Rpc.KinematicParameters _success;
      private Thrift.Rpc.InvalidHandleException _invalidHandle;
      public Isset __isset;

      [global::System.Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public Thrift.Rpc.KinematicParameters Success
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

      public Thrift.Rpc.InvalidHandleException InvalidHandle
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

      [MethodImpl(MethodImplOptions.NoInlining)]
      public SystemControl_GetKinematicParameters_result() {
      }

      /// <summary>
      /// ID 0 carries the success struct and ID 1 the exception, matching the IDs Write uses.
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
                  // The instance is created and flagged before its nested Read runs, so a throw
                  // inside leaves a partly filled Success in place.
                  Success = new Thrift.Rpc.KinematicParameters();
                  Success.Read(iprot);
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 1:
                if (field.Type == TType.Struct) {
                  InvalidHandle = new Thrift.Rpc.InvalidHandleException();
                  InvalidHandle.Read(iprot);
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
      /// Success takes priority. When its flag is set, the else-if is never reached, so
      /// InvalidHandle is not considered even if it is also flagged.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("SystemControl_GetKinematicParameters_result");
          oprot.WriteStructBegin(struc);
          TField field = new TField();

          if (this.__isset.success) {
            // When Success is flagged but null, no field is written at all and only the Stop
            // marker follows.
            if (this.Success != null) {
              field.Name = "Success";
              field.Type = TType.Struct;
              field.ID = 0;
              oprot.WriteFieldBegin(field);
              Success.Write(oprot);
              oprot.WriteFieldEnd();
            }
          } else if (this.__isset.invalidHandle && InvalidHandle != null) {
            field.Name = "InvalidHandle";
            field.Type = TType.Struct;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            InvalidHandle.Write(oprot);
            oprot.WriteFieldEnd();
          }
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SystemControl_GetKinematicParameters_result(");
        bool __first = true;
        // Unlike Write, this method prints both members when both are flagged and non-null.
        if (Success != null && __isset.success) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Success: ");
          __sb.Append(this.Success== null ? "<null>" : Success.ToString());
        }
        if (InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(this.InvalidHandle== null ? "<null>" : InvalidHandle.ToString());
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }


    [global::System.Serializable]
    public partial class SystemControl_GetLookupTableStream_args : TBase
    {
      /// <summary>
      /// Handles, resolution choices, step size and temperature range for the lookup-table request.
      /// The two short fields travel as I16, the two enums as I32.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;
      private Thrift.Rpc.ScanResolution _scanResolution;
      private short _lwpoResolution;
      private short _azimuthStep;
      private Thrift.Rpc.LookupTableTemperature _temperatureRange;
      public Isset __isset;

      [global::System.Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool scanResolution;
        public bool lwpoResolution;
        public bool azimuthStep;
        public bool temperatureRange;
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

      /// <summary>
      /// The enum is cast to and from int for its I32 wire form.
      /// </summary>
      public Thrift.Rpc.ScanResolution ScanResolution
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _scanResolution;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          __isset.scanResolution = true;
          this._scanResolution = value;
        }
      }

      /// <summary>
      /// Limited to the short range, -32768 to 32767, because it is carried as an I16.
      /// </summary>
      public short LwpoResolution
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _lwpoResolution;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          __isset.lwpoResolution = true;
          this._lwpoResolution = value;
        }
      }

      /// <summary>
      /// Also an I16. Read rejects a value sent with another integer width and skips it rather than
      /// converting it.
      /// </summary>
      public short AzimuthStep
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _azimuthStep;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          __isset.azimuthStep = true;
          this._azimuthStep = value;
        }
      }

      /// <summary>
      /// Sent as an I32 through an int cast. On read, any int is accepted without a range check.
      /// </summary>
      public Thrift.Rpc.LookupTableTemperature TemperatureRange
      {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return _temperatureRange;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          __isset.temperatureRange = true;
          this._temperatureRange = value;
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public SystemControl_GetLookupTableStream_args() {
      }

      /// <summary>
      /// Matches IDs 1 to 6 against their expected wire types (I64, I64, I32, I16, I16, I32). A
      /// field with the right ID but the wrong type is skipped and stays unflagged.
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
                if (field.Type == TType.I32) {
                  ScanResolution = (Thrift.Rpc.ScanResolution)iprot.ReadI32();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 4:
                // An I32 value sent under ID 4 fails this check and is skipped, not narrowed.
                if (field.Type == TType.I16) {
                  LwpoResolution = iprot.ReadI16();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 5:
                if (field.Type == TType.I16) {
                  AzimuthStep = iprot.ReadI16();
                } else { 
                  TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 6:
                // Like field 3, this is cast straight from the int, with no check that the value
                // is a named member.
                if (field.Type == TType.I32) {
                  TemperatureRange = (Thrift.Rpc.LookupTableTemperature)iprot.ReadI32();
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
      /// Writes the six arguments in ID order, each only when its flag is set. The field IDs and
      /// types must stay in step with Read for a round trip to restore every value.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Write(TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          TStruct struc = new TStruct("SystemControl_GetLookupTableStream_args");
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
          if (__isset.scanResolution) {
            field.Name = "scanResolution";
            field.Type = TType.I32;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)ScanResolution);
            oprot.WriteFieldEnd();
          }
          // WriteI16 matches the I16 check in Read for ID 4.
          if (__isset.lwpoResolution) {
            field.Name = "lwpoResolution";
            field.Type = TType.I16;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteI16(LwpoResolution);
            oprot.WriteFieldEnd();
          }
          if (__isset.azimuthStep) {
            field.Name = "azimuthStep";
            field.Type = TType.I16;
            field.ID = 5;
            oprot.WriteFieldBegin(field);
            oprot.WriteI16(AzimuthStep);
            oprot.WriteFieldEnd();
          }
          if (__isset.temperatureRange) {
            field.Name = "temperatureRange";
            field.Type = TType.I32;
            field.ID = 6;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)TemperatureRange);
            oprot.WriteFieldEnd();
          }
          // The Stop marker closes the struct, so the reader's loop ends after the last flagged
          // field.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        }
        finally
        {
          oprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Builds the summary in field-ID order, skipping unflagged arguments. For example, with only
      /// AzimuthStep 10 set, the output is the class name followed by "(AzimuthStep: 10)".
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override string ToString() {
        StringBuilder __sb = new StringBuilder("SystemControl_GetLookupTableStream_args(");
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
        if (__isset.scanResolution) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("ScanResolution: ");
          __sb.Append(ScanResolution);
        }
        if (__isset.lwpoResolution) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("LwpoResolution: ");
          __sb.Append(LwpoResolution);
        }
        if (__isset.azimuthStep) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("AzimuthStep: ");
          __sb.Append(AzimuthStep);
        }
        if (__isset.temperatureRange) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("TemperatureRange: ");
          // Appended through the enum's ToString, as with ScanResolution above.
          __sb.Append(TemperatureRange);
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }

  }
}
