// Generated Thrift code of the remote API that the first commit lacks, written in the pattern
// of the generated files beside it.
#pragma warning disable 1591

using System;
using System.Collections.Generic;

namespace Thrift.Rpc
{
  public partial class SessionService {
    /// <summary>
    /// The eight remote calls of the session service. Session_New hands out a session handle as a
    /// long, and each of the other seven takes such a handle as its first argument. For those
    /// seven, the reply can carry an InvalidHandleException in result field 1; the Client rethrows
    /// it and the Processor fills it from what the implementation throws. Any other failure of an
    /// implementation method reaches the client only as a TApplicationException of type
    /// InternalError.
    /// </summary>
    public interface ISync {
      long Session_New();
      Version Session_GetApiVersion(long sessionHandle);
      int Session_GetThriftLayerVersion(long sessionHandle);
      long Session_RetrieveStoreControl(long sessionHandle);
      long Session_RetrieveMeasurementControl(long sessionHandle);
      long Session_RetrieveSystemControl(long sessionHandle);
      /// <summary>
      /// Session_SetTimeout and Session_Release return nothing. Their result structs hold only the
      /// optional exception, so an empty reply means the call went through.
      /// </summary>
      void Session_SetTimeout(long sessionHandle, int timeoutInSeconds);
      void Session_Release(long sessionHandle);
    }

    /// <summary>
    /// Adds no members to ISync. The Client implements both interfaces, so code written against
    /// either one can use a Client, while the Processor needs only an ISync implementation.
    /// </summary>
    public interface Iface : ISync {
    }

    public partial class Client : IDisposable, Iface, ISync {
      /// <summary>
      /// Uses one protocol for both directions, so iprot_ and oprot_ afterwards refer to the same
      /// object; this is the setup when calls and replies share one transport.
      /// </summary>
      public Client(Thrift.Protocol.TProtocol prot)
        : this(prot, prot) {}

      /// <summary>
      /// Calls are written on oprot and replies are read from iprot. Each method writes its call
      /// and then blocks reading iprot, so whatever sits behind the two protocols must deliver
      /// replies in the order the calls left.
      /// </summary>
      public Client(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        iprot_ = iprot;
        oprot_ = oprot;
      }

      protected Thrift.Protocol.TProtocol iprot_;
      protected Thrift.Protocol.TProtocol oprot_;
      /// <summary>
      /// The send_ methods stamp this into the header of every call. None of the Client's methods
      /// change it, and the recv_ methods never compare it with the reply's sequence ID.
      /// </summary>
      protected int seqid_;

      public Thrift.Protocol.TProtocol InputProtocol {
        // The Client never opens or closes a transport itself. These accessors let the owner reach
        // the protocols, and through them the transports, to open them before the first call.
        get { return iprot_; }
      }

      public Thrift.Protocol.TProtocol OutputProtocol {
        get { return oprot_; }
      }

      #region " IDisposable Support "
      /// <summary>
      /// Raised by the first Dispose(bool) call, so later calls do not release anything a second
      /// time.
      /// </summary>
      private bool _IsDisposed;

      // IDisposable
      public void Dispose() { Dispose(true); }

      /// <summary>
      /// When disposing is true, each non-null protocol is cast to IDisposable and disposed, input
      /// first. With the one-protocol constructor both fields hold the same object, so that
      /// object's Dispose runs twice within this call. The flag is raised even when disposing is
      /// false, so a later Dispose() releases nothing.
      /// </summary>
      protected virtual void Dispose(bool disposing) {
        if (!_IsDisposed) {
          if (disposing) {
            if (iprot_ != null) {
              ((IDisposable)iprot_).Dispose();
            }
            if (oprot_ != null) {
              ((IDisposable)oprot_).Dispose();
            }
          }
        }
        _IsDisposed = true;
      }
      #endregion


      /// <summary>
      /// Synchronous round trip: the call is written and flushed, then this thread blocks until a
      /// reply is read. Calls on one Client must not overlap across threads, because each recv_
      /// takes the next message on iprot as its own reply without checking its name or sequence ID.
      /// </summary>
      public long Session_New() {
        send_Session_New();
        return recv_Session_New();
      }

