/*
 * Defines the Thrift request and reply messages for three transaction queries (scan resolution,
 * scan quality setting, scan compensator enabled) and turns them to and from a Thrift protocol
 * stream. Each args message holds four identifiers: two 64-bit handles (session and instance) and
 * two strings (project and result). Each result message holds either a success value or one error
 * struct. Every property setter also raises a matching flag in an `__isset` struct, and Read,
 * Write and ToString use those flags to decide which fields exist. Read accepts fields in any
 * order and skips unknown or mistyped ones. Write sends the set fields by their numeric IDs and
 * ends with a stop marker.
 */
using System;
using System.Text;
using Thrift.Protocol;

namespace Thrift.Rpc {
    public partial class TransactionService {
        public partial class Transaction_GetScanResolution_result : TBase {
            /// <summary>
            /// Serializes the reply for the scan-resolution call. The if/else-if chain writes at
            /// most one field, checked in the order success, then InvalidHandle, then
            /// InvalidParameter. Success always wins, so if a caller set both Success and
            /// InvalidHandle, the reader sees only field 0. If no flag is set, the struct goes out
            /// empty apart from the stop marker.
            /// </summary>
            public void Write(TProtocol oprot) {
                // The depth is raised before any output and lowered in the finally block, so a
                // nested exception struct that throws part-way through cannot leave the protocol's
                // depth count too high.
                oprot.IncrementRecursionDepth();
                try {
                    // The struct name passed here is informational for most protocols; the reader
                    // matches fields by ID and type, not by this name.
                    TStruct struc = new TStruct("Transaction_GetScanResolution_result");
                    oprot.WriteStructBegin(struc);
                    TField field;
                    // One TField instance is reused. Only the branch that runs fills in its Name,
                    // Type and ID before WriteFieldBegin.
                    field = new TField();
                    // Success is written as an I32 with field ID 0, the ID the matching reader
                    // expects for the return value. The cast to int means the value must fit in 32
                    // bits on the wire.
                    if (__isset.success) {
                        field.Name = "Success";
                        field.Type = TType.I32;
                        field.ID = (short)0;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteI32((int)this.Success);
                        oprot.WriteFieldEnd();
                    } else if (__isset.invalidHandle) {
                        // The isset flag alone is not enough: if InvalidHandle was assigned null,
                        // the flag is true but nothing is written. Because this is an else-if
                        // chain, InvalidParameter is also not considered, so the reply carries no
                        // fields.
                        if (this.InvalidHandle != null) {
                            field.Name = "InvalidHandle";
                            field.Type = TType.Struct;
                            field.ID = (short)1;
                            oprot.WriteFieldBegin(field);
                            this.InvalidHandle.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    } else if (__isset.invalidParameter) {
                        // Same null guard as the InvalidHandle branch, using field ID 2. This
                        // branch is reached only when neither success nor invalidHandle is
                        // flagged.
                        if (this.InvalidParameter != null) {
                            field.Name = "InvalidParameter";
                            field.Type = TType.Struct;
                            field.ID = (short)2;
                            oprot.WriteFieldBegin(field);
                            this.InvalidParameter.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    }
                    // The stop marker ends the field list; a reader loops on ReadFieldBegin until
                    // it sees TType.Stop, so leaving this out would make the reader run into
                    // whatever bytes follow.
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                } finally {
                    // Runs whether Write finished or threw, keeping IncrementRecursionDepth and
                    // DecrementRecursionDepth paired.
                    oprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Builds a debug string that, unlike Write, lists every flagged field rather than only
            /// the first. For example, a result with Success set and InvalidParameter set gives
            /// "Transaction_GetScanResolution_result(Success: &lt;value&gt;, InvalidParameter:
            /// &lt;text&gt;)".
            /// </summary>
            public override string ToString() {
                StringBuilder stringBuilder = new StringBuilder("Transaction_GetScanResolution_result(");
                // flag stays true until the first field is appended, so the ", " separator goes
                // only between fields and never before the first one.
                bool flag = true;
                if (__isset.success) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("Success: ");
                    // Casting to object selects StringBuilder.Append(object), which uses the
                    // value's own ToString.
                    stringBuilder.Append((object)this.Success);
                }
                // Fields whose reference is null are left out even when flagged, so a
                // flagged-but-null exception does not appear in the string.
                if (this.InvalidHandle != null && __isset.invalidHandle) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("InvalidHandle: ");
                    stringBuilder.Append((object)this.InvalidHandle == null ? "<null>" : this.InvalidHandle.ToString());
                }
                if (this.InvalidParameter != null && __isset.invalidParameter) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("InvalidParameter: ");
                    stringBuilder.Append((object)this.InvalidParameter == null ? "<null>" : this.InvalidParameter.ToString());
                }
                // An object with no flagged fields prints as the bare name with empty parentheses.
                stringBuilder.Append(")");
                return stringBuilder.ToString();
            }

            /// <summary>
            /// One bool per field of the scan-resolution reply. Each is true once that field has
            /// been assigned or read. The flags are never cleared here, so an object reused for a
            /// second reply keeps the earlier flags.
            /// </summary>
            [Serializable]
            public struct Isset {
                public bool success;
                public bool invalidHandle;
                public bool invalidParameter;
            }
        }

