// Generated Thrift code of the remote API that the first commit lacks, written in the pattern
// of the generated files beside it.
#pragma warning disable 1591

using System;
using System.Collections.Generic;

namespace Thrift.Rpc
{
  public partial class SystemControlService {
    /// <summary>
    /// Synchronous operations that a handler implements on the serving side and that Client invokes
    /// remotely. Each of the twenty members takes a session handle and an instance handle as its
    /// first two arguments. Each member name is also the string used as the Processor's dispatch
    /// key, the method name the Client writes into its outgoing TMessage, and the prefix of the
    /// matching _args and _result struct names. A member renamed here therefore has to be renamed
    /// in all of those places together, or calls stop matching.
    /// </summary>
    public interface ISync {
      string SystemControl_GetInstrumentType(long sessionHandle, long instanceHandle);
      string SystemControl_GetSerialNumber(long sessionHandle, long instanceHandle);
      string SystemControl_GetFirmwareVersion(long sessionHandle, long instanceHandle);
      bool SystemControl_HasSensitivityFeature(long sessionHandle, long instanceHandle);
      BatteryStatus SystemControl_GetBatteryStatus(long sessionHandle, long instanceHandle);
      bool SystemControl_IsExternallyPowered(long sessionHandle, long instanceHandle);
      StorageStatus SystemControl_GetStorageStatus(long sessionHandle, long instanceHandle);
      StorageStatus SystemControl_GetPenDriveStatus(long sessionHandle, long instanceHandle);
      TiltCompensation SystemControl_GetTiltCompensation(long sessionHandle, long instanceHandle);
      /// <summary>
      /// Setters return void, so their result struct has no Success field. A reply whose struct
      /// holds no set field encodes a completed call, and only an InvalidHandle field signals
      /// failure.
      /// </summary>
      void SystemControl_SetTiltCompensation(long sessionHandle, long instanceHandle, TiltCompensation tiltCompensation);
      TiltOutOfRangeHandling SystemControl_GetTiltOutOfRangeHandling(long sessionHandle, long instanceHandle);
      void SystemControl_SetTiltOutOfRangeHandling(long sessionHandle, long instanceHandle, TiltOutOfRangeHandling outOfRangeHandling);
      KinematicParameters SystemControl_GetKinematicParameters(long sessionHandle, long instanceHandle);
      /// <summary>
      /// Takes the two handles plus a ScanResolution and a LookupTableTemperature. Both enums
      /// travel as 32-bit integers. Next to InvalidHandle, the result adds an InvalidParameter
      /// outcome, which the client checks after Success and InvalidHandle.
      /// </summary>
      string SystemControl_GetLookupTableName(long sessionHandle, long instanceHandle, ScanResolution scanResolution, LookupTableTemperature temperatureRange);
      /// <summary>
      /// Besides the handles and the two enums, takes the two short values lwpoResolution and
      /// azimuthStep, and returns a long. Its result struct is the only one in this file that
      /// declares an InvalidOperation outcome, as field 3 after InvalidHandle and InvalidParameter.
      /// </summary>
      long SystemControl_GetLookupTableStream(long sessionHandle, long instanceHandle, ScanResolution scanResolution, short lwpoResolution, short azimuthStep, LookupTableTemperature temperatureRange);
      bool SystemControl_IsLookupTableAvailable(long sessionHandle, long instanceHandle, ScanResolution scanResolution, LookupTableTemperature temperatureRange);
      /// <summary>
      /// The four On... operations take only the two handles and return a long. Their result
      /// structs declare InvalidHandle as the single failure, so the client's recv checks Success,
      /// then InvalidHandle, before reporting a missing result.
      /// </summary>
      long SystemControl_OnBatteryStatusChanged(long sessionHandle, long instanceHandle);
      long SystemControl_OnNotification(long sessionHandle, long instanceHandle);
      long SystemControl_OnStorageStatusChanged(long sessionHandle, long instanceHandle);
      long SystemControl_OnPenDriveStatusChanged(long sessionHandle, long instanceHandle);
    }

    /// <summary>
    /// Declares no members of its own, so it is the same contract as ISync under a second name.
    /// Client lists both, and the Processor constructor takes an ISync.
    /// </summary>
    public interface Iface : ISync {
    }

    public partial class Client : IDisposable, Iface, ISync {
      /// <summary>
      /// Blocking remote call: send writes and flushes the request, then recv blocks on iprot_
      /// until the next message arrives. recv reads whatever message comes next and does not
      /// compare its sequence id with seqid_. Calls on one Client must therefore not overlap across
      /// threads, or a reply could be handed to the wrong caller.
      /// </summary>
      public string SystemControl_GetLookupTableName(long sessionHandle, long instanceHandle, ScanResolution scanResolution, LookupTableTemperature temperatureRange) {
        send_SystemControl_GetLookupTableName(sessionHandle, instanceHandle, scanResolution, temperatureRange);
        return recv_SystemControl_GetLookupTableName();
      }

