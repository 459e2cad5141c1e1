/*
 * Reads and writes three request/reply message pairs on a Thrift TProtocol and renders each
 * message as text. Every request carries two 64-bit handles at field ids 1 and 2 and two strings
 * at ids 3 and 4. Every reply carries either a success value at id 0, an enum sent as a 32-bit
 * integer, or one of three error structs at ids 1 to 3. Property setters record presence in a
 * public Isset struct, and Write and ToString check those flags, so a value that was never
 * assigned is neither sent nor shown. Read stores through the same setters, so after a read the
 * flags match exactly the fields that arrived with the expected type. Read and Write both raise
 * the protocol's recursion depth on entry and lower it in a finally block.
 */
using Thrift.Protocol;

namespace Thrift.Rpc {
    public partial class TransactionService {
        /// <summary>
        /// Request for the scan mode of one result. The result is named by a session handle, an
        /// instance handle, a project id and a result id, and each of the four is optional on the
        /// wire.
        /// </summary>
        [global::System.Serializable]
        public class Transaction_GetScanMode_args : TBase
        {
            /// <summary>
            /// Backing value for field id 1. It is 0 until assigned, and even that 0 is sent only
            /// after the setter has marked the field present.
            /// </summary>
            private long _sessionHandle;
            private long _instanceHandle;
            /// <summary>
            /// Backing value for field id 3. It is null until assigned, and a null value is never
            /// written, even when its flag is set.
            /// </summary>
            private string _projectId;
            private string _resultId;

            /// <summary>
            /// Presence flags, one per field, read by Write and ToString. Isset is a struct held in
            /// a public field, so writing message.__isset.projectId = false changes this instance's
            /// flag directly. That is the only way to mark a field absent again once a setter has
            /// run.
            /// </summary>
            public Isset __isset;
            [global::System.Serializable]
            public struct Isset {
                /// <summary>
                /// All four flags start false, so a new message reports no field as present.
                /// </summary>
                public bool sessionHandle;
                public bool instanceHandle;
                public bool projectId;
                public bool resultId;
            }

            /// <summary>
            /// Nothing is assigned here, so a new instance has default values and no flags set;
            /// writing it straight away produces a struct that holds only the stop marker.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public Transaction_GetScanMode_args() {
            }

            /// <summary>
            /// Field id 1 on the wire, written as a 64-bit integer.
            /// </summary>
            public long SessionHandle {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _sessionHandle;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    // Any assignment marks the field present, including 0 or the value already
                    // stored; the setter neither compares nor validates the value.
                    __isset.sessionHandle = true;
                    this._sessionHandle = value;
                }
            }