      public void send_Session_New() {
        // The header carries the method name, message type Call and seqid_. The server's Processor
        // looks the name up in its dispatch table, so it must match the registered key character
        // for character.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_New", Thrift.Protocol.TMessageType.Call, seqid_));
        Session_New_args args = new Session_New_args();
        // Session_New takes no arguments, so the message body is only an empty struct: header and
        // stop marker.
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // Pushes the buffered message onto the wire. Without it, a buffering transport could hold
        // the call back while recv_Session_New waits for a reply that never comes.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Turns the next message into a result. An Exception message becomes a thrown
      /// TApplicationException; a Reply whose struct carries field 0 returns the handle; a Reply
      /// without it throws MissingResult. For example, a server answering with an empty result
      /// struct makes this throw "Session_New failed: unknown result".
      /// </summary>
      public long recv_Session_New() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          // The message is closed before throwing, so the protocol is left at a message boundary
          // if the Client is used again.
          iprot_.ReadMessageEnd();
          throw x;
        }
        Session_New_result result = new Session_New_result();
        // The result's Read accepts fields in any order and skips unknown ones, so only the
        // presence of field 0 with type I64 matters here.
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // The flag, not the value, decides: a handle of 0 read from field 0 still counts as a
        // result.
        if (result.__isset.success) {
          return result.Success;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "Session_New failed: unknown result");
      }

      /// <summary>
      /// Same pattern as Session_New, with the handle sent as field 1 of the args. The returned
      /// Version is the object the result struct built while reading field 0.
      /// </summary>
      public Version Session_GetApiVersion(long sessionHandle) {
        send_Session_GetApiVersion(sessionHandle);
        return recv_Session_GetApiVersion();
      }

