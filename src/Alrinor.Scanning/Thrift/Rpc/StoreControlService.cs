// Generated Thrift code of the remote API that the first commit lacks, written in the pattern
// of the generated files beside it.
#pragma warning disable 1591

using System;
using System.Collections.Generic;

namespace Thrift.Rpc
{
  public partial class StoreControlService {
    /// <summary>
    /// Synchronous contract shared by both sides of the service. Each of the three calls takes a
    /// session handle and an instance handle and returns a 64-bit value. Client implements it by
    /// writing a request and blocking on the reply. Processor dispatches each incoming request to
    /// an implementation of it.
    /// </summary>
    public interface ISync {
      long StoreControl_GetAllProjects(long sessionHandle, long instanceHandle);
      long StoreControl_OnDataChanged(long sessionHandle, long instanceHandle);
      long StoreControl_BeginTransaction(long sessionHandle, long instanceHandle);
    }

    /// <summary>
    /// Adds no members of its own; Client declares it alongside ISync, so a Client can be used
    /// wherever either interface is expected.
    /// </summary>
    public interface Iface : ISync {
    }

    public partial class Client : IDisposable, Iface, ISync {
      /// <summary>
      /// Uses one protocol object for both directions, so requests and replies travel over the same
      /// transport.
      /// </summary>
      public Client(Thrift.Protocol.TProtocol prot)
        : this(prot, prot) {}

      /// <summary>
      /// Input and output may be different protocol objects. Neither constructor opens a transport,
      /// so both must be usable before the first call.
      /// </summary>
      public Client(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        iprot_ = iprot;
        oprot_ = oprot;
      }

      protected Thrift.Protocol.TProtocol iprot_;
      protected Thrift.Protocol.TProtocol oprot_;
      /// <summary>
      /// Sequence id written into every call message header. The recv methods read the reply header
      /// but do not compare its id with this value.
      /// </summary>
      protected int seqid_;

      public Thrift.Protocol.TProtocol InputProtocol {
        get { return iprot_; }
      }

      public Thrift.Protocol.TProtocol OutputProtocol {
        get { return oprot_; }
      }

      #region " IDisposable Support "
      /// <summary>
      /// Once set, later Dispose calls skip releasing the protocols.
      /// </summary>
      private bool _IsDisposed;

      // IDisposable
      public void Dispose() { Dispose(true); }

      /// <summary>
      /// With disposing true, both protocols are released through an IDisposable cast, and a null
      /// protocol is skipped. With disposing false, the protocols are left alone but the object is
      /// still marked disposed.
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
        // Set on both paths, so after Dispose(false) a later Dispose(true) no longer releases the
        // protocols.
        _IsDisposed = true;
      }
      #endregion


      /// <summary>
      /// Blocking round trip: write and flush the request, then wait for the reply on iprot_. The
      /// recv step reads whatever message arrives next without matching its name or id. So one
      /// call's send and recv must finish before another call starts on the same client.
      /// </summary>
      public long StoreControl_GetAllProjects(long sessionHandle, long instanceHandle) {
        send_StoreControl_GetAllProjects(sessionHandle, instanceHandle);
        return recv_StoreControl_GetAllProjects();
      }

