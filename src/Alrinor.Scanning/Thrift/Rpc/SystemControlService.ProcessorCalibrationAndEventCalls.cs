/*
 * Serves one set of remote calls on the server side and defines the wire structs for another. Each
 * _Process method reads the call's argument struct from the input protocol and finishes the
 * incoming message. It then invokes the matching method on iface_ and writes a Reply message
 * carrying either the return value or a declared exception. If anything else fails, it writes an
 * Exception message holding an internal-error TApplicationException instead, and it ends and
 * flushes the reply unless a transport error is rethrown. The args and result classes pair each
 * value with an __isset flag raised by its property setter, and Read, Write and ToString consult
 * those flags so that only set or received fields travel on the wire or appear in text.
 */
namespace Thrift.Rpc {
    using System.Runtime.CompilerServices;
    public partial class SystemControlService {
        public partial class Processor : TProcessor {

            /// <summary>
            /// Answers a tilt compensation query. The arguments are read and ReadMessageEnd is
            /// called before the outer try, so a malformed request throws straight to the caller
            /// and no reply is written. The request's seqid is echoed in whichever reply header is
            /// written, so the client can pair the response with its request.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SystemControl_GetTiltCompensation_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
                SystemControlService.SystemControl_GetTiltCompensation_args args = new SystemControlService.SystemControl_GetTiltCompensation_args();
                // Reading consumes the whole argument struct, so the input protocol is positioned
                // at the message end that the next line closes.
                args.Read(iprot);
                iprot.ReadMessageEnd();
                SystemControlService.SystemControl_GetTiltCompensation_result result = new SystemControlService.SystemControl_GetTiltCompensation_result();
                try {
                    try {
                        // Success is assigned only when the call returns. If
                        // InvalidHandleException is thrown, the assignment never happens and
                        // __isset.success stays false, so result.Write sends the exception field
                        // instead of a value.
                        result.Success = this.iface_.SystemControl_GetTiltCompensation(args.SessionHandle, args.InstanceHandle);
                    } catch (InvalidHandleException invalidHandle) {
                        result.InvalidHandle = invalidHandle;
                    }
                    // A declared exception still produces a normal Reply message; only undeclared
                    // failures take the Exception path below.
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetTiltCompensation", Thrift.Protocol.TMessageType.Reply, seqid));
                    result.Write(oprot);
                } catch (Thrift.Transport.TTransportException) {
                    // Transport failures are rethrown as they are, because the connection that
                    // would carry an error reply is the thing that failed; this path skips
                    // WriteMessageEnd and Flush.
                    throw;
                } catch (System.Exception ex) {
                    // Catches any other exception, whether it comes from the service method or
                    // from writing the result, and logs its full text to standard error.
                    System.Console.Error.WriteLine("Error occurred in processor:");
                    System.Console.Error.WriteLine(ex.ToString());
                    // The client receives only the generic " Internal error." text, never the
                    // details of ex, and gets it with message type Exception and the original
                    // seqid.
                    TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, " Internal error.");
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetTiltCompensation", Thrift.Protocol.TMessageType.Exception, seqid));
                    appException.Write(oprot);
                }
                // Both the reply branch and the error branch fall through to here, so the message
                // is closed and the buffered bytes are pushed to the client exactly once per
                // handled call.
                oprot.WriteMessageEnd();
                oprot.Transport.Flush();
            }

