/*
 * Client-side stubs for a set of remote calls that read setup and result properties, plus calls
 * that set and remove a setup's pose. Each call goes through a blocking wrapper that runs send_
 * and then recv_ on the same client. send_ writes one Call message to oprot_, labelled with the
 * operation name and the current seqid_. recv_ reads the next message from iprot_ and turns it
 * into a return value or an exception. Because recv_ takes whatever message arrives next and does
 * not compare names, a send_ must be paired with its own recv_ before the next send_ on this
 * client.
 */
using System;
using Thrift.Protocol;

namespace Thrift.Rpc
{
  public partial class TransactionService
  {
    public partial class Client : IDisposable, TransactionService.Iface, TransactionService.ISync
    {
      /// <summary>
      /// Four steps in a fixed order: open a Call message, serialize an args struct with the two
      /// handles and the two ids, close the message, and flush. Reordering them would break the
      /// message framing. The same steps appear in every send_ method in this class, with only the
      /// message name and args type changed.
      /// </summary>
      public void send_Transaction_GetSetupInstrumentSerialNr(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        // The message name is the string the server uses to pick the handler, so it must match the
        // remote operation exactly. seqid_ is read here but not changed.
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetSetupInstrumentSerialNr", TMessageType.Call, seqid_));
        Transaction_GetSetupInstrumentSerialNr_args args = new Transaction_GetSetupInstrumentSerialNr_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        // The args struct writes its own fields inside the message frame. A null projectId or
        // setupId is passed through as given, and any handling of it is up to the struct's Write
        // method.
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // Flushing pushes out any bytes a buffered transport is still holding. Otherwise the
        // request might not leave the process, and the recv_ call that follows could wait for a
        // reply that never arrives.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Decodes one reply in three possible forms. It can be a protocol-level exception, a result
      /// struct with the success field set, or a result struct carrying one of the declared service
      /// errors. Every recv_ method in this class follows this structure.
      /// </summary>
      public string recv_Transaction_GetSetupInstrumentSerialNr()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        // An Exception-type message carries a TApplicationException instead of a result struct, so
        // the result struct is never read on this path.
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          // The message end is consumed before throwing, so iprot_ is left at a message boundary
          // for the next call's ReadMessageBegin.
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetSetupInstrumentSerialNr_result result = new Transaction_GetSetupInstrumentSerialNr_result();
        // Read fills only the fields found on the wire and records each one in the __isset flags.
        // The checks below rely on those flags, not on null or default values.
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Success is checked first, so a result that carries both a value and an error flag
        // returns the value. For a string result, an empty string still counts as success here,
        // because the flag is tested and not the content.
        if (result.__isset.success) {
          return result.Success;
        }
        // The declared service errors are thrown as is, so callers can catch the specific
        // exception type. invalidHandle is tested before invalidParameter, and that order decides
        // which one is thrown if both are set.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Reached only when the server sent a well-formed reply with no success value and no known
        // error. The MissingResult type lets callers tell this case apart from a declared service
        // failure.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupInstrumentSerialNr failed: unknown result");
      }


