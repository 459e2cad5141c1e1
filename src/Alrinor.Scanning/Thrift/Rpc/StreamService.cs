#pragma warning disable 1591

using System;
using System.Collections.Generic;

namespace Thrift.Rpc
{
  /// <summary>
  ///   Stream service allows the decoding of media by request/response, rather
  ///   than by callback events. The client will access media streams for a given
  ///   source in the service, where a source can be file or other media. It can
  ///   be static or dynamic as long as the service could decode it and map it to
  ///   a media stream.
  ///   Example:
  ///   A client requests a media stream for a video file and the server opens the
  ///   media file and decodes it, then provides the media streams handles to the
  ///   client. The client then accesses the media stream until confirms it as
  ///   finishing or errors out. At the end, the media stream handle is released.
  /// </summary>
  public partial class StreamService {
    /// <summary>
    ///   Stream service allows the decoding of media by request/response, rather
    ///   than by callback events. The client will access media streams for a given
    ///   source in the service, where a source can be file or other media. It can
    ///   be static or dynamic as long as the service could decode it and map it to
    ///   a media stream.
    ///   Example:
    ///   A client requests a media stream for a video file and the server opens the
    ///   media file and decodes it, then provides the media streams handles to the
    ///   client. The client then accesses the media stream until confirms it as
    ///   finishing or errors out. At the end, the media stream handle is released.
    /// </summary>
    public interface ISync {
      /// <summary>
      /// Release a media stream
      /// </summary>
      void Stream_Release(long sessionHandle, long instanceHandle);

      void Stream_Write(long sessionHandle, long instanceHandle, byte[] buffer, int size);

      /// <param name="sessionHandle">A session handle from ASetup</param>
      /// <param name="instanceHandle">A stream instance handle, this indicates the type of data`</param>
      /// <param name="size">Max buffer size</param>
      byte[] Stream_Read(long sessionHandle, long instanceHandle, int size);
    }

    public class Client : IDisposable, Iface, ISync {
      public Client(Thrift.Protocol.TProtocol prot)
        : this(prot, prot) {}

      public Client(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        iprot_ = iprot;
        oprot_ = oprot;
      }

      protected Thrift.Protocol.TProtocol iprot_;
      protected Thrift.Protocol.TProtocol oprot_;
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
      /// Release a media stream
      /// </summary>
      public void Stream_Release(long sessionHandle, long instanceHandle) {
        send_Stream_Release(sessionHandle, instanceHandle);
        recv_Stream_Release();
      }

      public void send_Stream_Release(long sessionHandle, long instanceHandle) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Stream_Release", Thrift.Protocol.TMessageType.Call, seqid_));
        Stream_Release_args args = new Stream_Release_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_Stream_Release() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Stream_Release_result result = new Stream_Release_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        return;
      }

      public void Stream_Write(long sessionHandle, long instanceHandle, byte[] buffer, int size) {
        send_Stream_Write(sessionHandle, instanceHandle, buffer, size);
        recv_Stream_Write();
      }

      public void send_Stream_Write(long sessionHandle, long instanceHandle, byte[] buffer, int size) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Stream_Write", Thrift.Protocol.TMessageType.Call, seqid_));
        Stream_Write_args args = new Stream_Write_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Buffer = buffer;
        args.Size = size;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public void recv_Stream_Write() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Stream_Write_result result = new Stream_Write_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        return;
      }

      /// <summary>
      /// Async operation to prepare data buffer for one stream request
      /// </summary>
      /// 
      /// <param name="sessionHandle">A session handle from ASetup</param>
      /// 
      /// <param name="instanceHandle">A stream instance handle, this indicates the type of data`</param>
      /// 
      /// <param name="size">Max buffer size</param>
      public byte[] Stream_Read(long sessionHandle, long instanceHandle, int size) {
        send_Stream_Read(sessionHandle, instanceHandle, size);
        return recv_Stream_Read();
      }

