// Generated Thrift code of the remote API that the first commit lacks, written in the pattern
// of the generated files beside it.
#pragma warning disable 1591

using System;
using System.Collections.Generic;

namespace Thrift.Rpc
{
  public partial class EventService {
    /// <summary>
    /// Synchronous contract that Processor dispatches incoming calls to and that Client fulfils by
    /// making the remote call.
    /// </summary>
    public interface ISync {
      /// <summary>
      /// The next event of the session's queue (pushed by the subscriptions' callbacks), waiting
      /// at most the queue's wait timeout; an Event whose Sender is HandleConstants.InvalidHandle
      /// when none came.
      /// </summary>
      Event Event_GetNext(long sessionHandle);
    }

    /// <summary>
    /// Adds no members to ISync; it is the interface Client implements.
    /// </summary>
    public interface Iface : ISync {
    }

    public partial class Client : IDisposable, Iface, ISync {
      /// <summary>
      /// Uses the same protocol object for reading replies and writing calls.
      /// </summary>
      public Client(Thrift.Protocol.TProtocol prot)
        : this(prot, prot) {}

      public Client(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        iprot_ = iprot;
        oprot_ = oprot;
      }

      protected Thrift.Protocol.TProtocol iprot_;
      protected Thrift.Protocol.TProtocol oprot_;
      /// <summary>
      /// Written into the header of each outgoing call message.
      /// </summary>
      protected int seqid_;

      public Thrift.Protocol.TProtocol InputProtocol {
        get { return iprot_; }
      }

      public Thrift.Protocol.TProtocol OutputProtocol {
        get { return oprot_; }
      }

      #region " IDisposable Support "
      private bool _IsDisposed;

      // IDisposable
      public void Dispose() { Dispose(true); }

      /// <summary>
      /// On the first call with disposing true, both protocols are disposed; because the flag below
      /// is set either way, any later call does nothing.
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
        // Set even when disposing is false, so a later Dispose(true) will not dispose the
        // protocols.
        _IsDisposed = true;
      }
      #endregion


      /// <summary>
      /// Blocking round trip: the call is written and flushed, then the next message on the input
      /// protocol is read as its reply, so calls on one Client must not overlap.
      /// </summary>
      public Event Event_GetNext(long sessionHandle) {
        send_Event_GetNext(sessionHandle);
        return recv_Event_GetNext();
      }

      public void send_Event_GetNext(long sessionHandle) {
        // The name in the header must equal the key Processor registers, or the server answers
        // with an UnknownMethod exception.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Event_GetNext", Thrift.Protocol.TMessageType.Call, seqid_));
        Event_GetNext_args args = new Event_GetNext_args();
        args.SessionHandle = sessionHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // Flushing pushes any buffered call bytes to the server before recv_Event_GetNext blocks
        // waiting for the reply.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Ends in one of three ways: the returned Event, a thrown InvalidHandleException declared by
      /// the service, or a thrown TApplicationException.
      /// </summary>
      public Event recv_Event_GetNext() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        // An Exception-type message carries a TApplicationException, such as the UnknownMethod or
        // InternalError ones the Processor sends; it is read whole, including the message end,
        // before being thrown.
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Event_GetNext_result result = new Event_GetNext_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Success is checked before InvalidHandle, so the value is returned whenever the reply
        // carried field 0.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        // Reached when the reply struct had neither field, for example when the server's
        // implementation returned null.
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "Event_GetNext failed: unknown result");
      }
    }

    public partial class Processor : Thrift.TProcessor {
      /// <summary>
      /// Registering the handler under "Event_GetNext" is what lets Process route messages of that
      /// name to it.
      /// </summary>
      public Processor(ISync iface) {
        iface_ = iface;
        processMap_["Event_GetNext"] = Event_GetNext_Process;
      }

      protected delegate void ProcessFunction(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot);
      private ISync iface_;
      protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

      /// <summary>
      /// Handles exactly one message per call. It returns false only when an IOException shows the
      /// connection is unusable, and true after a reply or an error reply has been written.
      /// </summary>
      public bool Process(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        try {
          Thrift.Protocol.TMessage msg = iprot.ReadMessageBegin();
          ProcessFunction fn;
          processMap_.TryGetValue(msg.Name, out fn);
          if (fn == null) {
            // The unknown call's arguments are skipped as one struct and its message end is read,
            // so the input stays aligned for the next message; the error reply reuses the caller's
            // sequence id.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, Thrift.Protocol.TType.Struct);
            iprot.ReadMessageEnd();
            Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '" + msg.Name + "'");
            oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(msg.Name, Thrift.Protocol.TMessageType.Exception, msg.SeqID));
            x.Write(oprot);
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
            return true;
          }
          fn(msg.SeqID, iprot, oprot);
        } catch (System.IO.IOException) {
          return false;
        }
        return true;
      }

      /// <summary>
      /// Reads the arguments, calls the ISync implementation, and writes either a Reply carrying
      /// the result struct or an Exception message under the same sequence id.
      /// </summary>
      public void Event_GetNext_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        Event_GetNext_args args = new Event_GetNext_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Event_GetNext_result result = new Event_GetNext_result();
        try {
          try {
            result.Success = iface_.Event_GetNext(args.SessionHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Event_GetNext", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          // Transport failures are rethrown and not answered, since the connection that would
          // carry an error reply has itself failed.
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Event_GetNext", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        // Both the Reply path and the InternalError path reach here, so each written message
        // begins and ends exactly once.
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }
    }

    /// <summary>
    /// Argument struct of the call; its only field, sessionHandle, has field id 1 and type I64.
    /// </summary>
    [Serializable]
    public class Event_GetNext_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;

      public long SessionHandle {
        get {
          return _sessionHandle;
        }
        set {
          // The setter marks the field as set; Write emits it only when set, so an instance whose
          // SessionHandle was never assigned sends no field and the reader keeps its default of 0.
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      /// <summary>
      /// Per-field flags recording which fields were assigned or read.
      /// </summary>
      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
      }

      public Event_GetNext_args() {
      }

      /// <summary>
      /// Reads fields until Stop; a field with an unknown id or an unexpected type is skipped
      /// instead of failing, so extra fields from the peer are tolerated.
      /// </summary>
      public void Read(Thrift.Protocol.TProtocol iprot) {
        // Raises the protocol's nesting depth for the duration of the read; the finally block
        // lowers it again even if reading throws.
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Event_GetNext_args");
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
    /// Reply struct holding either the Event as field 0 or the declared InvalidHandleException as
    /// field 1.
    /// </summary>
    [Serializable]
    public class Event_GetNext_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private Event _success;
      private InvalidHandleException _invalidHandle;

      public Event Success {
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

      public Event_GetNext_result() {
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
                  // The nested Event reads its own struct from the same protocol, inside this
                  // struct's recursion depth.
                  Success = new Event();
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Event_GetNext_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // At most one field is written, with Success preferred. A null Success writes neither
          // field even when its flag is set: an implementation returning null yields an empty
          // struct, and the client then throws MissingResult.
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
  }
}
