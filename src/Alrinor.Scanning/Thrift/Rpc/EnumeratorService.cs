// Generated Thrift code of the remote API that the first commit lacks, written in the pattern
// of the generated files beside it.
#pragma warning disable 1591

using System;
using System.Collections.Generic;

namespace Thrift.Rpc
{
  public partial class EnumeratorService {
    /// <summary>
    /// The three remote operations on a string enumerator, each naming it by a session handle plus
    /// an instance handle. The Processor forwards incoming calls to an implementation of this
    /// interface, and the Client implements it by sending the calls over a protocol.
    /// </summary>
    public interface ISync {
      void StringEnumerator_Release(long sessionHandle, long instanceHandle);
      string StringEnumerator_Current(long sessionHandle, long instanceHandle);
      bool StringEnumerator_MoveNext(long sessionHandle, long instanceHandle);
    }

    /// <summary>
    /// Adds no members. Client implements it, so code typed against either Iface or ISync can be
    /// handed a Client.
    /// </summary>
    public interface Iface : ISync {
    }

    public partial class Client : IDisposable, Iface, ISync {
      /// <summary>
      /// With a single protocol, the same object both writes calls and reads replies.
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
      /// Stamped into every outgoing call header. The recv methods read the next message without
      /// comparing its sequence id or name with the call, so calls on one Client must not overlap:
      /// each send must be followed by its own recv before the next send.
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
      /// Makes later Dispose calls do nothing. The flag is set even when disposing is false, and in
      /// that case the protocols are left untouched.
      /// </summary>
      private bool _IsDisposed;

      // IDisposable
      public void Dispose() { Dispose(true); }

      /// <summary>
      /// Disposes both protocols only on the explicit path (disposing true), each after a null
      /// check.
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
      /// Blocking call: sends the request and returns only after the reply is read. A declared
      /// InvalidHandleException or a TApplicationException from the server is thrown from here.
      /// </summary>
      public void StringEnumerator_Release(long sessionHandle, long instanceHandle) {
        send_StringEnumerator_Release(sessionHandle, instanceHandle);
        recv_StringEnumerator_Release();
      }

      public void send_StringEnumerator_Release(long sessionHandle, long instanceHandle) {
        // The header carries the method name, type Call and seqid_; the Processor dispatches on
        // that name.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("StringEnumerator_Release", Thrift.Protocol.TMessageType.Call, seqid_));
        StringEnumerator_Release_args args = new StringEnumerator_Release_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        // Both handles are assigned first, which raises their flags; Write sends only flagged
        // fields, so both always reach the server from this client.
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // Flush hands the buffered request to the transport before recv starts blocking on the
        // reply.
        oprot_.Transport.Flush();
      }

      public void recv_StringEnumerator_Release() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        // An Exception-type message is a failure outside the declared API, such as an unknown
        // method or an internal error on the server. It is read as TApplicationException and
        // thrown only after the message end has been consumed, so the stream is positioned for the
        // next call.
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        StringEnumerator_Release_result result = new StringEnumerator_Release_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Release returns nothing: a result struct without fields means success, and a received
        // InvalidHandle is thrown as the declared exception.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        return;
      }

      /// <summary>
      /// Same send-then-receive sequence as Release, but the reply carries either a string or the
      /// declared exception.
      /// </summary>
      public string StringEnumerator_Current(long sessionHandle, long instanceHandle) {
        send_StringEnumerator_Current(sessionHandle, instanceHandle);
        return recv_StringEnumerator_Current();
      }