            /// <summary>
            /// Applies a tilt compensation setting. The service method returns nothing, so the
            /// result struct can hold only InvalidHandle. A successful call sends a result with no
            /// fields, just the field stop, and that empty reply is how the client learns that the
            /// call completed.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SystemControl_SetTiltCompensation_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
                SystemControlService.SystemControl_SetTiltCompensation_args args = new SystemControlService.SystemControl_SetTiltCompensation_args();
                args.Read(iprot);
                iprot.ReadMessageEnd();
                SystemControlService.SystemControl_SetTiltCompensation_result result = new SystemControlService.SystemControl_SetTiltCompensation_result();
                try {
                    try {
                        // args.TiltCompensation is passed through unchanged; if the request lacked
                        // that field, the property still holds its default because Read never
                        // assigned it.
                        this.iface_.SystemControl_SetTiltCompensation(args.SessionHandle, args.InstanceHandle, args.TiltCompensation);
                    } catch (InvalidHandleException invalidHandle) {
                        result.InvalidHandle = invalidHandle;
                    }
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_SetTiltCompensation", Thrift.Protocol.TMessageType.Reply, seqid));
                    // With no exception captured, nothing in result is flagged, so this write
                    // emits an empty struct.
                    result.Write(oprot);
                } catch (Thrift.Transport.TTransportException) {
                    throw;
                } catch (System.Exception ex) {
                    System.Console.Error.WriteLine("Error occurred in processor:");
                    System.Console.Error.WriteLine(ex.ToString());
                    TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, " Internal error.");
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_SetTiltCompensation", Thrift.Protocol.TMessageType.Exception, seqid));
                    appException.Write(oprot);
                }
                oprot.WriteMessageEnd();
                oprot.Transport.Flush();
            }

            /// <summary>
            /// Answers the query for how out-of-range tilt is handled. It follows the same read,
            /// call, capture and reply sequence as the tilt compensation query, and the answer
            /// travels back in result.Success.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SystemControl_GetTiltOutOfRangeHandling_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
                SystemControlService.SystemControl_GetTiltOutOfRangeHandling_args args = new SystemControlService.SystemControl_GetTiltOutOfRangeHandling_args();
                args.Read(iprot);
                iprot.ReadMessageEnd();
                SystemControlService.SystemControl_GetTiltOutOfRangeHandling_result result = new SystemControlService.SystemControl_GetTiltOutOfRangeHandling_result();
                try {
                    try {
                        // The handles go to the service in the order session, then instance; a
                        // handle absent from the request arrives here as 0, because its property
                        // was never set.
                        result.Success = this.iface_.SystemControl_GetTiltOutOfRangeHandling(args.SessionHandle, args.InstanceHandle);
                    } catch (InvalidHandleException invalidHandle) {
                        result.InvalidHandle = invalidHandle;
                    }
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetTiltOutOfRangeHandling", Thrift.Protocol.TMessageType.Reply, seqid));
                    result.Write(oprot);
                } catch (Thrift.Transport.TTransportException) {
                    throw;
                } catch (System.Exception ex) {
                    System.Console.Error.WriteLine("Error occurred in processor:");
                    System.Console.Error.WriteLine(ex.ToString());
                    TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, " Internal error.");
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetTiltOutOfRangeHandling", Thrift.Protocol.TMessageType.Exception, seqid));
                    appException.Write(oprot);
                }
                oprot.WriteMessageEnd();
                oprot.Transport.Flush();
            }

            /// <summary>
            /// Stores the out-of-range handling choice carried in args.OutOfRangeHandling. Like the
            /// other setter, it replies with either an empty result or InvalidHandle.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SystemControl_SetTiltOutOfRangeHandling_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
                SystemControlService.SystemControl_SetTiltOutOfRangeHandling_args args = new SystemControlService.SystemControl_SetTiltOutOfRangeHandling_args();
                args.Read(iprot);
                iprot.ReadMessageEnd();
                SystemControlService.SystemControl_SetTiltOutOfRangeHandling_result result = new SystemControlService.SystemControl_SetTiltOutOfRangeHandling_result();
                try {
                    try {
                        // No return value is captured, so the reply's content depends only on
                        // whether InvalidHandleException was thrown.
                        this.iface_.SystemControl_SetTiltOutOfRangeHandling(args.SessionHandle, args.InstanceHandle, args.OutOfRangeHandling);
                    } catch (InvalidHandleException invalidHandle) {
                        result.InvalidHandle = invalidHandle;
                    }
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_SetTiltOutOfRangeHandling", Thrift.Protocol.TMessageType.Reply, seqid));
                    result.Write(oprot);
                } catch (Thrift.Transport.TTransportException) {
                    throw;
                } catch (System.Exception ex) {
                    System.Console.Error.WriteLine("Error occurred in processor:");
                    System.Console.Error.WriteLine(ex.ToString());
                    TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, " Internal error.");
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_SetTiltOutOfRangeHandling", Thrift.Protocol.TMessageType.Exception, seqid));
                    appException.Write(oprot);
                }
                oprot.WriteMessageEnd();
                oprot.Transport.Flush();
            }

            /// <summary>
            /// Returns the kinematic parameters for the given session and instance. The value is
            /// placed in result.Success and serialized by result.Write; an invalid handle is
            /// reported through the result instead.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SystemControl_GetKinematicParameters_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
                SystemControlService.SystemControl_GetKinematicParameters_args args = new SystemControlService.SystemControl_GetKinematicParameters_args();
                args.Read(iprot);
                iprot.ReadMessageEnd();
                SystemControlService.SystemControl_GetKinematicParameters_result result = new SystemControlService.SystemControl_GetKinematicParameters_result();
                try {
                    try {
                        result.Success = this.iface_.SystemControl_GetKinematicParameters(args.SessionHandle, args.InstanceHandle);
                    } catch (InvalidHandleException invalidHandle) {
                        result.InvalidHandle = invalidHandle;
                    }
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetKinematicParameters", Thrift.Protocol.TMessageType.Reply, seqid));
                    result.Write(oprot);
                } catch (Thrift.Transport.TTransportException) {
                    throw;
                } catch (System.Exception ex) {
                    System.Console.Error.WriteLine("Error occurred in processor:");
                    System.Console.Error.WriteLine(ex.ToString());
                    TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, " Internal error.");
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetKinematicParameters", Thrift.Protocol.TMessageType.Exception, seqid));
                    appException.Write(oprot);
                }
                oprot.WriteMessageEnd();
                oprot.Transport.Flush();
            }

            /// <summary>
            /// Fetches a lookup table stream and is the widest call in this group. It passes six
            /// arguments and can report any of three declared exceptions, each in its own result
            /// field.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SystemControl_GetLookupTableStream_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
                SystemControlService.SystemControl_GetLookupTableStream_args args = new SystemControlService.SystemControl_GetLookupTableStream_args();
                args.Read(iprot);
                iprot.ReadMessageEnd();
                SystemControlService.SystemControl_GetLookupTableStream_result result = new SystemControlService.SystemControl_GetLookupTableStream_result();
                try {
                    try {
                        // Arguments are forwarded in the service method's order: session handle,
                        // instance handle, scan resolution, LWPO resolution, azimuth step and
                        // temperature range.
                        result.Success = this.iface_.SystemControl_GetLookupTableStream(args.SessionHandle, args.InstanceHandle, args.ScanResolution, args.LwpoResolution, args.AzimuthStep, args.TemperatureRange);
                    } catch (InvalidHandleException invalidHandle) {
                        result.InvalidHandle = invalidHandle;
                    } catch (InvalidParameterException invalidParameter) {
                        result.InvalidParameter = invalidParameter;
                    } catch (InvalidOperationException invalidOperation) {
                        result.InvalidOperation = invalidOperation;
                    }
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetLookupTableStream", Thrift.Protocol.TMessageType.Reply, seqid));
                    result.Write(oprot);
                } catch (Thrift.Transport.TTransportException) {
                    throw;
                } catch (System.Exception ex) {
                    System.Console.Error.WriteLine("Error occurred in processor:");
                    System.Console.Error.WriteLine(ex.ToString());
                    TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, " Internal error.");
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetLookupTableStream", Thrift.Protocol.TMessageType.Exception, seqid));
                    appException.Write(oprot);
                }
                oprot.WriteMessageEnd();
                oprot.Transport.Flush();
            }

            /// <summary>
            /// Reports whether a lookup table exists for the given scan resolution and temperature
            /// range. It can return InvalidHandle or InvalidParameter but has no InvalidOperation
            /// case, unlike the stream call.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SystemControl_IsLookupTableAvailable_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
                SystemControlService.SystemControl_IsLookupTableAvailable_args args = new SystemControlService.SystemControl_IsLookupTableAvailable_args();
                args.Read(iprot);
                iprot.ReadMessageEnd();
                SystemControlService.SystemControl_IsLookupTableAvailable_result result = new SystemControlService.SystemControl_IsLookupTableAvailable_result();
                try {
                    try {
                        // The availability answer goes into result.Success; a missing scan
                        // resolution or temperature range in the request reaches the service as
                        // its default value.
                        result.Success = this.iface_.SystemControl_IsLookupTableAvailable(args.SessionHandle, args.InstanceHandle, args.ScanResolution, args.TemperatureRange);
                    } catch (InvalidHandleException invalidHandle) {
                        result.InvalidHandle = invalidHandle;
                    } catch (InvalidParameterException invalidParameter) {
                        result.InvalidParameter = invalidParameter;
                    }
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_IsLookupTableAvailable", Thrift.Protocol.TMessageType.Reply, seqid));
                    result.Write(oprot);
                } catch (Thrift.Transport.TTransportException) {
                    throw;
                } catch (System.Exception ex) {
                    System.Console.Error.WriteLine("Error occurred in processor:");
                    System.Console.Error.WriteLine(ex.ToString());
                    TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, " Internal error.");
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_IsLookupTableAvailable", Thrift.Protocol.TMessageType.Exception, seqid));
                    appException.Write(oprot);
                }
                oprot.WriteMessageEnd();
                oprot.Transport.Flush();
            }

            /// <summary>
            /// Looks up a table name using the same key as the availability check, which is scan
            /// resolution plus temperature range, and it reports the same two declared exceptions.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SystemControl_GetLookupTableName_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
                SystemControlService.SystemControl_GetLookupTableName_args args = new SystemControlService.SystemControl_GetLookupTableName_args();
                args.Read(iprot);
                iprot.ReadMessageEnd();
                SystemControlService.SystemControl_GetLookupTableName_result result = new SystemControlService.SystemControl_GetLookupTableName_result();
                try {
                    try {
                        // Whatever the service returns, including null, is stored through the
                        // Success setter, so __isset.success becomes true even for a null value.
                        result.Success = this.iface_.SystemControl_GetLookupTableName(args.SessionHandle, args.InstanceHandle, args.ScanResolution, args.TemperatureRange);
                    } catch (InvalidHandleException invalidHandle) {
                        result.InvalidHandle = invalidHandle;
                    } catch (InvalidParameterException invalidParameter) {
                        result.InvalidParameter = invalidParameter;
                    }
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetLookupTableName", Thrift.Protocol.TMessageType.Reply, seqid));
                    result.Write(oprot);
                } catch (Thrift.Transport.TTransportException) {
                    throw;
                } catch (System.Exception ex) {
                    System.Console.Error.WriteLine("Error occurred in processor:");
                    System.Console.Error.WriteLine(ex.ToString());
                    TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, " Internal error.");
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetLookupTableName", Thrift.Protocol.TMessageType.Exception, seqid));
                    appException.Write(oprot);
                }
                oprot.WriteMessageEnd();
                oprot.Transport.Flush();
            }

            /// <summary>
            /// Handles the battery status change call as a full request and reply: the client waits
            /// for a result carrying Success or InvalidHandle rather than sending a one-way
            /// message.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SystemControl_OnBatteryStatusChanged_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
                SystemControlService.SystemControl_OnBatteryStatusChanged_args args = new SystemControlService.SystemControl_OnBatteryStatusChanged_args();
                args.Read(iprot);
                iprot.ReadMessageEnd();
                SystemControlService.SystemControl_OnBatteryStatusChanged_result result = new SystemControlService.SystemControl_OnBatteryStatusChanged_result();
                try {
                    try {
                        // Only the two handles are sent; any status information comes back from
                        // the service in result.Success.
                        result.Success = this.iface_.SystemControl_OnBatteryStatusChanged(args.SessionHandle, args.InstanceHandle);
                    } catch (InvalidHandleException invalidHandle) {
                        result.InvalidHandle = invalidHandle;
                    }
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_OnBatteryStatusChanged", Thrift.Protocol.TMessageType.Reply, seqid));
                    result.Write(oprot);
                } catch (Thrift.Transport.TTransportException) {
                    throw;
                } catch (System.Exception ex) {
                    System.Console.Error.WriteLine("Error occurred in processor:");
                    System.Console.Error.WriteLine(ex.ToString());
                    TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, " Internal error.");
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_OnBatteryStatusChanged", Thrift.Protocol.TMessageType.Exception, seqid));
                    appException.Write(oprot);
                }
                oprot.WriteMessageEnd();
                oprot.Transport.Flush();
            }

            /// <summary>
            /// Handles the notification call in the same request-reply form, taking only the
            /// session and instance handles.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SystemControl_OnNotification_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
                SystemControlService.SystemControl_OnNotification_args args = new SystemControlService.SystemControl_OnNotification_args();
                args.Read(iprot);
                iprot.ReadMessageEnd();
                SystemControlService.SystemControl_OnNotification_result result = new SystemControlService.SystemControl_OnNotification_result();
                try {
                    try {
                        // The service's returned value becomes the reply payload; only
                        // InvalidHandleException is translated into a result field here.
                        result.Success = this.iface_.SystemControl_OnNotification(args.SessionHandle, args.InstanceHandle);
                    } catch (InvalidHandleException invalidHandle) {
                        result.InvalidHandle = invalidHandle;
                    }
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_OnNotification", Thrift.Protocol.TMessageType.Reply, seqid));
                    result.Write(oprot);
                } catch (Thrift.Transport.TTransportException) {
                    throw;
                } catch (System.Exception ex) {
                    System.Console.Error.WriteLine("Error occurred in processor:");
                    System.Console.Error.WriteLine(ex.ToString());
                    TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, " Internal error.");
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_OnNotification", Thrift.Protocol.TMessageType.Exception, seqid));
                    appException.Write(oprot);
                }
                oprot.WriteMessageEnd();
                oprot.Transport.Flush();
            }

            /// <summary>
            /// Handles the storage status change call, mirroring the battery and notification
            /// handlers apart from the method name written in the reply header.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SystemControl_OnStorageStatusChanged_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
                SystemControlService.SystemControl_OnStorageStatusChanged_args args = new SystemControlService.SystemControl_OnStorageStatusChanged_args();
                args.Read(iprot);
                iprot.ReadMessageEnd();
                SystemControlService.SystemControl_OnStorageStatusChanged_result result = new SystemControlService.SystemControl_OnStorageStatusChanged_result();
                try {
                    try {
                        // The message name written below must match the request's name, because
                        // the client matches on it along with seqid.
                        result.Success = this.iface_.SystemControl_OnStorageStatusChanged(args.SessionHandle, args.InstanceHandle);
                    } catch (InvalidHandleException invalidHandle) {
                        result.InvalidHandle = invalidHandle;
                    }
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_OnStorageStatusChanged", Thrift.Protocol.TMessageType.Reply, seqid));
                    result.Write(oprot);
                } catch (Thrift.Transport.TTransportException) {
                    throw;
                } catch (System.Exception ex) {
                    System.Console.Error.WriteLine("Error occurred in processor:");
                    System.Console.Error.WriteLine(ex.ToString());
                    TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, " Internal error.");
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_OnStorageStatusChanged", Thrift.Protocol.TMessageType.Exception, seqid));
                    appException.Write(oprot);
                }
                oprot.WriteMessageEnd();
                oprot.Transport.Flush();
            }

            /// <summary>
            /// Handles the pen drive status change call, which follows the same reply and
            /// error-path layout as the other status handlers.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SystemControl_OnPenDriveStatusChanged_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
                SystemControlService.SystemControl_OnPenDriveStatusChanged_args args = new SystemControlService.SystemControl_OnPenDriveStatusChanged_args();
                args.Read(iprot);
                iprot.ReadMessageEnd();
                SystemControlService.SystemControl_OnPenDriveStatusChanged_result result = new SystemControlService.SystemControl_OnPenDriveStatusChanged_result();
                try {
                    try {
                        // A thrown InvalidHandleException leaves Success unset, so only the
                        // exception field is serialized.
                        result.Success = this.iface_.SystemControl_OnPenDriveStatusChanged(args.SessionHandle, args.InstanceHandle);
                    } catch (InvalidHandleException invalidHandle) {
                        result.InvalidHandle = invalidHandle;
                    }
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_OnPenDriveStatusChanged", Thrift.Protocol.TMessageType.Reply, seqid));
                    result.Write(oprot);
                } catch (Thrift.Transport.TTransportException) {
                    throw;
                } catch (System.Exception ex) {
                    System.Console.Error.WriteLine("Error occurred in processor:");
                    System.Console.Error.WriteLine(ex.ToString());
                    TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, " Internal error.");
                    oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_OnPenDriveStatusChanged", Thrift.Protocol.TMessageType.Exception, seqid));
                    appException.Write(oprot);
                }
                oprot.WriteMessageEnd();
                oprot.Transport.Flush();
            }

            /// <summary>
            /// Its signature matches each _Process method above, taking the sequence id and the
            /// input and output protocols, so any of those handlers can be stored in and invoked
            /// through this delegate type.
            /// </summary>
            protected delegate void ProcessFunction(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot);
        }

        /// <summary>
        /// Holds the two handle arguments of the instrument type call. Each value is paired with a
        /// flag recording whether it was set, so Write can leave unset fields out and Read can mark
        /// which fields actually arrived.
        /// </summary>
        [System.Serializable]
        public class SystemControl_GetInstrumentType_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
            /// <summary>
            /// Backing fields default to 0; the matching __isset flag, not the value, decides
            /// whether 0 means "sent as 0" or "never set".
            /// </summary>
            private long _sessionHandle;
            private long _instanceHandle;
            /// <summary>
            /// Isset is a struct held by value, so a new instance starts with every flag false.
            /// Writing the backing fields directly would bypass the flags that Write depends on.
            /// </summary>
            public SystemControlService.SystemControl_GetInstrumentType_args.Isset __isset;

            public long SessionHandle {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this._sessionHandle;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    // The flag is raised before the value is stored, and any assignment counts,
                    // including 0, so even a zero handle is serialized once it is set.
                    this.__isset.sessionHandle = true;
                    this._sessionHandle = value;
                }
            }

            public long InstanceHandle {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this._instanceHandle;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    // Same rule as SessionHandle: setting InstanceHandle marks field 2 for
                    // serialization.
                    this.__isset.instanceHandle = true;
                    this._instanceHandle = value;
                }
            }

            /// <summary>
            /// Leaves both flags false, so an instance written without setting either property
            /// produces only a field stop.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public SystemControl_GetInstrumentType_args() {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Read(Thrift.Protocol.TProtocol iprot) {
                // The depth increment is balanced by the decrement in finally, so an exception
                // while reading does not leave the protocol's nesting count raised.
                iprot.IncrementRecursionDepth();
                try {
                    iprot.ReadStructBegin();
                    // Fields are consumed in whatever order they arrive until the Stop marker. No
                    // field is required, so a struct containing only Stop leaves both handles at 0
                    // with their flags false.
                    for (Thrift.Protocol.TField field = iprot.ReadFieldBegin(); field.Type != Thrift.Protocol.TType.Stop; field = iprot.ReadFieldBegin()) {
                        switch (field.ID) {
                        case 1:
                            // The wire type is checked before reading. A field 1 that is not I64
                            // is skipped whole rather than misread, and it leaves SessionHandle
                            // unset.
                            if (field.Type == Thrift.Protocol.TType.I64) {
                                this.SessionHandle = iprot.ReadI64();
                            } else {
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.I64) {
                                // Assigning through the property, rather than the field, is what
                                // raises __isset.instanceHandle for received data.
                                this.InstanceHandle = iprot.ReadI64();
                            } else {
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        default:
                            // Unknown field IDs are skipped by type, so a peer that sends extra
                            // fields does not break parsing.
                            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            break;
                        }
                        // Each field is closed before the next ReadFieldBegin, keeping protocols
                        // that frame fields in step.
                        iprot.ReadFieldEnd();
                    }
                    iprot.ReadStructEnd();
                } finally {
                    iprot.DecrementRecursionDepth();
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Write(Thrift.Protocol.TProtocol oprot) {
                // Mirrors Read's depth bracketing, with the decrement in finally so a failed write
                // still restores the count.
                oprot.IncrementRecursionDepth();
                try {
                    Thrift.Protocol.TStruct structDef = new Thrift.Protocol.TStruct("SystemControl_GetInstrumentType_args");
                    oprot.WriteStructBegin(structDef);
                    // One TField object is reused; its Name, Type and ID are overwritten before
                    // each WriteFieldBegin call.
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    // Only flagged fields are written. For example, with only SessionHandle set to
                    // 5, the output is field 1 (I64) holding 5, followed by the stop, and field 2
                    // is omitted.
                    if (this.__isset.sessionHandle) {
                        field.Name = "sessionHandle";
                        field.Type = Thrift.Protocol.TType.I64;
                        field.ID = 1;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteI64(this.SessionHandle);
                        oprot.WriteFieldEnd();
                    }
                    if (this.__isset.instanceHandle) {
                        field.Name = "instanceHandle";
                        field.Type = Thrift.Protocol.TType.I64;
                        field.ID = 2;
                        oprot.WriteFieldBegin(field);
                        oprot.WriteI64(this.InstanceHandle);
                        oprot.WriteFieldEnd();
                    }
                    // The stop marker is what ends the field loop in Read on the receiving side.
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                } finally {
                    oprot.DecrementRecursionDepth();
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString() {
                // Builds text such as "SystemControl_GetInstrumentType_args(SessionHandle: 5,
                // InstanceHandle: 7)", listing only fields whose flags are set; with neither set,
                // it gives "SystemControl_GetInstrumentType_args()".
                System.Text.StringBuilder sb = new System.Text.StringBuilder("SystemControl_GetInstrumentType_args(");
                bool first = true;
                if (this.__isset.sessionHandle) {
                    // The first flag places ", " between entries but never before the first one.
                    if (!first) {
                        sb.Append(", ");
                    }
                    first = false;
                    sb.Append("SessionHandle: ");
                    sb.Append(this.SessionHandle);
                }
                if (this.__isset.instanceHandle) {
                    if (!first) {
                        sb.Append(", ");
                    }
                    first = false;
                    sb.Append("InstanceHandle: ");
                    sb.Append(this.InstanceHandle);
                }
                sb.Append(")");
                return sb.ToString();
            }

            /// <summary>
            /// One flag per property, each raised only by that property's setter.
            /// </summary>
            [System.Serializable]
            public struct Isset {
                public bool sessionHandle;
                public bool instanceHandle;
            }
        }

        /// <summary>
        /// Carries the instrument type reply: a string result in field 0 or an
        /// InvalidHandleException in field 1. Write emits at most one of the two, and it prefers
        /// Success.
        /// </summary>
        [System.Serializable]
        public class SystemControl_GetInstrumentType_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
            /// <summary>
            /// Success is a reference type, so unlike the handle fields it can be flagged as set
            /// while holding null.
            /// </summary>
            private string _success;
            private InvalidHandleException _invalidHandle;
            /// <summary>
            /// Read raises these flags as fields arrive, so a client can tell a returned value from
            /// a reported exception.
            /// </summary>
            public SystemControlService.SystemControl_GetInstrumentType_result.Isset __isset;

            public string Success {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this._success;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    // Setting Success to null still raises the flag; Write then treats it
                    // specially, as described below.
                    this.__isset.success = true;
                    this._success = value;
                }
            }

            public InvalidHandleException InvalidHandle {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this._invalidHandle;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    this.__isset.invalidHandle = true;
                    this._invalidHandle = value;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SystemControl_GetInstrumentType_result() {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Read(Thrift.Protocol.TProtocol iprot) {
                // Bracketed by the recursion-depth counter, like the args Read, because a nested
                // InvalidHandleException struct is read inside this one.
                iprot.IncrementRecursionDepth();
                try {
                    iprot.ReadStructBegin();
                    for (Thrift.Protocol.TField field = iprot.ReadFieldBegin(); field.Type != Thrift.Protocol.TType.Stop; field = iprot.ReadFieldBegin()) {
                        switch (field.ID) {
                        // Field 0 is the return value and must arrive as a String; any other wire
                        // type is skipped and leaves Success unset.
                        case 0:
                            if (field.Type == Thrift.Protocol.TType.String) {
                                this.Success = iprot.ReadString();
                            } else {
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                // A fresh exception instance is created and fills itself from the
                                // stream through its own Read, so the nested struct's fields are
                                // consumed before this loop continues.
                                this.InvalidHandle = new InvalidHandleException();
                                this.InvalidHandle.Read(iprot);
                            } else {
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        default:
                            // Unrecognized IDs are skipped so that extra fields from the peer are
                            // tolerated.
                            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            break;
                        }
                        iprot.ReadFieldEnd();
                    }
                    iprot.ReadStructEnd();
                } finally {
                    iprot.DecrementRecursionDepth();
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Write(Thrift.Protocol.TProtocol oprot) {
                oprot.IncrementRecursionDepth();
                try {
                    Thrift.Protocol.TStruct structDef = new Thrift.Protocol.TStruct("SystemControl_GetInstrumentType_result");
                    oprot.WriteStructBegin(structDef);
                    // The same TField is reused for whichever single field gets written.
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    // Success takes precedence. If its flag is set but the value is null, nothing
                    // is written, and because of the else-if the exception field is not written
                    // either, so the result reaches the wire as an empty struct.
                    if (this.__isset.success) {
                        if (this.Success != null) {
                            field.Name = "Success";
                            field.Type = Thrift.Protocol.TType.String;
                            field.ID = 0;
                            oprot.WriteFieldBegin(field);
                            oprot.WriteString(this.Success);
                            oprot.WriteFieldEnd();
                        }
                    } else if (this.__isset.invalidHandle && (object)this.InvalidHandle != null) {
                        // Reached only when Success was never flagged and a non-null exception is
                        // held; the exception writes its own nested struct.
                        field.Name = "InvalidHandle";
                        field.Type = Thrift.Protocol.TType.Struct;
                        field.ID = 1;
                        oprot.WriteFieldBegin(field);
                        this.InvalidHandle.Write(oprot);
                        oprot.WriteFieldEnd();
                    }
                    // The stop marker is always written, so even an empty result forms a complete
                    // struct.
                    oprot.WriteFieldStop();
                    oprot.WriteStructEnd();
                } finally {
                    oprot.DecrementRecursionDepth();
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString() {
                // Lists each field that is both flagged and non-null, for example
                // "SystemControl_GetInstrumentType_result(InvalidHandle: ...)" after a failed
                // call.
                System.Text.StringBuilder sb = new System.Text.StringBuilder("SystemControl_GetInstrumentType_result(");
                bool first = true;
                if (this.Success != null && this.__isset.success) {
                    if (!first) {
                        sb.Append(", ");
                    }
                    first = false;
                    sb.Append("Success: ");
                    sb.Append(this.Success);
                }
                // The object cast makes these null checks reference comparisons, even if the
                // exception type defines its own equality operators.
                if ((object)this.InvalidHandle != null && this.__isset.invalidHandle) {
                    if (!first) {
                        sb.Append(", ");
                    }
                    first = false;
                    sb.Append("InvalidHandle: ");
                    // The null check above means the exception's own ToString supplies this text.
                    sb.Append((object)this.InvalidHandle == null ? "<null>" : ((object)this.InvalidHandle).ToString());
                }
                sb.Append(")");
                return sb.ToString();
            }

            /// <summary>
            /// Tracks which of the two reply fields was set, so Write can choose between them.
            /// </summary>
            [System.Serializable]
            public struct Isset {
                public bool success;
                public bool invalidHandle;
            }
        }

        [System.Serializable]
        public partial class SystemControl_GetSerialNumber_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
            /// <summary>
            /// Same handle pair as the other argument structs, with 0 as the unset value until a
            /// setter or Read assigns it.
            /// </summary>
            private long _sessionHandle;
            private long _instanceHandle;
            /// <summary>
            /// Flags start false, and the property setters below are the only code here that raises
            /// them.
            /// </summary>
            public SystemControlService.SystemControl_GetSerialNumber_args.Isset __isset;

            public long SessionHandle {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this._sessionHandle;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    // Raising the flag marks the session handle as present for this struct's
                    // serialization.
                    this.__isset.sessionHandle = true;
                    this._sessionHandle = value;
                }
            }

            public long InstanceHandle {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get {
                    return this._instanceHandle;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set {
                    // Raising the flag marks the instance handle as present, the same way as for
                    // the session handle.
                    this.__isset.instanceHandle = true;
                    this._instanceHandle = value;
                }
            }
        }
    }
}