      public void send_Stream_Read(long sessionHandle, long instanceHandle, int size) {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Stream_Read", Thrift.Protocol.TMessageType.Call, seqid_));
        Stream_Read_args args = new Stream_Read_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Size = size;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public byte[] recv_Stream_Read() {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Stream_Read_result result = new Stream_Read_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "Stream_Read failed: unknown result");
      }

    }

    public class Processor : Thrift.TProcessor {
      public Processor(ISync iface) {
        iface_ = iface;
        processMap_["Stream_Release"] = Stream_Release_Process;
        processMap_["Stream_Write"] = Stream_Write_Process;
        processMap_["Stream_Read"] = Stream_Read_Process;
      }

      protected delegate void ProcessFunction(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot);
      private ISync iface_;
      protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

      public bool Process(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        try {
          Thrift.Protocol.TMessage msg = iprot.ReadMessageBegin();
          ProcessFunction fn;
          processMap_.TryGetValue(msg.Name, out fn);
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
          fn(msg.SeqID, iprot, oprot);
        } catch (System.IO.IOException) {
          return false;
        }
        return true;
      }

      public void Stream_Release_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        Stream_Release_args args = new Stream_Release_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Stream_Release_result result = new Stream_Release_result();
        try {
          try {
            iface_.Stream_Release(args.SessionHandle, args.InstanceHandle);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Stream_Release", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Stream_Release", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void Stream_Write_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        Stream_Write_args args = new Stream_Write_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Stream_Write_result result = new Stream_Write_result();
        try {
          try {
            iface_.Stream_Write(args.SessionHandle, args.InstanceHandle, args.Buffer, args.Size);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Stream_Write", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Stream_Write", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      public void Stream_Read_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        Stream_Read_args args = new Stream_Read_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Stream_Read_result result = new Stream_Read_result();
        try {
          try {
            result.Success = iface_.Stream_Read(args.SessionHandle, args.InstanceHandle, args.Size);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Stream_Read", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (Exception ex) {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, " Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Stream_Read", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

    }


    #if !SILVERLIGHT
    [Serializable]
    #endif
    public class Stream_Release_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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
      #if !SILVERLIGHT
      [Serializable]
      #endif
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
      }

      public Stream_Release_args() {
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Stream_Release_args");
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

      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Stream_Release_args(");
        bool __first = true;
        if (__isset.sessionHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("SessionHandle: ");
          __sb.Append(SessionHandle);
        }
        if (__isset.instanceHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InstanceHandle: ");
          __sb.Append(InstanceHandle);
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }

    #if !SILVERLIGHT
    [Serializable]
    #endif
    public class Stream_Release_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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
      #if !SILVERLIGHT
      [Serializable]
      #endif
      public struct Isset {
        public bool invalidHandle;
      }

      public Stream_Release_result() {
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Stream_Release_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (this.__isset.invalidHandle && this.InvalidHandle != null) {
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

      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Stream_Release_result(");
        bool __first = true;
        if (this.InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(this.InvalidHandle== null ? "<null>" : this.InvalidHandle.ToString());
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }

    #if !SILVERLIGHT
    [Serializable]
    #endif
    public class Stream_Write_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;
      private byte[] _buffer;
      private int _size;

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

      public byte[] Buffer {
        get {
          return _buffer;
        }
        set {
          __isset.buffer = true;
          this._buffer = value;
        }
      }

      public int Size {
        get {
          return _size;
        }
        set {
          __isset.size = true;
          this._size = value;
        }
      }


      public Isset __isset;
      #if !SILVERLIGHT
      [Serializable]
      #endif
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool buffer;
        public bool size;
      }

      public Stream_Write_args() {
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
                if (field.Type == Thrift.Protocol.TType.String) {
                  Buffer = iprot.ReadBinary();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 4:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  Size = iprot.ReadI32();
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Stream_Write_args");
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
          if (Buffer != null && __isset.buffer) {
            field.Name = "buffer";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteBinary(Buffer);
            oprot.WriteFieldEnd();
          }
          if (__isset.size) {
            field.Name = "size";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(Size);
            oprot.WriteFieldEnd();
          }
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Stream_Write_args(");
        bool __first = true;
        if (__isset.sessionHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("SessionHandle: ");
          __sb.Append(SessionHandle);
        }
        if (__isset.instanceHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InstanceHandle: ");
          __sb.Append(InstanceHandle);
        }
        if (Buffer != null && __isset.buffer) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Buffer: ");
          __sb.Append(Buffer);
        }
        if (__isset.size) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Size: ");
          __sb.Append(Size);
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }

    #if !SILVERLIGHT
    [Serializable]
    #endif
    public class Stream_Write_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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
      #if !SILVERLIGHT
      [Serializable]
      #endif
      public struct Isset {
        public bool invalidHandle;
      }

      public Stream_Write_result() {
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Stream_Write_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          if (this.__isset.invalidHandle && this.InvalidHandle != null) {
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

      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Stream_Write_result(");
        bool __first = true;
        if (this.InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(this.InvalidHandle== null ? "<null>" : this.InvalidHandle.ToString());
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }

    #if !SILVERLIGHT
    [Serializable]
    #endif
    public class Stream_Read_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private long _sessionHandle;
      private long _instanceHandle;
      private int _size;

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

      public int Size {
        get {
          return _size;
        }
        set {
          __isset.size = true;
          this._size = value;
        }
      }


      public Isset __isset;
      #if !SILVERLIGHT
      [Serializable]
      #endif
      public struct Isset {
        public bool sessionHandle;
        public bool instanceHandle;
        public bool size;
      }

      public Stream_Read_args() {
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
                  Size = iprot.ReadI32();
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Stream_Read_args");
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
          if (__isset.size) {
            field.Name = "size";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(Size);
            oprot.WriteFieldEnd();
          }
          oprot.WriteFieldStop();
          oprot.WriteStructEnd();
        } finally {
          oprot.DecrementRecursionDepth();
        }
      }

      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Stream_Read_args(");
        bool __first = true;
        if (__isset.sessionHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("SessionHandle: ");
          __sb.Append(SessionHandle);
        }
        if (__isset.instanceHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InstanceHandle: ");
          __sb.Append(InstanceHandle);
        }
        if (__isset.size) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Size: ");
          __sb.Append(Size);
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }

    #if !SILVERLIGHT
    [Serializable]
    #endif
    public class Stream_Read_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      private byte[] _success;
      private InvalidHandleException _invalidHandle;

      public byte[] Success {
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
      #if !SILVERLIGHT
      [Serializable]
      #endif
      public struct Isset {
        public bool success;
        public bool invalidHandle;
      }

      public Stream_Read_result() {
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
                  Success = iprot.ReadBinary();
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
          Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Stream_Read_result");
          oprot.WriteStructBegin(struc);
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();

          if (this.__isset.success) {
            if (Success != null) {
              field.Name = "Success";
              field.Type = Thrift.Protocol.TType.String;
              field.ID = 0;
              oprot.WriteFieldBegin(field);
              oprot.WriteBinary(Success);
              oprot.WriteFieldEnd();
            }
          } else if (this.__isset.invalidHandle && this.InvalidHandle != null) {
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

      public override string ToString() {
        System.Text.StringBuilder __sb = new System.Text.StringBuilder("Stream_Read_result(");
        bool __first = true;
        if (Success != null && __isset.success) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("Success: ");
          __sb.Append(Success);
        }
        if (this.InvalidHandle != null && __isset.invalidHandle) {
          if(!__first) { __sb.Append(", "); }
          __first = false;
          __sb.Append("InvalidHandle: ");
          __sb.Append(this.InvalidHandle== null ? "<null>" : this.InvalidHandle.ToString());
        }
        __sb.Append(")");
        return __sb.ToString();
      }

    }

  }
}