      public void send_StringEnumerator_Current(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("StringEnumerator_Current", Thrift.Protocol.TMessageType.Call, seqid_));
        StringEnumerator_Current_args args = new StringEnumerator_Current_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public string recv_StringEnumerator_Current() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        StringEnumerator_Current_result result = new StringEnumerator_Current_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Success is checked first; the server's result Write sends at most one of the two fields.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        // Reached when the reply held neither field. For example, a server implementation
        // returning null for Current sets Success to null, which the result Write skips, so an
        // empty struct arrives and the caller gets MissingResult.
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "StringEnumerator_Current failed: unknown result");
      }

      public bool StringEnumerator_MoveNext(long sessionHandle, long instanceHandle) {
        send_StringEnumerator_MoveNext(sessionHandle, instanceHandle);
        return recv_StringEnumerator_MoveNext();
      }

      public void send_StringEnumerator_MoveNext(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("StringEnumerator_MoveNext", Thrift.Protocol.TMessageType.Call, seqid_));
        StringEnumerator_MoveNext_args args = new StringEnumerator_MoveNext_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public bool recv_StringEnumerator_MoveNext() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        StringEnumerator_MoveNext_result result = new StringEnumerator_MoveNext_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // The flag, not the value, is tested, so a false answer from MoveNext is returned normally
        // instead of falling through to MissingResult.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "StringEnumerator_MoveNext failed: unknown result");
      }
    }

    public partial class Processor : Thrift.TProcessor {
      /// <summary>
      /// Registers one handler per method name. Process dispatches on the name read from the
      /// message header, so these keys must match the names the Client writes into its call
      /// headers.
      /// </summary>
      public Processor(ISync iface) {
        iface_ = iface;
        processMap_["StringEnumerator_Release"] = StringEnumerator_Release_Process;
        processMap_["StringEnumerator_Current"] = StringEnumerator_Current_Process;
        processMap_["StringEnumerator_MoveNext"] = StringEnumerator_MoveNext_Process;
      }

      protected delegate void ProcessFunction(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot);
      private ISync iface_;
      /// <summary>
      /// Maps method names to handlers. Because it is protected, a derived Processor can add or
      /// replace entries.
      /// </summary>
      protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

      /// <summary>
      /// Handles one incoming message per call. Returns true once the message has been answered,
      /// including an unknown method, and false if an IOException interrupts the exchange; any
      /// other exception propagates to the caller.
      /// </summary>
      public bool Process(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        try {
          Thrift.Protocol.TMessage msg = iprot.ReadMessageBegin();
          ProcessFunction fn;
          // TryGetValue leaves fn null for a name with no handler, which selects the
          // unknown-method branch below.
          processMap_.TryGetValue(msg.Name, out fn);
          if (fn == null) {
            // The unknown call's argument struct is skipped whole and its message end read, so the
            // input is positioned after the message before the error reply goes out.
            Thrift.Protocol.TProtocolUtil.Skip(iprot, Thrift.Protocol.TType.Struct);
            iprot.ReadMessageEnd();
            Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '" + msg.Name + "'");
            // The error reply reuses the incoming name and sequence id, so a client reading it as
            // its reply gets a TApplicationException of type UnknownMethod.
            oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(msg.Name, Thrift.Protocol.TMessageType.Exception, msg.SeqID));
            x.Write(oprot);
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
            return true;
          }
          // The handler reads its own arguments and writes and flushes its own reply.
          fn(msg.SeqID, iprot, oprot);
        } catch (System.IO.IOException) {
          return false;
        }
        return true;
      }

      /// <summary>
      /// Reads the arguments, calls the implementation, then answers with either a Reply carrying a
      /// result struct or an Exception message carrying an internal error.
      /// </summary>
      public void StringEnumerator_Release_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        StringEnumerator_Release_args args = new StringEnumerator_Release_args();
        args.Read(iprot);
        // The whole request is consumed before the implementation runs, so a failure inside it
        // cannot leave unread argument bytes in the stream.
        iprot.ReadMessageEnd();
        StringEnumerator_Release_result result = new StringEnumerator_Release_result();
        try {
          try {
            iface_.StringEnumerator_Release(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("StringEnumerator_Release", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          // Transport failures are rethrown instead of being answered, because any reply would
          // have to go over the same failed transport.
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("StringEnumerator_Release", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        // Both paths end here, so WriteMessageEnd and Flush are called once whichever path wrote
        // its header.
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void StringEnumerator_Current_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        StringEnumerator_Current_args args = new StringEnumerator_Current_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        StringEnumerator_Current_result result = new StringEnumerator_Current_result();
        try {
          try {
            // Assigning Success sets its flag even when the returned string is null; the result's
            // Write then decides whether anything is sent.
            result.Success = iface_.StringEnumerator_Current(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("StringEnumerator_Current", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("StringEnumerator_Current", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void StringEnumerator_MoveNext_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        StringEnumerator_MoveNext_args args = new StringEnumerator_MoveNext_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        StringEnumerator_MoveNext_result result = new StringEnumerator_MoveNext_result();
        try {
          try {
            // A bool result is always a real value, so every successful MoveNext produces a
            // Success field on the wire.
            result.Success = iface_.StringEnumerator_MoveNext(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("StringEnumerator_MoveNext", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("StringEnumerator_MoveNext", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }
    }

    /// <summary>
    /// Arguments of Release: field 1 is the session handle and field 2 the instance handle, both
    /// I64. The Current and MoveNext argument structs below use the same layout.
    /// </summary>
    [Serializable]
    public class StringEnumerator_Release_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      /// <summary>
      /// Set by the property setters and by Read, which goes through them, so a handle field absent
      /// from the wire leaves its flag false and its value 0.
      /// </summary>
      public Isset __isset;
      [Serializable]
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public StringEnumerator_Release_args() {
      }

      /// <summary>
      /// A server missing either handle field still passes 0 for it to the implementation, because
      /// the handler reads the properties without checking the flags.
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("StringEnumerator_Release_args");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // A handle is written only if its flag is set; a handle of 0 assigned through the
          // property is still sent.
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
    /// Result of Release: it has only field 1 for the declared exception, since the method returns
    /// nothing.
    /// </summary>
    [Serializable]
    public class StringEnumerator_Release_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public StringEnumerator_Release_result() {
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
                  // The exception object is created and then filled from the stream like any
                  // nested struct, which raises __isset.invalidHandle.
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("StringEnumerator_Release_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // Needs both a non-null value and its flag. With neither set, only the Stop marker is
          // written, which the client reads as success.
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
    /// Arguments of Current, with the same two I64 fields and IDs as the Release arguments.
    /// </summary>
    [Serializable]
    public class StringEnumerator_Current_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public StringEnumerator_Current_args() {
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("StringEnumerator_Current_args");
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
    /// Field 0 holds the return value and field 1 the declared exception; the client's recv tests
    /// them in that order.
    /// </summary>
    [Serializable]
    public class StringEnumerator_Current_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public StringEnumerator_Current_result() {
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
              // ID 0 is the return value; a string arriving with another wire type is skipped and
              // leaves Success unset.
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("StringEnumerator_Current_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // The else-if sends at most one field, with success preferred. A null Success falls
          // through to the exception check, and if that is also unset the struct is empty.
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
    /// Arguments of MoveNext, with the same two I64 fields and IDs as the other argument structs.
    /// </summary>
    [Serializable]
    public class StringEnumerator_MoveNext_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public StringEnumerator_MoveNext_args() {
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("StringEnumerator_MoveNext_args");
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
    /// Result of MoveNext: field 0 is a bool return value and field 1 the declared exception.
    /// </summary>
    [Serializable]
    public class StringEnumerator_MoveNext_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

      public StringEnumerator_MoveNext_result() {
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
                // A bool is accepted only with the Bool wire type; anything else under ID 0 is
                // skipped and leaves the flag false.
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("StringEnumerator_MoveNext_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          // A bool has no null state, so the flag alone decides, and false is sent as a real
          // answer. When Success is flagged, any InvalidHandle that is also set is not written.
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
  }
}
