// Generated Thrift code of the remote API that the first commit lacks, written in the pattern
// of the generated files beside it.
#pragma warning disable 1591

using System;
using System.Collections.Generic;

namespace Thrift.Rpc
{
  public partial class MeasurementControlService {
    /// <summary>
    /// Carries eleven measurement-control operations between two processes over Thrift. ISync lists
    /// the operations, Client turns each call into a request message and blocks for the reply, and
    /// Processor reads requests on the serving side, runs them against one ISync implementation and
    /// writes the replies. Each operation has an _args class holding the session and instance
    /// handles (plus MeasurementParameters for EstimatedDuration and Start) and a _result class
    /// holding a return value or one declared exception. On both sides a call is one message: a
    /// header with the method name, the args or result struct, an end marker and a transport flush.
    /// The method-name strings must match exactly between Client and Processor, and one Client
    /// serves one call at a time because each recv_ reads the next message from its input protocol.
    /// </summary>
    public interface ISync {
      /// <summary>
      /// Returns the string the server produces for this session and instance handle pair; on the
      /// Client side a rejected handle arrives as a thrown InvalidHandleException instead of a
      /// value.
      /// </summary>
      string MeasurementControl_GetActiveProject(long sessionHandle, long instanceHandle);
      /// <summary>
      /// Same handle pair and failure path as MeasurementControl_GetActiveProject, but carried
      /// under its own message name, args class and result class.
      /// </summary>
      string MeasurementControl_GetActiveSetup(long sessionHandle, long instanceHandle);
      /// <summary>
      /// Release and Cancel have no return value, so a caller learns of a failure only through a
      /// thrown InvalidHandleException or TApplicationException.
      /// </summary>
      void MeasurementControl_Release(long sessionHandle, long instanceHandle);
      void MeasurementControl_Cancel(long sessionHandle, long instanceHandle);
      /// <summary>
      /// The name is spelled MeasurementeControl_EstimatedDuration in the interface, in the Client
      /// message header and in the Processor map alike; changing it in only one place makes the
      /// server answer with UnknownMethod.
      /// </summary>
      long MeasurementeControl_EstimatedDuration(long sessionHandle, long instanceHandle, MeasurementParameters measurementParameters);
      /// <summary>
      /// Start is the only operation that declares three failures: invalid handle, invalid
      /// parameter and invalid operation, carried in result fields 1, 2 and 3.
      /// </summary>
      void MeasurementControl_Start(long sessionHandle, long instanceHandle, MeasurementParameters measurementParameters);
      /// <summary>
      /// The three On* operations each return a 64-bit value from the server, which this code
      /// passes through without interpreting it.
      /// </summary>
      long MeasurementControl_OnNotification(long sessionHandle, long instanceHandle);
      long MeasurementControl_OnProgressChanged(long sessionHandle, long instanceHandle);
      long MeasurementControl_OnStateChanged(long sessionHandle, long instanceHandle);
      /// <summary>
      /// Progress travels as a nested struct decoded by Progress.Read, while ScannerState travels
      /// as a 32-bit integer cast to the enum.
      /// </summary>
      Progress MeasurementControl_Progress(long sessionHandle, long instanceHandle);
      ScannerState MeasurementControl_ScannerState(long sessionHandle, long instanceHandle);
    }

    /// <summary>
    /// Declares nothing beyond ISync; Client implements both, so a variable of either interface
    /// type can hold a Client.
    /// </summary>
    public interface Iface : ISync {
    }

    public partial class Client : IDisposable, Iface, ISync {
      /// <summary>
      /// Uses one protocol for both requests and replies, so iprot_ and oprot_ refer to the same
      /// object and Dispose reaches that object twice.
      /// </summary>
      public Client(Thrift.Protocol.TProtocol prot)
        : this(prot, prot) {}

      /// <summary>
      /// Requests go out on oprot and replies come in on iprot. A null protocol is stored as given
      /// and only fails when a send_ or recv_ method first uses it; Dispose skips null ones.
      /// </summary>
      public Client(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        iprot_ = iprot;
        oprot_ = oprot;
      }

      /// <summary>
      /// Every recv_ method reads the next message from this protocol as the reply to its own call,
      /// so calls on one Client must not overlap or run from several threads at once.
      /// </summary>
      protected Thrift.Protocol.TProtocol iprot_;
      /// <summary>
      /// Every send_ method writes one complete request here and flushes its transport before
      /// returning.
      /// </summary>
      protected Thrift.Protocol.TProtocol oprot_;
      /// <summary>
      /// Written into the header of each request message; the recv_ methods here do not compare it
      /// with the sequence id on the reply.
      /// </summary>
      protected int seqid_;

      /// <summary>
      /// Exposed so callers can reach the reply side, for example its transport; with the
      /// one-argument constructor it is the same object as OutputProtocol.
      /// </summary>
      public Thrift.Protocol.TProtocol InputProtocol {
        get { return iprot_; }
      }

      public Thrift.Protocol.TProtocol OutputProtocol {
        get { return oprot_; }
      }

      #region " IDisposable Support "
      /// <summary>
      /// Once true, later Dispose calls skip the release step.
      /// </summary>
      private bool _IsDisposed;

      // IDisposable
      public void Dispose() { Dispose(true); }

      /// <summary>
      /// With disposing true and the Client not yet disposed, both protocols are disposed through
      /// IDisposable; with disposing false nothing is released.
      /// </summary>
      protected virtual void Dispose(bool disposing) {
        if (!_IsDisposed) {
          if (disposing) {
            // The null checks let a Client built with a null protocol still be disposed without
            // throwing.
            if (iprot_ != null) {
              ((IDisposable)iprot_).Dispose();
            }
            if (oprot_ != null) {
              ((IDisposable)oprot_).Dispose();
            }
          }
        }
        // Set outside the disposing branch, so a first call with false marks the Client disposed
        // without releasing anything, and a later Dispose(true) then releases nothing either.
        _IsDisposed = true;
      }
      #endregion