      /// <summary>
      /// Frames one Call message named after the operation and tagged with seqid_, serializes the
      /// four arguments as an args struct, closes the message and flushes the transport. Nothing is
      /// read here. A caller using send on its own must later call the matching recv to drain this
      /// reply before the next request's reply can be read.
      /// </summary>
      public void send_SystemControl_GetLookupTableName(long sessionHandle, long instanceHandle, ScanResolution scanResolution, LookupTableTemperature temperatureRange) {
        // The name string is the dispatch key. The serving Processor looks it up in processMap_,
        // and a string that differs from the registered key by even one character gets an
        // UnknownMethod exception reply instead of a handler call.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetLookupTableName", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_GetLookupTableName_args args = new SystemControl_GetLookupTableName_args();
        // Assigning through the properties sets each __isset flag, and Write emits only flagged
        // fields. All four are set here, so the request carries fields 1 to 4. A field left
        // unassigned would be absent from the wire, and the handler would receive its default
        // value.
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ScanResolution = scanResolution;
        args.TemperatureRange = temperatureRange;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // Flushing pushes any bytes the transport has buffered to the peer. Without it, a buffered
        // transport could hold the request back while recv waits for a reply that is never
        // produced.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads one reply message and turns it into a return value or an exception. The checks run
      /// in a fixed order: an Exception-typed message first, then the Success field, then the
      /// declared failures in field order, and finally a MissingResult error when the struct
      /// carried nothing it recognises.
      /// </summary>
      public string recv_SystemControl_GetLookupTableName() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        // An Exception-typed reply carries a TApplicationException rather than the result struct.
        // The Processor writes one for an unknown method name or an unexpected handler error, and
        // it is read here and thrown to the caller.
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          // The message end is consumed before throwing, so the protocol sits at the start of the
          // next message and the client stays usable for further calls.
          iprot_.ReadMessageEnd();
          throw x;
        }
        // The whole struct is read and the message closed before any field is inspected, so the
        // input is fully consumed even when the result becomes an exception.
        SystemControl_GetLookupTableName_result result = new SystemControl_GetLookupTableName_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Success is checked first. The result Write on the serving side emits at most one outcome
        // field, but if a peer sent several, Success would win over the failures.
        if (result.__isset.success) {
          return result.Success;
        }
        // The failures are Thrift struct exceptions deserialized from the reply and thrown as they
        // are, so callers can catch InvalidHandleException and InvalidParameterException by type.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Reached when the reply struct held none of the known fields. For example, a handler
        // returning a null string gets a flagged but null Success, which the result Write skips,
        // so only the stop marker is sent and this exception follows.
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "SystemControl_GetLookupTableName failed: unknown result");
      }

      /// <summary>
      /// Same blocking send-then-recv pattern as the lookup table name call, with identical
      /// arguments. The answer is a bool, so false is a real reply, and only the success flag tells
      /// it apart from no reply.
      /// </summary>
      public bool SystemControl_IsLookupTableAvailable(long sessionHandle, long instanceHandle, ScanResolution scanResolution, LookupTableTemperature temperatureRange) {
        send_SystemControl_IsLookupTableAvailable(sessionHandle, instanceHandle, scanResolution, temperatureRange);
        return recv_SystemControl_IsLookupTableAvailable();
      }

