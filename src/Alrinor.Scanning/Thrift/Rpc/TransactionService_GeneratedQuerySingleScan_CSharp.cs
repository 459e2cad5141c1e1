/*
 * Calls a remote TransactionService over Thrift, making one blocking request and reply for each
 * query about a stored scan result. Each public query method first calls its send_ half, which
 * writes the call name, the shared sequence id seqid_ and four arguments (two long handles and two
 * strings) to the output protocol oprot_ and flushes it. It then calls its recv_ half, which reads
 * the next message from the input protocol iprot_ and turns it into a return value or an
 * exception. The two halves must run in that order with no other call between them on the same
 * protocols, because recv_ consumes whatever message arrives next. Each recv_ checks a reply in
 * one fixed order: a server-level exception message first, then the success field, then each
 * declared error field, and finally a MissingResult error when nothing was set.
 */
namespace Thrift.Rpc {
  using System;
  using System.Runtime.CompilerServices;
  using Thrift;
  using Thrift.Collections;
  using Thrift.Protocol;
  using Thrift.Transport;

  public partial class TransactionService {

  public partial class Client : IDisposable, TransactionService.Iface, TransactionService.ISync {

    /// <summary>
    /// Writes the Transaction_GetResultSize request and returns as soon as it is flushed, without
    /// waiting for a reply. A caller using the halves directly must call
    /// recv_Transaction_GetResultSize next, before sending anything else. NoInlining stops the JIT
    /// from inlining this method and every other one here, so each stays its own frame in stack
    /// traces.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetResultSize(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      // The header names the remote method the server dispatches on, marks the message as a call
      // and stamps it with seqid_, which this method reads but does not change.
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetResultSize", TMessageType.Call, seqid_));
      // A new args struct is built for every call, so no argument values from an earlier request
      // can carry over into this one.
      Transaction_GetResultSize_args args = new Transaction_GetResultSize_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      // Flush passes any bytes the transport has buffered to the underlying connection. Without
      // it, a buffering transport could hold the request back while the matching recv_ blocks,
      // waiting for a reply to a request the server never received.
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Reads and decodes the reply to Transaction_GetResultSize and either returns the value as a
    /// long or throws. It blocks until a whole reply message has been read from iprot_.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public long recv_Transaction_GetResultSize()
    {
      // Only the message type from this header is used below; it decides whether a result struct
      // or an application exception follows.
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        // An Exception-typed message carries a TApplicationException in place of the result
        // struct, so normal result parsing is skipped entirely.
        TApplicationException x = TApplicationException.Read(iprot_);
        // Ending the message before throwing leaves iprot_ at the next message boundary, so a
        // caller that catches the exception can go on using the same client.
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetResultSize_result result = new Transaction_GetResultSize_result();
      // Read fills in whichever result fields were present in the reply and records each one in
      // the __isset flags that the checks below test.
      result.Read(iprot_);
      // The message is closed before any value is returned or thrown, which keeps the stream
      // aligned in the same way as the exception branch.
      iprot_.ReadMessageEnd();
      // Success is tested first, so a reply that carries a value is returned even if an error
      // field were also present. The flag decides, not the value: a server answer of 0 still has
      // the flag set and is returned as 0.
      if (result.__isset.success) {
        return result.Success;
      }
      // Declared service errors are thrown as the exact objects read from the reply. invalidHandle
      // is checked before invalidParameter, so a reply carrying both surfaces as InvalidHandle.
      if (result.__isset.invalidHandle) {
        throw result.InvalidHandle;
      }
      if (result.__isset.invalidParameter) {
        throw result.InvalidParameter;
      }
      // Reached only when none of the checked fields was set, for example an empty result struct.
      // The method name in the message shows which call came back without an answer.
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetResultSize failed: unknown result");
    }