      /// <summary>
      /// Blocks for a full round trip: the request is written and flushed before the reply is read,
      /// and the value is returned only after the whole reply message has been consumed.
      /// </summary>
      public string MeasurementControl_GetActiveProject(long sessionHandle, long instanceHandle) {
        send_MeasurementControl_GetActiveProject(sessionHandle, instanceHandle);
        return recv_MeasurementControl_GetActiveProject();
      }

      /// <summary>
      /// Writes a Call message named MeasurementControl_GetActiveProject that carries seqid_, then
      /// the args struct with the two handles as I64 fields 1 and 2, then the message end.
      /// </summary>
      public void send_MeasurementControl_GetActiveProject(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_GetActiveProject", Thrift.Protocol.TMessageType.Call, seqid_));
        MeasurementControl_GetActiveProject_args args = new MeasurementControl_GetActiveProject_args();
        // Assigning through the properties sets the __isset flags; args.Write emits only flagged
        // fields, so both handles must be assigned to reach the server.
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // The flush pushes the buffered request onto the transport before recv_ starts waiting;
        // otherwise the read could wait for a reply to a request still sitting in a buffer.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Decodes in a fixed order: an Exception-type message first, then field 0 Success, then
      /// field 1 InvalidHandle, and lastly a MissingResult error when the reply held neither.
      /// </summary>
      public string recv_MeasurementControl_GetActiveProject() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        // Exception-type messages come from the Processor's UnknownMethod or InternalError paths
        // and carry a TApplicationException instead of a result struct.
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          // The message end is read before throwing, so the input protocol stops at a message
          // boundary and the next call on this Client can read its own reply.
          iprot_.ReadMessageEnd();
          throw x;
        }
        MeasurementControl_GetActiveProject_result result = new MeasurementControl_GetActiveProject_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Presence is judged by the __isset flag, not by the value: if a reply carried both field
        // 0 and field 1, the string is returned and the exception is ignored.
        if (result.__isset.success) {
          return result.Success;
        }
        // The deserialised exception object is thrown as is, so callers catch
        // InvalidHandleException itself rather than a wrapper.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        // Reached when the reply struct carried no known field. Example: the service returns null,
        // the server's result.Write skips a null Success and writes only the stop marker, and this
        // line then throws MissingResult.
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "MeasurementControl_GetActiveProject failed: unknown result");
      }

      /// <summary>
      /// Same blocking send-then-receive pair as GetActiveProject, aimed at the
      /// MeasurementControl_GetActiveSetup handler on the server.
      /// </summary>
      public string MeasurementControl_GetActiveSetup(long sessionHandle, long instanceHandle) {
        send_MeasurementControl_GetActiveSetup(sessionHandle, instanceHandle);
        return recv_MeasurementControl_GetActiveSetup();
      }