      public void send_SystemControl_IsLookupTableAvailable(long sessionHandle, long instanceHandle, ScanResolution scanResolution, LookupTableTemperature temperatureRange) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_IsLookupTableAvailable", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_IsLookupTableAvailable_args args = new SystemControl_IsLookupTableAvailable_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ScanResolution = scanResolution;
        args.TemperatureRange = temperatureRange;
        // The args struct carries fields 1 to 4, which is the layout the availability args Read on
        // the serving side decodes by field ID.
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Follows the lookup table name recv step for step, including its InvalidParameter branch,
      /// but returns a bool.
      /// </summary>
      public bool recv_SystemControl_IsLookupTableAvailable() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_IsLookupTableAvailable_result result = new SystemControl_IsLookupTableAvailable_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Success is a value type. A reply of false leaves Success false with the flag set, while
        // a reply without field 0 also leaves Success false but with the flag clear. Only the flag
        // keeps the two cases apart.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "SystemControl_IsLookupTableAvailable failed: unknown result");
      }

      /// <summary>
      /// Two-argument call that returns the long produced by the server's handler. The Client
      /// passes the value back unchanged and gives it no meaning of its own.
      /// </summary>
      public long SystemControl_OnBatteryStatusChanged(long sessionHandle, long instanceHandle) {
        send_SystemControl_OnBatteryStatusChanged(sessionHandle, instanceHandle);
        return recv_SystemControl_OnBatteryStatusChanged();
      }

      /// <summary>
      /// Only the two handles are sent, as I64 fields 1 and 2. The args struct for this operation
      /// declares nothing else, so no further options can travel with this call.
      /// </summary>
      public void send_SystemControl_OnBatteryStatusChanged(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_OnBatteryStatusChanged", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_OnBatteryStatusChanged_args args = new SystemControl_OnBatteryStatusChanged_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Unlike the lookup table calls, this result declares only InvalidHandle, so after Success
      /// there is a single failure check before the MissingResult fallback.
      /// </summary>
      public long recv_SystemControl_OnBatteryStatusChanged() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_OnBatteryStatusChanged_result result = new SystemControl_OnBatteryStatusChanged_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // A returned value of 0 still counts as success when the flag is set, because the flag,
        // not the value, marks the reply as present.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        // The operation name inside the message text identifies the call in logs. MissingResult is
        // the exception type callers can test for.
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "SystemControl_OnBatteryStatusChanged failed: unknown result");
      }

      /// <summary>
      /// Same shape as the battery status call: two handles in, one long out, with InvalidHandle as
      /// the only declared failure.
      /// </summary>
      public long SystemControl_OnNotification(long sessionHandle, long instanceHandle) {
        send_SystemControl_OnNotification(sessionHandle, instanceHandle);
        return recv_SystemControl_OnNotification();
      }

      /// <summary>
      /// Frames the call under the name SystemControl_OnNotification. That key is registered in the
      /// Processor map alongside the other On... operations.
      /// </summary>
      public void send_SystemControl_OnNotification(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_OnNotification", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_OnNotification_args args = new SystemControl_OnNotification_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads the OnNotification reply. An Exception message is thrown as TApplicationException
      /// before the result struct is ever looked at.
      /// </summary>
      public long recv_SystemControl_OnNotification() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_OnNotification_result result = new SystemControl_OnNotification_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "SystemControl_OnNotification failed: unknown result");
      }

      /// <summary>
      /// Blocking call in the same family as the battery change call. It returns a long and fails
      /// only with InvalidHandle, with a TApplicationException, or with a transport error.
      /// </summary>
      public long SystemControl_OnStorageStatusChanged(long sessionHandle, long instanceHandle) {
        send_SystemControl_OnStorageStatusChanged(sessionHandle, instanceHandle);
        return recv_SystemControl_OnStorageStatusChanged();
      }

      /// <summary>
      /// This args class has the same two I64 fields as every other handle-only operation here, so
      /// on the wire only the message name and the struct name set it apart.
      /// </summary>
      public void send_SystemControl_OnStorageStatusChanged(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_OnStorageStatusChanged", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_OnStorageStatusChanged_args args = new SystemControl_OnStorageStatusChanged_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Field 0 of the result, read as I64, becomes the return value. If field 0 arrives with any
      /// other type, the result Read skips it, and the call ends here as a MissingResult.
      /// </summary>
      public long recv_SystemControl_OnStorageStatusChanged() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_OnStorageStatusChanged_result result = new SystemControl_OnStorageStatusChanged_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "SystemControl_OnStorageStatusChanged failed: unknown result");
      }

      /// <summary>
      /// Pen drive counterpart of the storage status change call. Its result class and field layout
      /// are the same, and only the method name differs.
      /// </summary>
      public long SystemControl_OnPenDriveStatusChanged(long sessionHandle, long instanceHandle) {
        send_SystemControl_OnPenDriveStatusChanged(sessionHandle, instanceHandle);
        return recv_SystemControl_OnPenDriveStatusChanged();
      }

      /// <summary>
      /// Writes the request and flushes it. seqid_ is written as it stands and is not changed by
      /// this method.
      /// </summary>
      public void send_SystemControl_OnPenDriveStatusChanged(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_OnPenDriveStatusChanged", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_OnPenDriveStatusChanged_args args = new SystemControl_OnPenDriveStatusChanged_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Field 0 becomes the return value, and field 1 becomes the thrown InvalidHandleException.
      /// Any other outcome ends in a TApplicationException.
      /// </summary>
      public long recv_SystemControl_OnPenDriveStatusChanged() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_OnPenDriveStatusChanged_result result = new SystemControl_OnPenDriveStatusChanged_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "SystemControl_OnPenDriveStatusChanged failed: unknown result");
      }
    }

    public partial class Processor : Thrift.TProcessor {
      /// <summary>
      /// Binds the handler and fills processMap_ with one entry per ISync member, twenty in all.
      /// Each entry maps a wire method name to the method that decodes its args, calls the handler
      /// and writes the reply.
      /// </summary>
      public Processor(ISync iface) {
        iface_ = iface;
        // Keys must equal the names the Client writes into its TMessage. The dictionary uses the
        // default string comparer, so matching is exact and case-sensitive.
        processMap_["SystemControl_GetInstrumentType"] = SystemControl_GetInstrumentType_Process;
        processMap_["SystemControl_GetSerialNumber"] = SystemControl_GetSerialNumber_Process;
        processMap_["SystemControl_GetFirmwareVersion"] = SystemControl_GetFirmwareVersion_Process;
        processMap_["SystemControl_HasSensitivityFeature"] = SystemControl_HasSensitivityFeature_Process;
        processMap_["SystemControl_GetBatteryStatus"] = SystemControl_GetBatteryStatus_Process;
        processMap_["SystemControl_IsExternallyPowered"] = SystemControl_IsExternallyPowered_Process;
        processMap_["SystemControl_GetStorageStatus"] = SystemControl_GetStorageStatus_Process;
        processMap_["SystemControl_GetPenDriveStatus"] = SystemControl_GetPenDriveStatus_Process;
        processMap_["SystemControl_GetTiltCompensation"] = SystemControl_GetTiltCompensation_Process;
        processMap_["SystemControl_SetTiltCompensation"] = SystemControl_SetTiltCompensation_Process;
        processMap_["SystemControl_GetTiltOutOfRangeHandling"] = SystemControl_GetTiltOutOfRangeHandling_Process;
        processMap_["SystemControl_SetTiltOutOfRangeHandling"] = SystemControl_SetTiltOutOfRangeHandling_Process;
        processMap_["SystemControl_GetKinematicParameters"] = SystemControl_GetKinematicParameters_Process;
        processMap_["SystemControl_GetLookupTableName"] = SystemControl_GetLookupTableName_Process;
        processMap_["SystemControl_GetLookupTableStream"] = SystemControl_GetLookupTableStream_Process;
        processMap_["SystemControl_IsLookupTableAvailable"] = SystemControl_IsLookupTableAvailable_Process;
        processMap_["SystemControl_OnBatteryStatusChanged"] = SystemControl_OnBatteryStatusChanged_Process;
        processMap_["SystemControl_OnNotification"] = SystemControl_OnNotification_Process;
        processMap_["SystemControl_OnStorageStatusChanged"] = SystemControl_OnStorageStatusChanged_Process;
        processMap_["SystemControl_OnPenDriveStatusChanged"] = SystemControl_OnPenDriveStatusChanged_Process;
      }

      /// <summary>
      /// Handler that every decoded call is forwarded to. It is set once in the constructor and not
      /// reassigned in this class.
      /// </summary>
      private ISync iface_;
      /// <summary>
      /// Dispatch table consulted by Process. It is protected, so a derived processor can add or
      /// replace entries after the constructor has run.
      /// </summary>
      protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

      /// <summary>
      /// Handles exactly one incoming message per call: reads the header, dispatches by name, and
      /// lets the chosen method read the args and write the reply. Returns true when the caller may
      /// read the next message, and false when an IOException ended the exchange. Any other
      /// exception type propagates out of this method.
      /// </summary>
      public bool Process(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        try {
          Thrift.Protocol.TMessage msg = iprot.ReadMessageBegin();
          ProcessFunction fn;
          // TryGetValue leaves fn null when the name is not registered, which sends the message
          // down the unknown-method branch.
          processMap_.TryGetValue(msg.Name, out fn);
          if (fn == null) {
            // The unread argument struct is skipped so the input is positioned after this message.
            // Otherwise the next Process call would try to parse the leftover args as a message
            // header.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, Thrift.Protocol.TType.Struct);
            iprot.ReadMessageEnd();
            // The reply text embeds the received name. For example, a call named Foo yields the
            // text Invalid method name: 'Foo'.
            Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '" + msg.Name + "'");
            // The exception reply reuses the request's name and sequence id. Its Exception type
            // makes the client's recv read it and throw a TApplicationException.
            oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(msg.Name, Thrift.Protocol.TMessageType.Exception, msg.SeqID));
            x.Write(oprot);
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
            // An unknown name does not end the exchange. Returning true lets the caller keep
            // reading messages from the same connection.
            return true;
          }
          // The chosen method handles the rest of the message: it reads the args, ends the input
          // message, and writes and flushes the reply.
          fn(msg.SeqID, iprot, oprot);
        } catch (System.IO.IOException) {
          // An IOException from reading or writing ends the exchange with false, and no reply is
          // sent.
          return false;
        }
        return true;
      }

      /// <summary>
      /// Decodes an instrument type request, calls the handler and writes one reply. The args are
      /// read and the input message closed before the handler runs, so the input is fully consumed
      /// even if the handler throws.
      /// </summary>
      public void SystemControl_GetInstrumentType_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        SystemControl_GetInstrumentType_args args = new SystemControl_GetInstrumentType_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SystemControl_GetInstrumentType_result result = new SystemControl_GetInstrumentType_result();
        try {
          // The inner try turns only InvalidHandleException into result field 1. The reply is
          // still an ordinary Reply message, and the client rethrows the exception by type.
          try {
            // Assigning Success sets its flag even when the handler returns null. The result Write
            // then skips a null string, and with no InvalidHandle set, the reply holds no field.
            result.Success = iface_.SystemControl_GetInstrumentType(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          // The Reply header is written only after the handler has returned or thrown
          // InvalidHandleException, so the message type matches the outcome that was captured.
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetInstrumentType", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          // Transport failures are rethrown unchanged rather than answered, because no reply can
          // be sent through the transport that failed.
          throw;
        } catch (Exception ex) {
          // Any other handler or serialization error is logged with its full text to standard
          // error. That log is the only place the details appear.
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          // The client receives only the InternalError type and the fixed text ' Internal error.',
          // leading space included. The original exception text stays on the server.
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetInstrumentType", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        // The Reply path and the error path share this closing step. It ends the output message,
        // and the flush after it lets the client's recv return.
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Same decode, call and reply sequence, this time for the serial number. The handler returns
      /// a string, so the null case traced below applies.
      /// </summary>
      public void SystemControl_GetSerialNumber_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        SystemControl_GetSerialNumber_args args = new SystemControl_GetSerialNumber_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SystemControl_GetSerialNumber_result result = new SystemControl_GetSerialNumber_result();
        try {
          try {
            // Trace for a null serial number: Success = null sets __isset.success, the result
            // Write finds Success == null and falls through to the InvalidHandle test, which is
            // also unset. Only the stop marker is sent, and a client reading it ends in
            // MissingResult.
            result.Success = iface_.SystemControl_GetSerialNumber(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetSerialNumber", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetSerialNumber", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Firmware version wrapper. Like the serial number wrapper, it returns a string and maps
      /// only InvalidHandleException to a declared failure.
      /// </summary>
      public void SystemControl_GetFirmwareVersion_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        SystemControl_GetFirmwareVersion_args args = new SystemControl_GetFirmwareVersion_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SystemControl_GetFirmwareVersion_result result = new SystemControl_GetFirmwareVersion_result();
        try {
          try {
            // args.SessionHandle and args.InstanceHandle are passed whether or not the request
            // carried them. A missing field arrives as 0, because the args Read leaves the backing
            // field at its default.
            result.Success = iface_.SystemControl_GetFirmwareVersion(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetFirmwareVersion", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetFirmwareVersion", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Wraps the sensitivity feature query. The bool result is written whenever its flag is set,
      /// so false reaches the client as a real answer.
      /// </summary>
      public void SystemControl_HasSensitivityFeature_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        SystemControl_HasSensitivityFeature_args args = new SystemControl_HasSensitivityFeature_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SystemControl_HasSensitivityFeature_result result = new SystemControl_HasSensitivityFeature_result();
        try {
          try {
            // A bool cannot be null, so once this assignment runs, the result Write emits field 0
            // with the handler's value, true or false.
            result.Success = iface_.SystemControl_HasSensitivityFeature(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_HasSensitivityFeature", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_HasSensitivityFeature", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Wraps the battery status query. BatteryStatus is a Thrift struct, serialized by its own
      /// Write inside field 0 of the result.
      /// </summary>
      public void SystemControl_GetBatteryStatus_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        SystemControl_GetBatteryStatus_args args = new SystemControl_GetBatteryStatus_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SystemControl_GetBatteryStatus_result result = new SystemControl_GetBatteryStatus_result();
        try {
          try {
            // If the handler returns a null BatteryStatus, the result Write's null test treats it
            // as absent, so the client sees MissingResult rather than a null status.
            result.Success = iface_.SystemControl_GetBatteryStatus(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetBatteryStatus", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetBatteryStatus", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Wrapper for the externally powered query. Its bool result is handled the same way as in
      /// the sensitivity feature wrapper.
      /// </summary>
      public void SystemControl_IsExternallyPowered_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        SystemControl_IsExternallyPowered_args args = new SystemControl_IsExternallyPowered_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SystemControl_IsExternallyPowered_result result = new SystemControl_IsExternallyPowered_result();
        try {
          try {
            result.Success = iface_.SystemControl_IsExternallyPowered(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_IsExternallyPowered", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_IsExternallyPowered", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Storage status wrapper. Its result holds a StorageStatus struct, the same type the pen
      /// drive status wrapper returns.
      /// </summary>
      public void SystemControl_GetStorageStatus_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        SystemControl_GetStorageStatus_args args = new SystemControl_GetStorageStatus_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SystemControl_GetStorageStatus_result result = new SystemControl_GetStorageStatus_result();
        try {
          try {
            result.Success = iface_.SystemControl_GetStorageStatus(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetStorageStatus", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetStorageStatus", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Pen drive status wrapper. It follows the storage status wrapper's flow, differing only in
      /// the handler method it calls and the name written into the reply header.
      /// </summary>
      public void SystemControl_GetPenDriveStatus_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        SystemControl_GetPenDriveStatus_args args = new SystemControl_GetPenDriveStatus_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        SystemControl_GetPenDriveStatus_result result = new SystemControl_GetPenDriveStatus_result();
        try {
          try {
            result.Success = iface_.SystemControl_GetPenDriveStatus(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetPenDriveStatus", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetPenDriveStatus", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }
    }

    public partial class SystemControl_GetSerialNumber_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {

      /// <summary>
      /// One flag per argument. Write emits a field only when its flag is true.
      /// </summary>
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      /// <summary>
      /// Reads the args struct field by field until the stop marker. Fields are matched by numeric
      /// ID and expected type, and IDs 1 and 2 must be I64. A known ID with another type, and any
      /// unknown ID, are skipped, so input from a peer that sends extra fields still decodes.
      /// </summary>
      public void Read(Thrift.Protocol.TProtocol iprot) {
        // Depth counting brackets the struct read. The finally below restores the counter even
        // when a read throws, so a failed message does not leave it raised for the next one.
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            // The stop marker ends the struct. Read does not check that both handles were present,
            // so a struct holding only the stop marker decodes with both handles unset.
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
              case 1:
                // A field with ID 1 but, say, I32 type is skipped rather than converted, which
                // leaves SessionHandle at its previous value, 0 for a fresh instance.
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
              default:
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            // Every field, whether read or skipped, is closed with ReadFieldEnd, which keeps the
            // protocol's field bookkeeping balanced.
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        } finally {
          iprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Writes a struct holding only the flagged handle fields, followed by the stop marker.
      /// Example: with only SessionHandle assigned, the output is field 1 as I64 and then stop, and
      /// the reader on the other side leaves InstanceHandle at 0.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetSerialNumber_args");
          oprot.WriteStructBegin(struc);
          // One TField instance is reused for every field. Its name, type and ID are overwritten
          // before each WriteFieldBegin.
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
          // The stop marker is what ends the reader's loop. Without it, the peer would read past
          // this struct into whatever bytes follow.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Reply struct for the serial number call: field 0 holds the string on success, and field 1
    /// holds an InvalidHandleException. The Processor fills and writes it, and a reading peer
    /// learns which outcome occurred from the flag its Read sets.
    /// </summary>
    [Serializable]
    public class SystemControl_GetSerialNumber_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private string _success;
      private InvalidHandleException _invalidHandle;

      /// <summary>
      /// The setter marks the field present before storing the value, even when the value is null.
      /// Presence and non-null are therefore separate facts, and Write checks both.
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

      /// <summary>
      /// Public set of flags, one bool per field. A new instance starts with all flags false, so
      /// nothing is written until a property is assigned.
      /// </summary>
      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public SystemControl_GetSerialNumber_result() {
      }

      /// <summary>
      /// Reads the reply struct. Each recognised field goes through its property and sets the
      /// matching flag, so after Read the flags record exactly which fields arrived with the
      /// expected type.
      /// </summary>
      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
              case 0:
                if (field.Type == Thrift.Protocol.TType.String) {
                  Success = iprot.ReadString();
                } else {
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              // The exception field is created empty and then filled by its own Read. The property
              // setter has already flagged it before that Read runs.
              case 1:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  InvalidHandle = new InvalidHandleException();
                  InvalidHandle.Read(iprot);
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
        } finally {
          iprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Writes at most one outcome: Success when flagged and non-null, else InvalidHandle when
      /// flagged and non-null, else nothing. The if/else chain gives Success priority if both were
      /// assigned.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetSerialNumber_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (Success != null && __isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(Success);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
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

    }

    /// <summary>
    /// Arguments for the firmware version call: the two I64 handles as fields 1 and 2, each with a
    /// private backing field, a setter that marks it present, and an Isset flag.
    /// </summary>
    [Serializable]
    public class SystemControl_GetFirmwareVersion_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

      /// <summary>
      /// Assigning the property is how the field gets marked present. A caller that assigns 0
      /// explicitly still puts field 1 on the wire, unlike one that leaves it unassigned.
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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      /// <summary>
      /// Leaves both handles at 0 and both flags false. An instance written right after
      /// construction contains only the stop marker.
      /// </summary>
      public SystemControl_GetFirmwareVersion_args() {
      }

      /// <summary>
      /// Uses the same ID-and-type matching as the other handle-only args: fields arrive in any
      /// order, and repeated IDs simply overwrite the earlier value through the setter.
      /// </summary>
      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetFirmwareVersion_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Same two-outcome layout as the serial number result: a string in field 0 and an
    /// InvalidHandleException in field 1.
    /// </summary>
    [Serializable]
    public class SystemControl_GetFirmwareVersion_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private string _success;
      private InvalidHandleException _invalidHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public SystemControl_GetFirmwareVersion_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
              case 0:
                if (field.Type == Thrift.Protocol.TType.String) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetFirmwareVersion_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // The null test matters because the string is a reference type: an assigned null is
          // flagged but not written, so the reply falls through to the InvalidHandle test.
          if (Success != null && __isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(Success);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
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

    }

    /// <summary>
    /// Arguments for the sensitivity feature query. The field IDs and types are the same as in
    /// every handle-only args class here, so these structs differ only in the struct name handed to
    /// WriteStructBegin.
    /// </summary>
    [Serializable]
    public class SystemControl_HasSensitivityFeature_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public SystemControl_HasSensitivityFeature_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_HasSensitivityFeature_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Result of the sensitivity feature query, with a bool in field 0. Unlike the string results,
    /// Write tests only the flag for Success, because a bool cannot be null.
    /// </summary>
    [Serializable]
    public class SystemControl_HasSensitivityFeature_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private bool _success;
      private InvalidHandleException _invalidHandle;

      public bool Success {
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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public SystemControl_HasSensitivityFeature_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
              case 0:
                if (field.Type == Thrift.Protocol.TType.Bool) {
                  Success = iprot.ReadBool();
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_HasSensitivityFeature_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Once Success is flagged, this branch is taken, so an InvalidHandle assigned later on
          // the same instance would never be written. The Processor assigns only one of the two.
          if (__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.Bool;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteBool(Success);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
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

    }

    /// <summary>
    /// Arguments of the battery status query. It carries just the two handles, decoded and encoded
    /// like the other handle-only args.
    /// </summary>
    [Serializable]
    public class SystemControl_GetBatteryStatus_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public SystemControl_GetBatteryStatus_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetBatteryStatus_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Reply for the battery status query. Field 0 is a nested BatteryStatus struct, so reading it
    /// enters that struct's own Read one nesting level deeper.
    /// </summary>
    [Serializable]
    public class SystemControl_GetBatteryStatus_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private BatteryStatus _success;
      private InvalidHandleException _invalidHandle;

      public BatteryStatus Success {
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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public SystemControl_GetBatteryStatus_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
              case 0:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  // A fresh BatteryStatus is created and then filled by its own Read. The setter
                  // flags the field before any of its content has been read.
                  Success = new BatteryStatus();
                  Success.Read(iprot);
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetBatteryStatus_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Both the null test and the flag must pass, so an assigned null leaves the reply
          // without field 0.
          if (Success != null && __isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            Success.Write(oprot);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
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

    }

    /// <summary>
    /// Arguments of the externally powered query: two I64 handle fields, with nothing else
    /// declared.
    /// </summary>
    [Serializable]
    public class SystemControl_IsExternallyPowered_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public SystemControl_IsExternallyPowered_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_IsExternallyPowered_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Bool reply, like the sensitivity feature result. A false value is written and read back as a
    /// present answer.
    /// </summary>
    [Serializable]
    public class SystemControl_IsExternallyPowered_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private bool _success;
      private InvalidHandleException _invalidHandle;

      public bool Success {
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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public SystemControl_IsExternallyPowered_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
              case 0:
                if (field.Type == Thrift.Protocol.TType.Bool) {
                  Success = iprot.ReadBool();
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_IsExternallyPowered_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.Bool;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteBool(Success);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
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

    }

    /// <summary>
    /// Arguments of the storage status query, laid out exactly like the other handle-only args.
    /// </summary>
    [Serializable]
    public class SystemControl_GetStorageStatus_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public SystemControl_GetStorageStatus_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetStorageStatus_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Reply for the storage status query, holding a StorageStatus struct in field 0. The pen drive
    /// result uses the same type and field layout.
    /// </summary>
    [Serializable]
    public class SystemControl_GetStorageStatus_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private StorageStatus _success;
      private InvalidHandleException _invalidHandle;

      public StorageStatus Success {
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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public SystemControl_GetStorageStatus_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
              case 0:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  Success = new StorageStatus();
                  Success.Read(iprot);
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetStorageStatus_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (Success != null && __isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            Success.Write(oprot);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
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

    }

    /// <summary>
    /// Arguments of the pen drive status query: the two handles as I64 fields 1 and 2.
    /// </summary>
    [Serializable]
    public class SystemControl_GetPenDriveStatus_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public SystemControl_GetPenDriveStatus_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetPenDriveStatus_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Pen drive status reply. It is structurally identical to the storage status reply, and only
    /// the struct name differs.
    /// </summary>
    [Serializable]
    public class SystemControl_GetPenDriveStatus_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private StorageStatus _success;
      private InvalidHandleException _invalidHandle;

      public StorageStatus Success {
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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public SystemControl_GetPenDriveStatus_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
              case 0:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  Success = new StorageStatus();
                  Success.Read(iprot);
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetPenDriveStatus_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // An assigned null StorageStatus is skipped here, just like a null string in the string
          // results.
          if (Success != null && __isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            Success.Write(oprot);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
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

    }

    /// <summary>
    /// Arguments of the tilt compensation getter: the two handles only.
    /// </summary>
    [Serializable]
    public class SystemControl_GetTiltCompensation_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public SystemControl_GetTiltCompensation_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetTiltCompensation_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Reply of the tilt compensation getter. The enum travels as an I32 in field 0.
    /// </summary>
    [Serializable]
    public class SystemControl_GetTiltCompensation_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private TiltCompensation _success;
      private InvalidHandleException _invalidHandle;

      public TiltCompensation Success {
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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public SystemControl_GetTiltCompensation_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
              case 0:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  // The cast accepts any 32-bit value, so a number outside the enum's declared
                  // members is stored as it is rather than rejected. Code that switches on the
                  // value needs a default branch.
                  Success = (TiltCompensation)iprot.ReadI32();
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetTiltCompensation_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            // The enum is written as its underlying int. Reading it back through the cast in Read
            // gives the same number, whether or not it is a declared member.
            oprot.WriteI32((int)Success);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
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

    }

    /// <summary>
    /// Arguments of the tilt compensation setter: the two handles plus the new setting as field 3,
    /// an I32 holding the enum's numeric value.
    /// </summary>
    [Serializable]
    public class SystemControl_SetTiltCompensation_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;
      private TiltCompensation _tiltCompensation;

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
      /// The property shares its name with its enum type. Inside this class, C# resolves the name
      /// to the property where a value is expected, and to the type in the cast used by Read.
      /// </summary>
      public TiltCompensation TiltCompensation {
        get {
          return _tiltCompensation;
        }
        set {
          __isset.tiltCompensation = true;
          this._tiltCompensation = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool tiltCompensation;
      }

      public SystemControl_SetTiltCompensation_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
                if (field.Type == Thrift.Protocol.TType.I32) {
                  // An I32 field 3 is cast to the enum without checking it against the declared
                  // members. A field 3 of any other type is skipped, and the setting stays at the
                  // enum's zero value with its flag clear.
                  TiltCompensation = (TiltCompensation)iprot.ReadI32();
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
        } finally {
          iprot.DecrementRecursionDepth();
        }
      }

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_SetTiltCompensation_args");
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
          // Field 3 is written only when the setting was assigned, so a request built without it
          // reaches the handler carrying the enum's zero value.
          if (__isset.tiltCompensation) {
            field.Name = "tiltCompensation";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)TiltCompensation);
            oprot.WriteFieldEnd();
          }
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Reply of the void setter. Its only field is the optional InvalidHandleException as field 1,
    /// so success is encoded as a struct holding no field at all.
    /// </summary>
    [Serializable]
    public class SystemControl_SetTiltCompensation_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private InvalidHandleException _invalidHandle;

      public InvalidHandleException InvalidHandle {
        get {
          return _invalidHandle;
        }
        set {
          __isset.invalidHandle = true;
          this._invalidHandle = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool invalidHandle;
      }

      public SystemControl_SetTiltCompensation_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
              // There is no case 0 here, so a field 0 sent by a peer is skipped by the default
              // branch.
              case 1:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  InvalidHandle = new InvalidHandleException();
                  InvalidHandle.Read(iprot);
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
        } finally {
          iprot.DecrementRecursionDepth();
        }
      }

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_SetTiltCompensation_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // With the field unset, the reply is just the struct begin, the stop marker and the
          // struct end, which represents the successful outcome.
          if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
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

    }

    /// <summary>
    /// Arguments of the out-of-range handling getter: two I64 handle fields.
    /// </summary>
    [Serializable]
    public class SystemControl_GetTiltOutOfRangeHandling_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public SystemControl_GetTiltOutOfRangeHandling_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetTiltOutOfRangeHandling_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    public partial class SystemControl_GetTiltOutOfRangeHandling_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      /// <summary>
      /// Reply of the out-of-range handling getter: the enum as I32 in field 0, and an
      /// InvalidHandleException in field 1.
      /// </summary>
      private TiltOutOfRangeHandling _success;
      private InvalidHandleException _invalidHandle;

      public TiltOutOfRangeHandling Success {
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

      public Isset __isset;
      /// <summary>
      /// Reads the reply the same way as the tilt compensation result: field 0 as I32 cast to the
      /// enum, field 1 as a nested exception struct, and everything else skipped.
      /// </summary>
      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
              case 0:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  // Values outside the declared members of TiltOutOfRangeHandling pass through the
                  // cast unchanged.
                  Success = (TiltOutOfRangeHandling)iprot.ReadI32();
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
              default:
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

    }

    /// <summary>
    /// Arguments for the lookup table name query: the two handles as I64 fields 1 and 2, and the
    /// two enums as I32 fields 3 and 4, each with its own presence flag.
    /// </summary>
    [Serializable]
    public class SystemControl_GetLookupTableName_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;
      private ScanResolution _scanResolution;
      private LookupTableTemperature _temperatureRange;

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

      public ScanResolution ScanResolution {
        get {
          return _scanResolution;
        }
        set {
          __isset.scanResolution = true;
          this._scanResolution = value;
        }
      }

      public LookupTableTemperature TemperatureRange {
        get {
          return _temperatureRange;
        }
        set {
          __isset.temperatureRange = true;
          this._temperatureRange = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool scanResolution;
        public bool temperatureRange;
      }

      public SystemControl_GetLookupTableName_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
                if (field.Type == Thrift.Protocol.TType.I32) {
                  // No range check happens here. The result struct offers an InvalidParameter
                  // outcome that the handler can use to report a rejected value.
                  ScanResolution = (ScanResolution)iprot.ReadI32();
                } else {
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 4:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  // The temperature range is cast the same way as the resolution, so any integer
                  // is accepted at this point.
                  TemperatureRange = (LookupTableTemperature)iprot.ReadI32();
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
        } finally {
          iprot.DecrementRecursionDepth();
        }
      }

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetLookupTableName_args");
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
          // Fields are written in ID order 1 to 4, but the reader matches by ID, so a peer that
          // writes them in another order still decodes to the same values.
          if (__isset.scanResolution) {
            field.Name = "scanResolution";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)ScanResolution);
            oprot.WriteFieldEnd();
          }
          if (__isset.temperatureRange) {
            field.Name = "temperatureRange";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)TemperatureRange);
            oprot.WriteFieldEnd();
          }
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Reply of the lookup table name query, with three possible outcomes: a string in field 0, an
    /// InvalidHandleException in field 1, or an InvalidParameterException in field 2.
    /// </summary>
    [Serializable]
    public class SystemControl_GetLookupTableName_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private string _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
      }

      public SystemControl_GetLookupTableName_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
              case 0:
                if (field.Type == Thrift.Protocol.TType.String) {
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
              // Field 2 is decoded only when its type is Struct. The client's recv checks it after
              // InvalidHandle.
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
        } finally {
          iprot.DecrementRecursionDepth();
        }
      }

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetLookupTableName_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // When writing, outcome priority is Success, then InvalidHandle, then InvalidParameter.
          // The client's recv checks the flags in the same order.
          if (Success != null && __isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(Success);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            InvalidHandle.Write(oprot);
            oprot.WriteFieldEnd();
          } else if (InvalidParameter != null && __isset.invalidParameter) {
            field.Name = "InvalidParameter";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            InvalidParameter.Write(oprot);
            oprot.WriteFieldEnd();
          }
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Reply of the lookup table stream call: a long in field 0, or one of three exceptions in
    /// fields 1 to 3.
    /// </summary>
    [Serializable]
    public class SystemControl_GetLookupTableStream_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;
      /// <summary>
      /// Among the results here, only this one declares an InvalidOperationException.
      /// </summary>
      private InvalidOperationException _invalidOperation;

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

      public InvalidOperationException InvalidOperation {
        get {
          return _invalidOperation;
        }
        set {
          __isset.invalidOperation = true;
          this._invalidOperation = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
        public bool invalidOperation;
      }

      public SystemControl_GetLookupTableStream_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              // Field 3 carries the InvalidOperation outcome. Like the other exception fields, it
              // is flagged first and then filled through its own Read.
              case 3:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  InvalidOperation = new InvalidOperationException();
                  InvalidOperation.Read(iprot);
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
        } finally {
          iprot.DecrementRecursionDepth();
        }
      }

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_GetLookupTableStream_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // A long cannot be null, so the flag alone decides. A success value of 0 is written as
          // field 0 like any other value.
          if (__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(Success);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            InvalidHandle.Write(oprot);
            oprot.WriteFieldEnd();
          } else if (InvalidParameter != null && __isset.invalidParameter) {
            field.Name = "InvalidParameter";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            InvalidParameter.Write(oprot);
            oprot.WriteFieldEnd();
          } else if (InvalidOperation != null && __isset.invalidOperation) {
            // This is the last branch of the chain, so it is written only when neither Success nor
            // either earlier exception was written.
            field.Name = "InvalidOperation";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            InvalidOperation.Write(oprot);
            oprot.WriteFieldEnd();
          }
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Arguments for the availability check, laid out exactly like the lookup table name args: the
    /// handles in fields 1 and 2, and the resolution and temperature range in fields 3 and 4.
    /// </summary>
    [Serializable]
    public class SystemControl_IsLookupTableAvailable_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;
      private ScanResolution _scanResolution;
      private LookupTableTemperature _temperatureRange;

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

      public ScanResolution ScanResolution {
        get {
          return _scanResolution;
        }
        set {
          __isset.scanResolution = true;
          this._scanResolution = value;
        }
      }

      public LookupTableTemperature TemperatureRange {
        get {
          return _temperatureRange;
        }
        set {
          __isset.temperatureRange = true;
          this._temperatureRange = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool scanResolution;
        public bool temperatureRange;
      }

      public SystemControl_IsLookupTableAvailable_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
                if (field.Type == Thrift.Protocol.TType.I32) {
                  ScanResolution = (ScanResolution)iprot.ReadI32();
                } else {
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 4:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  TemperatureRange = (LookupTableTemperature)iprot.ReadI32();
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
        } finally {
          iprot.DecrementRecursionDepth();
        }
      }

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_IsLookupTableAvailable_args");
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
          if (__isset.scanResolution) {
            field.Name = "scanResolution";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)ScanResolution);
            oprot.WriteFieldEnd();
          }
          if (__isset.temperatureRange) {
            field.Name = "temperatureRange";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)TemperatureRange);
            oprot.WriteFieldEnd();
          }
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Reply of the availability check: a bool in field 0, an InvalidHandleException in field 1,
    /// and an InvalidParameterException in field 2.
    /// </summary>
    [Serializable]
    public class SystemControl_IsLookupTableAvailable_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private bool _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;

      public bool Success {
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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
      }

      public SystemControl_IsLookupTableAvailable_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
              case 0:
                if (field.Type == Thrift.Protocol.TType.Bool) {
                  Success = iprot.ReadBool();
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
        } finally {
          iprot.DecrementRecursionDepth();
        }
      }

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_IsLookupTableAvailable_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // This branch is taken whenever Success is flagged, false included, so a false answer is
          // never mistaken for an absent one.
          if (__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.Bool;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteBool(Success);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            InvalidHandle.Write(oprot);
            oprot.WriteFieldEnd();
          } else if (InvalidParameter != null && __isset.invalidParameter) {
            field.Name = "InvalidParameter";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            InvalidParameter.Write(oprot);
            oprot.WriteFieldEnd();
          }
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Arguments of the battery change call, with two handle fields only.
    /// </summary>
    [Serializable]
    public class SystemControl_OnBatteryStatusChanged_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public SystemControl_OnBatteryStatusChanged_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_OnBatteryStatusChanged_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Reply of the battery change call: a long in field 0 or an InvalidHandleException in field 1.
    /// </summary>
    [Serializable]
    public class SystemControl_OnBatteryStatusChanged_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _success;
      private InvalidHandleException _invalidHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public SystemControl_OnBatteryStatusChanged_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_OnBatteryStatusChanged_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // The long is written whenever it is flagged, without any check on its value.
          if (__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(Success);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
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

    }

    /// <summary>
    /// Arguments of the notification call, with the same two I64 handle fields as the other On...
    /// operations.
    /// </summary>
    [Serializable]
    public class SystemControl_OnNotification_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public SystemControl_OnNotification_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_OnNotification_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Reply of the notification call: a long in field 0 or an InvalidHandleException in field 1,
    /// with Success written first when flagged.
    /// </summary>
    [Serializable]
    public class SystemControl_OnNotification_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _success;
      private InvalidHandleException _invalidHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public SystemControl_OnNotification_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_OnNotification_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(Success);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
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

    }

    /// <summary>
    /// Arguments of the storage status change call, with two handle fields.
    /// </summary>
    [Serializable]
    public class SystemControl_OnStorageStatusChanged_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public SystemControl_OnStorageStatusChanged_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_OnStorageStatusChanged_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Reply of the storage status change call, laid out like the other On... results.
    /// </summary>
    [Serializable]
    public class SystemControl_OnStorageStatusChanged_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _success;
      private InvalidHandleException _invalidHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public SystemControl_OnStorageStatusChanged_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_OnStorageStatusChanged_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(Success);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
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

    }

    /// <summary>
    /// Arguments of the pen drive status change call, with two handle fields.
    /// </summary>
    [Serializable]
    public class SystemControl_OnPenDriveStatusChanged_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public SystemControl_OnPenDriveStatusChanged_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_OnPenDriveStatusChanged_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Reply of the pen drive status change call: a long in field 0 or an InvalidHandleException in
    /// field 1.
    /// </summary>
    [Serializable]
    public class SystemControl_OnPenDriveStatusChanged_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _success;
      private InvalidHandleException _invalidHandle;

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

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public SystemControl_OnPenDriveStatusChanged_result() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        iprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true) {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
              break;
            }
            switch (field.ID) {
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
              default:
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

      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SystemControl_OnPenDriveStatusChanged_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(Success);
            oprot.WriteFieldEnd();
          } else if (InvalidHandle != null && __isset.invalidHandle) {
            field.Name = "InvalidHandle";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            InvalidHandle.Write(oprot);
            oprot.WriteFieldEnd();
          }
          // The stop marker closes the reply struct on every path, even when no outcome field was
          // written.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }
  }
}
