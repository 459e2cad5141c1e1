/*
 * Sends the transaction-service remote calls over Thrift and turns each server reply into a return
 * value or an exception. Each public operation on Client writes a named Call message with its
 * arguments to the output protocol and flushes it. It then blocks reading the reply from the input
 * protocol, checking the success field first and the declared error fields after it. The two
 * protocol fields are the only state the halves share, so each send must be followed by its
 * matching recv before the next call on the same client.
 */
namespace Thrift.Rpc
{
  using System;
  using Thrift;
  using Thrift.Collections;
  using Thrift.Protocol;
  using Thrift.Transport;

  public partial class TransactionService {
    public partial interface ISync {
      #region Synchronous methods
      /// <summary>
      /// <para>Commit changes in a transaction</para>
      /// <returns>Success</returns>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidHandle">Thrown when the session handle is not registered</exception>
      /// </summary>
      bool Transaction_Commit(long sessionHandle, long instanceHandle);
      /// <summary>
      /// <para>Rollback reverts to beginning of transaction</para>
      /// <returns>Success</returns>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidHandle">Thrown when the session handle is not registered</exception>
      /// </summary>
      bool Transaction_Rollback(long sessionHandle, long instanceHandle);
      /// <summary>
      /// <para>Release the transaction instance</para>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidHandle">Thrown when the session handle is not registered</exception>
      /// </summary>
      void Transaction_Release(long sessionHandle, long instanceHandle);
      /// <summary>
      /// <para>Create a new project</para>
      /// <returns>New project id</returns>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidHandle">Thrown when the session handle is not registered</exception>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidParameter">Thrown when a parameter is incorrect</exception>
      /// </summary>
      string Transaction_CreateNewProject(long sessionHandle, long instanceHandle, StorageLocation location, string scannerType, string name);
      /// <summary>
      /// <para>Delete a project</para>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidHandle">Thrown when the session handle is not registered</exception>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidParameter">Thrown when a parameter is incorrect</exception>
      /// </summary>
      void Transaction_DeleteProject(long sessionHandle, long instanceHandle, string projectId);
      /// <summary>
      /// <para>Delete a setup</para>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidHandle">Thrown when the session handle is not registered</exception>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidParameter">Thrown when a parameter is incorrect</exception>
      /// </summary>
      void Transaction_DeleteSetup(long sessionHandle, long instanceHandle, string projectId, string setupId);
      /// <summary>
      /// <para>Open a project (load all setups into memory)</para>
      /// <returns>handle to collection of ids</returns>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidHandle">Thrown when the session handle is not registered</exception>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidParameter">Thrown when a parameter is incorrect</exception>
      /// </summary>
      long Transaction_GetSetupsInProject(long sessionHandle, long instanceHandle, string projectId);
      /// <summary>
      /// <returns>Number of setups in a project</returns>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidHandle">Thrown when the session handle is not registered</exception>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidParameter">Thrown when a parameter is incorrect</exception>
      /// </summary>
      int Transaction_GetNumberOfSetupsInProject(long sessionHandle, long instanceHandle, string projectId);
      /// <summary>
      /// <para>Open a Setup for a project</para>
      /// <returns>handle to the result</returns>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidHandle">Thrown when the session handle is not registered</exception>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidParameter">Thrown when a parameter is incorrect</exception>
      /// </summary>
      long Transaction_GetAllResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId);
      /// <summary>
      /// Returns a long handle like Transaction_GetAllResultsInSetup; the client's receive side
      /// raises the stored InvalidHandle or InvalidParameter when the reply carries one instead of
      /// a value.
      /// </summary>
      long Transaction_GetScanResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId);
      /// <summary>
      /// Same contract as the scan variant above: a long handle on success, InvalidHandle or
      /// InvalidParameter raised by the client when the reply sets them.
      /// </summary>
      long Transaction_GetImageResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId);
      /// <summary>
      /// Same contract as the two methods above; only the remote method name and the args and
      /// result types differ.
      /// </summary>
      long Transaction_GetTargetResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId);
      /// <summary>
      /// <para>Get the name of a project</para>
      /// <param name="sessionHandle">the session handle</param>
      /// <param name="instanceHandle">the instance handle for this transaction</param>
      /// <param name="projectId">the project id</param>
      /// <returns>the name of the project</returns>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidHandle">Thrown when the session handle is not registered</exception>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidParameter">Thrown when a parameter is incorrect</exception>
      /// </summary>
      string Transaction_GetProjectName(long sessionHandle, long instanceHandle, string projectId);
      /// <summary>
      /// <para>Get the description of a project</para>
      /// <param name="sessionHandle">the session handle</param>
      /// <param name="instanceHandle">the instance handle for this transaction</param>
      /// <param name="projectId">the project id</param>
      /// <returns>the description of the project</returns>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidHandle">Thrown when the session handle is not registered</exception>
      /// <exception cref="BackendAdapter.Api.Service.Rpc.InvalidParameter">Thrown when a parameter is incorrect</exception>
      /// </summary>
      string Transaction_GetProjectDescription(long sessionHandle, long instanceHandle, string projectId);
      #endregion
    }

    public partial class Client : IDisposable, Iface, ISync {
      /// <summary>
      /// Uses one protocol for both directions by passing it as both input and output, so later
      /// requests and replies share one transport.
      /// </summary>
      public Client(Thrift.Protocol.TProtocol prot) : this(prot, prot) {
      }

      /// <summary>
      /// Stores the protocols as given with no null check; a null protocol only fails later, when a
      /// send or recv dereferences it.
      /// </summary>
      public Client(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        iprot_ = iprot;
        oprot_ = oprot;
      }

      /// <summary>
      /// Replies are read from this protocol. Each recv_ method reads one whole message from it,
      /// from ReadMessageBegin through ReadMessageEnd.
      /// </summary>
      protected Thrift.Protocol.TProtocol iprot_;
      /// <summary>
      /// Requests are written to this protocol, and its Transport is flushed at the end of every
      /// send_ method.
      /// </summary>
      protected Thrift.Protocol.TProtocol oprot_;
      /// <summary>
      /// Stamped into every outgoing message header. Nothing in the methods below changes it, so
      /// consecutive calls carry the same sequence number.
      /// </summary>
      protected int seqid_;

      /// <summary>
      /// Exposes the reply protocol so callers can reach the underlying transport, for example to
      /// open or close it.
      /// </summary>
      public Thrift.Protocol.TProtocol InputProtocol
      {
        get { return iprot_; }
      }
      /// <summary>
      /// Exposes the request protocol. After the single-protocol constructor it returns the same
      /// object as InputProtocol.
      /// </summary>
      public Thrift.Protocol.TProtocol OutputProtocol
      {
        get { return oprot_; }
      }


      #region " IDisposable Support "
      /// <summary>
      /// Guards the release in Dispose(bool) so a second Dispose call does not dispose the
      /// protocols again.
      /// </summary>
      private bool _IsDisposed;

      // IDisposable
      public void Dispose()
      {
        // Always passes true, so an explicit Dispose releases both protocols.
        Dispose(true);
      }
      

      /// <summary>
      /// Follows the dispose pattern: disposing is true for explicit calls and false when only the
      /// flag should be set without touching other managed objects.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
        // Protocols are released at most once per client. The check only guards the release; the
        // flag itself is set below either way.
        if (!_IsDisposed)
        {
          if (disposing)
          {
            // Casts to IDisposable rather than calling a method on TProtocol. The null check lets
            // a client built with a null protocol still be disposed.
            if (iprot_ != null) {
              ((IDisposable)iprot_).Dispose();
            }
            // After the single-protocol constructor, oprot_ is the same object as iprot_, so that
            // protocol gets a second Dispose call here.
            if (oprot_ != null) {
              ((IDisposable)oprot_).Dispose();
            }
          }
        }
        // Set even when disposing is false, so a later Dispose(true) finds the flag set and
        // releases nothing.
        _IsDisposed = true;
      }
      #endregion

      
      #region " Synchronous "

      /// <summary>
      /// Blocking round trip: the request is fully written and flushed before the reply is read. An
      /// exception thrown by recv (transport, application or InvalidHandle) propagates to the
      /// caller unchanged.
      /// </summary>
      public bool Transaction_Commit(long sessionHandle, long instanceHandle)
      {
        send_Transaction_Commit(sessionHandle, instanceHandle);
        return recv_Transaction_Commit();
      }

      /// <summary>
      /// Public so a caller can split the round trip, but the matching recv_Transaction_Commit must
      /// read this call's reply before another request is read back on the same input protocol.
      /// </summary>
      public void send_Transaction_Commit(long sessionHandle, long instanceHandle)
      {
        // The message name is the string the server dispatches on, so it must match the remote
        // method name exactly, including case.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_Commit", TMessageType.Call, seqid_));
        Transaction_Commit_args args = new Transaction_Commit_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        // The args struct serializes its own fields, so both handles go out as the struct's fields
        // between the message begin and end markers.
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // Pushes the buffered request bytes to the wire. Without it a buffering transport could
        // keep the request, and the following recv would wait for a reply that never comes.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Decodes the reply in a fixed order: a protocol-level exception message first, then the
      /// success value, then the declared error, and finally a MissingResult error when nothing was
      /// set.
      /// </summary>
      public bool recv_Transaction_Commit()
      {
        // Blocks until the reply header arrives. Its name and sequence id are not compared with
        // the request here; only its type is examined.
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        // An Exception-type message means the server failed outside the declared results, for
        // example on an unknown method, so the body is a TApplicationException rather than a
        // result struct.
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          // Finishes the message before throwing, so the input protocol is left at a message
          // boundary for the next call.
          iprot_.ReadMessageEnd();
          throw x;
        }
        // The result struct tracks which of its fields arrived in __isset, which is how a real
        // false is told apart from an absent value.
        Transaction_Commit_result result = new Transaction_Commit_result();
        result.Read(iprot_);
        // Read completely before any checks, so the stream is consumed whether the method returns
        // or throws.
        iprot_.ReadMessageEnd();
        // Checked first, so a reply that sets both success and invalidHandle returns the value. A
        // false that was actually sent is returned as false, not treated as missing.
        if (result.__isset.success) {
          return result.Success;
        }
        // Rethrows the exception object deserialized from the reply, so the caller sees the
        // server's InvalidHandle with whatever fields it carried.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        // Reached when the reply sets neither field, for example when the server returned no
        // value. Raising MissingResult keeps a default false from looking like a real answer.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_Commit failed: unknown result");
      }

      /// <summary>
      /// Same blocking send-then-receive round trip as Transaction_Commit, for the rollback method.
      /// </summary>
      public bool Transaction_Rollback(long sessionHandle, long instanceHandle)
      {
        send_Transaction_Rollback(sessionHandle, instanceHandle);
        return recv_Transaction_Rollback();
      }

      /// <summary>
      /// Writes the same two handles as the commit request; only the message name and the args type
      /// differ.
      /// </summary>
      public void send_Transaction_Rollback(long sessionHandle, long instanceHandle)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_Rollback", TMessageType.Call, seqid_));
        Transaction_Rollback_args args = new Transaction_Rollback_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Decoded in the same order as the commit reply: exception message, success flag,
      /// InvalidHandle, then MissingResult.
      /// </summary>
      public bool recv_Transaction_Rollback()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_Rollback_result result = new Transaction_Rollback_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_Rollback failed: unknown result");
      }

      /// <summary>
      /// Returns nothing, so a normal return is the only sign that the release succeeded.
      /// </summary>
      public void Transaction_Release(long sessionHandle, long instanceHandle)
      {
        send_Transaction_Release(sessionHandle, instanceHandle);
        recv_Transaction_Release();
      }

      /// <summary>
      /// Must be followed by recv_Transaction_Release even though no value comes back, because the
      /// reply message still has to be consumed from the input protocol.
      /// </summary>
      public void send_Transaction_Release(long sessionHandle, long instanceHandle)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_Release", TMessageType.Call, seqid_));
        Transaction_Release_args args = new Transaction_Release_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// No success field exists for a void call. After the body is read, an empty result means
      /// success and the method simply falls through.
      /// </summary>
      public void recv_Transaction_Release()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_Release_result result = new Transaction_Release_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // The only declared error checked. Any other field the server sets is read into the struct
        // and then ignored by this method.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
      }

      /// <summary>
      /// Returns the new project id string produced by the server. Any of three declared errors, or
      /// MissingResult, is thrown instead.
      /// </summary>
      public string Transaction_CreateNewProject(long sessionHandle, long instanceHandle, StorageLocation location, string scannerType, string name)
      {
        send_Transaction_CreateNewProject(sessionHandle, instanceHandle, location, scannerType, name);
        return recv_Transaction_CreateNewProject();
      }

      /// <summary>
      /// Writes five fields. location is a StorageLocation value serialized by the args struct; a
      /// null scannerType or name is passed to the args as is.
      /// </summary>
      public void send_Transaction_CreateNewProject(long sessionHandle, long instanceHandle, StorageLocation location, string scannerType, string name)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_CreateNewProject", TMessageType.Call, seqid_));
        Transaction_CreateNewProject_args args = new Transaction_CreateNewProject_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        // The args struct records each assigned field as set, which is what makes it serialize
        // that field.
        args.Location = location;
        args.ScannerType = scannerType;
        args.Name = name;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Checks success, then invalidHandle, invalidParameter and locationError in that order, so
      /// when several are set the first one in this order wins.
      /// </summary>
      public string recv_Transaction_CreateNewProject()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_CreateNewProject_result result = new Transaction_CreateNewProject_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        // For example, a reply whose only set field is invalidParameter skips the success and
        // invalidHandle branches and throws here.
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // The one declared error specific to project creation; none of the other operations in
        // this client check a location error.
        if (result.__isset.locationError) {
          throw result.LocationError;
        }
        // Also reached when the server sends an explicit null id, since a null string would not
        // mark success as set in the result struct.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_CreateNewProject failed: unknown result");
      }

      /// <summary>
      /// Returns normally only when the reply sets neither declared error.
      /// </summary>
      public void Transaction_DeleteProject(long sessionHandle, long instanceHandle, string projectId)
      {
        send_Transaction_DeleteProject(sessionHandle, instanceHandle, projectId);
        recv_Transaction_DeleteProject();
      }

      public void send_Transaction_DeleteProject(long sessionHandle, long instanceHandle, string projectId)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_DeleteProject", TMessageType.Call, seqid_));
        Transaction_DeleteProject_args args = new Transaction_DeleteProject_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Like the release reply, there is no success field: the method checks invalidHandle and
      /// then invalidParameter, and otherwise returns.
      /// </summary>
      public void recv_Transaction_DeleteProject()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_DeleteProject_result result = new Transaction_DeleteProject_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Reached when neither error flag is set, which for a void call is the success case rather
        // than a missing result.
        return;
      }

      /// <summary>
      /// Identifies the setup by both its project id and its setup id, which are sent as two
      /// separate string fields.
      /// </summary>
      public void Transaction_DeleteSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_DeleteSetup(sessionHandle, instanceHandle, projectId, setupId);
        recv_Transaction_DeleteSetup();
      }

      public void send_Transaction_DeleteSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_DeleteSetup", TMessageType.Call, seqid_));
        Transaction_DeleteSetup_args args = new Transaction_DeleteSetup_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Same decoding as recv_Transaction_DeleteProject; only the result struct type differs.
      /// </summary>
      public void recv_Transaction_DeleteSetup()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_DeleteSetup_result result = new Transaction_DeleteSetup_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        return;
      }

      /// <summary>
      /// Returns a long handle to the project's collection of setup ids, not the ids themselves;
      /// later calls work with that handle.
      /// </summary>
      public long Transaction_GetSetupsInProject(long sessionHandle, long instanceHandle, string projectId)
      {
        send_Transaction_GetSetupsInProject(sessionHandle, instanceHandle, projectId);
        return recv_Transaction_GetSetupsInProject();
      }

      public void send_Transaction_GetSetupsInProject(long sessionHandle, long instanceHandle, string projectId)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetSetupsInProject", TMessageType.Call, seqid_));
        Transaction_GetSetupsInProject_args args = new Transaction_GetSetupsInProject_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// A handle value of 0 is still returned when success is set, because the decision comes from
      /// the __isset flag and not from the value.
      /// </summary>
      public long recv_Transaction_GetSetupsInProject()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetSetupsInProject_result result = new Transaction_GetSetupsInProject_result();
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
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupsInProject failed: unknown result");
      }

      /// <summary>
      /// Fetches only the count of setups, unlike Transaction_GetSetupsInProject, which returns a
      /// handle to the ids.
      /// </summary>
      public int Transaction_GetNumberOfSetupsInProject(long sessionHandle, long instanceHandle, string projectId)
      {
        send_Transaction_GetNumberOfSetupsInProject(sessionHandle, instanceHandle, projectId);
        return recv_Transaction_GetNumberOfSetupsInProject();
      }

      public void send_Transaction_GetNumberOfSetupsInProject(long sessionHandle, long instanceHandle, string projectId)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetNumberOfSetupsInProject", TMessageType.Call, seqid_));
        Transaction_GetNumberOfSetupsInProject_args args = new Transaction_GetNumberOfSetupsInProject_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// For a project with no setups the server can send 0; success is then set and 0 is returned
      /// instead of raising MissingResult.
      /// </summary>
      public int recv_Transaction_GetNumberOfSetupsInProject()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetNumberOfSetupsInProject_result result = new Transaction_GetNumberOfSetupsInProject_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // The __isset flag, not the value, decides this branch, so 0 and negative counts both pass
        // through unchanged.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetNumberOfSetupsInProject failed: unknown result");
      }

      /// <summary>
      /// Takes a project id and a setup id and returns a long handle to the results of that setup.
      /// </summary>
      public long Transaction_GetAllResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetAllResultsInSetup(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetAllResultsInSetup();
      }

      public void send_Transaction_GetAllResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetAllResultsInSetup", TMessageType.Call, seqid_));
        Transaction_GetAllResultsInSetup_args args = new Transaction_GetAllResultsInSetup_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Same order as the other handle-returning receivers: exception message, success,
      /// invalidHandle, invalidParameter, MissingResult.
      /// </summary>
      public long recv_Transaction_GetAllResultsInSetup()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetAllResultsInSetup_result result = new Transaction_GetAllResultsInSetup_result();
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
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetAllResultsInSetup failed: unknown result");
      }

      /// <summary>
      /// Same four arguments and long-handle return as Transaction_GetAllResultsInSetup, under a
      /// different remote method name.
      /// </summary>
      public long Transaction_GetScanResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetScanResultsInSetup(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetScanResultsInSetup();
      }

      public void send_Transaction_GetScanResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetScanResultsInSetup", TMessageType.Call, seqid_));
        Transaction_GetScanResultsInSetup_args args = new Transaction_GetScanResultsInSetup_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public long recv_Transaction_GetScanResultsInSetup()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetScanResultsInSetup_result result = new Transaction_GetScanResultsInSetup_result();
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
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetScanResultsInSetup failed: unknown result");
      }

      /// <summary>
      /// Identical round trip to the scan-results call; only the message name and the args and
      /// result types change.
      /// </summary>
      public long Transaction_GetImageResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetImageResultsInSetup(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetImageResultsInSetup();
      }

      public void send_Transaction_GetImageResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetImageResultsInSetup", TMessageType.Call, seqid_));
        Transaction_GetImageResultsInSetup_args args = new Transaction_GetImageResultsInSetup_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public long recv_Transaction_GetImageResultsInSetup()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetImageResultsInSetup_result result = new Transaction_GetImageResultsInSetup_result();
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
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageResultsInSetup failed: unknown result");
      }

      /// <summary>
      /// Identical round trip to the scan and image result calls, sent under the target-results
      /// method name.
      /// </summary>
      public long Transaction_GetTargetResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetTargetResultsInSetup(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetTargetResultsInSetup();
      }

      public void send_Transaction_GetTargetResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetTargetResultsInSetup", TMessageType.Call, seqid_));
        Transaction_GetTargetResultsInSetup_args args = new Transaction_GetTargetResultsInSetup_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public long recv_Transaction_GetTargetResultsInSetup()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetTargetResultsInSetup_result result = new Transaction_GetTargetResultsInSetup_result();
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
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetTargetResultsInSetup failed: unknown result");
      }

      /// <summary>
      /// Returns the project name string from the reply, or throws the declared error the reply
      /// carries.
      /// </summary>
      public string Transaction_GetProjectName(long sessionHandle, long instanceHandle, string projectId)
      {
        send_Transaction_GetProjectName(sessionHandle, instanceHandle, projectId);
        return recv_Transaction_GetProjectName();
      }

      public void send_Transaction_GetProjectName(long sessionHandle, long instanceHandle, string projectId)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetProjectName", TMessageType.Call, seqid_));
        Transaction_GetProjectName_args args = new Transaction_GetProjectName_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// A reply that sets no field, including an explicit null name, ends in MissingResult rather
      /// than returning null.
      /// </summary>
      public string recv_Transaction_GetProjectName()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetProjectName_result result = new Transaction_GetProjectName_result();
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
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetProjectName failed: unknown result");
      }

      /// <summary>
      /// Same arguments and string return as Transaction_GetProjectName, sent under the description
      /// method name.
      /// </summary>
      public string Transaction_GetProjectDescription(long sessionHandle, long instanceHandle, string projectId)
      {
        send_Transaction_GetProjectDescription(sessionHandle, instanceHandle, projectId);
        return recv_Transaction_GetProjectDescription();
      }

      public void send_Transaction_GetProjectDescription(long sessionHandle, long instanceHandle, string projectId)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetProjectDescription", TMessageType.Call, seqid_));
        Transaction_GetProjectDescription_args args = new Transaction_GetProjectDescription_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Decoded like recv_Transaction_GetProjectName: success first, then the two declared errors,
      /// then MissingResult.
      /// </summary>
      public string recv_Transaction_GetProjectDescription()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetProjectDescription_result result = new Transaction_GetProjectDescription_result();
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
        // The message text names the operation, so this failure can be told apart from the
        // identical fallbacks in the other receivers.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetProjectDescription failed: unknown result");
      }
      #endregion
    }
  }
}