      /// <summary>
      /// A blocking round trip for the firmware string. It returns only after recv_ has read the
      /// reply or thrown.
      /// </summary>
      public string Transaction_GetSetupInstrumentFirmware(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetSetupInstrumentFirmware(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetSetupInstrumentFirmware();
      }

      public void send_Transaction_GetSetupInstrumentFirmware(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        // This is the same setup-addressed request as the serial-number call, differing only in
        // the operation name and the args type.
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetSetupInstrumentFirmware", TMessageType.Call, seqid_));
        Transaction_GetSetupInstrumentFirmware_args args = new Transaction_GetSetupInstrumentFirmware_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public string recv_Transaction_GetSetupInstrumentFirmware()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetSetupInstrumentFirmware_result result = new Transaction_GetSetupInstrumentFirmware_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // The flag makes an empty firmware string a valid answer rather than a failure.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupInstrumentFirmware failed: unknown result");
      }


      /// <summary>
      /// Returns an int. Because recv_ checks the isset flag, a server answer of 0 is returned as 0
      /// rather than being treated as missing.
      /// </summary>
      public int Transaction_GetSetupMethod(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetSetupMethod(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetSetupMethod();
      }

      public void send_Transaction_GetSetupMethod(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetSetupMethod", TMessageType.Call, seqid_));
        Transaction_GetSetupMethod_args args = new Transaction_GetSetupMethod_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public int recv_Transaction_GetSetupMethod()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetSetupMethod_result result = new Transaction_GetSetupMethod_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Example: a reply with success = 0 sets __isset.success to true, so 0 is returned. A
        // reply whose result struct has no fields falls through both error checks and ends in
        // MissingResult.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupMethod failed: unknown result");
      }


      /// <summary>
      /// The double result travels inside the result struct. Any unit or reference for the height
      /// is not shown here, so callers get the raw value.
      /// </summary>
      public double Transaction_GetSetupHeightOverPoint(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetSetupHeightOverPoint(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetSetupHeightOverPoint();
      }

      public void send_Transaction_GetSetupHeightOverPoint(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetSetupHeightOverPoint", TMessageType.Call, seqid_));
        Transaction_GetSetupHeightOverPoint_args args = new Transaction_GetSetupHeightOverPoint_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public double recv_Transaction_GetSetupHeightOverPoint()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetSetupHeightOverPoint_result result = new Transaction_GetSetupHeightOverPoint_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // As with the int call, 0.0 is a real answer because the flag, not the value, decides
        // success.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupHeightOverPoint failed: unknown result");
      }


      /// <summary>
      /// Returns a 64-bit size, so values larger than int range pass through without truncation.
      /// </summary>
      public long Transaction_GetSetupSize(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetSetupSize(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetSetupSize();
      }

      public void send_Transaction_GetSetupSize(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetSetupSize", TMessageType.Call, seqid_));
        Transaction_GetSetupSize_args args = new Transaction_GetSetupSize_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public long recv_Transaction_GetSetupSize()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetSetupSize_result result = new Transaction_GetSetupSize_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupSize failed: unknown result");
      }


      /// <summary>
      /// Has the same four-argument request shape as the other setup getters, and its reply is an
      /// int decoded like the method call's.
      /// </summary>
      public int Transaction_GetSetupModificationIndex(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetSetupModificationIndex(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetSetupModificationIndex();
      }

      public void send_Transaction_GetSetupModificationIndex(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetSetupModificationIndex", TMessageType.Call, seqid_));
        Transaction_GetSetupModificationIndex_args args = new Transaction_GetSetupModificationIndex_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public int recv_Transaction_GetSetupModificationIndex()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetSetupModificationIndex_result result = new Transaction_GetSetupModificationIndex_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // An index of 0 or a negative index returned by the server is passed on unchanged. No
        // range check is made on the client side.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupModificationIndex failed: unknown result");
      }


      /// <summary>
      /// The pose getter is the only setup getter in this file whose reply can also carry
      /// resourceMissingError. Callers therefore need to handle one more exception type here than
      /// with the other getters.
      /// </summary>
      public string Transaction_GetSetupPose(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetSetupPose(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetSetupPose();
      }

      public void send_Transaction_GetSetupPose(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetSetupPose", TMessageType.Call, seqid_));
        Transaction_GetSetupPose_args args = new Transaction_GetSetupPose_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public string recv_Transaction_GetSetupPose()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetSetupPose_result result = new Transaction_GetSetupPose_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Checked after the handle and parameter errors, so if several error flags were set, the
        // earlier checks win. It is still tested before the MissingResult fallback.
        if (result.__isset.resourceMissingError) {
          throw result.ResourceMissingError;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupPose failed: unknown result");
      }


      /// <summary>
      /// A void round trip. It returns normally once the reply is read without a declared error,
      /// and it has no value to hand back.
      /// </summary>
      public void Transaction_SetSetupPose(long sessionHandle, long instanceHandle, string projectId, string setupId, string pose)
      {
        send_Transaction_SetSetupPose(sessionHandle, instanceHandle, projectId, setupId, pose);
        recv_Transaction_SetSetupPose();
      }

      public void send_Transaction_SetSetupPose(long sessionHandle, long instanceHandle, string projectId, string setupId, string pose)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_SetSetupPose", TMessageType.Call, seqid_));
        Transaction_SetSetupPose_args args = new Transaction_SetSetupPose_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        // The fifth field carries the new pose string. This is the only send_ in this file that
        // sends more than the handles and two ids.
        args.Pose = pose;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Void replies have no success field, so there is no MissingResult fallback. A result struct
      /// with none of its flags set means the call succeeded.
      /// </summary>
      public void recv_Transaction_SetSetupPose()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_SetSetupPose_result result = new Transaction_SetSetupPose_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Only invalidHandle and invalidParameter are checked for the setter. resourceMissingError
        // is not tested here, unlike in the pose getter and remover.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Reaching this return means the reply was read fully and carried no declared error.
        return;
      }


      /// <summary>
      /// Removes a setup's pose with the same request shape as the getter. The reply is void and
      /// can carry three declared errors.
      /// </summary>
      public void Transaction_RemoveSetupPose(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_RemoveSetupPose(sessionHandle, instanceHandle, projectId, setupId);
        recv_Transaction_RemoveSetupPose();
      }

      public void send_Transaction_RemoveSetupPose(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_RemoveSetupPose", TMessageType.Call, seqid_));
        Transaction_RemoveSetupPose_args args = new Transaction_RemoveSetupPose_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_Transaction_RemoveSetupPose()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_RemoveSetupPose_result result = new Transaction_RemoveSetupPose_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // This third error check is the only difference between the remover's reply handling and
        // the setter's.
        if (result.__isset.resourceMissingError) {
          throw result.ResourceMissingError;
        }
        // Reached only when none of the three error flags is set. There is no MissingResult case,
        // just as in the setter.
        return;
      }


      /// <summary>
      /// Returns a bool. The isset flag decides success, so false is a valid answer and is not
      /// confused with a missing result.
      /// </summary>
      public bool Transaction_GetSetupIsInTraverse(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetSetupIsInTraverse(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetSetupIsInTraverse();
      }

      public void send_Transaction_GetSetupIsInTraverse(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetSetupIsInTraverse", TMessageType.Call, seqid_));
        Transaction_GetSetupIsInTraverse_args args = new Transaction_GetSetupIsInTraverse_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public bool recv_Transaction_GetSetupIsInTraverse()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetSetupIsInTraverse_result result = new Transaction_GetSetupIsInTraverse_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Example: the server answers false, __isset.success is true, and false is returned. The
        // caller gets MissingResult only if the flag is absent.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupIsInTraverse failed: unknown result");
      }


      /// <summary>
      /// The result calls use resultId in place of setupId. Apart from that, the session handle,
      /// instance handle and project id are sent just as for the setup calls.
      /// </summary>
      public string Transaction_GetResultName(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        send_Transaction_GetResultName(sessionHandle, instanceHandle, projectId, resultId);
        return recv_Transaction_GetResultName();
      }

      public void send_Transaction_GetResultName(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetResultName", TMessageType.Call, seqid_));
        Transaction_GetResultName_args args = new Transaction_GetResultName_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        // ResultId goes into a field of its own on the args struct, which keeps result lookups
        // separate from setup lookups on the wire.
        args.ResultId = resultId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public string recv_Transaction_GetResultName()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetResultName_result result = new Transaction_GetResultName_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetResultName failed: unknown result");
      }


      /// <summary>
      /// Returns the result's type as a string, decoded the same way as the result name.
      /// </summary>
      public string Transaction_GetResultType(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        send_Transaction_GetResultType(sessionHandle, instanceHandle, projectId, resultId);
        return recv_Transaction_GetResultType();
      }

      public void send_Transaction_GetResultType(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetResultType", TMessageType.Call, seqid_));
        Transaction_GetResultType_args args = new Transaction_GetResultType_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.ResultId = resultId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public string recv_Transaction_GetResultType()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetResultType_result result = new Transaction_GetResultType_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetResultType failed: unknown result");
      }


      /// <summary>
      /// The DateTime is built by the result struct during Read. Its time zone and encoding are set
      /// there and are not changed by this method.
      /// </summary>
      public DateTime Transaction_GetResultBegin(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        send_Transaction_GetResultBegin(sessionHandle, instanceHandle, projectId, resultId);
        return recv_Transaction_GetResultBegin();
      }

      public void send_Transaction_GetResultBegin(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetResultBegin", TMessageType.Call, seqid_));
        Transaction_GetResultBegin_args args = new Transaction_GetResultBegin_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.ResultId = resultId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public DateTime recv_Transaction_GetResultBegin()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetResultBegin_result result = new Transaction_GetResultBegin_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // DateTime is a value type, so only the isset flag can mark a reply with no value. A
        // default DateTime returned with the flag set is passed on as a real answer.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetResultBegin failed: unknown result");
      }


      /// <summary>
      /// This is the counterpart of the begin-time call, with the same request and reply handling.
      /// No check is made here that end comes after begin.
      /// </summary>
      public DateTime Transaction_GetResultEnd(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        send_Transaction_GetResultEnd(sessionHandle, instanceHandle, projectId, resultId);
        return recv_Transaction_GetResultEnd();
      }

      public void send_Transaction_GetResultEnd(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetResultEnd", TMessageType.Call, seqid_));
        Transaction_GetResultEnd_args args = new Transaction_GetResultEnd_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.ResultId = resultId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public DateTime recv_Transaction_GetResultEnd()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetResultEnd_result result = new Transaction_GetResultEnd_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetResultEnd failed: unknown result");
      }


      /// <summary>
      /// Blocking round trip for a result's 64-bit size. Like every wrapper here, it depends on its
      /// send_ and recv_ pair running back to back on this client's protocols.
      /// </summary>
      public long Transaction_GetResultSize(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        send_Transaction_GetResultSize(sessionHandle, instanceHandle, projectId, resultId);
        return recv_Transaction_GetResultSize();
      }
    }
  }
}
