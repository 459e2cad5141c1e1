/*
 * Defines the request and reply messages for three image queries of a remote transaction service,
 * and each message reads itself from and writes itself to a Thrift protocol. A request holds two
 * 64-bit handles and two string IDs. A reply holds either a success value or one of two exception
 * structs. Every property setter raises a matching flag in the public __isset struct, and Write
 * and ToString consult those flags, so only values that were assigned (by a caller or by Read)
 * reach the wire or the text. Read and Write bracket their work with the protocol's
 * recursion-depth counter, and Read skips unknown or mistyped fields instead of failing.
 */
namespace Thrift.Rpc
{
    using System;
    using System.Text;
    using Thrift;
    using Thrift.Collections;
    using Thrift.Protocol;
    using Thrift.Transport;
    using System.Runtime.CompilerServices;

    public partial class TransactionService
    {
        public partial class Transaction_GetImageCreationDate_result : TBase
        {
            /// <summary>
            /// Flags recording which of this reply's three fields have been assigned; ToString
            /// below prints an entry only when its flag is true and its value is also non-null.
            /// </summary>
            [Serializable]
            public struct Isset
            {
                /// <summary>
                /// True once Success has been assigned; because ToString also tests Success against
                /// null, a true flag with a null value still prints nothing.
                /// </summary>
                public bool success;
                public bool invalidHandle;
                public bool invalidParameter;
            }

            /// <summary>
            /// Builds text such as Transaction_GetImageCreationDate_result(Success: x,
            /// InvalidHandle: y), listing only the entries whose flag is set and whose value is
            /// non-null, in the order Success, InvalidHandle, InvalidParameter. With nothing set,
            /// the result is the type name followed by empty parentheses.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                StringBuilder __sb = new StringBuilder("Transaction_GetImageCreationDate_result(");
                // __first stays true until the first entry is appended, so the ", " separator goes
                // before every entry except the first; with two entries the text holds exactly one
                // separator.
                bool __first = true;
                if (null != this.Success && __isset.success == true)
                {
                    if(!__first) { __sb.Append(", "); }
                    __first = false;
                    __sb.Append("Success: ");
                    // The value's own ToString supplies the text, so how Success looks depends
                    // entirely on its type.
                    __sb.Append(this.Success == null ? "<null>" : this.Success.ToString());
                }
                if (null != this.InvalidHandle && __isset.invalidHandle == true)
                {
                    if (!__first)
                    {
                        __sb.Append(", ");
                    }
                    __first = false;
                    __sb.Append("InvalidHandle: ");
                    __sb.Append(this.InvalidHandle == null ? "<null>" : this.InvalidHandle.ToString());
                }

                // The exception entries print through their own ToString, so their text is
                // whatever those types produce.
                if (null != this.InvalidParameter && __isset.invalidParameter == true)
                {
                    if (!__first)
                    {
                        __sb.Append(", ");
                    }
                    __first = false;
                    __sb.Append("InvalidParameter: ");
                    __sb.Append(this.InvalidParameter == null ? "<null>" : this.InvalidParameter.ToString());
                }

                __sb.Append(")");
                return __sb.ToString();
            }
        }