            /// <summary>
            /// Field id 2 on the wire, also a 64-bit integer, kept separately from the session
            /// handle.
            /// </summary>
            public long InstanceHandle {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _instanceHandle;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    __isset.instanceHandle = true;
                    this._instanceHandle = value;
                }
            }

            /// <summary>
            /// Field id 3, a string.
            /// </summary>
            public string ProjectId {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _projectId;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    // Assigning null still sets the flag. __isset.projectId can therefore be true
                    // while Write and ToString both treat the field as absent, because they also
                    // test for null.
                    __isset.projectId = true;
                    this._projectId = value;
                }
            }

            /// <summary>
            /// Field id 4, a string, with the same null and flag behaviour as ProjectId.
            /// </summary>
            public string ResultId {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _resultId;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    __isset.resultId = true;
                    this._resultId = value;
                }
            }

            /// <summary>
            /// Fills this instance from the protocol, reading fields until the stop marker. A field
            /// that does not arrive keeps its old value and flag, so reading into a reused instance
            /// can keep values left from an earlier Read.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Read(TProtocol iprot)
            {
                // Counts this struct as one level of nesting on the protocol. The matching
                // decrement is in the finally block, so the count stays balanced even when a read
                // throws.
                iprot.IncrementRecursionDepth();
                try
                {
                    iprot.ReadStructBegin();
                    // No field order is assumed. Each pass handles whatever id comes next, so
                    // fields may arrive in any order, and a repeated id overwrites the earlier
                    // value.
                    while (true)
                    {
                        TField field = iprot.ReadFieldBegin();
                        // The stop marker ends the struct and is the only exit from this loop.
                        if (field.Type == TType.Stop) { 
                            break;
                        }
                        // Fields are matched by numeric id only; the name in TField is not
                        // consulted.
                        switch (field.ID)
                        {
                            case 1:
                                // Both the type and the id must match. For example, field 1
                                // arriving as a string is skipped, so SessionHandle stays 0 and
                                // its flag stays false.
                                if (field.Type == TType.I64) {
                                    // The value is stored through the property rather than the
                                    // backing field, which is what raises the presence flag for
                                    // it.
                                    SessionHandle = iprot.ReadI64();
                                } else { 
                                    // Skip consumes the whole mismatched value, so the next
                                    // ReadFieldBegin starts at the following field header.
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
                                    ResultId = iprot.ReadString();
                                } else { 
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            // Ids other than 1 to 4 are read and discarded, so a sender may
                            // include fields this reader does not know without breaking the read.
                            default: 
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                        }
                        // Each field is closed before the next header is read, which keeps the
                        // protocol's per-field state in step.
                        iprot.ReadFieldEnd();
                    }
                    // Reached only after the stop marker; it closes the struct opened by
                    // ReadStructBegin.
                    iprot.ReadStructEnd();
                }
                finally
                {
                    iprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Writes the struct begin, each present field in id order from 1 to 4, the stop
            /// marker, then the struct end. For example, with only SessionHandle = 7 and ProjectId
            /// = "p" assigned, it writes field 1 as I64 7, then field 3 as the string p, then stop.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Write(TProtocol oprot) {
                // Depth is raised on the write side as on the read side and lowered in finally,
                // even if a write throws.
                oprot.IncrementRecursionDepth();
                try
                {
                    // The struct name goes only to WriteStructBegin; Read ignores what
                    // ReadStructBegin returns, so the name plays no part in matching.
                    TStruct struc = new TStruct("Transaction_GetScanMode_args");
                    oprot.WriteStructBegin(struc);
                    // One TField is reused for all fields. Every branch sets Name, Type and ID
                    // before WriteFieldBegin, so nothing carries over from one field to the next.
                    TField field = new TField();
                    // A long cannot be null, so the flag alone decides whether a handle is sent.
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
                    // A string is written only when it is non-null and its flag is set; either
                    // condition alone leaves the field out.
                    if (ProjectId != null && __isset.projectId) {
                        field.Name = "projectId";
                        field.Type = TType.String;
                        field.ID = 3;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteString(ProjectId);
                        oprot.WriteFieldEnd();
                    }
                    if (ResultId != null && __isset.resultId) {
                        field.Name = "resultId";
                        field.Type = TType.String;
                        field.ID = 4;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteString(ResultId);
                        oprot.WriteFieldEnd();
                    }
                    // The stop marker is what ends the field loop in Read on the receiving side.
                    // Without it the reader would take the bytes that follow as more fields.
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                }
                finally
                {
                    oprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Builds a one-line description of the fields Write would send. With SessionHandle = 7
            /// and ProjectId = "p" set, it returns Transaction_GetScanMode_args(SessionHandle: 7,
            /// ProjectId: p); with nothing set, it returns Transaction_GetScanMode_args().
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override string ToString() {
                global::System.Text.StringBuilder __sb = new global::System.Text.StringBuilder("Transaction_GetScanMode_args(");
                // __first leaves out the separator before the first printed field, so ", " only
                // ever appears between two fields.
                bool __first = true;
                if (__isset.sessionHandle) {
                    if(!__first) { __sb.Append(", "); }
                    __first = false;
                    __sb.Append("SessionHandle: ");
                    // The handle is appended as decimal text.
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
                    // The string is appended as it is, with no quotes or escaping.
                    __sb.Append(ProjectId);
                }
                if (ResultId != null && __isset.resultId) {
                    if(!__first) { __sb.Append(", "); }
                    __first = false;
                    __sb.Append("ResultId: ");
                    __sb.Append(ResultId);
                }
                __sb.Append(")");
                return __sb.ToString();
            }
        }

        /// <summary>
        /// Reply to the scan-mode request, holding a ScanMode value on success or one of three
        /// error structs on failure. Write sends at most one of these, but the setters and Read
        /// allow several to be set at once.
        /// </summary>
        [global::System.Serializable]
        public class Transaction_GetScanMode_result : TBase
        {
            /// <summary>
            /// Enum backing value for field id 0. Before assignment it holds the enum's zero value,
            /// which is sent only if the success flag is set.
            /// </summary>
            private ScanMode _success;
            /// <summary>
            /// Error struct for field id 1; null until assigned or read.
            /// </summary>
            private InvalidHandleException _invalidHandle;
            private InvalidParameterException _invalidParameter;
            private ResourceMissingError _resourceMissingError;

            /// <summary>
            /// Presence flags for the success value and for each error. Write checks them in a
            /// fixed order and writes only the first one that is set.
            /// </summary>
            public Isset __isset;
            [global::System.Serializable]
            public struct Isset {
                public bool success;
                public bool invalidHandle;
                public bool invalidParameter;
                public bool resourceMissingError;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public Transaction_GetScanMode_result() {
            }

            public ScanMode Success {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _success;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    // Once Success is set, Write sends only the success value, whatever error
                    // fields are also set.
                    __isset.success = true;
                    this._success = value;
                }
            }

            public InvalidHandleException InvalidHandle {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _invalidHandle;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    // The flag is raised even when the error object assigned is null.
                    __isset.invalidHandle = true;
                    this._invalidHandle = value;
                }
            }

            public InvalidParameterException InvalidParameter {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _invalidParameter;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    __isset.invalidParameter = true;
                    this._invalidParameter = value;
                }
            }

            public ResourceMissingError ResourceMissingError {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _resourceMissingError;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    __isset.resourceMissingError = true;
                    this._resourceMissingError = value;
                }
            }

            /// <summary>
            /// Reads whichever of fields 0 to 3 arrive. Each one found is stored and flagged, so
            /// callers tell success from failure by the flags rather than by null checks on
            /// Success.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Read(TProtocol iprot)
            {
                iprot.IncrementRecursionDepth();
                try
                {
                    iprot.ReadStructBegin();
                    while (true)
                    {
                        TField field = iprot.ReadFieldBegin();
                        if (field.Type == TType.Stop) { 
                            break;
                        }
                        switch (field.ID)
                        {
                            case 0:
                                // The success value travels as a 32-bit integer.
                                if (field.Type == TType.I32) {
                                    // A C# enum cast accepts any integer, so a number that matches
                                    // no ScanMode member is stored unchanged and not rejected.
                                    Success = (ScanMode)iprot.ReadI32();
                                } else { 
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            case 1:
                                // Error values are nested structs, so each is read by its own
                                // Read, which adds one more recursion level.
                                if (field.Type == TType.Struct) {
                                    // The property is assigned before the nested Read runs. If
                                    // that Read throws, the flag is already true and a partly
                                    // filled object stays in place.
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
                                // Any other id, including an error type not listed here, is
                                // consumed and dropped.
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
            /// Writes exactly one field or none, choosing by flag in this order: Success,
            /// InvalidHandle, InvalidParameter, ResourceMissingError. For example, with both
            /// Success and InvalidParameter set, only field 0 is written.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Write(TProtocol oprot) {
                oprot.IncrementRecursionDepth();
                try
                {
                    TStruct struc = new TStruct("Transaction_GetScanMode_result");
                    oprot.WriteStructBegin(struc);
                    TField field = new TField();

                    // Success takes priority over every error flag.
                    if (this.__isset.success) {
                        field.Name = "Success";
                        // The type is I32, which is what Read expects for id 0.
                        field.Type = TType.I32;
                        field.ID = 0;
                        oprot.WriteFieldBegin(field);
                        // The enum is converted to its underlying integer for the wire.
                        oprot.WriteI32((int)Success);
                        oprot.WriteFieldEnd();
                    } else if (this.__isset.invalidHandle) { 
                        // If the flag is set but the object is null, nothing is written here.
                        // Because this is an else-if chain, the later error flags are not checked
                        // either, so the reply holds only the stop marker.
                        if (InvalidHandle != null) {
                            field.Name = "InvalidHandle";
                            field.Type = TType.Struct;
                            field.ID = 1;
                            oprot.WriteFieldBegin(field);
                            // The error struct writes its own begin, fields, stop and end inside
                            // this field.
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
                        if (this.ResourceMissingError != null) {
                            field.Name = "ResourceMissingError";
                            field.Type = TType.Struct;
                            field.ID = 3;
                            oprot.WriteFieldBegin(field);
                            ResourceMissingError.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    }
                    // Written on every path, so even a reply with nothing set is a complete empty
                    // struct.
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                }
                finally
                {
                    oprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Unlike Write, this lists every flagged, non-null member, so a reply with both
            /// Success and InvalidHandle set shows both.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override string ToString() {
                global::System.Text.StringBuilder __sb = new global::System.Text.StringBuilder("Transaction_GetScanMode_result(");
                bool __first = true;
                if (__isset.success) {
                    if(!__first) { __sb.Append(", "); }
                    __first = false;
                    __sb.Append("Success: ");
                    // The enum is appended through its ToString, which gives the member name, or
                    // the bare number when the value matches no member.
                    __sb.Append(Success);
                }
                if (InvalidHandle != null && __isset.invalidHandle) {
                    if(!__first) { __sb.Append(", "); }
                    __first = false;
                    __sb.Append("InvalidHandle: ");
                    // The nested error struct formats itself through its own ToString.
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
        /// Request for the scan sensitivity setting, with the same four fields, ids and types as
        /// the scan-mode request. What Write produces differs from that request only in the struct
        /// name passed to WriteStructBegin.
        /// </summary>
        [global::System.Serializable]
        public class Transaction_GetScanSensitivitySetting_args : TBase
        {
            /// <summary>
            /// Field id 1, written only once SessionHandle has been assigned.
            /// </summary>
            private long _sessionHandle;
            private long _instanceHandle;
            /// <summary>
            /// Field id 3, null until assigned.
            /// </summary>
            private string _projectId;
            private string _resultId;

            /// <summary>
            /// Setters raise these flags, Write and ToString read them, and only direct writes to
            /// this public struct lower them again.
            /// </summary>
            public Isset __isset;
            [global::System.Serializable]
            public struct Isset {
                public bool sessionHandle;
                public bool instanceHandle;
                public bool projectId;
                public bool resultId;
            }

            /// <summary>
            /// Leaves every field at its default and every flag false.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public Transaction_GetScanSensitivitySetting_args() {
            }

            public long SessionHandle {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _sessionHandle;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    // Marks the session handle present for Write and ToString, whatever value is
                    // assigned.
                    __isset.sessionHandle = true;
                    this._sessionHandle = value;
                }
            }

            public long InstanceHandle {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _instanceHandle;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    __isset.instanceHandle = true;
                    this._instanceHandle = value;
                }
            }

            public string ProjectId {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _projectId;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    // A null assignment still raises this flag; Write drops the field anyway
                    // because of its null check.
                    __isset.projectId = true;
                    this._projectId = value;
                }
            }

            public string ResultId {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _resultId;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    __isset.resultId = true;
                    this._resultId = value;
                }
            }

            /// <summary>
            /// Stores ids 1 to 4 through the setters when their types match and skips everything
            /// else until the stop marker. A field that does not arrive keeps its earlier value and
            /// flag.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Read(TProtocol iprot)
            {
                iprot.IncrementRecursionDepth();
                try
                {
                    iprot.ReadStructBegin();
                    while (true)
                    {
                        TField field = iprot.ReadFieldBegin();
                        if (field.Type == TType.Stop) { 
                            break;
                        }
                        switch (field.ID)
                        {
                            case 1:
                                // A mismatched type for id 1 is skipped, not converted.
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
                                    ResultId = iprot.ReadString();
                                } else { 
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            // Unknown ids are consumed so that the next header is read at the
                            // right place.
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
            /// Writes the flagged handles, then the flagged non-null strings, then the stop marker.
            /// With nothing assigned it writes an empty struct.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Write(TProtocol oprot) {
                oprot.IncrementRecursionDepth();
                try
                {
                    // Only this name and the class name separate the output from that of the
                    // scan-mode request.
                    TStruct struc = new TStruct("Transaction_GetScanSensitivitySetting_args");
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
                    // The string needs both a non-null value and a set flag to be sent.
                    if (ProjectId != null && __isset.projectId) {
                        field.Name = "projectId";
                        field.Type = TType.String;
                        field.ID = 3;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteString(ProjectId);
                        oprot.WriteFieldEnd();
                    }
                    if (ResultId != null && __isset.resultId) {
                        field.Name = "resultId";
                        field.Type = TType.String;
                        field.ID = 4;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteString(ResultId);
                        oprot.WriteFieldEnd();
                    }
                    // The stop marker ends the receiver's field loop.
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                }
                finally
                {
                    oprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// With only InstanceHandle = 3 assigned, this returns
            /// Transaction_GetScanSensitivitySetting_args(InstanceHandle: 3).
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override string ToString() {
                global::System.Text.StringBuilder __sb = new global::System.Text.StringBuilder("Transaction_GetScanSensitivitySetting_args(");
                // __first controls whether ", " comes before the next field printed.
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
                if (ResultId != null && __isset.resultId) {
                    if(!__first) { __sb.Append(", "); }
                    __first = false;
                    __sb.Append("ResultId: ");
                    __sb.Append(ResultId);
                }
                __sb.Append(")");
                return __sb.ToString();
            }
        }

        /// <summary>
        /// Reply for the sensitivity request. Its layout matches the scan-mode reply, except that
        /// field 0 holds a ScanSensitivity.
        /// </summary>
        [global::System.Serializable]
        public class Transaction_GetScanSensitivitySetting_result : TBase
        {
            /// <summary>
            /// Before assignment this holds the enum's zero value, which counts as a result only if
            /// the success flag is set.
            /// </summary>
            private ScanSensitivity _success;
            private InvalidHandleException _invalidHandle;
            private InvalidParameterException _invalidParameter;
            private ResourceMissingError _resourceMissingError;

            /// <summary>
            /// Write checks these flags in the order success, invalidHandle, invalidParameter,
            /// resourceMissingError.
            /// </summary>
            public Isset __isset;
            [global::System.Serializable]
            public struct Isset {
                public bool success;
                public bool invalidHandle;
                public bool invalidParameter;
                public bool resourceMissingError;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public Transaction_GetScanSensitivitySetting_result() {
            }

            public ScanSensitivity Success {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _success;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    // From this point Write sends the success value and none of the errors.
                    __isset.success = true;
                    this._success = value;
                }
            }

            public InvalidHandleException InvalidHandle {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _invalidHandle;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    __isset.invalidHandle = true;
                    this._invalidHandle = value;
                }
            }

            public InvalidParameterException InvalidParameter {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _invalidParameter;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    __isset.invalidParameter = true;
                    this._invalidParameter = value;
                }
            }

            public ResourceMissingError ResourceMissingError {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _resourceMissingError;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    __isset.resourceMissingError = true;
                    this._resourceMissingError = value;
                }
            }

            /// <summary>
            /// Reads whichever of fields 0 to 3 arrive and flags each one, so more than one may be
            /// set after a read.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Read(TProtocol iprot)
            {
                iprot.IncrementRecursionDepth();
                try
                {
                    iprot.ReadStructBegin();
                    while (true)
                    {
                        TField field = iprot.ReadFieldBegin();
                        if (field.Type == TType.Stop) { 
                            break;
                        }
                        switch (field.ID)
                        {
                            case 0:
                                if (field.Type == TType.I32) {
                                    // Any 32-bit integer is accepted by the cast, including one
                                    // that matches no ScanSensitivity member.
                                    Success = (ScanSensitivity)iprot.ReadI32();
                                } else { 
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            case 1:
                                if (field.Type == TType.Struct) {
                                    // A new error object is assigned, which flags it, and is then
                                    // filled by its own nested Read.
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
                                // Unlisted ids are consumed and dropped.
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
            /// Writes at most one field, chosen by flag priority; a reply with nothing set becomes
            /// an empty struct.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Write(TProtocol oprot) {
                oprot.IncrementRecursionDepth();
                try
                {
                    TStruct struc = new TStruct("Transaction_GetScanSensitivitySetting_result");
                    oprot.WriteStructBegin(struc);
                    TField field = new TField();

                    // The success flag takes priority over every error.
                    if (this.__isset.success) {
                        field.Name = "Success";
                        field.Type = TType.I32;
                        field.ID = 0;
                        oprot.WriteFieldBegin(field);
                        // The enum is written as its underlying integer.
                        oprot.WriteI32((int)Success);
                        oprot.WriteFieldEnd();
                    } else if (this.__isset.invalidHandle) { 
                        // A flagged but null InvalidHandle writes nothing, and the else-if chain
                        // then skips the remaining errors.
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
                        if (this.ResourceMissingError != null) {
                            field.Name = "ResourceMissingError";
                            field.Type = TType.Struct;
                            field.ID = 3;
                            oprot.WriteFieldBegin(field);
                            ResourceMissingError.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    }
                    // The stop marker is written on every path.
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                }
                finally
                {
                    oprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Lists every flagged, non-null member, so it can show more than Write would send.
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override string ToString() {
                global::System.Text.StringBuilder __sb = new global::System.Text.StringBuilder("Transaction_GetScanSensitivitySetting_result(");
                bool __first = true;
                if (__isset.success) {
                    if(!__first) { __sb.Append(", "); }
                    __first = false;
                    __sb.Append("Success: ");
                    // The enum is appended as its member name, or as a number when no member
                    // matches.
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

        [global::System.Serializable]
        public partial class Transaction_GetScanIsDoubleScan_args : TBase
        {
            /// <summary>
            /// Field id 1 of the double-scan request; 0 until assigned.
            /// </summary>
            private long _sessionHandle;
            private long _instanceHandle;
            /// <summary>
            /// Field id 3; null until assigned.
            /// </summary>
            private string _projectId;
            private string _resultId;

            /// <summary>
            /// One presence flag per field, all false until a setter runs or a caller writes the
            /// struct directly.
            /// </summary>
            public Isset __isset;
            [global::System.Serializable]
            public struct Isset {
                public bool sessionHandle;
                public bool instanceHandle;
                public bool projectId;
                public bool resultId;
            }

            /// <summary>
            /// Session handle of the double-scan request; the setter flags it present.
            /// </summary>
            public long SessionHandle {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _sessionHandle;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    // Any assigned value, 0 included, marks the handle present.
                    __isset.sessionHandle = true;
                    this._sessionHandle = value;
                }
            }

            /// <summary>
            /// Instance handle, a separate 64-bit value with its own flag.
            /// </summary>
            public long InstanceHandle {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _instanceHandle;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    __isset.instanceHandle = true;
                    this._instanceHandle = value;
                }
            }

            /// <summary>
            /// Project id of the double-scan request.
            /// </summary>
            public string ProjectId {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return _projectId;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set {
                    // A null assignment is accepted and still sets the flag.
                    __isset.projectId = true;
                    this._projectId = value;
                }
            }
        }
    }
}