        /// <summary>
        /// Request message for the scan-quality-setting call. Field IDs are 1 sessionHandle, 2
        /// instanceHandle, 3 projectId and 4 resultId; the same IDs and types must be used on both
        /// ends of the connection.
        /// </summary>
        [Serializable]
        public class Transaction_GetScanQualitySetting_args : TBase {
            /// <summary>
            /// The backing fields start at the CLR defaults: 0 for the handles and null for the
            /// strings. Those defaults are not sent unless the matching property was assigned.
            /// </summary>
            private long _sessionHandle;
            private long _instanceHandle;
            private string _projectId;
            private string _resultId;

            /// <summary>
            /// Public and mutable: code can flip a flag directly without touching the value. Write
            /// would then send the default 0 or skip a null string accordingly.
            /// </summary>
            public TransactionService.Transaction_GetScanQualitySetting_args.Isset __isset;

            /// <summary>
            /// Assigning even 0 marks the handle as present, so an explicit zero is sent while an
            /// untouched handle is omitted.
            /// </summary>
            public long SessionHandle {
                get {
                    return this._sessionHandle;
                }
                set {
                    this.__isset.sessionHandle = true;
                    this._sessionHandle = value;
                }
            }

            public long InstanceHandle {
                get {
                    return this._instanceHandle;
                }
                set {
                    this.__isset.instanceHandle = true;
                    this._instanceHandle = value;
                }
            }

            public string ProjectId {
                get {
                    return this._projectId;
                }
                set {
                    // The flag is set even when value is null. Write and ToString still omit a
                    // null string because they check for null as well as the flag.
                    this.__isset.projectId = true;
                    this._projectId = value;
                }
            }

            public string ResultId {
                get {
                    return this._resultId;
                }
                set {
                    this.__isset.resultId = true;
                    this._resultId = value;
                }
            }

            /// <summary>
            /// Leaves every field unset. Callers must use the property setters, not the private
            /// fields, for a value to be serialized.
            /// </summary>
            public Transaction_GetScanQualitySetting_args() {
            }