        /// <summary>
        /// Request message for the compensator-state query. It carries a session handle (ID 1), an
        /// instance handle (ID 2), a project ID (ID 3) and a result ID (ID 4), and each field is
        /// tracked by a flag in __isset so that Write sends only what was assigned.
        /// </summary>
        [Serializable]
        public class Transaction_GetImageCompensatorActive_args : TBase
        {
            #region property
            /// <summary>
            /// Backing value for SessionHandle; its default 0 can only be told apart from an
            /// assigned 0 through __isset.sessionHandle.
            /// </summary>
            private long _sessionHandle;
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
                    // Any assignment raises the flag, even an assignment of 0, so Write will then
                    // send field 1 carrying 0.
                    __isset.sessionHandle = true;
                    this._sessionHandle = value;
                }
            }

            private long _instanceHandle;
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
                    // Same rule as the session handle: after any assignment, Write sends field 2.
                    __isset.instanceHandle = true;
                    this._instanceHandle = value;
                }
            }

            /// <summary>
            /// Backing string for ProjectId; it stays null until assigned or read.
            /// </summary>
            private string _projectId;
            public string ProjectId
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return this._projectId;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    // Assigning null still raises the flag. Write and ToString also require a
                    // non-null value, so a null ProjectId is neither sent nor printed.
                    this.__isset.projectId = true;
                    this._projectId = value;
                }
            }

            private string _resultId;
            public string ResultId
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return this._resultId;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    // As with ProjectId, a null ResultId sets the flag but is skipped by Write and
                    // ToString.
                    this.__isset.resultId = true;
                    this._resultId = value;
                }
            }

            /// <summary>
            /// Public, so callers can read or clear individual flags. Clearing a flag makes Write
            /// and ToString omit that field, even though the backing value is kept.
            /// </summary>
            public Isset __isset;
            [Serializable]
            public struct Isset
            {
                public bool sessionHandle;
                public bool instanceHandle;
                public bool projectId;
                public bool resultId;
            }
            #endregion

            /// <summary>
            /// Leaves every flag false, so a fresh instance writes a struct that contains only the
            /// stop marker.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Transaction_GetImageCompensatorActive_args()
            {
            }

            /// <summary>
            /// Fills the properties from the next struct on iprot, looping over field headers until
            /// the stop marker. Each known ID is accepted only with its expected wire type. A
            /// mismatched type or an unknown ID is skipped, and the property and its flag stay
            /// untouched. Fields may arrive in any order, and a repeated ID overwrites the earlier
            /// value.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Read(TProtocol iprot)
            {
                // The depth is incremented before reading and decremented in finally, so the
                // counter stays balanced even when a read throws; the protocol uses this counter
                // to limit how deeply structs nest.
                iprot.IncrementRecursionDepth();
                try
                {
                    TField field;
                    iprot.ReadStructBegin();
                    while (true)
                    {
                        field = iprot.ReadFieldBegin();
                        // A Stop field ends the struct, and no further header follows it, so the
                        // loop must break here.
                        if (field.Type == TType.Stop)
                        {
                            break;
                        }
                        switch (field.ID)
                        {
                            case 1:
                                if (field.Type == TType.I64)
                                {
                                    // Assigning through the property rather than the backing field
                                    // is what raises __isset.sessionHandle, so a field read here
                                    // is also sent again by Write.
                                    SessionHandle = iprot.ReadI64();
                                }
                                else
                                {
                                    // A type mismatch is not treated as an error. The value is
                                    // consumed and discarded so the stream stays aligned on the
                                    // next field header.
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            case 2:
                                if (field.Type == TType.I64)
                                {
                                    InstanceHandle = iprot.ReadI64();
                                }
                                else
                                {
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            case 3:
                                if (field.Type == TType.String)
                                {
                                    // ReadString hands back the decoded text, and the setter marks
                                    // projectId as assigned.
                                    ProjectId = iprot.ReadString();
                                }
                                else
                                {
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            case 4:
                                if (field.Type == TType.String)
                                {
                                    ResultId = iprot.ReadString();
                                }
                                else
                                {
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            default:
                                // Unknown IDs are skipped, so a peer that sends extra fields can
                                // still be read, and their contents are dropped.
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                        }

                        // Each field header is closed before the next one is read, matching the
                        // Begin call at the top of the loop.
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
            /// Writes the struct header, then fields 1 to 4 in ID order, each only if its flag is
            /// set (string fields must also be non-null), then the stop marker. Example: with only
            /// SessionHandle = 5 and ResultId = "r" assigned, the output carries field 1 as I64 5
            /// and field 4 as string "r", and fields 2 and 3 are absent.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Write(TProtocol oprot)
            {
                oprot.IncrementRecursionDepth();
                try
                {
                    // The struct name is passed to the protocol with the header; Read on the other
                    // side matches fields by ID, not by name.
                    TStruct struc = new TStruct("Transaction_GetImageCompensatorActive_args");
                    oprot.WriteStructBegin(struc);
                    // One TField instance is reused for every header; each block overwrites Name,
                    // Type and ID before writing it.
                    TField field = new TField();
                    if (__isset.sessionHandle)
                    {
                        field.Name = "sessionHandle";
                        field.Type = TType.I64;
                        field.ID = 1;
                        oprot.WriteFieldBegin(field);
                        // The handle goes out as a signed 64-bit value, so negative handles
                        // round-trip unchanged through ReadI64.
                        oprot.WriteI64(SessionHandle);
                        oprot.WriteFieldEnd();
                    }

                    if (__isset.instanceHandle)
                    {
                        field.Name = "instanceHandle";
                        field.Type = TType.I64;
                        field.ID = 2;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteI64(InstanceHandle);
                        oprot.WriteFieldEnd();
                    }

                    // Both checks are needed, because the flag alone can be true for an assigned
                    // null.
                    if (ProjectId != null && __isset.projectId == true)
                    {
                        field.Name = "projectId";
                        field.Type = TType.String;
                        field.ID = 3;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteString(ProjectId);
                        oprot.WriteFieldEnd();
                    }

                    if (ResultId != null && __isset.resultId == true)
                    {
                        field.Name = "resultId";
                        field.Type = TType.String;
                        field.ID = 4;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteString(ResultId);
                        oprot.WriteFieldEnd();
                    }

                    // The stop marker is what Read's loop waits for; the struct end then closes
                    // the header written above.
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                }
                finally
                {
                    // Restores the depth counter whether or not writing threw.
                    oprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Lists the assigned entries in ID order. For example, with only InstanceHandle = 7
            /// and ResultId = "r" assigned, it returns
            /// Transaction_GetImageCompensatorActive_args(InstanceHandle: 7, ResultId: r).
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                StringBuilder __sb = new StringBuilder("Transaction_GetImageCompensatorActive_args(");
                bool __first = true;
                if (__isset.sessionHandle == true)
                {
                    if(!__first) { __sb.Append(", "); }
                    __first = false;
                    __sb.Append("SessionHandle: ");
                    // Handles print whenever their flag is set, including an assigned 0.
                    __sb.Append(this.SessionHandle);
                }
                if (__isset.instanceHandle == true)
                {
                    if (!__first)
                    {
                        __sb.Append(", ");
                    }
                    __first = false;
                    __sb.Append("InstanceHandle: ");
                    __sb.Append(this.InstanceHandle);
                }
                // String entries print only when flagged and non-null, which keeps the text in
                // step with what Write would send.
                if (this.ProjectId != null && __isset.projectId == true)
                {
                    if (!__first)
                    {
                        __sb.Append(", ");
                    }
                    __first = false;
                    __sb.Append("ProjectId: ");
                    __sb.Append(this.ProjectId);
                }
                if (this.ResultId != null && __isset.resultId == true)
                {
                    if (!__first)
                    {
                        __sb.Append(", ");
                    }
                    __first = false;
                    __sb.Append("ResultId: ");
                    __sb.Append(this.ResultId);
                }
                __sb.Append(")");
                return __sb.ToString();
            }
        }

        /// <summary>
        /// Reply for the compensator-state query: a bool Success at field ID 0, or an
        /// InvalidHandleException at ID 1, or an InvalidParameterException at ID 2.
        /// </summary>
        [Serializable]
        public class Transaction_GetImageCompensatorActive_result : TBase
        {
            #region property
            /// <summary>
            /// Because Success is a bool, an unassigned value reads as false; only __isset.success
            /// tells a real false answer apart from no answer.
            /// </summary>
            private bool _success;
            public bool Success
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
            /// Holds the invalid-handle exception struct when the reply carries one; it stays null
            /// otherwise.
            /// </summary>
            private InvalidHandleException _invalidHandle;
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

            /// <summary>
            /// Holds the invalid-parameter exception struct; like InvalidHandle, assigning null
            /// here still raises its flag.
            /// </summary>
            private InvalidParameterException _invalidParameter;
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

            /// <summary>
            /// Public flags for the three reply fields; Write uses them to choose which single
            /// field to send.
            /// </summary>
            public Isset __isset;
            [Serializable]
            public struct Isset
            {
                public bool success;
                public bool invalidHandle;
                public bool invalidParameter;
            }
            #endregion

            /// <summary>
            /// Starts with no field assigned, which Write turns into an empty struct.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Transaction_GetImageCompensatorActive_result()
            {
            }

            /// <summary>
            /// Uses the same field loop as the request's Read, but for ID 0 (a bool) and IDs 1 and
            /// 2 (structs). Several of these fields may be present in one stream; all of them are
            /// kept, and their flags are all raised.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Read(TProtocol iprot)
            {
                iprot.IncrementRecursionDepth();
                try
                {
                    TField field;
                    iprot.ReadStructBegin();
                    while (true)
                    {
                        field = iprot.ReadFieldBegin();
                        if (field.Type == TType.Stop)
                        {
                            break;
                        }
                        switch (field.ID)
                        {
                            case 0:
                                // Only a Bool-typed field 0 is accepted, so a different wire type
                                // for ID 0 leaves Success unassigned.
                                if (field.Type == TType.Bool)
                                {
                                    Success = iprot.ReadBool();
                                }
                                else
                                {
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            case 1:
                                if (field.Type == TType.Struct)
                                {
                                    // A new exception object is created and then reads itself from
                                    // the stream, so any earlier InvalidHandle is replaced rather
                                    // than updated.
                                    InvalidHandle = new InvalidHandleException();
                                    InvalidHandle.Read(iprot);
                                }
                                else
                                {
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            case 2:
                                if (field.Type == TType.Struct)
                                {
                                    // The invalid-parameter struct is read the same way, by its
                                    // own Read, nested one level deeper in the recursion count.
                                    InvalidParameter = new InvalidParameterException();
                                    InvalidParameter.Read(iprot);
                                }
                                else
                                {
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
            /// Writes at most one field, choosing by flag in the order Success, InvalidHandle,
            /// InvalidParameter. Because this is an else-if chain, a set Success hides any
            /// exception. A flagged InvalidHandle that is null produces a struct with no fields,
            /// even when InvalidParameter is also set.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Write(TProtocol oprot)
            {
                oprot.IncrementRecursionDepth();
                try
                {
                    TStruct struc = new TStruct("Transaction_GetImageCompensatorActive_result");
                    oprot.WriteStructBegin(struc);
                    TField field = new TField();
                    if (__isset.success == true)
                    {
                        // Success travels as field 0 with the Bool type, which is what the ID 0
                        // case of Read expects.
                        field.Name = "Success";
                        field.Type = TType.Bool;
                        field.ID = 0;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteBool(Success);
                        oprot.WriteFieldEnd();
                    }
                    else if (__isset.invalidHandle == true)
                    {
                        // The flag selects this branch, but nothing is written unless the
                        // exception object actually exists.
                        if (InvalidHandle != null)
                        {
                            field.Name = "InvalidHandle";
                            field.Type = TType.Struct;
                            field.ID = 1;
                            oprot.WriteFieldBegin(field);
                            // The exception writes its own nested struct between the field begin
                            // and field end calls.
                            InvalidHandle.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    }
                    else if (__isset.invalidParameter == true)
                    {
                        if (InvalidParameter != null)
                        {
                            field.Name = "InvalidParameter";
                            field.Type = TType.Struct;
                            field.ID = 2;
                            oprot.WriteFieldBegin(field);
                            InvalidParameter.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    }
                    // Reached on every path, so even a reply with nothing assigned is a
                    // well-formed empty struct.
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                }
                finally
                {
                    oprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Unlike Write, lists every flagged entry, so a reply holding both Success and an
            /// exception shows both. The bool prints as True or False.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                StringBuilder __sb = new StringBuilder("Transaction_GetImageCompensatorActive_result(");
                bool __first = true;
                if (__isset.success == true)
                {
                    if(!__first) { __sb.Append(", "); }
                    __first = false;
                    __sb.Append("Success: ");
                    __sb.Append(this.Success);
                }
                // An exception entry prints through its own ToString, and only when its flag is
                // set and its value is non-null.
                if (null != this.InvalidHandle && __isset.invalidHandle == true)
                {
                    if (!__first)
                    {
                        __sb.Append(", ");
                    }
                    __first = false;
                    __sb.Append("InvalidHandle: ");
                    __sb.Append(this.InvalidHandle == null ? "<null>" : this.InvalidHandle.ToString());
                }

                if (null != this.InvalidParameter && __isset.invalidParameter == true)
                {
                    if (!__first)
                    {
                        __sb.Append(", ");
                    }
                    __first = false;
                    __sb.Append("InvalidParameter: ");
                    __sb.Append(this.InvalidParameter == null ? "<null>" : this.InvalidParameter.ToString());
                }

                __sb.Append(")");
                return __sb.ToString();
            }
        }

        /// <summary>
        /// Request for the image-centre azimuth query. It has the same four fields, IDs, wire types
        /// and flag rules as the compensator request; only the struct name it writes differs.
        /// </summary>
        [Serializable]
        public class Transaction_GetImageCenterAzimuth_args : TBase
        {
            #region property
            /// <summary>
            /// Backing value for the session handle; 0 until assigned.
            /// </summary>
            private long _sessionHandle;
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
                    // Raising the flag here is what makes Write send field 1.
                    __isset.sessionHandle = true;
                    this._sessionHandle = value;
                }
            }

            private long _instanceHandle;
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
                    // Raising the flag here is what makes Write send field 2.
                    __isset.instanceHandle = true;
                    this._instanceHandle = value;
                }
            }

            private string _projectId;
            public string ProjectId
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return this._projectId;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    // Assigning null raises the flag, but the value is still left out of Write and
                    // ToString.
                    this.__isset.projectId = true;
                    this._projectId = value;
                }
            }

            private string _resultId;
            public string ResultId
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return this._resultId;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    // As with ProjectId, the flag is raised even for null, and the non-null checks
                    // elsewhere decide whether the value is used.
                    this.__isset.resultId = true;
                    this._resultId = value;
                }
            }

            /// <summary>
            /// Public flags for the four request fields; clearing one hides that field from Write
            /// and ToString.
            /// </summary>
            public Isset __isset;
            [Serializable]
            public struct Isset
            {
                public bool sessionHandle;
                public bool instanceHandle;
                public bool projectId;
                public bool resultId;
            }
            #endregion

            /// <summary>
            /// Creates an empty request; fields must be assigned before Write sends anything but
            /// the stop marker.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Transaction_GetImageCenterAzimuth_args()
            {
            }

            /// <summary>
            /// Reads fields 1 to 4 as the compensator request does. Skipped fields keep their flags
            /// false, so after Read the flags show exactly which well-typed fields arrived.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Read(TProtocol iprot)
            {
                iprot.IncrementRecursionDepth();
                try
                {
                    TField field;
                    iprot.ReadStructBegin();
                    while (true)
                    {
                        // Each iteration reads one header; its Type and ID decide the branch
                        // below.
                        field = iprot.ReadFieldBegin();
                        if (field.Type == TType.Stop)
                        {
                            break;
                        }
                        switch (field.ID)
                        {
                            case 1:
                                if (field.Type == TType.I64)
                                {
                                    // Storing through the setter marks the session handle as
                                    // received.
                                    SessionHandle = iprot.ReadI64();
                                }
                                else
                                {
                                    // A session handle sent under any type other than I64 is
                                    // discarded, and SessionHandle stays at its previous value.
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            case 2:
                                if (field.Type == TType.I64)
                                {
                                    InstanceHandle = iprot.ReadI64();
                                }
                                else
                                {
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            case 3:
                                if (field.Type == TType.String)
                                {
                                    ProjectId = iprot.ReadString();
                                }
                                else
                                {
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            case 4:
                                if (field.Type == TType.String)
                                {
                                    ResultId = iprot.ReadString();
                                }
                                else
                                {
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            default:
                                // Unrecognised IDs are skipped whole, including nested structs or
                                // lists, so reading continues at the next header.
                                TProtocolUtil.Skip(iprot, field.Type);
                                break;
                        }

                        iprot.ReadFieldEnd();
                    }

                    // Closes the struct only after the stop marker has been seen.
                    iprot.ReadStructEnd();
                }
                finally
                {
                    // Balances the increment above on both normal and exceptional exit.
                    iprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Sends the flagged fields in ID order and then the stop marker, mirroring the
            /// compensator request's Write with this struct's own name.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Write(TProtocol oprot)
            {
                oprot.IncrementRecursionDepth();
                try
                {
                    // Only the name differs from the other request, because the receiver tells the
                    // messages apart by context rather than by field layout.
                    TStruct struc = new TStruct("Transaction_GetImageCenterAzimuth_args");
                    oprot.WriteStructBegin(struc);
                    TField field = new TField();
                    // Handle fields need only their flag, since a long can never be null.
                    if (__isset.sessionHandle)
                    {
                        field.Name = "sessionHandle";
                        field.Type = TType.I64;
                        field.ID = 1;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteI64(SessionHandle);
                        oprot.WriteFieldEnd();
                    }

                    if (__isset.instanceHandle)
                    {
                        field.Name = "instanceHandle";
                        field.Type = TType.I64;
                        field.ID = 2;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteI64(InstanceHandle);
                        oprot.WriteFieldEnd();
                    }

                    // String fields need both a raised flag and a non-null value before a header
                    // is written, so no header is ever written without its value.
                    if (ProjectId != null && __isset.projectId == true)
                    {
                        field.Name = "projectId";
                        field.Type = TType.String;
                        field.ID = 3;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteString(ProjectId);
                        oprot.WriteFieldEnd();
                    }

                    if (ResultId != null && __isset.resultId == true)
                    {
                        field.Name = "resultId";
                        field.Type = TType.String;
                        field.ID = 4;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteString(ResultId);
                        oprot.WriteFieldEnd();
                    }

                    // Ends the field list so that a reader's loop stops here.
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                }
                finally
                {
                    oprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Returns the type name followed by the assigned entries. For example, with
            /// SessionHandle = 3 and ProjectId = "p" it gives
            /// Transaction_GetImageCenterAzimuth_args(SessionHandle: 3, ProjectId: p).
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                StringBuilder __sb = new StringBuilder("Transaction_GetImageCenterAzimuth_args(");
                bool __first = true;
                if (__isset.sessionHandle == true)
                {
                    if(!__first) { __sb.Append(", "); }
                    __first = false;
                    __sb.Append("SessionHandle: ");
                    // The long is appended as a number, so a negative handle shows with its sign.
                    __sb.Append(this.SessionHandle);
                }
                if (__isset.instanceHandle == true)
                {
                    if (!__first)
                    {
                        __sb.Append(", ");
                    }
                    __first = false;
                    __sb.Append("InstanceHandle: ");
                    __sb.Append(this.InstanceHandle);
                }
                if (this.ProjectId != null && __isset.projectId == true)
                {
                    if (!__first)
                    {
                        __sb.Append(", ");
                    }
                    __first = false;
                    __sb.Append("ProjectId: ");
                    __sb.Append(this.ProjectId);
                }
                // The result ID is printed raw, with no quotes, so an empty string shows as
                // nothing after the label.
                if (this.ResultId != null && __isset.resultId == true)
                {
                    if (!__first)
                    {
                        __sb.Append(", ");
                    }
                    __first = false;
                    __sb.Append("ResultId: ");
                    __sb.Append(this.ResultId);
                }
                __sb.Append(")");
                return __sb.ToString();
            }
        }

        /// <summary>
        /// Reply for the azimuth query. It is shaped like the compensator reply, but Success is a
        /// double at ID 0.
        /// </summary>
        [Serializable]
        public class Transaction_GetImageCenterAzimuth_result : TBase
        {
            #region property
            /// <summary>
            /// An unassigned Success reads as 0.0, which is also an ordinary double value, so
            /// __isset.success decides whether an answer is present.
            /// </summary>
            private double _success;
            public double Success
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
            /// The invalid-handle exception, present only when the reply carries one.
            /// </summary>
            private InvalidHandleException _invalidHandle;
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

            private InvalidParameterException _invalidParameter;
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

            /// <summary>
            /// Flags for the three reply fields; Write sends only the first one set, in ID order.
            /// </summary>
            public Isset __isset;
            [Serializable]
            public struct Isset
            {
                public bool success;
                public bool invalidHandle;
                public bool invalidParameter;
            }
            #endregion

            /// <summary>
            /// Starts with nothing assigned, so Write produces an empty struct until one field is
            /// set.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Transaction_GetImageCenterAzimuth_result()
            {
            }

            /// <summary>
            /// Reads ID 0 as a double and IDs 1 and 2 as exception structs; unknown or mistyped
            /// fields are skipped. All fields present are kept, even if more than one arrives.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Read(TProtocol iprot)
            {
                iprot.IncrementRecursionDepth();
                try
                {
                    TField field;
                    iprot.ReadStructBegin();
                    while (true)
                    {
                        field = iprot.ReadFieldBegin();
                        if (field.Type == TType.Stop)
                        {
                            break;
                        }
                        switch (field.ID)
                        {
                            case 0:
                                // Only a Double-typed field 0 is accepted. An integer sent for ID
                                // 0 is skipped, which leaves Success unassigned and its flag
                                // false.
                                if (field.Type == TType.Double)
                                {
                                    Success = iprot.ReadDouble();
                                }
                                else
                                {
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            case 1:
                                if (field.Type == TType.Struct)
                                {
                                    // Replaces any earlier exception object with a freshly read
                                    // one.
                                    InvalidHandle = new InvalidHandleException();
                                    InvalidHandle.Read(iprot);
                                }
                                else
                                {
                                    TProtocolUtil.Skip(iprot, field.Type);
                                }
                                break;
                            case 2:
                                if (field.Type == TType.Struct)
                                {
                                    InvalidParameter = new InvalidParameterException();
                                    InvalidParameter.Read(iprot);
                                }
                                else
                                {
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
            /// Sends a single field chosen by flag in the order Success, InvalidHandle,
            /// InvalidParameter, then the stop marker. The priority matches the compensator reply,
            /// so an assigned Success masks both exceptions.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Write(TProtocol oprot)
            {
                oprot.IncrementRecursionDepth();
                try
                {
                    TStruct struc = new TStruct("Transaction_GetImageCenterAzimuth_result");
                    oprot.WriteStructBegin(struc);
                    TField field = new TField();
                    // The answer value wins over the exceptions whenever its flag is set, whatever
                    // the double's value.
                    if (__isset.success == true)
                    {
                        field.Name = "Success";
                        field.Type = TType.Double;
                        field.ID = 0;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteDouble(Success);
                        oprot.WriteFieldEnd();
                    }
                    else if (__isset.invalidHandle == true)
                    {
                        if (InvalidHandle != null)
                        {
                            field.Name = "InvalidHandle";
                            field.Type = TType.Struct;
                            field.ID = 1;
                            oprot.WriteFieldBegin(field);
                            InvalidHandle.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    }
                    else if (__isset.invalidParameter == true)
                    {
                        // The invalid-parameter struct is written only when no earlier branch was
                        // taken and the object exists.
                        if (InvalidParameter != null)
                        {
                            field.Name = "InvalidParameter";
                            field.Type = TType.Struct;
                            field.ID = 2;
                            oprot.WriteFieldBegin(field);
                            InvalidParameter.Write(oprot);
                            oprot.WriteFieldEnd();
                        }
                    }
                    // Always written, so the reader's loop terminates even when no field was
                    // chosen.
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                }
                finally
                {
                    oprot.DecrementRecursionDepth();
                }
            }

            /// <summary>
            /// Lists every flagged entry in ID order. Success is appended as a double through
            /// StringBuilder, so its text follows the current culture's number format; under some
            /// cultures the decimal separator is a comma.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                StringBuilder __sb = new StringBuilder("Transaction_GetImageCenterAzimuth_result(");
                bool __first = true;
                if (__isset.success == true)
                {
                    if(!__first) { __sb.Append(", "); }
                    __first = false;
                    __sb.Append("Success: ");
                    __sb.Append(this.Success);
                }
                // The exception text comes from its own ToString and is added only when the entry
                // is flagged and non-null.
                if (null != this.InvalidHandle && __isset.invalidHandle == true)
                {
                    if (!__first)
                    {
                        __sb.Append(", ");
                    }
                    __first = false;
                    __sb.Append("InvalidHandle: ");
                    __sb.Append(this.InvalidHandle == null ? "<null>" : this.InvalidHandle.ToString());
                }

                if (null != this.InvalidParameter && __isset.invalidParameter == true)
                {
                    if (!__first)
                    {
                        __sb.Append(", ");
                    }
                    __first = false;
                    __sb.Append("InvalidParameter: ");
                    __sb.Append(this.InvalidParameter == null ? "<null>" : this.InvalidParameter.ToString());
                }

                __sb.Append(")");
                return __sb.ToString();
            }
        }

        [Serializable]
        public partial class Transaction_GetImageCenterElevation_args : TBase
        {
            #region property
            /// <summary>
            /// Request for the image-centre elevation query. It holds the same handle and ID fields
            /// as the other requests, and its setters raise flags in __isset.
            /// </summary>
            private long _sessionHandle;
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
                    // The setter raises the session flag so that later serialisation can tell an
                    // assigned 0 from an unassigned one.
                    __isset.sessionHandle = true;
                    this._sessionHandle = value;
                }
            }

            private long _instanceHandle;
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
                    // Any assignment of the instance handle, including 0, marks it as present.
                    __isset.instanceHandle = true;
                    this._instanceHandle = value;
                }
            }

            private string _projectId;
            public string ProjectId
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return this._projectId;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    // A null ProjectId still marks the flag, so code that writes this field has to
                    // test the value as well.
                    this.__isset.projectId = true;
                    this._projectId = value;
                }
            }

            private string _resultId;
            public string ResultId
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return this._resultId;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    // Raises the result-ID flag on every assignment, null included.
                    this.__isset.resultId = true;
                    this._resultId = value;
                }
            }

            /// <summary>
            /// Holds the presence flags that every setter above writes to; other members consult
            /// them to decide which fields are present.
            /// </summary>
            public Isset __isset;
            #endregion

            /// <summary>
            /// Leaves all four fields unassigned and their flags false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Transaction_GetImageCenterElevation_args()
            {
            }
        }
    }
}