      /// <summary>
      /// The header carries the method name that the Processor uses as its dispatch key. Both
      /// handles are assigned through properties so their presence flags are set and Write emits
      /// fields 1 and 2. Flush pushes buffered bytes onto the transport so the server receives the
      /// request before this client starts waiting.
      /// </summary>
      public void send_StoreControl_GetAllProjects(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("StoreControl_GetAllProjects", Thrift.Protocol.TMessageType.Call, seqid_));
        StoreControl_GetAllProjects_args args = new StoreControl_GetAllProjects_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Decoding order: an Exception-type message first, then result field 0, then result field 1.
      /// A reply struct with neither field set is turned into a MissingResult
      /// TApplicationException.
      /// </summary>
      public long recv_StoreControl_GetAllProjects() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        // An Exception-type message carries a TApplicationException instead of a result struct,
        // such as the UnknownMethod or InternalError that Processor writes. The message end is
        // consumed before throwing so the input stays aligned for the next reply.
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        StoreControl_GetAllProjects_result result = new StoreControl_GetAllProjects_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Success is checked first, so it wins if both flags were set. The flag is only set when
        // field 0 arrived with wire type I64.
        if (result.__isset.success) {
          return result.Success;
        }
        // The exception the server's implementation threw comes back as field 1 and is rethrown
        // here to the caller.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        // Reached when the result struct held only Stop, or only fields whose ids or types did not
        // match and were skipped.
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "StoreControl_GetAllProjects failed: unknown result");
      }

      /// <summary>
      /// Same blocking round trip as StoreControl_GetAllProjects, with its own method name and args
      /// and result types.
      /// </summary>
      public long StoreControl_OnDataChanged(long sessionHandle, long instanceHandle) {
        send_StoreControl_OnDataChanged(sessionHandle, instanceHandle);
        return recv_StoreControl_OnDataChanged();
      }

      /// <summary>
      /// Writes the header under this method's name, then fields 1 and 2 of the args struct, then
      /// flushes.
      /// </summary>
      public void send_StoreControl_OnDataChanged(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("StoreControl_OnDataChanged", Thrift.Protocol.TMessageType.Call, seqid_));
        StoreControl_OnDataChanged_args args = new StoreControl_OnDataChanged_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Same decoding order: application exception, then Success, then InvalidHandle, otherwise
      /// MissingResult.
      /// </summary>
      public long recv_StoreControl_OnDataChanged() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        StoreControl_OnDataChanged_result result = new StoreControl_OnDataChanged_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "StoreControl_OnDataChanged failed: unknown result");
      }

      /// <summary>
      /// Same blocking round trip as the other two calls, under the StoreControl_BeginTransaction
      /// name.
      /// </summary>
      public long StoreControl_BeginTransaction(long sessionHandle, long instanceHandle) {
        send_StoreControl_BeginTransaction(sessionHandle, instanceHandle);
        return recv_StoreControl_BeginTransaction();
      }

      /// <summary>
      /// The method name here must match the key registered in Processor's constructor, or the
      /// server answers UnknownMethod.
      /// </summary>
      public void send_StoreControl_BeginTransaction(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("StoreControl_BeginTransaction", Thrift.Protocol.TMessageType.Call, seqid_));
        StoreControl_BeginTransaction_args args = new StoreControl_BeginTransaction_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Decodes the reply exactly as the other two recv methods do.
      /// </summary>
      public long recv_StoreControl_BeginTransaction() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        StoreControl_BeginTransaction_result result = new StoreControl_BeginTransaction_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "StoreControl_BeginTransaction failed: unknown result");
      }
    }

    public partial class Processor : Thrift.TProcessor {
      /// <summary>
      /// Registers one handler per method name. The keys must equal the names Client writes into
      /// message headers; any other name takes the UnknownMethod path in Process.
      /// </summary>
      public Processor(ISync iface) {
        iface_ = iface;
        processMap_["StoreControl_GetAllProjects"] = StoreControl_GetAllProjects_Process;
        processMap_["StoreControl_OnDataChanged"] = StoreControl_OnDataChanged_Process;
        processMap_["StoreControl_BeginTransaction"] = StoreControl_BeginTransaction_Process;
      }

      /// <summary>
      /// The caller has already read the message header, so a handler gets the request's seqid and
      /// reads only the args struct and the message end.
      /// </summary>
      protected delegate void ProcessFunction(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot);
      private ISync iface_;
      /// <summary>
      /// Name-to-handler table filled by the constructor; it is protected, so derived classes can
      /// add or replace entries.
      /// </summary>
      protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

      /// <summary>
      /// Handles exactly one incoming message: read the header, look up the handler by name, and
      /// let the handler read the args and write the reply. Returns false only when a
      /// System.IO.IOException escapes. Other exceptions, including those rethrown by handlers,
      /// propagate to the caller.
      /// </summary>
      public bool Process(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        try {
          Thrift.Protocol.TMessage msg = iprot.ReadMessageBegin();
          ProcessFunction fn;
          processMap_.TryGetValue(msg.Name, out fn);
          // Unknown name: the args are skipped as a generic struct so the input stays aligned.
          // Then an UnknownMethod exception message echoing the caller's name and seqid is written
          // and flushed. True is returned because the stream is still positioned at the next
          // message.
          if (fn == null) {
            Thrift.Protocol.TProtocolUtil.Skip(iprot, Thrift.Protocol.TType.Struct);
            iprot.ReadMessageEnd();
            Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '" + msg.Name + "'");
            oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(msg.Name, Thrift.Protocol.TMessageType.Exception, msg.SeqID));
            x.Write(oprot);
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
            return true;
          }
          // The handler writes and flushes its own reply.
          fn(msg.SeqID, iprot, oprot);
        } catch (System.IO.IOException) {
          return false;
        }
        return true;
      }

      /// <summary>
      /// Reads the args and the message end before calling the implementation, so the request is
      /// fully consumed whatever the call does. A returned value becomes field 0. An
      /// InvalidHandleException becomes field 1 and still goes out as a normal Reply. Any other
      /// exception is logged to standard error and answered with a generic InternalError, so its
      /// details do not reach the client. A TTransportException is rethrown instead of answered.
      /// </summary>
      public void StoreControl_GetAllProjects_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        StoreControl_GetAllProjects_args args = new StoreControl_GetAllProjects_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        StoreControl_GetAllProjects_result result = new StoreControl_GetAllProjects_result();
        try {
          try {
            // Example: the implementation returns 42, the setter marks success, and result.Write
            // emits only field 0 with value 42.
            result.Success = iface_.StoreControl_GetAllProjects(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          // The reply echoes the request's seqid so the client can pair it with its call.
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("StoreControl_GetAllProjects", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("StoreControl_GetAllProjects", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        // Reached from both the Reply and the InternalError branches, so the message end and flush
        // are written once on either path.
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Same read, call, reply and error handling as StoreControl_GetAllProjects_Process,
      /// forwarding to the implementation's StoreControl_OnDataChanged.
      /// </summary>
      public void StoreControl_OnDataChanged_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        StoreControl_OnDataChanged_args args = new StoreControl_OnDataChanged_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        StoreControl_OnDataChanged_result result = new StoreControl_OnDataChanged_result();
        try {
          try {
            // Handles missing from the request arrive here as 0, because Read leaves fields it did
            // not see at their defaults.
            result.Success = iface_.StoreControl_OnDataChanged(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("StoreControl_OnDataChanged", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("StoreControl_OnDataChanged", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Same flow again, forwarding to StoreControl_BeginTransaction.
      /// </summary>
      public void StoreControl_BeginTransaction_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        StoreControl_BeginTransaction_args args = new StoreControl_BeginTransaction_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        StoreControl_BeginTransaction_result result = new StoreControl_BeginTransaction_result();
        try {
          try {
            result.Success = iface_.StoreControl_BeginTransaction(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("StoreControl_BeginTransaction", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          // The exception message reuses this method's name and seqid, so the client's recv sees
          // an Exception-type reply and throws it.
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("StoreControl_BeginTransaction", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }
    }

    /// <summary>
    /// Request struct for StoreControl_GetAllProjects: field 1 is the session handle and field 2
    /// the instance handle, both i64.
    /// </summary>
    [Serializable]
    public class StoreControl_GetAllProjects_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

      /// <summary>
      /// Assigning through the property marks the field present. Writing _sessionHandle directly
      /// would leave the flag false, and Write would omit the field.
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
      /// Presence flags that Write consults. A freshly built args object serializes as an empty
      /// struct, and the receiver then sees both handles as 0.
      /// </summary>
      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public StoreControl_GetAllProjects_args() {
      }

      /// <summary>
      /// Reads fields until Stop, in whatever order they arrive. An unknown id, or a known id with
      /// the wrong wire type, is skipped rather than rejected. The recursion depth is raised and
      /// restored in finally, so the counter stays balanced even when a read throws.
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
                // Example: field 1 arriving as I32 is skipped, leaving SessionHandle at 0 and its
                // flag false.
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
            // Called after every field, including skipped ones, so the protocol's field framing
            // stays in step.
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        } finally {
          iprot.DecrementRecursionDepth();
        }
      }

      /// <summary>
      /// Emits only the fields whose flags are set, in id order, then a Stop marker. The depth
      /// counter is balanced in finally as in Read.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("StoreControl_GetAllProjects_args");
          oprot.WriteStructBegin(struc);
          // One TField instance is reused; each block sets Name, Type and ID before
          // WriteFieldBegin, so no value carries over from the previous field.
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
    /// Reply struct for StoreControl_GetAllProjects: field 0 holds the returned i64, and field 1
    /// holds the declared exception as a nested struct.
    /// </summary>
    [Serializable]
    public class StoreControl_GetAllProjects_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      /// <summary>
      /// Assigning null through the setter still sets the flag, which is why Write also checks for
      /// null.
      /// </summary>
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

      public StoreControl_GetAllProjects_result() {
      }

      /// <summary>
      /// Same loop as the args reader, but with ids 0 and 1.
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
                // Field 1 is filled by creating a new InvalidHandleException and letting it read
                // its own struct from the stream.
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
      /// Writes at most one field, and Success takes precedence. With neither set, only Stop is
      /// written, which the client's recv turns into MissingResult.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("StoreControl_GetAllProjects_result");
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
    /// Request struct for StoreControl_OnDataChanged, with the same two i64 fields and ids as the
    /// GetAllProjects args.
    /// </summary>
    [Serializable]
    public class StoreControl_OnDataChanged_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

      /// <summary>
      /// Setter marks presence; Write emits only flagged fields.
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
      /// Both flags start false, so an args object with no handles assigned writes an empty struct.
      /// </summary>
      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public StoreControl_OnDataChanged_args() {
      }

      /// <summary>
      /// Tolerant reader: an unknown id or a wrong type is skipped, and an absent field stays 0
      /// with its flag false.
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
      /// Writes field 1, then field 2, each only when flagged, then Stop.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("StoreControl_OnDataChanged_args");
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
    /// Reply struct for StoreControl_OnDataChanged: i64 Success as field 0, or InvalidHandle as
    /// field 1.
    /// </summary>
    [Serializable]
    public class StoreControl_OnDataChanged_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      /// <summary>
      /// Even a null assignment sets the flag; Write guards against that case.
      /// </summary>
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

      public StoreControl_OnDataChanged_result() {
      }

      /// <summary>
      /// Reads ids 0 and 1; any other id or wrong type is skipped.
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
                // The nested exception struct reads itself from the same protocol, inside this
                // struct's recursion-depth bracket.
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
      /// Success takes precedence over InvalidHandle; if neither is set, the client sees
      /// MissingResult.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("StoreControl_OnDataChanged_result");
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
    /// Request struct for StoreControl_BeginTransaction, with the same field ids and types as the
    /// other two args structs.
    /// </summary>
    [Serializable]
    public class StoreControl_BeginTransaction_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;

      /// <summary>
      /// Setter marks presence so the handle is serialized.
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
      /// Flags decide which of fields 1 and 2 Write emits.
      /// </summary>
      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public StoreControl_BeginTransaction_args() {
      }

      /// <summary>
      /// Same tolerant read loop as the other args structs.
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
      /// Writes the flagged handles in id order, then Stop.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("StoreControl_BeginTransaction_args");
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
    /// Reply struct for StoreControl_BeginTransaction: Success as field 0, or InvalidHandle as
    /// field 1.
    /// </summary>
    [Serializable]
    public class StoreControl_BeginTransaction_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      /// <summary>
      /// Setting null still marks the flag; Write skips a null value.
      /// </summary>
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

      public StoreControl_BeginTransaction_result() {
      }

      /// <summary>
      /// Reads ids 0 and 1 and skips anything else, restoring the recursion depth in finally.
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
                // A non-struct field 1 is skipped, leaving InvalidHandle null and its flag false.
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
      /// At most one field is written; an empty result makes the client's recv throw MissingResult.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try {
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("StoreControl_BeginTransaction_result");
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
  }
}