            /// <summary>
            /// Fills this object from the stream field by field until the stop marker. Fields may
            /// arrive in any order. A field missing from the stream keeps its current value and
            /// flag, so reading into a fresh instance is the way to tell which arguments the sender
            /// supplied.
            /// </summary>
            public void Read(TProtocol iprot) {
                iprot.IncrementRecursionDepth();
                try {
                    iprot.ReadStructBegin();
                    // There is no fixed field count; the loop ends only on TType.Stop, so a stream
                    // truncated before the stop marker ends in whatever error the protocol raises
                    // on reading past its end.
                    while (true) {
                        TField field = iprot.ReadFieldBegin();
                        if (field.Type == TType.Stop) {
                            break;
                        }
                        // Dispatch is by numeric ID. The field name sent by the writer is not used
                        // here.
                        switch (field.ID) {
                        case 1:
                            // The wire type must match as well as the ID. A field 1 sent as, say,
                            // a string is skipped whole rather than misread, and SessionHandle
                            // stays unset.
                            if (field.Type == TType.I64) {
                                this.SessionHandle = iprot.ReadI64();
                                break;
                            } else {
                                // Skip consumes the entire value of the given type, including
                                // nested containers or structs, so the next ReadFieldBegin starts
                                // at the next field header.
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        case 2:
                            if (field.Type == TType.I64) {
                                this.InstanceHandle = iprot.ReadI64();
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        case 3:
                            if (field.Type == TType.String) {
                                // An empty string read from the stream still counts as set; only
                                // the null checks in Write and ToString treat a value as absent.
                                this.ProjectId = iprot.ReadString();
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        case 4:
                            if (field.Type == TType.String) {
                                this.ResultId = iprot.ReadString();
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        // IDs this class does not know, such as ones a newer peer might add, are
                        // consumed and ignored, keeping the stream aligned.
                        default:
                            TProtocolUtil.Skip(iprot, field.Type);
                            break;
                        }
                        // Called after every field, whether it was read, skipped or unknown, so
                        // the protocol's per-field bookkeeping stays matched with ReadFieldBegin.
                        iprot.ReadFieldEnd();
                    }
                    iprot.ReadStructEnd();
                } finally {
                    iprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Unlike the result messages, each argument is written on its own if-test, so any
            /// combination of the four can be sent. The order 1, 2, 3, 4 is fixed here, but the
            /// reader does not depend on it.
            /// </summary>
            public void Write(TProtocol oprot) {
                oprot.IncrementRecursionDepth();
                try {
                    TStruct struc = new TStruct("Transaction_GetScanQualitySetting_args");
                    oprot.WriteStructBegin(struc);
                    TField field;
                    field = new TField();
                    // An unassigned handle is left out entirely rather than sent as 0, so the
                    // receiver's Read leaves its flag false.
                    if (__isset.sessionHandle) {
                        field.Name = "sessionHandle";
                        field.Type = TType.I64;
                        field.ID = (short)1;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteI64(this.SessionHandle);
                        oprot.WriteFieldEnd();
                    }
                    if (__isset.instanceHandle) {
                        field.Name = "instanceHandle";
                        field.Type = TType.I64;
                        field.ID = (short)2;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteI64(this.InstanceHandle);
                        oprot.WriteFieldEnd();
                    }
                    // Both checks are needed: the flag guards against never-assigned strings and
                    // the null test guards against assigned-null ones, since WriteString has
                    // nothing to encode for null.
                    if (this.ProjectId != null && __isset.projectId) {
                        field.Name = "projectId";
                        field.Type = TType.String;
                        field.ID = (short)3;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteString(this.ProjectId);
                        oprot.WriteFieldEnd();
                    }
                    if (this.ResultId != null && __isset.resultId) {
                        field.Name = "resultId";
                        field.Type = TType.String;
                        field.ID = (short)4;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteString(this.ResultId);
                        oprot.WriteFieldEnd();
                    }
                    // Closes the field list with the stop marker that ends the reader's loop.
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                } finally {
                    oprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Prints only the arguments that are flagged and non-null. For example, SessionHandle
            /// = 5 and ProjectId = "p" with the others unset give
            /// "Transaction_GetScanQualitySetting_args(SessionHandle: 5, ProjectId: p)".
            /// </summary>
            public override string ToString() {
                StringBuilder stringBuilder = new StringBuilder("Transaction_GetScanQualitySetting_args(");
                bool flag = true;
                if (__isset.sessionHandle) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("SessionHandle: ");
                    // The long overload of Append writes the decimal form, so a handle of -1
                    // prints as "-1".
                    stringBuilder.Append(this.SessionHandle);
                }
                if (__isset.instanceHandle) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("InstanceHandle: ");
                    stringBuilder.Append(this.InstanceHandle);
                }
                if (this.ProjectId != null && __isset.projectId) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("ProjectId: ");
                    stringBuilder.Append(this.ProjectId);
                }
                if (this.ResultId != null && __isset.resultId) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("ResultId: ");
                    stringBuilder.Append(this.ResultId);
                }
                stringBuilder.Append(")");
                return stringBuilder.ToString();
            }

            /// <summary>
            /// Presence flags for the four request arguments, raised by the property setters and by
            /// Read; the shown code never clears them.
            /// </summary>
            [Serializable]
            public struct Isset {
                public bool sessionHandle;
                public bool instanceHandle;
                public bool projectId;
                public bool resultId;
            }
        }

        /// <summary>
        /// Reply message for the scan-quality-setting call. Field 0 carries a ScanQuality value as
        /// an I32, and fields 1 to 3 carry the three error structs. It adds a ResourceMissingError
        /// outcome that the scan-resolution reply does not have.
        /// </summary>
        [Serializable]
        public class Transaction_GetScanQualitySetting_result : TBase {
            /// <summary>
            /// Each outcome has its own slot, but only one is expected at a time: Write sends just
            /// the first flagged one, in field-ID order.
            /// </summary>
            private ScanQuality _success;
            private InvalidHandleException _invalidHandle;
            private InvalidParameterException _invalidParameter;
            private ResourceMissingError _resourceMissingError;

            /// <summary>
            /// A receiver tells success from failure by these flags, not by null checks on Success,
            /// since a ScanQuality value is never null.
            /// </summary>
            public TransactionService.Transaction_GetScanQualitySetting_result.Isset __isset;

            public ScanQuality Success {
                get {
                    return this._success;
                }
                set {
                    // Assigning Success marks it present, which from then on makes Write ignore
                    // any error set on the same object.
                    this.__isset.success = true;
                    this._success = value;
                }
            }

            public InvalidHandleException InvalidHandle {
                get {
                    return this._invalidHandle;
                }
                set {
                    this.__isset.invalidHandle = true;
                    this._invalidHandle = value;
                }
            }

            public InvalidParameterException InvalidParameter {
                get {
                    return this._invalidParameter;
                }
                set {
                    this.__isset.invalidParameter = true;
                    this._invalidParameter = value;
                }
            }

            public ResourceMissingError ResourceMissingError {
                get {
                    return this._resourceMissingError;
                }
                set {
                    this.__isset.resourceMissingError = true;
                    this._resourceMissingError = value;
                }
            }

            /// <summary>
            /// A new reply starts with no outcome flagged. Written as-is, it carries only the stop
            /// marker.
            /// </summary>
            public Transaction_GetScanQualitySetting_result() {
            }

            /// <summary>
            /// Rebuilds a reply from the stream. If the sender broke the one-field rule, more than
            /// one flag can end up true, and later fields in the stream replace earlier ones with
            /// the same ID.
            /// </summary>
            public void Read(TProtocol iprot) {
                iprot.IncrementRecursionDepth();
                try {
                    iprot.ReadStructBegin();
                    while (true) {
                        TField field = iprot.ReadFieldBegin();
                        if (field.Type == TType.Stop) {
                            break;
                        }
                        switch (field.ID) {
                        case 0:
                            if (field.Type == TType.I32) {
                                // The I32 is cast to ScanQuality without a range check; C# enum
                                // casts accept any integer, so a number with no named member is
                                // stored as is.
                                this.Success = (ScanQuality)iprot.ReadI32();
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        case 1:
                            if (field.Type == TType.Struct) {
                                // A fresh exception object is created before reading into it, so
                                // data from an earlier Read on this instance never mixes with the
                                // new one.
                                this.InvalidHandle = new InvalidHandleException();
                                this.InvalidHandle.Read(iprot);
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        case 2:
                            if (field.Type == TType.Struct) {
                                this.InvalidParameter = new InvalidParameterException();
                                this.InvalidParameter.Read(iprot);
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        case 3:
                            if (field.Type == TType.Struct) {
                                // Field 3 exists only in this reply type; the scan-resolution and
                                // compensator replies send a field 3 to their default branch,
                                // which skips it.
                                this.ResourceMissingError = new ResourceMissingError();
                                this.ResourceMissingError.Read(iprot);
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        // Unknown field IDs are skipped, so a reply with extra outcomes still
                        // reads without error.
                        default:
                            TProtocolUtil.Skip(iprot, field.Type);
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
            /// Writes exactly one outcome, in the order Success, InvalidHandle, InvalidParameter,
            /// ResourceMissingError. Setting ResourceMissingError therefore has no effect on the
            /// wire if any earlier field is also flagged.
            /// </summary>
            public void Write(TProtocol oprot) {
                oprot.IncrementRecursionDepth();
                try {
                    TStruct struc = new TStruct("Transaction_GetScanQualitySetting_result");
                    oprot.WriteStructBegin(struc);
                    TField field;
                    field = new TField();
                    if (__isset.success) {
                        field.Name = "Success";
                        field.Type = TType.I32;
                        field.ID = (short)0;
                        oprot.WriteFieldBegin(field);
                        // The enum goes out through its underlying integer, the same I32 that Read
                        // casts back.
                        oprot.WriteI32((int)this.Success);
                        oprot.WriteFieldEnd();
                    } else if (__isset.invalidHandle) {
                        if (this.InvalidHandle != null) {
                            field.Name = "InvalidHandle";
                            field.Type = TType.Struct;
                            field.ID = (short)1;
                            oprot.WriteFieldBegin(field);
                            this.InvalidHandle.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    } else if (__isset.invalidParameter) {
                        if (this.InvalidParameter != null) {
                            field.Name = "InvalidParameter";
                            field.Type = TType.Struct;
                            field.ID = (short)2;
                            oprot.WriteFieldBegin(field);
                            this.InvalidParameter.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    } else if (__isset.resourceMissingError) {
                        // A flagged-but-null ResourceMissingError sends no field, leaving the
                        // receiver with a reply that has no outcome.
                        if (this.ResourceMissingError != null) {
                            field.Name = "ResourceMissingError";
                            field.Type = TType.Struct;
                            field.ID = (short)3;
                            oprot.WriteFieldBegin(field);
                            this.ResourceMissingError.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    }
                    // The stop marker is written even when no branch produced a field.
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                } finally {
                    oprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Lists every flagged, non-null outcome. For example, an enum Success plus a
            /// ResourceMissingError prints both, separated by ", ", although Write would send only
            /// Success.
            /// </summary>
            public override string ToString() {
                StringBuilder stringBuilder = new StringBuilder("Transaction_GetScanQualitySetting_result(");
                bool flag = true;
                if (__isset.success) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("Success: ");
                    stringBuilder.Append((object)this.Success);
                }
                if (this.InvalidHandle != null && __isset.invalidHandle) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("InvalidHandle: ");
                    stringBuilder.Append((object)this.InvalidHandle == null ? "<null>" : this.InvalidHandle.ToString());
                }
                if (this.InvalidParameter != null && __isset.invalidParameter) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("InvalidParameter: ");
                    stringBuilder.Append((object)this.InvalidParameter == null ? "<null>" : this.InvalidParameter.ToString());
                }
                if (this.ResourceMissingError != null && __isset.resourceMissingError) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("ResourceMissingError: ");
                    stringBuilder.Append((object)this.ResourceMissingError == null ? "<null>" : this.ResourceMissingError.ToString());
                }
                stringBuilder.Append(")");
                return stringBuilder.ToString();
            }

            /// <summary>
            /// Four presence flags matching field IDs 0 to 3 of the scan-quality-setting reply.
            /// </summary>
            [Serializable]
            public struct Isset {
                public bool success;
                public bool invalidHandle;
                public bool invalidParameter;
                public bool resourceMissingError;
            }
        }

        /// <summary>
        /// Request for the compensator-enabled query. It has the same four arguments, IDs and wire
        /// types as the scan-quality-setting request, so both are read and written the same way.
        /// </summary>
        [Serializable]
        public class Transaction_GetScanCompensatorEnabled_args : TBase {
            private long _sessionHandle;
            private long _instanceHandle;
            private string _projectId;
            private string _resultId;

            public TransactionService.Transaction_GetScanCompensatorEnabled_args.Isset __isset;

            public long SessionHandle {
                get {
                    return this._sessionHandle;
                }
                set {
                    this.__isset.sessionHandle = true;
                    this._sessionHandle = value;
                }
            }

            public long InstanceHandle {
                get {
                    return this._instanceHandle;
                }
                set {
                    this.__isset.instanceHandle = true;
                    this._instanceHandle = value;
                }
            }

            public string ProjectId {
                get {
                    return this._projectId;
                }
                set {
                    this.__isset.projectId = true;
                    this._projectId = value;
                }
            }

            public string ResultId {
                get {
                    return this._resultId;
                }
                set {
                    this.__isset.resultId = true;
                    this._resultId = value;
                }
            }

            public Transaction_GetScanCompensatorEnabled_args() {
            }

            /// <summary>
            /// Same field loop as the other request: the ID and the wire type must both match, and
            /// anything else is skipped so the stream stays aligned.
            /// </summary>
            public void Read(TProtocol iprot) {
                iprot.IncrementRecursionDepth();
                try {
                    iprot.ReadStructBegin();
                    while (true) {
                        TField field = iprot.ReadFieldBegin();
                        if (field.Type == TType.Stop) {
                            break;
                        }
                        switch (field.ID) {
                        case 1:
                            if (field.Type == TType.I64) {
                                this.SessionHandle = iprot.ReadI64();
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        case 2:
                            if (field.Type == TType.I64) {
                                this.InstanceHandle = iprot.ReadI64();
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        case 3:
                            if (field.Type == TType.String) {
                                this.ProjectId = iprot.ReadString();
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        case 4:
                            if (field.Type == TType.String) {
                                this.ResultId = iprot.ReadString();
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        default:
                            TProtocolUtil.Skip(iprot, field.Type);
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
            /// Sends each flagged argument independently, with strings also required to be
            /// non-null, then the stop marker.
            /// </summary>
            public void Write(TProtocol oprot) {
                oprot.IncrementRecursionDepth();
                try {
                    TStruct struc = new TStruct("Transaction_GetScanCompensatorEnabled_args");
                    oprot.WriteStructBegin(struc);
                    TField field;
                    field = new TField();
                    if (__isset.sessionHandle) {
                        field.Name = "sessionHandle";
                        field.Type = TType.I64;
                        field.ID = (short)1;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteI64(this.SessionHandle);
                        oprot.WriteFieldEnd();
                    }
                    if (__isset.instanceHandle) {
                        field.Name = "instanceHandle";
                        field.Type = TType.I64;
                        field.ID = (short)2;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteI64(this.InstanceHandle);
                        oprot.WriteFieldEnd();
                    }
                    if (this.ProjectId != null && __isset.projectId) {
                        field.Name = "projectId";
                        field.Type = TType.String;
                        field.ID = (short)3;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteString(this.ProjectId);
                        oprot.WriteFieldEnd();
                    }
                    if (this.ResultId != null && __isset.resultId) {
                        field.Name = "resultId";
                        field.Type = TType.String;
                        field.ID = (short)4;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteString(this.ResultId);
                        oprot.WriteFieldEnd();
                    }
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                } finally {
                    oprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Debug text in the form "Transaction_GetScanCompensatorEnabled_args(SessionHandle: 1,
            /// InstanceHandle: 2, ResultId: r)" when ProjectId is unset or null.
            /// </summary>
            public override string ToString() {
                StringBuilder stringBuilder = new StringBuilder("Transaction_GetScanCompensatorEnabled_args(");
                bool flag = true;
                if (__isset.sessionHandle) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("SessionHandle: ");
                    stringBuilder.Append(this.SessionHandle);
                }
                if (__isset.instanceHandle) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("InstanceHandle: ");
                    stringBuilder.Append(this.InstanceHandle);
                }
                if (this.ProjectId != null && __isset.projectId) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("ProjectId: ");
                    stringBuilder.Append(this.ProjectId);
                }
                if (this.ResultId != null && __isset.resultId) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("ResultId: ");
                    stringBuilder.Append(this.ResultId);
                }
                stringBuilder.Append(")");
                return stringBuilder.ToString();
            }

            /// <summary>
            /// Presence flags for the four compensator-query arguments.
            /// </summary>
            [Serializable]
            public struct Isset {
                public bool sessionHandle;
                public bool instanceHandle;
                public bool projectId;
                public bool resultId;
            }
        }

        /// <summary>
        /// Reply for the compensator query: a bool on field 0 or one of two error structs. It has
        /// no ResourceMissingError slot.
        /// </summary>
        [Serializable]
        public class Transaction_GetScanCompensatorEnabled_result : TBase {
            /// <summary>
            /// Because a bool defaults to false, only __isset.success tells a real "false" answer
            /// from no answer at all.
            /// </summary>
            private bool _success;
            private InvalidHandleException _invalidHandle;
            private InvalidParameterException _invalidParameter;

            public TransactionService.Transaction_GetScanCompensatorEnabled_result.Isset __isset;

            /// <summary>
            /// Assigning false still marks success, so Write sends field 0 with the value false.
            /// </summary>
            public bool Success {
                get {
                    return this._success;
                }
                set {
                    this.__isset.success = true;
                    this._success = value;
                }
            }

            public InvalidHandleException InvalidHandle {
                get {
                    return this._invalidHandle;
                }
                set {
                    this.__isset.invalidHandle = true;
                    this._invalidHandle = value;
                }
            }

            public InvalidParameterException InvalidParameter {
                get {
                    return this._invalidParameter;
                }
                set {
                    this.__isset.invalidParameter = true;
                    this._invalidParameter = value;
                }
            }

            public Transaction_GetScanCompensatorEnabled_result() {
            }

            /// <summary>
            /// Reads the reply. A field 0 arriving with any wire type other than Bool is skipped,
            /// leaving Success unset.
            /// </summary>
            public void Read(TProtocol iprot) {
                iprot.IncrementRecursionDepth();
                try {
                    iprot.ReadStructBegin();
                    while (true) {
                        TField field = iprot.ReadFieldBegin();
                        if (field.Type == TType.Stop) {
                            break;
                        }
                        switch (field.ID) {
                        case 0:
                            if (field.Type == TType.Bool) {
                                // The value is assigned through the property, so the presence flag
                                // is raised together with it.
                                this.Success = iprot.ReadBool();
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        case 1:
                            if (field.Type == TType.Struct) {
                                this.InvalidHandle = new InvalidHandleException();
                                this.InvalidHandle.Read(iprot);
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        case 2:
                            if (field.Type == TType.Struct) {
                                this.InvalidParameter = new InvalidParameterException();
                                this.InvalidParameter.Read(iprot);
                                break;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                            }
                        default:
                            TProtocolUtil.Skip(iprot, field.Type);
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
            /// Writes the single outcome, checking success before InvalidHandle and InvalidHandle
            /// before InvalidParameter.
            /// </summary>
            public void Write(TProtocol oprot) {
                oprot.IncrementRecursionDepth();
                try {
                    TStruct struc = new TStruct("Transaction_GetScanCompensatorEnabled_result");
                    oprot.WriteStructBegin(struc);
                    TField field;
                    field = new TField();
                    // A Success of false is written as long as its flag is set; the value itself
                    // does not decide whether the field is sent.
                    if (__isset.success) {
                        field.Name = "Success";
                        field.Type = TType.Bool;
                        field.ID = (short)0;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteBool(this.Success);
                        oprot.WriteFieldEnd();
                    } else if (__isset.invalidHandle) {
                        if (this.InvalidHandle != null) {
                            field.Name = "InvalidHandle";
                            field.Type = TType.Struct;
                            field.ID = (short)1;
                            oprot.WriteFieldBegin(field);
                            this.InvalidHandle.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    } else if (__isset.invalidParameter) {
                        if (this.InvalidParameter != null) {
                            field.Name = "InvalidParameter";
                            field.Type = TType.Struct;
                            field.ID = (short)2;
                            oprot.WriteFieldBegin(field);
                            this.InvalidParameter.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    }
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                } finally {
                    oprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Prints every flagged outcome; a false success prints as "Success: False", the
            /// standard bool text.
            /// </summary>
            public override string ToString() {
                StringBuilder stringBuilder = new StringBuilder("Transaction_GetScanCompensatorEnabled_result(");
                bool flag = true;
                if (__isset.success) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("Success: ");
                    // This Append overload takes bool directly and writes "True" or "False".
                    stringBuilder.Append(this.Success);
                }
                if (this.InvalidHandle != null && __isset.invalidHandle) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("InvalidHandle: ");
                    stringBuilder.Append((object)this.InvalidHandle == null ? "<null>" : this.InvalidHandle.ToString());
                }
                if (this.InvalidParameter != null && __isset.invalidParameter) {
                    if (!flag) {
                        stringBuilder.Append(", ");
                    }
                    flag = false;
                    stringBuilder.Append("InvalidParameter: ");
                    stringBuilder.Append((object)this.InvalidParameter == null ? "<null>" : this.InvalidParameter.ToString());
                }
                stringBuilder.Append(")");
                return stringBuilder.ToString();
            }

            /// <summary>
            /// Presence flags for the compensator reply's three possible fields.
            /// </summary>
            [Serializable]
            public struct Isset {
                public bool success;
                public bool invalidHandle;
                public bool invalidParameter;
            }
        }

        [Serializable]
        public partial class Transaction_GetScanCenterAz_args : TBase {
            /// <summary>
            /// Handles default to 0 and the identifier strings to null until assigned.
            /// </summary>
            private long _sessionHandle;
            private long _instanceHandle;
            private string _projectId;
            private string _resultId;

            /// <summary>
            /// Per-field presence flags in the same pattern as the other argument messages.
            /// </summary>
            public TransactionService.Transaction_GetScanCenterAz_args.Isset __isset;
        }
    }
}