      /// <summary>
      /// Builds a new args object for each call, so no handle from an earlier request can be resent
      /// by accident.
      /// </summary>
      public void send_MeasurementControl_GetActiveSetup(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_GetActiveSetup", Thrift.Protocol.TMessageType.Call, seqid_));
        MeasurementControl_GetActiveSetup_args args = new MeasurementControl_GetActiveSetup_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // Flushing here hands the request to the transport; recv_MeasurementControl_GetActiveSetup
        // must be called after it on the same Client to collect the reply.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// A fresh result object per reply starts with every __isset flag false, so only fields
      /// present in this reply count.
      /// </summary>
      public string recv_MeasurementControl_GetActiveSetup() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          // A TApplicationException sent by the server is rethrown here with the server's error
          // type, for example InternalError when the service threw an undeclared exception.
          throw x;
        }
        MeasurementControl_GetActiveSetup_result result = new MeasurementControl_GetActiveSetup_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // A returned string wins over a declared exception when both flags are set.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        // The method name in the message text tells which of the eleven calls came back without a
        // result.
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "MeasurementControl_GetActiveSetup failed: unknown result");
      }

      /// <summary>
      /// Completes when recv_ returns without throwing; there is no value to hand back.
      /// </summary>
      public void MeasurementControl_Release(long sessionHandle, long instanceHandle) {
        send_MeasurementControl_Release(sessionHandle, instanceHandle);
        recv_MeasurementControl_Release();
      }

      /// <summary>
      /// The request carries only the session and instance handles, as I64 fields 1 and 2 of
      /// MeasurementControl_Release_args.
      /// </summary>
      public void send_MeasurementControl_Release(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_Release", Thrift.Protocol.TMessageType.Call, seqid_));
        MeasurementControl_Release_args args = new MeasurementControl_Release_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// For a void call an empty result struct is the normal success reply, so this method has no
      /// MissingResult case.
      /// </summary>
      public void recv_MeasurementControl_Release() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        MeasurementControl_Release_result result = new MeasurementControl_Release_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // InvalidHandle is the only declared failure; any unknown field in the reply was already
        // skipped by result.Read.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        return;
      }

      /// <summary>
      /// Blocks until the server's reply to the Cancel request has been read, not just until the
      /// request has been sent.
      /// </summary>
      public void MeasurementControl_Cancel(long sessionHandle, long instanceHandle) {
        send_MeasurementControl_Cancel(sessionHandle, instanceHandle);
        recv_MeasurementControl_Cancel();
      }

      /// <summary>
      /// Same two-field request shape as Release, but under the message name
      /// MeasurementControl_Cancel, which the Processor routes to its own handler.
      /// </summary>
      public void send_MeasurementControl_Cancel(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_Cancel", Thrift.Protocol.TMessageType.Call, seqid_));
        MeasurementControl_Cancel_args args = new MeasurementControl_Cancel_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Returns normally when the reply is an empty result struct; an Exception-type message or a
      /// set invalidHandle flag makes it throw instead.
      /// </summary>
      public void recv_MeasurementControl_Cancel() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        MeasurementControl_Cancel_result result = new MeasurementControl_Cancel_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        return;
      }

      /// <summary>
      /// Returns the long the server computes for these parameters; the code attaches no unit to
      /// the value.
      /// </summary>
      public long MeasurementeControl_EstimatedDuration(long sessionHandle, long instanceHandle, MeasurementParameters measurementParameters) {
        send_MeasurementeControl_EstimatedDuration(sessionHandle, instanceHandle, measurementParameters);
        return recv_MeasurementeControl_EstimatedDuration();
      }

      /// <summary>
      /// The header name, the args class and the result class all use the MeasurementeControl
      /// spelling, and the Processor registers the same string.
      /// </summary>
      public void send_MeasurementeControl_EstimatedDuration(long sessionHandle, long instanceHandle, MeasurementParameters measurementParameters) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementeControl_EstimatedDuration", Thrift.Protocol.TMessageType.Call, seqid_));
        MeasurementeControl_EstimatedDuration_args args = new MeasurementeControl_EstimatedDuration_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        // Assigned even when null: the setter still flags it, but args.Write omits field 3 for a
        // null reference, so the service then receives MeasurementParameters as null.
        args.MeasurementParameters = measurementParameters;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Checks Success, then InvalidHandle, then InvalidParameter, and throws MissingResult when
      /// none of the three arrived.
      /// </summary>
      public long recv_MeasurementeControl_EstimatedDuration() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        MeasurementeControl_EstimatedDuration_result result = new MeasurementeControl_EstimatedDuration_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Success is a long, so a real result of 0 is told apart from a missing one only through
        // __isset.success.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          // InvalidParameterException is checked after InvalidHandleException; the Processor
          // writes at most one of them, so the order only matters for a reply carrying both.
          throw result.InvalidParameter;
        }
        // An empty result struct ends here, for example one whose field 0 arrived with a non-I64
        // type and was skipped by result.Read.
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "MeasurementeControl_EstimatedDuration failed: unknown result");
      }

      /// <summary>
      /// Blocks until the server's reply arrives; a normal return means none of the three declared
      /// exceptions was reported.
      /// </summary>
      public void MeasurementControl_Start(long sessionHandle, long instanceHandle, MeasurementParameters measurementParameters) {
        send_MeasurementControl_Start(sessionHandle, instanceHandle, measurementParameters);
        recv_MeasurementControl_Start();
      }

      /// <summary>
      /// Same three-field request layout as EstimatedDuration, routed by the message name
      /// MeasurementControl_Start to a different handler.
      /// </summary>
      public void send_MeasurementControl_Start(long sessionHandle, long instanceHandle, MeasurementParameters measurementParameters) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_Start", Thrift.Protocol.TMessageType.Call, seqid_));
        MeasurementControl_Start_args args = new MeasurementControl_Start_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        // A null value is flagged but not written, so the service side sees a null
        // MeasurementParameters.
        args.MeasurementParameters = measurementParameters;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Checks the declared exceptions in field order, handle (1), parameter (2), operation (3);
      /// if none is set, Start returns normally.
      /// </summary>
      public void recv_MeasurementControl_Start() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        MeasurementControl_Start_result result = new MeasurementControl_Start_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // The thrown object is the InvalidOperation deserialised from the reply, not a
        // System.InvalidOperationException.
        if (result.__isset.invalidOperation) {
          throw result.InvalidOperation;
        }
        return;
      }

      /// <summary>
      /// Returns the server's 64-bit value for the handle pair unchanged.
      /// </summary>
      public long MeasurementControl_OnNotification(long sessionHandle, long instanceHandle) {
        send_MeasurementControl_OnNotification(sessionHandle, instanceHandle);
        return recv_MeasurementControl_OnNotification();
      }

      /// <summary>
      /// Two-handle request under the name MeasurementControl_OnNotification; the header name and
      /// the Processor's map key must match exactly.
      /// </summary>
      public void send_MeasurementControl_OnNotification(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_OnNotification", Thrift.Protocol.TMessageType.Call, seqid_));
        MeasurementControl_OnNotification_args args = new MeasurementControl_OnNotification_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Field 0 must arrive as I64 to count as a result; with neither field set the call ends in
      /// MissingResult.
      /// </summary>
      public long recv_MeasurementControl_OnNotification() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        MeasurementControl_OnNotification_result result = new MeasurementControl_OnNotification_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // A returned 0 still counts as a value, because presence comes from __isset.success rather
        // than from the number.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "MeasurementControl_OnNotification failed: unknown result");
      }

      /// <summary>
      /// Same request and reply shape as OnNotification, but under the name
      /// MeasurementControl_OnProgressChanged.
      /// </summary>
      public long MeasurementControl_OnProgressChanged(long sessionHandle, long instanceHandle) {
        send_MeasurementControl_OnProgressChanged(sessionHandle, instanceHandle);
        return recv_MeasurementControl_OnProgressChanged();
      }

      /// <summary>
      /// send_ and recv_ are public and can be called separately; the matching recv_ then reads
      /// whatever message is next on the input protocol as this call's reply.
      /// </summary>
      public void send_MeasurementControl_OnProgressChanged(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_OnProgressChanged", Thrift.Protocol.TMessageType.Call, seqid_));
        MeasurementControl_OnProgressChanged_args args = new MeasurementControl_OnProgressChanged_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Returns the long from field 0, throws the InvalidHandleException from field 1, or throws
      /// MissingResult when neither arrived.
      /// </summary>
      public long recv_MeasurementControl_OnProgressChanged() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        MeasurementControl_OnProgressChanged_result result = new MeasurementControl_OnProgressChanged_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "MeasurementControl_OnProgressChanged failed: unknown result");
      }

      /// <summary>
      /// Same round trip as the other On* calls, under the name MeasurementControl_OnStateChanged.
      /// </summary>
      public long MeasurementControl_OnStateChanged(long sessionHandle, long instanceHandle) {
        send_MeasurementControl_OnStateChanged(sessionHandle, instanceHandle);
        return recv_MeasurementControl_OnStateChanged();
      }

      public void send_MeasurementControl_OnStateChanged(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_OnStateChanged", Thrift.Protocol.TMessageType.Call, seqid_));
        MeasurementControl_OnStateChanged_args args = new MeasurementControl_OnStateChanged_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// A server-side error, a declared invalid handle and a missing result surface here as
      /// TApplicationException, InvalidHandleException and a TApplicationException of type
      /// MissingResult respectively.
      /// </summary>
      public long recv_MeasurementControl_OnStateChanged() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        MeasurementControl_OnStateChanged_result result = new MeasurementControl_OnStateChanged_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "MeasurementControl_OnStateChanged failed: unknown result");
      }

      /// <summary>
      /// Returns the Progress struct decoded from the reply.
      /// </summary>
      public Progress MeasurementControl_Progress(long sessionHandle, long instanceHandle) {
        send_MeasurementControl_Progress(sessionHandle, instanceHandle);
        return recv_MeasurementControl_Progress();
      }

      public void send_MeasurementControl_Progress(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_Progress", Thrift.Protocol.TMessageType.Call, seqid_));
        MeasurementControl_Progress_args args = new MeasurementControl_Progress_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// A field 0 that is not a struct is skipped by result.Read, and the call then ends in
      /// MissingResult unless field 1 arrived.
      /// </summary>
      public Progress recv_MeasurementControl_Progress() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        MeasurementControl_Progress_result result = new MeasurementControl_Progress_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // For a struct result the flag alone decides; Success is the instance result.Read created
        // and filled.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "MeasurementControl_Progress failed: unknown result");
      }

      /// <summary>
      /// Returns the server's ScannerState value.
      /// </summary>
      public ScannerState MeasurementControl_ScannerState(long sessionHandle, long instanceHandle) {
        send_MeasurementControl_ScannerState(sessionHandle, instanceHandle);
        return recv_MeasurementControl_ScannerState();
      }

      public void send_MeasurementControl_ScannerState(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_ScannerState", Thrift.Protocol.TMessageType.Call, seqid_));
        MeasurementControl_ScannerState_args args = new MeasurementControl_ScannerState_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// The value was cast from the received I32 without a range check, so a number outside the
      /// declared ScannerState members still comes back as a ScannerState.
      /// </summary>
      public ScannerState recv_MeasurementControl_ScannerState() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        MeasurementControl_ScannerState_result result = new MeasurementControl_ScannerState_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "MeasurementControl_ScannerState failed: unknown result");
      }
    }

    public partial class Processor : Thrift.TProcessor {
      /// <summary>
      /// Registers one handler per operation, eleven in all, under the exact string a Client writes
      /// in its message header; that key is the only routing information a request carries.
      /// </summary>
      public Processor(ISync iface) {
        iface_ = iface;
        processMap_["MeasurementControl_GetActiveProject"] = MeasurementControl_GetActiveProject_Process;
        processMap_["MeasurementControl_GetActiveSetup"] = MeasurementControl_GetActiveSetup_Process;
        processMap_["MeasurementControl_Release"] = MeasurementControl_Release_Process;
        processMap_["MeasurementControl_Cancel"] = MeasurementControl_Cancel_Process;
        // This key keeps the MeasurementeControl spelling to match what
        // send_MeasurementeControl_EstimatedDuration writes.
        processMap_["MeasurementeControl_EstimatedDuration"] = MeasurementeControl_EstimatedDuration_Process;
        processMap_["MeasurementControl_Start"] = MeasurementControl_Start_Process;
        processMap_["MeasurementControl_OnNotification"] = MeasurementControl_OnNotification_Process;
        processMap_["MeasurementControl_OnProgressChanged"] = MeasurementControl_OnProgressChanged_Process;
        processMap_["MeasurementControl_OnStateChanged"] = MeasurementControl_OnStateChanged_Process;
        processMap_["MeasurementControl_Progress"] = MeasurementControl_Progress_Process;
        processMap_["MeasurementControl_ScannerState"] = MeasurementControl_ScannerState_Process;
      }

      /// <summary>
      /// Signature of every handler: the sequence id to echo in the reply plus both protocols, with
      /// the message header already read by Process.
      /// </summary>
      protected delegate void ProcessFunction(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot);
      /// <summary>
      /// All handlers call this one instance, so any state it keeps is shared by every request this
      /// Processor serves.
      /// </summary>
      private ISync iface_;
      /// <summary>
      /// Protected, so a subclass can add or replace entries after the constructor has filled the
      /// map.
      /// </summary>
      protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

      /// <summary>
      /// Handles exactly one request message. It returns false only on IOException; an unknown
      /// method name is answered in the reply stream and returns true.
      /// </summary>
      public bool Process(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        try {
          Thrift.Protocol.TMessage msg = iprot.ReadMessageBegin();
          ProcessFunction fn;
          // TryGetValue leaves fn null for an unknown name, which selects the error path below.
          processMap_.TryGetValue(msg.Name, out fn);
          if (fn == null) {
            // The unknown request's body is skipped as one struct and its message end read, so the
            // input stays aligned for the next message although nothing was decoded.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, Thrift.Protocol.TType.Struct);
            iprot.ReadMessageEnd();
            // The text quotes the received name, so a request named MeasurementControl_Stop would
            // be answered with Invalid method name: 'MeasurementControl_Stop'.
            Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '" + msg.Name + "'");
            // The error reply reuses the request's name and SeqID; a Client's recv_ turns it into
            // a thrown TApplicationException.
            oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(msg.Name, Thrift.Protocol.TMessageType.Exception, msg.SeqID));
            x.Write(oprot);
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
            // Returning true keeps the connection usable: an unknown method is reported in a
            // reply, not by dropping the connection.
            return true;
          }
          // The handler reads the args and message end itself and writes the whole reply.
          fn(msg.SeqID, iprot, oprot);
        } catch (System.IO.IOException) {
          // Only IOException is caught here; any other exception from reading the header or from a
          // handler propagates out of Process.
          return false;
        }
        return true;
      }

      /// <summary>
      /// Reads the args and message end before the try blocks, so a malformed request throws out to
      /// Process without any reply being written.
      /// </summary>
      public void MeasurementControl_GetActiveProject_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        MeasurementControl_GetActiveProject_args args = new MeasurementControl_GetActiveProject_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        // The result starts with no field flagged; one of Success or InvalidHandle is set below
        // unless an undeclared exception escapes.
        MeasurementControl_GetActiveProject_result result = new MeasurementControl_GetActiveProject_result();
        try {
          // The inner try turns declared service exceptions into result fields that travel in an
          // ordinary Reply; the outer try handles everything else.
          try {
            // A null return still flags Success, but result.Write emits Success only when
            // non-null, so the client then sees an empty result and throws MissingResult.
            result.Success = iface_.MeasurementControl_GetActiveProject(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            // The service's exception object is serialised into field 1 and rethrown on the client
            // by recv_MeasurementControl_GetActiveProject.
            result.InvalidHandle = invalidHandle;
          }
          // The Reply type tells the client a result struct follows, whether it holds a value or a
          // declared exception.
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_GetActiveProject", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          // Transport failures are rethrown rather than turned into an InternalError reply, since
          // that reply would have to go over the same transport.
          throw;
        } catch (Exception ex) {
          // Undeclared exceptions are logged to standard error with their stack trace and replaced
          // by a generic InternalError for the caller.
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          // The caller receives only this fixed text; the original exception's type and message
          // stay on the server.
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_GetActiveProject", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        // Both the Reply and the Exception paths end here, so each closes and flushes its message
        // the same way.
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Same flow as the GetActiveProject handler, calling the service's
      /// MeasurementControl_GetActiveSetup with the handles decoded from fields 1 and 2.
      /// </summary>
      public void MeasurementControl_GetActiveSetup_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        MeasurementControl_GetActiveSetup_args args = new MeasurementControl_GetActiveSetup_args();
        args.Read(iprot);
        // Reading the message end before the service call finishes all input for this request, so
        // everything after this line only writes to oprot.
        iprot.ReadMessageEnd();
        MeasurementControl_GetActiveSetup_result result = new MeasurementControl_GetActiveSetup_result();
        try {
          try {
            // A handle the request left out arrives here as 0, because an unset args field keeps
            // its default value.
            result.Success = iface_.MeasurementControl_GetActiveSetup(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          // Declared failures also go out as a Reply; only undeclared ones switch the message type
          // to Exception below.
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_GetActiveSetup", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          // Logged output goes to the server process's standard error, not to the caller.
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_GetActiveSetup", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Void service call: on success the result stays empty and is still written, because the
      /// client's recv_ waits for that reply.
      /// </summary>
      public void MeasurementControl_Release_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        MeasurementControl_Release_args args = new MeasurementControl_Release_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        MeasurementControl_Release_result result = new MeasurementControl_Release_result();
        try {
          try {
            // Nothing is stored from a normal return; the empty result written below is the
            // success signal.
            iface_.MeasurementControl_Release(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            // The caught exception fills field 1 while the message type stays Reply.
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_Release", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_Release", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Same void pattern as the Release handler, reached through the map key
      /// MeasurementControl_Cancel.
      /// </summary>
      public void MeasurementControl_Cancel_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        MeasurementControl_Cancel_args args = new MeasurementControl_Cancel_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        MeasurementControl_Cancel_result result = new MeasurementControl_Cancel_result();
        try {
          try {
            // If the service throws InvalidHandleException, it goes into field 1 and the reply is
            // still of type Reply, not Exception.
            iface_.MeasurementControl_Cancel(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_Cancel", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_Cancel", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        // Flushing delivers the reply; without it the client's recv_ could block on data still
        // held in the server's transport buffer.
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Handles the three-argument estimate call; its two declared service exceptions each map to
      /// their own result field.
      /// </summary>
      public void MeasurementeControl_EstimatedDuration_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        MeasurementeControl_EstimatedDuration_args args = new MeasurementeControl_EstimatedDuration_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        MeasurementeControl_EstimatedDuration_result result = new MeasurementeControl_EstimatedDuration_result();
        try {
          try {
            // args.MeasurementParameters is null when the request omitted field 3 or sent it with
            // a non-struct type; it is passed to the service as is.
            result.Success = iface_.MeasurementeControl_EstimatedDuration(args.SessionHandle, args.InstanceHandle, args.MeasurementParameters);
          } catch (InvalidHandleException invalidHandle) {
            // Whichever declared exception is caught, only its field is set, so result.Write's
            // else-if chain emits exactly that one.
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          }
          // A returned 0 is written as Success, since the long result is written whenever its flag
          // is set.
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementeControl_EstimatedDuration", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementeControl_EstimatedDuration", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Handles Start, the one operation with three declared exceptions and no return value.
      /// </summary>
      public void MeasurementControl_Start_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        MeasurementControl_Start_args args = new MeasurementControl_Start_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        MeasurementControl_Start_result result = new MeasurementControl_Start_result();
        try {
          try {
            // On a normal return the result stays empty and the client's recv_ returns without
            // throwing.
            iface_.MeasurementControl_Start(args.SessionHandle, args.InstanceHandle, args.MeasurementParameters);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          } catch (InvalidOperationException invalidOperation) {
            result.InvalidOperation = invalidOperation;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_Start", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          // Exception messages reuse the request name and seqid, so the client reads them as the
          // reply to its Start call.
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_Start", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Same value-returning pattern as the other On* handlers; the long from the service is
      /// stored unchanged.
      /// </summary>
      public void MeasurementControl_OnNotification_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        MeasurementControl_OnNotification_args args = new MeasurementControl_OnNotification_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        MeasurementControl_OnNotification_result result = new MeasurementControl_OnNotification_result();
        try {
          try {
            // Any long, including 0 or a negative value, is written back, because Write checks
            // only __isset.success for this result.
            result.Success = iface_.MeasurementControl_OnNotification(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_OnNotification", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_OnNotification", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Handles MeasurementControl_OnProgressChanged exactly like the OnNotification handler, with
      /// its own args and result classes.
      /// </summary>
      public void MeasurementControl_OnProgressChanged_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        MeasurementControl_OnProgressChanged_args args = new MeasurementControl_OnProgressChanged_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        MeasurementControl_OnProgressChanged_result result = new MeasurementControl_OnProgressChanged_result();
        try {
          try {
            // The service's long goes into field 0; an InvalidHandleException goes into field 1
            // instead.
            result.Success = iface_.MeasurementControl_OnProgressChanged(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_OnProgressChanged", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_OnProgressChanged", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Handles MeasurementControl_OnStateChanged; the service's long result goes into field 0 of
      /// the reply.
      /// </summary>
      public void MeasurementControl_OnStateChanged_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        MeasurementControl_OnStateChanged_args args = new MeasurementControl_OnStateChanged_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        MeasurementControl_OnStateChanged_result result = new MeasurementControl_OnStateChanged_result();
        try {
          try {
            // A declared InvalidHandleException leaves Success unflagged, so result.Write falls
            // through to the exception field.
            result.Success = iface_.MeasurementControl_OnStateChanged(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_OnStateChanged", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_OnStateChanged", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Handles MeasurementControl_Progress; the service returns a Progress struct that
      /// result.Write nests as field 0.
      /// </summary>
      public void MeasurementControl_Progress_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        MeasurementControl_Progress_args args = new MeasurementControl_Progress_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        MeasurementControl_Progress_result result = new MeasurementControl_Progress_result();
        try {
          try {
            // A null Progress is flagged but not written, so the client receives an empty result
            // and throws MissingResult.
            result.Success = iface_.MeasurementControl_Progress(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_Progress", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_Progress", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Handles MeasurementControl_ScannerState; the enum result is sent as an I32.
      /// </summary>
      public void MeasurementControl_ScannerState_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        MeasurementControl_ScannerState_args args = new MeasurementControl_ScannerState_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        MeasurementControl_ScannerState_result result = new MeasurementControl_ScannerState_result();
        try {
          try {
            // ScannerState is cast to and from int, so it is a value type here and has no null
            // case; a flagged Success is always written.
            result.Success = iface_.MeasurementControl_ScannerState(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_ScannerState", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("MeasurementControl_ScannerState", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }
    }

    /// <summary>
    /// Request body for MeasurementControl_GetActiveProject: sessionHandle as I64 field 1 and
    /// instanceHandle as I64 field 2. [Serializable] also lets .NET runtime serialization handle
    /// the object, separately from the Thrift encoding.
    /// </summary>
    [Serializable]
    public class MeasurementControl_GetActiveProject_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      /// <summary>
      /// Backing fields; go through the properties so the __isset flags stay in step with the
      /// values.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;

      /// <summary>
      /// The setter flags the field as present for every value, 0 included, and only flagged fields
      /// are written.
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
      /// Public, mutable flags, one per field: Write consults them, Read sets them through the
      /// setters, and clearing one by hand drops that field from the next Write.
      /// </summary>
      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      /// <summary>
      /// Starts with both flags false and both handles 0; the Client assigns both before writing.
      /// </summary>
      public MeasurementControl_GetActiveProject_args() {
      }

      /// <summary>
      /// Decodes field by field until the stop marker, so fields may arrive in any order and a
      /// repeated field overwrites the earlier value.
      /// </summary>
      public void Read(Thrift.Protocol.TProtocol iprot) {
        // Raises the protocol's recursion depth for this struct; the finally block lowers it again
        // even when decoding throws.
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
                // Both id and wire type must match; field 1 arriving as I32, for example, is
                // skipped and SessionHandle stays unset at 0.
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
              // Unknown field ids are skipped rather than rejected, so a peer that sends extra
              // fields is still read.
              default:
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            // Each field, matched or skipped, is closed before the next field header is read.
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        } finally {
          iprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Writes only flagged fields, then the stop marker; an args object whose setters were never
      /// called writes an empty struct.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_GetActiveProject_args");
          oprot.WriteStructBegin(struc);
          // One TField is reused for every field; Read above matches on ID and Type only.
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
    /// Reply body for MeasurementControl_GetActiveProject: the string result in field 0 or an
    /// InvalidHandleException in field 1.
    /// </summary>
    [Serializable]
    public class MeasurementControl_GetActiveProject_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      /// <summary>
      /// Both flags start false; the Processor sets one, and the Client's recv_ checks success
      /// before invalidHandle.
      /// </summary>
      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public MeasurementControl_GetActiveProject_result() {
      }

      /// <summary>
      /// Field 0 must arrive as String and field 1 as Struct; any other type or id is skipped.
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
              case 1:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  // The exception object is created first, flagged by the setter, and then filled
                  // from the nested struct.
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
      /// Writes at most one field through the else-if chain: Success when flagged and non-null,
      /// otherwise InvalidHandle when flagged and non-null, otherwise none.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_GetActiveProject_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Both checks are needed: the flag says the field was assigned, and the null check keeps
          // WriteString from receiving null.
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
          // The stop marker is written even when no field was, giving the empty result that the
          // client reports as MissingResult.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Request body for MeasurementControl_GetActiveSetup, laid out field for field like the
    /// GetActiveProject args.
    /// </summary>
    [Serializable]
    public class MeasurementControl_GetActiveSetup_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      /// <summary>
      /// A fresh instance writes nothing but the stop marker until its handle properties are
      /// assigned.
      /// </summary>
      public MeasurementControl_GetActiveSetup_args() {
      }

      /// <summary>
      /// A handle that did not arrive stays 0 with its flag false, and the Processor passes that 0
      /// to the service unchanged.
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
                // A type mismatch on field 1 is treated like an absent field, not as an error.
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
              // Skipping by declared type lets the reader step over a field of any shape,
              // including nested structs.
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
      /// Fields go out in id order 1 then 2, though the reader above does not depend on that order.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_GetActiveSetup_args");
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
    /// Reply body for MeasurementControl_GetActiveSetup, with the same layout as GetActiveProject's
    /// result: string in field 0, exception in field 1.
    /// </summary>
    [Serializable]
    public class MeasurementControl_GetActiveSetup_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public MeasurementControl_GetActiveSetup_result() {
      }

      /// <summary>
      /// A field 0 sent with a non-String type is skipped, so the client's recv_ ends in
      /// MissingResult unless field 1 arrived.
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
              case 1:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  // A fresh InvalidHandleException per reply; its own Read fills it from the
                  // nested struct.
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
      /// Serialises the outcome the Processor stored, writing one field at most.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_GetActiveSetup_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // If both fields were flagged, only Success is written and the exception is dropped.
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
    /// Request body for MeasurementControl_Release: the two handles as I64 fields 1 and 2.
    /// </summary>
    [Serializable]
    public class MeasurementControl_Release_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public MeasurementControl_Release_args() {
      }

      /// <summary>
      /// Fills the handles from the request; a missing field leaves its handle at 0.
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

      /// <summary>
      /// Writes fields 1 and 2 only if their setters ran, followed by the stop marker.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_Release_args");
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
    /// Reply body for the void Release call: it has no field 0, only an optional
    /// InvalidHandleException in field 1.
    /// </summary>
    [Serializable]
    public class MeasurementControl_Release_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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
        /// <summary>
        /// A single flag; false after Read means the call succeeded.
        /// </summary>
        public bool invalidHandle;
      }

      public MeasurementControl_Release_result() {
      }

      /// <summary>
      /// Field 0 has no case here, so a stray field 0 in the reply is skipped like any unknown id.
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
      /// With no exception set this writes only the stop marker, which is the success reply.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_Release_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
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
    /// Request body for MeasurementControl_Cancel, identical in layout to the Release args.
    /// </summary>
    [Serializable]
    public class MeasurementControl_Cancel_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public MeasurementControl_Cancel_args() {
      }

      /// <summary>
      /// Same field-matching rules as the other args: id and I64 type must both match.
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

      /// <summary>
      /// Writes the flagged handles and the stop marker under the struct name
      /// MeasurementControl_Cancel_args.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_Cancel_args");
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
    /// Reply body for Cancel: empty on success, InvalidHandleException in field 1 on failure.
    /// </summary>
    [Serializable]
    public class MeasurementControl_Cancel_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public MeasurementControl_Cancel_result() {
      }

      /// <summary>
      /// Only field 1 is recognised; everything else in the reply is skipped.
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_Cancel_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // The exception is written only when flagged and non-null; otherwise the reply is the
          // empty success struct.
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
    /// Request body for MeasurementeControl_EstimatedDuration: the two I64 handles plus
    /// MeasurementParameters as struct field 3.
    /// </summary>
    [Serializable]
    public class MeasurementeControl_EstimatedDuration_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;
      /// <summary>
      /// Held by reference; Write serialises whatever the object holds at the moment it runs.
      /// </summary>
      private MeasurementParameters _measurementParameters;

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
      /// The setter flags the field even for null, so Write also checks for null before writing
      /// field 3.
      /// </summary>
      public MeasurementParameters MeasurementParameters {
        get {
          return _measurementParameters;
        }
        set {
          __isset.measurementParameters = true;
          this._measurementParameters = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool measurementParameters;
      }

      public MeasurementeControl_EstimatedDuration_args() {
      }

      /// <summary>
      /// Fields 1 and 2 are matched as I64 and field 3 as Struct; a missing field 3 leaves
      /// MeasurementParameters null.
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
              case 3:
                // A new MeasurementParameters is created and filled by its own Read, which nests
                // one level deeper in the recursion count.
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  MeasurementParameters = new MeasurementParameters();
                  MeasurementParameters.Read(iprot);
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementeControl_EstimatedDuration_args");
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
          // Both the null check and the flag must pass for field 3 to be written; a flagged null
          // is left out.
          if (MeasurementParameters != null && __isset.measurementParameters) {
            field.Name = "measurementParameters";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            MeasurementParameters.Write(oprot);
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
    /// Reply body for the estimate: long Success in field 0, InvalidHandleException in field 1,
    /// InvalidParameterException in field 2.
    /// </summary>
    [Serializable]
    public class MeasurementeControl_EstimatedDuration_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      /// <summary>
      /// A long, so before assignment it reads 0; only __isset.success tells a real 0 from no
      /// result.
      /// </summary>
      private long _success;
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;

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

      /// <summary>
      /// Three flags, of which the Processor sets at most one per call.
      /// </summary>
      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
        public bool invalidHandle;
        public bool invalidParameter;
      }

      public MeasurementeControl_EstimatedDuration_result() {
      }

      /// <summary>
      /// Each recognised field must carry its expected type, I64 for 0 and Struct for 1 and 2, or
      /// it is skipped.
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
              // Field 2 is read the same way as field 1, into a new InvalidParameterException.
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

      /// <summary>
      /// The else-if chain writes Success, InvalidHandle or InvalidParameter, checked in that
      /// order, and at most one of them.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementeControl_EstimatedDuration_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Success is a long, so only its flag is checked; a result of 0 is written like any
          // other value.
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
          }
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Request body for MeasurementControl_Start, with the same three fields and ids as the
    /// EstimatedDuration args.
    /// </summary>
    [Serializable]
    public class MeasurementControl_Start_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;
      private MeasurementParameters _measurementParameters;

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

      public MeasurementParameters MeasurementParameters {
        get {
          return _measurementParameters;
        }
        set {
          __isset.measurementParameters = true;
          this._measurementParameters = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool measurementParameters;
      }

      public MeasurementControl_Start_args() {
      }

      /// <summary>
      /// Decodes the handles and the nested parameters; unknown ids and mismatched types are
      /// skipped.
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
              case 3:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  // The parameters object is created fresh per request and filled by its own Read.
                  MeasurementParameters = new MeasurementParameters();
                  MeasurementParameters.Read(iprot);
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
      /// Writes flagged handles, then field 3 if flagged and non-null, then the stop marker.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_Start_args");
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
          if (MeasurementParameters != null && __isset.measurementParameters) {
            field.Name = "measurementParameters";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            MeasurementParameters.Write(oprot);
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
    /// Reply body for the void Start call: no field 0, and one optional exception in each of fields
    /// 1, 2 and 3.
    /// </summary>
    [Serializable]
    public class MeasurementControl_Start_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private InvalidHandleException _invalidHandle;
      private InvalidParameterException _invalidParameter;
      /// <summary>
      /// Its type has Read and Write, so it is a Thrift exception type and not
      /// System.InvalidOperationException, even though System is imported.
      /// </summary>
      private InvalidOperationException _invalidOperation;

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

      /// <summary>
      /// All three flags false after Read means Start succeeded.
      /// </summary>
      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool invalidHandle;
        public bool invalidParameter;
        public bool invalidOperation;
      }

      public MeasurementControl_Start_result() {
      }

      /// <summary>
      /// Field ids 1, 2 and 3 must each arrive as Struct to be decoded into their exception type.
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
              case 3:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  // A fresh exception object per reply, filled from the nested struct by its own
                  // Read.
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

      /// <summary>
      /// The else-if chain writes at most one exception, checked in field order 1, 2, 3; an empty
      /// struct means Start succeeded.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_Start_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (InvalidHandle != null && __isset.invalidHandle) {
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
    /// Request body for MeasurementControl_OnNotification: the two handles as I64 fields 1 and 2.
    /// </summary>
    [Serializable]
    public class MeasurementControl_OnNotification_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public MeasurementControl_OnNotification_args() {
      }

      /// <summary>
      /// Missing or mistyped handle fields leave their values at 0 with the flag false.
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

      /// <summary>
      /// Writes the flagged handles under the struct name MeasurementControl_OnNotification_args,
      /// then the stop marker.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_OnNotification_args");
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
    /// Reply body: the long result in field 0 or an InvalidHandleException in field 1.
    /// </summary>
    [Serializable]
    public class MeasurementControl_OnNotification_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public MeasurementControl_OnNotification_result() {
      }

      /// <summary>
      /// Field 0 is accepted only as I64, field 1 only as Struct.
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_OnNotification_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // A flagged long is written whatever its value; the exception is written only when
          // Success was not flagged.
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
    /// Request body for MeasurementControl_OnProgressChanged: the two handles as I64 fields 1 and
    /// 2.
    /// </summary>
    [Serializable]
    public class MeasurementControl_OnProgressChanged_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public MeasurementControl_OnProgressChanged_args() {
      }

      /// <summary>
      /// Reads until the stop marker; field order on the wire does not matter.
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

      /// <summary>
      /// Only assigned handles are written; the Client assigns both.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_OnProgressChanged_args");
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
    /// Reply body: the long result in field 0 or an InvalidHandleException in field 1.
    /// </summary>
    [Serializable]
    public class MeasurementControl_OnProgressChanged_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public MeasurementControl_OnProgressChanged_result() {
      }

      /// <summary>
      /// Unrecognised ids are skipped, so only fields 0 and 1 can set a flag here.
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_OnProgressChanged_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Success takes precedence: if it is flagged, field 1 is not written even when set.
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
    /// Request body for MeasurementControl_OnStateChanged: the two handles as I64 fields 1 and 2.
    /// </summary>
    [Serializable]
    public class MeasurementControl_OnStateChanged_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public MeasurementControl_OnStateChanged_args() {
      }

      /// <summary>
      /// The setters called during Read flag each handle that arrived with the right type.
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

      /// <summary>
      /// Writes fields 1 and 2 when flagged, then closes the struct.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_OnStateChanged_args");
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
    /// Reply body: the long result in field 0 or an InvalidHandleException in field 1.
    /// </summary>
    [Serializable]
    public class MeasurementControl_OnStateChanged_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public MeasurementControl_OnStateChanged_result() {
      }

      /// <summary>
      /// A field 0 of the wrong type is skipped, leaving Success unflagged and the client heading
      /// for MissingResult.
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_OnStateChanged_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // A long result needs no null check, only its flag.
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
    /// Request body for MeasurementControl_Progress: the two handles as I64 fields 1 and 2.
    /// </summary>
    [Serializable]
    public class MeasurementControl_Progress_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public MeasurementControl_Progress_args() {
      }

      /// <summary>
      /// Decodes the two handles; anything else in the request is skipped.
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

      /// <summary>
      /// Writes the flagged handles under the struct name MeasurementControl_Progress_args.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_Progress_args");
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
    /// Reply body: a Progress struct in field 0 or an InvalidHandleException in field 1.
    /// </summary>
    [Serializable]
    public class MeasurementControl_Progress_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private Progress _success;
      private InvalidHandleException _invalidHandle;

      public Progress Success {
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

      public MeasurementControl_Progress_result() {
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
                // The Progress object is created before its Read so its own fields can be decoded
                // from the nested struct.
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  Success = new Progress();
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_Progress_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // A flagged but null Progress is not written, and InvalidHandle is written only if it
          // was set instead.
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
    /// Request body for MeasurementControl_ScannerState: the two handles as I64 fields 1 and 2.
    /// </summary>
    [Serializable]
    public class MeasurementControl_ScannerState_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public MeasurementControl_ScannerState_args() {
      }

      /// <summary>
      /// Handles arrive as I64 fields 1 and 2; other ids are skipped.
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

      /// <summary>
      /// Writes the flagged handles, then the stop marker.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_ScannerState_args");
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
    /// Reply body: the ScannerState enum as I32 field 0 or an InvalidHandleException in field 1.
    /// </summary>
    [Serializable]
    public class MeasurementControl_ScannerState_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      /// <summary>
      /// Enum field; before any assignment it holds the enum's zero value, and only __isset.success
      /// marks a real result.
      /// </summary>
      private ScannerState _success;
      private InvalidHandleException _invalidHandle;

      public ScannerState Success {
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

      public MeasurementControl_ScannerState_result() {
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
                // The enum travels as I32, and the cast accepts any int without checking it
                // against the declared members.
                if (field.Type == Thrift.Protocol.TType.I32) {
                  Success = (ScannerState)iprot.ReadI32();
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MeasurementControl_ScannerState_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Only the flag is checked because an enum cannot be null; a flagged value is always
          // written.
          if (__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            // Written as its underlying int, the inverse of the cast in Read.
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
  }
}