    /// <summary>
    /// Blocking query for the resolution of one scan result: it runs send_ and then recv_. If send_
    /// throws, for instance on a transport failure, recv_ never runs, so nothing is read for a
    /// request that may not have gone out.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScanResolution Transaction_GetScanResolution(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      send_Transaction_GetScanResolution(sessionHandle, instanceHandle, projectId, resultId);
      return recv_Transaction_GetScanResolution();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetScanResolution(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      // Same framing as the other send_ methods; only the method name and args type differ. The
      // name must match the server's exactly, because a Thrift server answers an unknown name with
      // an Exception-typed message, which recv_ rethrows.
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetScanResolution", TMessageType.Call, seqid_));
      Transaction_GetScanResolution_args args = new Transaction_GetScanResolution_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScanResolution recv_Transaction_GetScanResolution()
    {
      // The reply is read from the same iprot_ that every recv_ method uses, so this must run
      // right after its own send_, with no other reply pending.
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetScanResolution_result result = new Transaction_GetScanResolution_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // Returns the ScanResolution value as the result struct decoded it; no further check on the
      // value is made here.
      if (result.__isset.success) {
        return result.Success;
      }
      // The same two declared errors as the size query, tested in the same order.
      if (result.__isset.invalidHandle) {
        throw result.InvalidHandle;
      }
      if (result.__isset.invalidParameter) {
        throw result.InvalidParameter;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanResolution failed: unknown result");
    }


    /// <summary>
    /// Queries the quality setting stored for a result. Unlike the resolution query, its reply can
    /// also carry a resourceMissingError, so callers must be ready for three service exception
    /// types here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScanQuality Transaction_GetScanQualitySetting(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      send_Transaction_GetScanQualitySetting(sessionHandle, instanceHandle, projectId, resultId);
      return recv_Transaction_GetScanQualitySetting();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetScanQualitySetting(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      // The name string here is all that tells the server this is the quality query, since the
      // argument struct carries the same four fields as its neighbours.
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetScanQualitySetting", TMessageType.Call, seqid_));
      Transaction_GetScanQualitySetting_args args = new Transaction_GetScanQualitySetting_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScanQuality recv_Transaction_GetScanQualitySetting()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetScanQualitySetting_result result = new Transaction_GetScanQualitySetting_result();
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
      // A third declared error, tested after invalidHandle and invalidParameter. A reply carrying
      // invalidParameter and resourceMissingError together therefore surfaces as InvalidParameter.
      if (result.__isset.resourceMissingError) {
        throw result.ResourceMissingError;
      }
      // Also the path taken when the reply sets no field at all, including none of the three error
      // fields.
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanQualitySetting failed: unknown result");
    }


    /// <summary>
    /// Returns whether the compensator is enabled for the result. A remote false is a normal
    /// return, not an error.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Transaction_GetScanCompensatorEnabled(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      send_Transaction_GetScanCompensatorEnabled(sessionHandle, instanceHandle, projectId, resultId);
      return recv_Transaction_GetScanCompensatorEnabled();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetScanCompensatorEnabled(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetScanCompensatorEnabled", TMessageType.Call, seqid_));
      Transaction_GetScanCompensatorEnabled_args args = new Transaction_GetScanCompensatorEnabled_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool recv_Transaction_GetScanCompensatorEnabled()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetScanCompensatorEnabled_result result = new Transaction_GetScanCompensatorEnabled_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // For a bool, the flag separates a real false answer, which is returned, from an absent one,
      // which falls through to the error checks and then to MissingResult.
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.invalidHandle) {
        throw result.InvalidHandle;
      }
      if (result.__isset.invalidParameter) {
        throw result.InvalidParameter;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanCompensatorEnabled failed: unknown result");
    }


    /// <summary>
    /// Returns the CenterAz value of a scan result as a double. This query and the CenterEl,
    /// DeltaAz and DeltaEl queries below share the same arguments, errors and flow; they differ
    /// only in method name and struct types.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public double Transaction_GetScanCenterAz(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      send_Transaction_GetScanCenterAz(sessionHandle, instanceHandle, projectId, resultId);
      return recv_Transaction_GetScanCenterAz();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetScanCenterAz(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetScanCenterAz", TMessageType.Call, seqid_));
      Transaction_GetScanCenterAz_args args = new Transaction_GetScanCenterAz_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public double recv_Transaction_GetScanCenterAz()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetScanCenterAz_result result = new Transaction_GetScanCenterAz_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // The double is passed back exactly as decoded, including 0.0, negative and non-finite
      // values; no conversion or range check is applied here.
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.invalidHandle) {
        throw result.InvalidHandle;
      }
      if (result.__isset.invalidParameter) {
        throw result.InvalidParameter;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanCenterAz failed: unknown result");
    }


    /// <summary>
    /// Same shape as the CenterAz query. A caller needing both values makes two full round trips,
    /// since each wrapper sends one request and waits for its reply.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public double Transaction_GetScanCenterEl(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      send_Transaction_GetScanCenterEl(sessionHandle, instanceHandle, projectId, resultId);
      return recv_Transaction_GetScanCenterEl();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetScanCenterEl(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      // Only this name string routes the call to the El handler rather than the Az handler on the
      // server.
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetScanCenterEl", TMessageType.Call, seqid_));
      Transaction_GetScanCenterEl_args args = new Transaction_GetScanCenterEl_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public double recv_Transaction_GetScanCenterEl()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetScanCenterEl_result result = new Transaction_GetScanCenterEl_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanCenterEl failed: unknown result");
    }


    /// <summary>
    /// Blocking round trip for the DeltaAz value; transport errors from either half reach the
    /// caller unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public double Transaction_GetScanDeltaAz(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      send_Transaction_GetScanDeltaAz(sessionHandle, instanceHandle, projectId, resultId);
      return recv_Transaction_GetScanDeltaAz();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetScanDeltaAz(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetScanDeltaAz", TMessageType.Call, seqid_));
      Transaction_GetScanDeltaAz_args args = new Transaction_GetScanDeltaAz_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public double recv_Transaction_GetScanDeltaAz()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetScanDeltaAz_result result = new Transaction_GetScanDeltaAz_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // As with the other double queries, a flagged 0.0 is a real answer and is returned, not
      // treated as missing.
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.invalidHandle) {
        throw result.InvalidHandle;
      }
      if (result.__isset.invalidParameter) {
        throw result.InvalidParameter;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanDeltaAz failed: unknown result");
    }


    /// <summary>
    /// Blocking round trip for the DeltaEl value, built the same way as the DeltaAz query.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public double Transaction_GetScanDeltaEl(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      send_Transaction_GetScanDeltaEl(sessionHandle, instanceHandle, projectId, resultId);
      return recv_Transaction_GetScanDeltaEl();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetScanDeltaEl(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetScanDeltaEl", TMessageType.Call, seqid_));
      Transaction_GetScanDeltaEl_args args = new Transaction_GetScanDeltaEl_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public double recv_Transaction_GetScanDeltaEl()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetScanDeltaEl_result result = new Transaction_GetScanDeltaEl_result();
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
      // A reply with no success and no declared error ends here, so the caller never receives a
      // default 0.0 in place of a missing value.
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanDeltaEl failed: unknown result");
    }


    /// <summary>
    /// Returns NumAz as a 32-bit int. The value comes straight from the reply with no bounds check,
    /// so any int the server sends, including a negative one, reaches the caller unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int Transaction_GetScanNumAz(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      send_Transaction_GetScanNumAz(sessionHandle, instanceHandle, projectId, resultId);
      return recv_Transaction_GetScanNumAz();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetScanNumAz(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetScanNumAz", TMessageType.Call, seqid_));
      Transaction_GetScanNumAz_args args = new Transaction_GetScanNumAz_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int recv_Transaction_GetScanNumAz()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetScanNumAz_result result = new Transaction_GetScanNumAz_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanNumAz failed: unknown result");
    }


    /// <summary>
    /// Returns NumScannedLines for the result as an int, with the same two declared errors as the
    /// other count-style queries.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int Transaction_GetScanNumScannedLines(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      send_Transaction_GetScanNumScannedLines(sessionHandle, instanceHandle, projectId, resultId);
      return recv_Transaction_GetScanNumScannedLines();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetScanNumScannedLines(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetScanNumScannedLines", TMessageType.Call, seqid_));
      Transaction_GetScanNumScannedLines_args args = new Transaction_GetScanNumScannedLines_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int recv_Transaction_GetScanNumScannedLines()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetScanNumScannedLines_result result = new Transaction_GetScanNumScannedLines_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        // Returned only when flagged as set, so 0 is a valid answer here.
        return result.Success;
      }
      if (result.__isset.invalidHandle) {
        throw result.InvalidHandle;
      }
      if (result.__isset.invalidParameter) {
        throw result.InvalidParameter;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanNumScannedLines failed: unknown result");
    }


    /// <summary>
    /// Returns NumEl as an int through the same send-then-receive pair.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int Transaction_GetScanNumEl(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      send_Transaction_GetScanNumEl(sessionHandle, instanceHandle, projectId, resultId);
      return recv_Transaction_GetScanNumEl();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetScanNumEl(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetScanNumEl", TMessageType.Call, seqid_));
      Transaction_GetScanNumEl_args args = new Transaction_GetScanNumEl_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int recv_Transaction_GetScanNumEl()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetScanNumEl_result result = new Transaction_GetScanNumEl_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanNumEl failed: unknown result");
    }


    /// <summary>
    /// Returns the ScanMode of a result. Like the quality and sensitivity queries, its reply can
    /// also carry resourceMissingError.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScanMode Transaction_GetScanMode(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      send_Transaction_GetScanMode(sessionHandle, instanceHandle, projectId, resultId);
      return recv_Transaction_GetScanMode();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetScanMode(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetScanMode", TMessageType.Call, seqid_));
      Transaction_GetScanMode_args args = new Transaction_GetScanMode_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScanMode recv_Transaction_GetScanMode()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetScanMode_result result = new Transaction_GetScanMode_result();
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
      // Tested last among the declared errors, after invalidHandle and invalidParameter.
      if (result.__isset.resourceMissingError) {
        throw result.ResourceMissingError;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanMode failed: unknown result");
    }


    /// <summary>
    /// Returns the sensitivity setting of a result as a ScanSensitivity value, with three possible
    /// declared errors.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScanSensitivity Transaction_GetScanSensitivitySetting(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      send_Transaction_GetScanSensitivitySetting(sessionHandle, instanceHandle, projectId, resultId);
      return recv_Transaction_GetScanSensitivitySetting();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetScanSensitivitySetting(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetScanSensitivitySetting", TMessageType.Call, seqid_));
      Transaction_GetScanSensitivitySetting_args args = new Transaction_GetScanSensitivitySetting_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScanSensitivity recv_Transaction_GetScanSensitivitySetting()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetScanSensitivitySetting_result result = new Transaction_GetScanSensitivitySetting_result();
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
      // When several error fields arrive together, only the first in this order is thrown; the
      // rest are dropped.
      if (result.__isset.resourceMissingError) {
        throw result.ResourceMissingError;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanSensitivitySetting failed: unknown result");
    }


    /// <summary>
    /// Returns whether the result is a double scan; false is an ordinary answer and only a missing
    /// flag leads to an error.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Transaction_GetScanIsDoubleScan(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      send_Transaction_GetScanIsDoubleScan(sessionHandle, instanceHandle, projectId, resultId);
      return recv_Transaction_GetScanIsDoubleScan();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void send_Transaction_GetScanIsDoubleScan(long sessionHandle, long instanceHandle, string projectId, string resultId)
    {
      oprot_.WriteMessageBegin(new TMessage("Transaction_GetScanIsDoubleScan", TMessageType.Call, seqid_));
      Transaction_GetScanIsDoubleScan_args args = new Transaction_GetScanIsDoubleScan_args();
      args.SessionHandle = sessionHandle;
      args.InstanceHandle = instanceHandle;
      args.ProjectId = projectId;
      args.ResultId = resultId;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool recv_Transaction_GetScanIsDoubleScan()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      Transaction_GetScanIsDoubleScan_result result = new Transaction_GetScanIsDoubleScan_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanIsDoubleScan failed: unknown result");
    }


    /// <summary>
    /// Another blocking send-then-receive wrapper, but its fourth argument is a setupId where every
    /// other query here passes a resultId, and its answer comes back as a single long.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public long Transaction_GetLwpoSliceIds(long sessionHandle, long instanceHandle, string projectId, string setupId)
    {
      // The arguments are forwarded in order, so projectId and setupId must not be swapped by the
      // caller, since both are strings and the compiler cannot catch the mix-up.
      send_Transaction_GetLwpoSliceIds(sessionHandle, instanceHandle, projectId, setupId);
      return recv_Transaction_GetLwpoSliceIds();
    }
  }
  }
}
