/*
 * Client-side stubs for remote operations that query image settings of a result and create, read
 * and count tags of projects and setups, each done as one request/reply exchange over the client's
 * shared output protocol oprot_ and input protocol iprot_. The public call methods run a send_
 * method and then the matching recv_ method on the same thread. A send_ method writes a Call
 * message named after the operation, stamped with the current seqid_, followed by the argument
 * struct and a flush. A recv_ method reads the next reply from iprot_ and turns it into a return
 * value or a thrown exception. Since recv_ checks only the message type, never its name or
 * sequence id, sends and receives on one client must strictly alternate.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift.Rpc
{
  public partial class TransactionService
  {

    public partial class Client : IDisposable, Iface, TransactionService.ISync {

      /// <summary>
      /// Writes one complete request and returns without waiting for a reply. The next read on
      /// iprot_ for this client must be recv_Transaction_GetImageAutoExposure, or a reply would be
      /// decoded by the wrong result struct. NoInlining, used on every stub here, keeps each method
      /// as its own frame at run time.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_GetImageAutoExposure(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        // The message name is the operation string the server dispatches on. seqid_ is read as it
        // stands at call time; this method never changes it.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetImageAutoExposure", TMessageType.Call, seqid_));
        // A fresh args struct is built for each call, so nothing from an earlier request is
        // carried over. The four values below are copied into it before it serializes itself.
        Transaction_GetImageAutoExposure_args args = new Transaction_GetImageAutoExposure_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.ResultId = resultId;
        // The struct writes its own fields to oprot_. It must sit between WriteMessageBegin and
        // WriteMessageEnd, or the reader on the other side cannot frame the request.
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // Flushing pushes buffered bytes onto the wire. Without it, a buffered transport could
        // hold the request while the following recv_ call blocks waiting for a reply to a request
        // that was never sent.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads one reply and maps it to a bool return or a thrown exception. Only msg.Type is
      /// inspected, so a reply that belongs to a different operation would still be decoded here as
      /// if it answered this one.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public bool recv_Transaction_GetImageAutoExposure()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        // A message of type Exception carries a TApplicationException body instead of the result
        // struct. It reports a failure outside the errors the operation itself declares.
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          // ReadMessageEnd runs before the throw so that the protocol is left at a message
          // boundary and the next call on this client starts reading at a fresh message.
          iprot_.ReadMessageEnd();
          throw x;
        }
        // A new result struct is used for every reply, so its __isset flags start out clear and
        // only fields present in this reply become set.
        Transaction_GetImageAutoExposure_result result = new Transaction_GetImageAutoExposure_result();
        // Read decodes whichever fields the reply contains and raises the matching __isset flags.
        // The checks below depend on those flags, not on the field values.
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Success is checked first. For a bool, the flag is what separates a real false from an
        // absent value. If a reply set both success and an error field, the success value wins.
        if (result.__isset.success) {
          return result.Success;
        }
        // The operation's declared errors come next, in a fixed order. An invalid handle is
        // reported before an invalid parameter, so a reply with both flags set surfaces only the
        // handle error.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // This is reached when the reply decoded but flagged no field, for example an empty result
        // struct. MissingResult tells the caller the exchange finished on the wire without a
        // usable answer.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageAutoExposure failed: unknown result");
      }

      /// <summary>
      /// Blocking call that sends the request and then reads its reply. If send_ throws, no read is
      /// attempted. If recv_ throws, the request has already gone out.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public double Transaction_GetImageExposureTimeMilliseconds(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        // The send must complete before the read begins, because recv_ takes whatever message
        // arrives next on iprot_.
        send_Transaction_GetImageExposureTimeMilliseconds(sessionHandle, instanceHandle, projectId, resultId);
        return recv_Transaction_GetImageExposureTimeMilliseconds();
      }

      /// <summary>
      /// Same framing as the other send_ methods; only the operation name and the argument struct
      /// type differ.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_GetImageExposureTimeMilliseconds(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        // The operation name must match the one the server expects for this call. A mismatch would
        // come back as an Exception-typed message, which recv_ rethrows.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetImageExposureTimeMilliseconds", TMessageType.Call, seqid_));
        Transaction_GetImageExposureTimeMilliseconds_args args = new Transaction_GetImageExposureTimeMilliseconds_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.ResultId = resultId;
        // The argument fields are written in the struct's own order, independent of the order of
        // the assignments above.
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Returns the double carried in the success field. A reply of 0.0 with the flag set is
      /// returned as is; a missing flag falls through to the error checks instead.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public double recv_Transaction_GetImageExposureTimeMilliseconds()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          // The exception body is decoded from the same stream, so it must be read fully before
          // the message is closed.
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetImageExposureTimeMilliseconds_result result = new Transaction_GetImageExposureTimeMilliseconds_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // A zero exposure time is a legitimate return value here, which is why the flag is tested
        // rather than the value.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // The message text embeds the operation name, so the caller can tell which call lacked a
        // result.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageExposureTimeMilliseconds failed: unknown result");
      }

      /// <summary>
      /// Blocking HDR query. It takes the same four identifiers as the other image queries and
      /// returns the bool decoded from the reply.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public bool Transaction_GetImageHdr(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        send_Transaction_GetImageHdr(sessionHandle, instanceHandle, projectId, resultId);
        return recv_Transaction_GetImageHdr();
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_GetImageHdr(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        // Opens the Call message for the HDR operation, using the seqid_ value at this moment.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetImageHdr", TMessageType.Call, seqid_));
        Transaction_GetImageHdr_args args = new Transaction_GetImageHdr_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.ResultId = resultId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // The flush lets the request leave before recv_Transaction_GetImageHdr starts waiting on
        // iprot_.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// A false result is only returned when the success flag is set. Otherwise the reply resolves
      /// to one of the thrown errors below.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public bool recv_Transaction_GetImageHdr()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetImageHdr_result result = new Transaction_GetImageHdr_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          // Returns the decoded bool directly. No further check is made on the reply.
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Thrown when the reply carried neither a value nor a declared error.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageHdr failed: unknown result");
      }

      /// <summary>
      /// Blocking query whose reply decodes into a WhiteBalance struct rather than a primitive. The
      /// caller receives the instance the result struct produced.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public WhiteBalance Transaction_GetImageWhiteBalance(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        send_Transaction_GetImageWhiteBalance(sessionHandle, instanceHandle, projectId, resultId);
        return recv_Transaction_GetImageWhiteBalance();
      }

      /// <summary>
      /// Request framing for the white-balance query. It uses the same argument fields as the other
      /// image queries.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_GetImageWhiteBalance(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetImageWhiteBalance", TMessageType.Call, seqid_));
        Transaction_GetImageWhiteBalance_args args = new Transaction_GetImageWhiteBalance_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.ResultId = resultId;
        // The args struct serializes the two handles and the two identifiers it was given.
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Decodes a struct-valued reply. The instance returned is the one Read created inside the
      /// result struct, which is discarded once this method returns.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public WhiteBalance recv_Transaction_GetImageWhiteBalance()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetImageWhiteBalance_result result = new Transaction_GetImageWhiteBalance_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          // The flag, not a null test, decides whether the reply carried a white-balance value.
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // The last resort when the reply had no flagged field.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageWhiteBalance failed: unknown result");
      }

      /// <summary>
      /// Blocking query for the external-camera setting of a result. It returns the bool the reply
      /// carries.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public bool Transaction_GetImageExtCamera(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        send_Transaction_GetImageExtCamera(sessionHandle, instanceHandle, projectId, resultId);
        return recv_Transaction_GetImageExtCamera();
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_GetImageExtCamera(long sessionHandle, long instanceHandle, string projectId, string resultId)
      {
        // The operation name written here must match the server's handler for this query.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetImageExtCamera", TMessageType.Call, seqid_));
        Transaction_GetImageExtCamera_args args = new Transaction_GetImageExtCamera_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.ResultId = resultId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // The flush is needed before the blocking read in the paired recv_ method.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Same reply rules as the other bool queries: the success flag first, then the handle error,
      /// then the parameter error, then MissingResult.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public bool recv_Transaction_GetImageExtCamera()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetImageExtCamera_result result = new Transaction_GetImageExtCamera_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          // The flag separates a true or false answer from no answer at all.
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageExtCamera failed: unknown result");
      }

      /// <summary>
      /// Takes a name in place of a result id and returns a string from the server's reply.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public string Transaction_AddProjectTag(long sessionHandle, long instanceHandle, string projectId, string name)
      {
        send_Transaction_AddProjectTag(sessionHandle, instanceHandle, projectId, name);
        return recv_Transaction_AddProjectTag();
      }

      /// <summary>
      /// The request carries the project id and the name alongside the two handles.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_AddProjectTag(long sessionHandle, long instanceHandle, string projectId, string name)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_AddProjectTag", TMessageType.Call, seqid_));
        Transaction_AddProjectTag_args args = new Transaction_AddProjectTag_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        // The name is sent exactly as given; no trimming or checks happen on the client side.
        args.Name = name;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Returns the string in the success field when the flag is set. A missing flag leads to the
      /// error checks, not to a null return.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public string recv_Transaction_AddProjectTag()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_AddProjectTag_result result = new Transaction_AddProjectTag_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          // A set flag returns the decoded string as is.
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Raised when the reply had neither a string nor a declared error.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_AddProjectTag failed: unknown result");
      }

      /// <summary>
      /// Five-argument variant that adds setupId between projectId and name. The argument order
      /// must match send_Transaction_AddSetupTag's parameter order, since all three ids are strings
      /// and a swap would not fail to compile.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public string Transaction_AddSetupTag(long sessionHandle, long instanceHandle, string projectId, string setupId, string name)
      {
        send_Transaction_AddSetupTag(sessionHandle, instanceHandle, projectId, setupId, name);
        return recv_Transaction_AddSetupTag();
      }

      /// <summary>
      /// Copies all five values into a new args struct and sends them as one Call message.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_AddSetupTag(long sessionHandle, long instanceHandle, string projectId, string setupId, string name)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_AddSetupTag", TMessageType.Call, seqid_));
        Transaction_AddSetupTag_args args = new Transaction_AddSetupTag_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        // SetupId is one more string field. Mixing it up with projectId or name compiles silently,
        // because all three are strings.
        args.SetupId = setupId;
        args.Name = name;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Returns the string from the reply on success and otherwise follows the same error order as
      /// the other calls here.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public string recv_Transaction_AddSetupTag()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_AddSetupTag_result result = new Transaction_AddSetupTag_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          // The success branch is the only path that returns a value. Every other path throws.
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_AddSetupTag failed: unknown result");
      }

      /// <summary>
      /// Six-argument call. It sends a tag id, a MIME type string and a filename string, and
      /// returns the long decoded from the reply.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public long Transaction_SetTagBlob(long sessionHandle, long instanceHandle, string projectId, string tagId, string mimeType, string filename)
      {
        send_Transaction_SetTagBlob(sessionHandle, instanceHandle, projectId, tagId, mimeType, filename);
        return recv_Transaction_SetTagBlob();
      }

      /// <summary>
      /// Frames the request; the six values become fields of a single args struct.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_SetTagBlob(long sessionHandle, long instanceHandle, string projectId, string tagId, string mimeType, string filename)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_SetTagBlob", TMessageType.Call, seqid_));
        Transaction_SetTagBlob_args args = new Transaction_SetTagBlob_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.TagId = tagId;
        // MimeType and Filename are forwarded unchanged; the client does not check their format.
        args.MimeType = mimeType;
        args.Filename = filename;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // The flush sends the whole request before recv_Transaction_SetTagBlob blocks for the
        // reply.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Returns the long from the reply. A value of 0 with the flag set is returned as a normal
      /// result.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public long recv_Transaction_SetTagBlob()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_SetTagBlob_result result = new Transaction_SetTagBlob_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          // The decoded long is returned directly.
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Thrown when the reply contained no flagged field.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_SetTagBlob failed: unknown result");
      }

      /// <summary>
      /// Blocking call that identifies a tag by projectId and tagId and returns the long carried in
      /// the reply.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public long Transaction_GetTagBlobStream(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        send_Transaction_GetTagBlobStream(sessionHandle, instanceHandle, projectId, tagId);
        return recv_Transaction_GetTagBlobStream();
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_GetTagBlobStream(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        // Opens the Call message for this operation with the current seqid_.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetTagBlobStream", TMessageType.Call, seqid_));
        Transaction_GetTagBlobStream_args args = new Transaction_GetTagBlobStream_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.TagId = tagId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // Flushes so that the paired recv_ method does not wait on an unsent request.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Same reply handling as the other long-returning call: the flag decides between returning
      /// and throwing.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public long recv_Transaction_GetTagBlobStream()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetTagBlobStream_result result = new Transaction_GetTagBlobStream_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          // The success value is handed back unchanged.
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetTagBlobStream failed: unknown result");
      }

      /// <summary>
      /// Blocking query that returns the MIME type string the server reports for a tag.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public string Transaction_GetTagMimeType(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        send_Transaction_GetTagMimeType(sessionHandle, instanceHandle, projectId, tagId);
        return recv_Transaction_GetTagMimeType();
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_GetTagMimeType(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        // The request carries the two handles, the project id and the tag id.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetTagMimeType", TMessageType.Call, seqid_));
        Transaction_GetTagMimeType_args args = new Transaction_GetTagMimeType_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.TagId = tagId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Returns the string from the success field, or throws the first error flagged in the reply.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public string recv_Transaction_GetTagMimeType()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetTagMimeType_result result = new Transaction_GetTagMimeType_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          // A set flag returns the string as decoded.
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetTagMimeType failed: unknown result");
      }

      /// <summary>
      /// Blocking call that returns the list of Tag values decoded from the reply for one project.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public List<Tag> Transaction_GetProjectTags(long sessionHandle, long instanceHandle, string projectId)
      {
        send_Transaction_GetProjectTags(sessionHandle, instanceHandle, projectId);
        return recv_Transaction_GetProjectTags();
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_GetProjectTags(long sessionHandle, long instanceHandle, string projectId)
      {
        // Only three values go into this request: the two handles and the project id.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetProjectTags", TMessageType.Call, seqid_));
        Transaction_GetProjectTags_args args = new Transaction_GetProjectTags_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// A reply whose success flag is set but holds zero elements returns an empty list rather
      /// than throwing. Only an unset flag leads to the error checks.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public List<Tag> recv_Transaction_GetProjectTags()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetProjectTags_result result = new Transaction_GetProjectTags_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          // The list returned is the one the result struct decoded. The result struct goes out of
          // scope here, so the caller becomes the only holder of that list.
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Thrown when the reply carried neither a list nor a declared error.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetProjectTags failed: unknown result");
      }

      /// <summary>
      /// Like the project tag query, but narrowed to one setup through the extra setupId argument.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public List<Tag> Transaction_GetSetupTags(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetSetupTags(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetSetupTags();
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_GetSetupTags(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        // Opens the Call message for the setup tag query.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetSetupTags", TMessageType.Call, seqid_));
        Transaction_GetSetupTags_args args = new Transaction_GetSetupTags_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // The flush is required before the blocking read that follows in the wrapper.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Returns the decoded Tag list, which may be empty, or throws according to the flags.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public List<Tag> recv_Transaction_GetSetupTags()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetSetupTags_result result = new Transaction_GetSetupTags_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          // A set flag returns the list even when it contains no items.
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupTags failed: unknown result");
      }

      /// <summary>
      /// Blocking call that returns the int count from the reply for one project.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public int Transaction_GetNumberOfTagsInProject(long sessionHandle, long instanceHandle, string projectId)
      {
        send_Transaction_GetNumberOfTagsInProject(sessionHandle, instanceHandle, projectId);
        return recv_Transaction_GetNumberOfTagsInProject();
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_GetNumberOfTagsInProject(long sessionHandle, long instanceHandle, string projectId)
      {
        // Opens the Call message for the project tag count.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetNumberOfTagsInProject", TMessageType.Call, seqid_));
        Transaction_GetNumberOfTagsInProject_args args = new Transaction_GetNumberOfTagsInProject_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// A count of 0 with the flag set is a valid answer and is returned. Only an unset flag falls
      /// through to the errors.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public int recv_Transaction_GetNumberOfTagsInProject()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetNumberOfTagsInProject_result result = new Transaction_GetNumberOfTagsInProject_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          // The int is returned as decoded; no range check is applied on the client side.
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetNumberOfTagsInProject failed: unknown result");
      }

      /// <summary>
      /// Count variant scoped to a setup. It sends projectId and setupId with the two handles.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public int Transaction_GetNumberOfTagsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetNumberOfTagsInSetup(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetNumberOfTagsInSetup();
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void send_Transaction_GetNumberOfTagsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        // Opens the Call message for the setup tag count.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetNumberOfTagsInSetup", TMessageType.Call, seqid_));
        Transaction_GetNumberOfTagsInSetup_args args = new Transaction_GetNumberOfTagsInSetup_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Same int handling as the project count: the flag, not the value, decides success.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public int recv_Transaction_GetNumberOfTagsInSetup()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetNumberOfTagsInSetup_result result = new Transaction_GetNumberOfTagsInSetup_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          // The decoded count is returned as is.
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Thrown when the reply carried neither a count nor a declared error.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetNumberOfTagsInSetup failed: unknown result");
      }

      /// <summary>
      /// Blocking call that writes the request for one Tag identified by projectId and tagId and
      /// then reads its reply. The two halves must run in this order on the same client.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public Tag Transaction_GetTag(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        send_Transaction_GetTag(sessionHandle, instanceHandle, projectId, tagId);
        return recv_Transaction_GetTag();
      }

    }
  }
}