      public void send_Session_GetApiVersion(long sessionHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_GetApiVersion", Thrift.Protocol.TMessageType.Call, seqid_));
        Session_GetApiVersion_args args = new Session_GetApiVersion_args();
        // Assigning through the property raises __isset.sessionHandle, which the args Write needs.
        // An unflagged handle would not be written, and the server side would see the default 0.
        args.SessionHandle = sessionHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Checks success before InvalidHandle, so a reply that held both would return the Version.
      /// The server's result Write sends at most one of them.
      /// </summary>
      public Version recv_Session_GetApiVersion() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Session_GetApiVersion_result result = new Session_GetApiVersion_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          // The exception object deserialised from field 1 is thrown as is, so callers catch
          // InvalidHandleException itself rather than a TApplicationException.
          throw result.InvalidHandle;
        }
        // Also reached when the server's implementation returned a null Version. The result Write
        // skips a null Success, so the reply is empty and the client ends here.
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "Session_GetApiVersion failed: unknown result");
      }

      /// <summary>
      /// Round trip returning an int. The result tracks success by its flag, so a version number of
      /// 0 from the server is returned normally rather than treated as absent.
      /// </summary>
      public int Session_GetThriftLayerVersion(long sessionHandle) {
        send_Session_GetThriftLayerVersion(sessionHandle);
        return recv_Session_GetThriftLayerVersion();
      }

      public void send_Session_GetThriftLayerVersion(long sessionHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_GetThriftLayerVersion", Thrift.Protocol.TMessageType.Call, seqid_));
        Session_GetThriftLayerVersion_args args = new Session_GetThriftLayerVersion_args();
        args.SessionHandle = sessionHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Same decision order as recv_Session_GetApiVersion; only the type of field 0 differs, I32
      /// instead of a struct.
      /// </summary>
      public int recv_Session_GetThriftLayerVersion() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Session_GetThriftLayerVersion_result result = new Session_GetThriftLayerVersion_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "Session_GetThriftLayerVersion failed: unknown result");
      }

      /// <summary>
      /// Round trip for the store-control call of a session, returning a long. Errors from the
      /// transport or protocol surface unwrapped from the send_ or recv_ step, not as
      /// TApplicationException.
      /// </summary>
      public long Session_RetrieveStoreControl(long sessionHandle) {
        send_Session_RetrieveStoreControl(sessionHandle);
        return recv_Session_RetrieveStoreControl();
      }

      public void send_Session_RetrieveStoreControl(long sessionHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_RetrieveStoreControl", Thrift.Protocol.TMessageType.Call, seqid_));
        Session_RetrieveStoreControl_args args = new Session_RetrieveStoreControl_args();
        args.SessionHandle = sessionHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Field 0 must arrive as I64 and field 1 as a struct. Any other type or ID is skipped by the
      /// result's Read, so a reply made only of such fields falls through to MissingResult.
      /// </summary>
      public long recv_Session_RetrieveStoreControl() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Session_RetrieveStoreControl_result result = new Session_RetrieveStoreControl_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "Session_RetrieveStoreControl failed: unknown result");
      }

      /// <summary>
      /// Measurement-control round trip with the same shape as the store-control pair. Only the
      /// method name in the header and the args and result types differ.
      /// </summary>
      public long Session_RetrieveMeasurementControl(long sessionHandle) {
        send_Session_RetrieveMeasurementControl(sessionHandle);
        return recv_Session_RetrieveMeasurementControl();
      }

      public void send_Session_RetrieveMeasurementControl(long sessionHandle) {
        // If this name matched no key in the server's table, the call would not fail here. The
        // Processor would answer with an UnknownMethod Exception message, which recv_ then throws
        // as a TApplicationException.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_RetrieveMeasurementControl", Thrift.Protocol.TMessageType.Call, seqid_));
        Session_RetrieveMeasurementControl_args args = new Session_RetrieveMeasurementControl_args();
        args.SessionHandle = sessionHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Returns the long from field 0 when its flag is up. Otherwise it throws the received
      /// InvalidHandleException if field 1 arrived, else MissingResult.
      /// </summary>
      public long recv_Session_RetrieveMeasurementControl() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Session_RetrieveMeasurementControl_result result = new Session_RetrieveMeasurementControl_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "Session_RetrieveMeasurementControl failed: unknown result");
      }

      /// <summary>
      /// System-control round trip. Like every handle call, it sends the handle without checking
      /// it. An unknown handle is detected only on the server, and comes back as
      /// InvalidHandleException if the implementation throws one.
      /// </summary>
      public long Session_RetrieveSystemControl(long sessionHandle) {
        send_Session_RetrieveSystemControl(sessionHandle);
        return recv_Session_RetrieveSystemControl();
      }

      public void send_Session_RetrieveSystemControl(long sessionHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_RetrieveSystemControl", Thrift.Protocol.TMessageType.Call, seqid_));
        Session_RetrieveSystemControl_args args = new Session_RetrieveSystemControl_args();
        args.SessionHandle = sessionHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Blocks in ReadMessageBegin until the server answers. A closed connection surfaces here as
      /// whatever exception the protocol or transport throws, not as a TApplicationException.
      /// </summary>
      public long recv_Session_RetrieveSystemControl() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Session_RetrieveSystemControl_result result = new Session_RetrieveSystemControl_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "Session_RetrieveSystemControl failed: unknown result");
      }

      /// <summary>
      /// Sends the handle and a timeout in seconds as an int. The client passes any value on, 0 and
      /// negatives included, and leaves their meaning to the implementation on the server.
      /// </summary>
      public void Session_SetTimeout(long sessionHandle, int timeoutInSeconds) {
        send_Session_SetTimeout(sessionHandle, timeoutInSeconds);
        recv_Session_SetTimeout();
      }

      public void send_Session_SetTimeout(long sessionHandle, int timeoutInSeconds) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_SetTimeout", Thrift.Protocol.TMessageType.Call, seqid_));
        Session_SetTimeout_args args = new Session_SetTimeout_args();
        args.SessionHandle = sessionHandle;
        // Sets field 2 and its flag. Without this, the args Write would omit the field and the
        // server would read 0 seconds.
        args.TimeoutInSeconds = timeoutInSeconds;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// There is no success field, so a plain reply just returns. Only an InvalidHandle in field 1
      /// or an Exception message turns into a throw, and there is no MissingResult case.
      /// </summary>
      public void recv_Session_SetTimeout() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Session_SetTimeout_result result = new Session_SetTimeout_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        return;
      }

      /// <summary>
      /// Sends the release call and waits for its empty reply, which is handled the same way as in
      /// Session_SetTimeout.
      /// </summary>
      public void Session_Release(long sessionHandle) {
        send_Session_Release(sessionHandle);
        recv_Session_Release();
      }

      public void send_Session_Release(long sessionHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_Release", Thrift.Protocol.TMessageType.Call, seqid_));
        Session_Release_args args = new Session_Release_args();
        args.SessionHandle = sessionHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// The server's handler writes its reply only after the implementation has returned.
      /// Returning here without a throw therefore means the release was carried out on the server
      /// side.
      /// </summary>
      public void recv_Session_Release() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Session_Release_result result = new Session_Release_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        return;
      }
    }

    public partial class Processor : Thrift.TProcessor {
      /// <summary>
      /// Fills the dispatch table once per Processor. Each wire method name maps to the handler
      /// that reads that call's args, invokes the matching ISync method on iface and writes the
      /// reply. The keys must equal the names the Client writes into its call headers.
      /// </summary>
      public Processor(ISync iface) {
        iface_ = iface;
        processMap_["Session_New"] = Session_New_Process;
        processMap_["Session_GetApiVersion"] = Session_GetApiVersion_Process;
        processMap_["Session_GetThriftLayerVersion"] = Session_GetThriftLayerVersion_Process;
        processMap_["Session_RetrieveStoreControl"] = Session_RetrieveStoreControl_Process;
        processMap_["Session_RetrieveMeasurementControl"] = Session_RetrieveMeasurementControl_Process;
        processMap_["Session_RetrieveSystemControl"] = Session_RetrieveSystemControl_Process;
        processMap_["Session_SetTimeout"] = Session_SetTimeout_Process;
        processMap_["Session_Release"] = Session_Release_Process;
      }

      /// <summary>
      /// Common handler signature: the caller's sequence ID, which is echoed into the reply header,
      /// and the two protocols. When a handler runs, Process has already read the message header,
      /// so the handler starts at the args struct.
      /// </summary>
      protected delegate void ProcessFunction(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot);
      private ISync iface_;
      /// <summary>
      /// Protected and mutable, so a subclass can add or replace entries after construction;
      /// Process looks the name up again for every message.
      /// </summary>
      protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

      /// <summary>
      /// Reads and answers one message per call. It returns false only when an IOException escapes
      /// reading, dispatch or writing, and true otherwise. Any other exception, including one
      /// rethrown by a handler, propagates out of Process to its caller.
      /// </summary>
      public bool Process(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        try {
          Thrift.Protocol.TMessage msg = iprot.ReadMessageBegin();
          ProcessFunction fn;
          // TryGetValue leaves fn null for an unregistered name, which selects the error path
          // below.
          processMap_.TryGetValue(msg.Name, out fn);
          if (fn == null) {
            // The unread arguments are skipped as one struct and the message is closed, so the
            // input sits on the next message before the error reply is written.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, Thrift.Protocol.TType.Struct);
            iprot.ReadMessageEnd();
            // For a call named Session_Foo, the client gets an Exception message named Session_Foo
            // with its own sequence ID, carrying type UnknownMethod and the text "Invalid method
            // name: 'Session_Foo'".
            Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '" + msg.Name + "'");
            oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(msg.Name, Thrift.Protocol.TMessageType.Exception, msg.SeqID));
            x.Write(oprot);
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
            // Counts as handled: the call was answered and the input is positioned at the next
            // message.
            return true;
          }
          // The handler reads the rest of the message and writes and flushes the whole reply
          // before control returns here.
          fn(msg.SeqID, iprot, oprot);
        } catch (System.IO.IOException) {
          return false;
        }
        return true;
      }

      /// <summary>
      /// All eight handlers follow this pattern: read the args and end the input message first,
      /// then call the implementation, then write one reply and flush. Session_New declares no
      /// exception, so any failure of iface_.Session_New goes down the internal-error path.
      /// </summary>
      public void Session_New_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        Session_New_args args = new Session_New_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Session_New_result result = new Session_New_result();
        try {
          result.Success = iface_.Session_New();
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_New", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          // Any other exception is written in full to standard error. The client receives only
          // InternalError with the fixed text " Internal error." and none of the exception's own
          // details.
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_New", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        // The reply path and the error path both end here, so whichever message was begun in the
        // try or the catch is closed and flushed.
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Adds the declared-exception case. An InvalidHandleException from the implementation is not
      /// treated as an error: it is stored in result field 1 and sent as an ordinary Reply, which
      /// the client's recv_ then rethrows.
      /// </summary>
      public void Session_GetApiVersion_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        Session_GetApiVersion_args args = new Session_GetApiVersion_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Session_GetApiVersion_result result = new Session_GetApiVersion_result();
        try {
          try {
            result.Success = iface_.Session_GetApiVersion(args.SessionHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          // The reply header echoes the incoming seqid, so the reply carries the same sequence ID
          // as the call it answers.
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_GetApiVersion", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_GetApiVersion", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Same shape as the GetApiVersion handler. The int result is sent by flag, so a 0 returned
      /// by the implementation reaches the client as a real value.
      /// </summary>
      public void Session_GetThriftLayerVersion_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        Session_GetThriftLayerVersion_args args = new Session_GetThriftLayerVersion_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Session_GetThriftLayerVersion_result result = new Session_GetThriftLayerVersion_result();
        try {
          try {
            result.Success = iface_.Session_GetThriftLayerVersion(args.SessionHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_GetThriftLayerVersion", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_GetThriftLayerVersion", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Store-control handler. The long returned by the implementation goes into field 0
      /// unchanged; the handler makes no check of its own on the handle or the result.
      /// </summary>
      public void Session_RetrieveStoreControl_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        Session_RetrieveStoreControl_args args = new Session_RetrieveStoreControl_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Session_RetrieveStoreControl_result result = new Session_RetrieveStoreControl_result();
        try {
          try {
            result.Success = iface_.Session_RetrieveStoreControl(args.SessionHandle);
          } catch (InvalidHandleException invalidHandle) {
            // Success stays unset on this path, so the result's else-if writes only field 1.
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_RetrieveStoreControl", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_RetrieveStoreControl", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Measurement-control handler. It differs from the store-control one only in the ISync
      /// method it calls and the message name it writes back.
      /// </summary>
      public void Session_RetrieveMeasurementControl_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        Session_RetrieveMeasurementControl_args args = new Session_RetrieveMeasurementControl_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Session_RetrieveMeasurementControl_result result = new Session_RetrieveMeasurementControl_result();
        try {
          try {
            result.Success = iface_.Session_RetrieveMeasurementControl(args.SessionHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_RetrieveMeasurementControl", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_RetrieveMeasurementControl", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// System-control handler with the same shape: handle errors go back through result field 1,
      /// and all other failures as InternalError.
      /// </summary>
      public void Session_RetrieveSystemControl_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        Session_RetrieveSystemControl_args args = new Session_RetrieveSystemControl_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Session_RetrieveSystemControl_result result = new Session_RetrieveSystemControl_result();
        try {
          try {
            result.Success = iface_.Session_RetrieveSystemControl(args.SessionHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_RetrieveSystemControl", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_RetrieveSystemControl", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Void call: the result starts with no field set. When the implementation returns normally,
      /// an empty result struct is sent and the client's call returns.
      /// </summary>
      public void Session_SetTimeout_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        Session_SetTimeout_args args = new Session_SetTimeout_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Session_SetTimeout_result result = new Session_SetTimeout_result();
        try {
          try {
            // Both arguments are passed on as read, so an args struct lacking field 2 hands the
            // implementation a timeout of 0.
            iface_.Session_SetTimeout(args.SessionHandle, args.TimeoutInSeconds);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          // Written whether the call returned or threw InvalidHandleException; the two outcomes
          // differ only in whether field 1 is set.
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_SetTimeout", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_SetTimeout", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Release handler, shaped like the SetTimeout one: an empty reply means the implementation
      /// returned, and field 1 means it threw InvalidHandleException.
      /// </summary>
      public void Session_Release_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        Session_Release_args args = new Session_Release_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Session_Release_result result = new Session_Release_result();
        try {
          try {
            iface_.Session_Release(args.SessionHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_Release", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Session_Release", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }
    }

    /// <summary>
    /// Argument struct without fields. Its Read still walks the whole struct and skips every field
    /// it finds, so a caller that sends extra fields is read without error.
    /// </summary>
    [Serializable]
    public class Session_New_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {

      public Session_New_args() {
      }

      public void Read(Thrift.Protocol.TProtocol iprot) {
        // Every Read and Write in these structs brackets its work with IncrementRecursionDepth
        // and, in a finally block, DecrementRecursionDepth. The protocol's nesting count is
        // therefore restored even when reading throws.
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_New_args");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Nothing but the stop marker goes between struct begin and end.
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Reply struct of Session_New. The handle sits in field 0 and counts as present only through
    /// __isset.success, because any long, 0 included, could be a value the server sent.
    /// </summary>
    [Serializable]
    public class Session_New_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _success;

      public long Success {
        get {
          return _success;
        }
        set {
          __isset.success = true;
          this._success = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool success;
      }

      public Session_New_result() {
      }

      /// <summary>
      /// Fields may arrive in any order. A repeated field 0 overwrites the earlier value, since the
      /// setter just assigns.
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
            // Field 0 is the return-value slot in each result struct of this service; declared
            // exceptions use IDs from 1.
            switch (field.ID) {
              case 0:
                if (field.Type == Thrift.Protocol.TType.I64) {
                  Success = iprot.ReadI64();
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_New_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // A result whose Success was never assigned writes an empty struct, which
          // recv_Session_New turns into MissingResult.
          if (__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(Success);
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
    /// The args structs of the handle calls put the handle in field 1 as I64. Read and Write must
    /// agree on both the ID and the type, or the handle is skipped on reading and the
    /// implementation receives 0.
    /// </summary>
    [Serializable]
    public class Session_GetApiVersion_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;

      public long SessionHandle {
        get {
          return _sessionHandle;
        }
        set {
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
      }

      public Session_GetApiVersion_args() {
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_GetApiVersion_args");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Only a flagged handle is written. The Client's send_ methods always assign the handle
          // through the property, so calls made through the Client carry it.
          if (__isset.sessionHandle) {
            field.Name = "sessionHandle";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(SessionHandle);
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
    /// Result of GetApiVersion: a Version struct in field 0 or an InvalidHandleException in field
    /// 1. Both are reference types, so Write needs the flag and a non-null object for either one.
    /// </summary>
    [Serializable]
    public class Session_GetApiVersion_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private Version _success;
      private InvalidHandleException _invalidHandle;

      /// <summary>
      /// Assigning null still raises the flag. Write then sends no field 0, and if InvalidHandle is
      /// unset too, the client ends in MissingResult.
      /// </summary>
      public Version Success {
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

      public Session_GetApiVersion_result() {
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
                  // A fresh Version is created and assigned, which raises the flag, and then fills
                  // itself from the same stream.
                  Success = new Version();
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_GetApiVersion_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Else-if: at most one field is written, with Success taking precedence, so a result
          // holding both sends only the Version.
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
    /// Handle-only args for the Thrift-layer version call, laid out like those of the other handle
    /// calls.
    /// </summary>
    [Serializable]
    public class Session_GetThriftLayerVersion_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;

      public long SessionHandle {
        get {
          return _sessionHandle;
        }
        set {
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
      }

      public Session_GetThriftLayerVersion_args() {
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_GetThriftLayerVersion_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Result of GetThriftLayerVersion: an int in field 0, guarded by its flag alone, or an
    /// InvalidHandleException in field 1.
    /// </summary>
    [Serializable]
    public class Session_GetThriftLayerVersion_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private int _success;
      private InvalidHandleException _invalidHandle;

      public int Success {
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

      public Session_GetThriftLayerVersion_result() {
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
                // Only I32 is accepted for field 0. A value sent as another integer type is
                // skipped, the flag stays down and the client call ends in MissingResult.
                if (field.Type == Thrift.Protocol.TType.I32) {
                  Success = iprot.ReadI32();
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_GetThriftLayerVersion_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // An int cannot be null, so a raised flag writes the value even when it is 0, and the
          // client reads it back as 0.
          if (__isset.success) {
            field.Name = "Success";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 0;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(Success);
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

    [Serializable]
    public class Session_RetrieveStoreControl_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;

      public long SessionHandle {
        get {
          return _sessionHandle;
        }
        set {
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
      }

      public Session_RetrieveStoreControl_args() {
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
            // Any ID other than 1 is skipped, so extra arguments from a peer are ignored rather
            // than rejected.
            switch (field.ID) {
              case 1:
                if (field.Type == Thrift.Protocol.TType.I64) {
                  SessionHandle = iprot.ReadI64();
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_RetrieveStoreControl_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Result of RetrieveStoreControl: a long in field 0 or the handle exception in field 1. The
    /// two flags are independent, and Read raises both if both fields arrive.
    /// </summary>
    [Serializable]
    public class Session_RetrieveStoreControl_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public Session_RetrieveStoreControl_result() {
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_RetrieveStoreControl_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Success is a value type and is guarded by its flag only, while InvalidHandle also
          // needs a non-null object.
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
    /// Handle-only args for the measurement-control call, with the handle in field 1 as I64.
    /// </summary>
    [Serializable]
    public class Session_RetrieveMeasurementControl_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;

      public long SessionHandle {
        get {
          return _sessionHandle;
        }
        set {
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
      }

      public Session_RetrieveMeasurementControl_args() {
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_RetrieveMeasurementControl_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Result of RetrieveMeasurementControl, laid out like the store-control result: a long in
    /// field 0 and the exception struct in field 1.
    /// </summary>
    [Serializable]
    public class Session_RetrieveMeasurementControl_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public Session_RetrieveMeasurementControl_result() {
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
                // A type mismatch on field 0 skips the value and leaves __isset.success down.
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_RetrieveMeasurementControl_result");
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
    /// Handle-only args for the system-control call.
    /// </summary>
    [Serializable]
    public class Session_RetrieveSystemControl_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;

      public long SessionHandle {
        get {
          return _sessionHandle;
        }
        set {
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
      }

      public Session_RetrieveSystemControl_args() {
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_RetrieveSystemControl_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Result of RetrieveSystemControl, with the same layout as the other two Retrieve results.
    /// </summary>
    [Serializable]
    public class Session_RetrieveSystemControl_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public Session_RetrieveSystemControl_result() {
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_RetrieveSystemControl_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Assigning Success any value, 0 included, is what puts field 0 on the wire.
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
    /// Args of SetTimeout: the handle as I64 field 1 and the timeout as I32 field 2. Each has its
    /// own flag, so either may be absent from the wire and then reads as 0.
    /// </summary>
    [Serializable]
    public class Session_SetTimeout_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private int _timeoutInSeconds;

      public long SessionHandle {
        get {
          return _sessionHandle;
        }
        set {
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      public int TimeoutInSeconds {
        get {
          return _timeoutInSeconds;
        }
        set {
          __isset.timeoutInSeconds = true;
          this._timeoutInSeconds = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool timeoutInSeconds;
      }

      public Session_SetTimeout_args() {
      }

      /// <summary>
      /// Reads the two arguments independently, so a call that carries only one of them leaves the
      /// other at 0 with its flag down.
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
                // The timeout must arrive as I32. Another type is skipped, and the handler passes
                // 0 seconds on.
                if (field.Type == Thrift.Protocol.TType.I32) {
                  TimeoutInSeconds = iprot.ReadI32();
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_SetTimeout_args");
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
          // Written after the handle so fields go out in ID order; each field is guarded by its
          // flag alone.
          if (__isset.timeoutInSeconds) {
            field.Name = "timeoutInSeconds";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(TimeoutInSeconds);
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
    /// Result of a void call: only the declared exception as field 1, and no field 0.
    /// </summary>
    [Serializable]
    public class Session_SetTimeout_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public Session_SetTimeout_result() {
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_SetTimeout_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // On success only the stop marker is written, since InvalidHandle is then null and
          // unflagged.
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
    /// Handle-only args for the release call, with the handle in field 1 as I64.
    /// </summary>
    [Serializable]
    public class Session_Release_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;

      public long SessionHandle {
        get {
          return _sessionHandle;
        }
        set {
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
      }

      public Session_Release_args() {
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_Release_args");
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
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

    }

    /// <summary>
    /// Result of Release, shaped like the SetTimeout result: empty on success, exception in field 1
    /// on failure.
    /// </summary>
    [Serializable]
    public class Session_Release_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public Session_Release_result() {
      }

      /// <summary>
      /// Only ID 1 with struct type is taken and everything else is skipped, so a stray field 0
      /// from a peer does not make the release look failed.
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
                  // Reading field 1 is what makes recv_Session_Release throw. An empty reply
                  // leaves the flag down and the call returns.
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Session_Release_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Needs both the flag and a non-null object. A null assigned through the property raises
          // the flag but still writes nothing.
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
  }
}
