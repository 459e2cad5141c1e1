// Stand-in for the legacy synchronous Apache Thrift C# runtime (not served by any registry):
// the strict binary protocol (big-endian; message = i32 0x80010000|type, name, i32 seqid; field = i8 type,
// i16 id, ending with i8 0; string/binary = i32 length and bytes) and the multiplexing of services on one
// connection ("Service:method" message names). Lists: i8 element type, i32 count, elements.
using System;
using System.Collections.Generic;
using System.Text;
using Thrift.Transport;

namespace Thrift.Protocol
{
    public enum TType : byte
    {
        Stop = 0, Void = 1, Bool = 2, Byte = 3, Double = 4, I16 = 6, I32 = 8, I64 = 10,
        String = 11, Struct = 12, Map = 13, Set = 14, List = 15,
    }

    public enum TMessageType { Call = 1, Reply = 2, Exception = 3, Oneway = 4 }

    public struct TMessage
    {
        public TMessage(string name, TMessageType type, int seqid) { Name = name; Type = type; SeqID = seqid; }
        public string Name { get; set; }
        public TMessageType Type { get; set; }
        public int SeqID { get; set; }
    }

    public struct TStruct
    {
        public TStruct(string name) { Name = name; }
        public string Name { get; set; }
    }

    public struct TField
    {
        public string Name { get; set; }
        public TType Type { get; set; }
        public short ID { get; set; }
    }

    public struct TList
    {
        public TList(TType elementType, int count) { ElementType = elementType; Count = count; }
        public TType ElementType { get; set; }
        public int Count { get; set; }
    }

    public interface TAbstractBase
    {
        void Write(TProtocol oprot);
    }

    public interface TBase : TAbstractBase
    {
        void Read(TProtocol iprot);
    }

    public class TProtocolException : TException
    {
        public const int UNKNOWN = 0;
        public const int INVALID_DATA = 1;
        public const int NEGATIVE_SIZE = 2;
        public const int BAD_VERSION = 4;
        public const int DEPTH_LIMIT = 6;

        public int Type { get; private set; }
        public TProtocolException(int type) : this(type, "protocol error " + type) { }
        public TProtocolException(int type, string message) : base(message) { Type = type; }
    }

    public abstract class TProtocol : IDisposable
    {
        private const int MaxRecursionDepth = 64;
        private int recursionDepth;

        protected TProtocol(TTransport transport) { Transport = transport; }

        public TTransport Transport { get; private set; }

        public void IncrementRecursionDepth()
        {
            if (++recursionDepth > MaxRecursionDepth)
                throw new TProtocolException(TProtocolException.DEPTH_LIMIT, "structs nested too deep");
        }

        public void DecrementRecursionDepth() { --recursionDepth; }

        public void Dispose() { Transport.Close(); }

        public abstract void WriteMessageBegin(TMessage message);
        public abstract void WriteMessageEnd();
        public abstract void WriteStructBegin(TStruct struc);
        public abstract void WriteStructEnd();
        public abstract void WriteFieldBegin(TField field);
        public abstract void WriteFieldEnd();
        public abstract void WriteFieldStop();
        public abstract void WriteBool(bool b);
        public abstract void WriteByte(sbyte b);
        public abstract void WriteI16(short i16);
        public abstract void WriteI32(int i32);
        public abstract void WriteI64(long i64);
        public abstract void WriteDouble(double d);
        public abstract void WriteBinary(byte[] b);
        public abstract void WriteListBegin(TList list);
        public abstract void WriteListEnd();
        public void WriteString(string s) { WriteBinary(Encoding.UTF8.GetBytes(s)); }

        public abstract TMessage ReadMessageBegin();
        public abstract void ReadMessageEnd();
        public abstract TStruct ReadStructBegin();
        public abstract void ReadStructEnd();
        public abstract TField ReadFieldBegin();
        public abstract void ReadFieldEnd();
        public abstract bool ReadBool();
        public abstract sbyte ReadByte();
        public abstract short ReadI16();
        public abstract int ReadI32();
        public abstract long ReadI64();
        public abstract double ReadDouble();
        public abstract byte[] ReadBinary();
        public abstract TList ReadListBegin();
        public abstract void ReadListEnd();
        public string ReadString() { return Encoding.UTF8.GetString(ReadBinary()); }
    }

    public class TBinaryProtocol : TProtocol
    {
        private const uint Version1 = 0x80010000;
        private const uint VersionMask = 0xffff0000;
        private readonly byte[] buf = new byte[8];

        public TBinaryProtocol(TTransport transport) : base(transport) { }

        private void WriteBigEndian(long value, int size)
        {
            for (int i = size - 1; i >= 0; i--, value >>= 8) buf[i] = (byte)value;
            Transport.Write(buf, 0, size);
        }

        private long ReadBigEndian(int size)
        {
            Transport.ReadAll(buf, 0, size);
            long value = 0;
            for (int i = 0; i < size; i++) value = (value << 8) | buf[i];
            return value;
        }

        public override void WriteMessageBegin(TMessage message)
        {
            WriteI32(unchecked((int)(Version1 | (uint)message.Type)));
            WriteString(message.Name);
            WriteI32(message.SeqID);
        }

        public override void WriteMessageEnd() { }
        public override void WriteStructBegin(TStruct struc) { }
        public override void WriteStructEnd() { }

        public override void WriteFieldBegin(TField field)
        {
            WriteByte((sbyte)field.Type);
            WriteI16(field.ID);
        }

        public override void WriteFieldEnd() { }
        public override void WriteFieldStop() { WriteByte((sbyte)TType.Stop); }
        public override void WriteBool(bool b) { WriteByte((sbyte)(b ? 1 : 0)); }
        public override void WriteByte(sbyte b) { WriteBigEndian(b, 1); }
        public override void WriteI16(short i16) { WriteBigEndian(i16, 2); }
        public override void WriteI32(int i32) { WriteBigEndian(i32, 4); }
        public override void WriteI64(long i64) { WriteBigEndian(i64, 8); }
        public override void WriteDouble(double d) { WriteI64(BitConverter.DoubleToInt64Bits(d)); }

        public override void WriteBinary(byte[] b)
        {
            WriteI32(b.Length);
            Transport.Write(b, 0, b.Length);
        }

        public override void WriteListBegin(TList list)
        {
            WriteByte((sbyte)list.ElementType);
            WriteI32(list.Count);
        }

        public override void WriteListEnd() { }

        /// <summary>
        /// This stub always demands the versioned header and throws BAD_VERSION otherwise. The
        /// public TBinaryProtocol, whose strict read is off by default, also accepts the old
        /// unversioned header, in which the first i32 is the name length.
        /// </summary>
        public override TMessage ReadMessageBegin()
        {
            uint header = unchecked((uint)ReadI32());
            if ((header & VersionMask) != Version1)
                throw new TProtocolException(TProtocolException.BAD_VERSION, "bad message header " + header.ToString("x8"));
            TMessageType type = (TMessageType)(header & 0xff);
            string name = ReadString();
            return new TMessage(name, type, ReadI32());
        }

        public override void ReadMessageEnd() { }
        public override TStruct ReadStructBegin() { return new TStruct(); }
        public override void ReadStructEnd() { }

        public override TField ReadFieldBegin()
        {
            TField field = new TField();
            field.Type = (TType)ReadByte();
            if (field.Type != TType.Stop) field.ID = ReadI16();
            return field;
        }

        public override void ReadFieldEnd() { }
        public override bool ReadBool() { return ReadByte() != 0; }
        public override sbyte ReadByte() { return (sbyte)ReadBigEndian(1); }
        public override short ReadI16() { return (short)ReadBigEndian(2); }
        public override int ReadI32() { return (int)ReadBigEndian(4); }
        public override long ReadI64() { return ReadBigEndian(8); }
        public override double ReadDouble() { return BitConverter.Int64BitsToDouble(ReadI64()); }

        public override byte[] ReadBinary()
        {
            int size = ReadI32();
            if (size < 0) throw new TProtocolException(TProtocolException.NEGATIVE_SIZE, "negative length " + size);
            byte[] b = new byte[size];
            Transport.ReadAll(b, 0, size);
            return b;
        }

        public override TList ReadListBegin()
        {
            TType elementType = (TType)ReadByte();
            int count = ReadI32();
            if (count < 0) throw new TProtocolException(TProtocolException.NEGATIVE_SIZE, "negative list size " + count);
            return new TList(elementType, count);
        }

        public override void ReadListEnd() { }
    }

    public static class TProtocolUtil
    {
        /// <summary>Reads past one value of the given type (a field this side does not know).</summary>
        public static void Skip(TProtocol prot, TType type)
        {
            prot.IncrementRecursionDepth();
            try
            {
                // Map and Set values fall to the default case here and throw INVALID_DATA, because
                // this stub has no map or set read methods. The public TProtocolUtil.Skip reads
                // past maps and sets as well.
                switch (type)
                {
                    case TType.Bool: prot.ReadBool(); break;
                    case TType.Byte: prot.ReadByte(); break;
                    case TType.I16: prot.ReadI16(); break;
                    case TType.I32: prot.ReadI32(); break;
                    case TType.I64: prot.ReadI64(); break;
                    case TType.Double: prot.ReadDouble(); break;
                    case TType.String: prot.ReadBinary(); break;
                    case TType.Struct:
                        prot.ReadStructBegin();
                        while (true)
                        {
                            TField field = prot.ReadFieldBegin();
                            if (field.Type == TType.Stop) break;
                            Skip(prot, field.Type);
                            prot.ReadFieldEnd();
                        }
                        prot.ReadStructEnd();
                        break;
                    case TType.List:
                        TList list = prot.ReadListBegin();
                        for (int i = 0; i < list.Count; i++) Skip(prot, list.ElementType);
                        prot.ReadListEnd();
                        break;
                    default:
                        throw new TProtocolException(TProtocolException.INVALID_DATA, "cannot skip type " + type);
                }
            }
            finally
            {
                prot.DecrementRecursionDepth();
            }
        }
    }

    /// <summary>Passes every call on to another protocol; the multiplexing classes change one call.</summary>
    public abstract class TProtocolDecorator : TProtocol
    {
        private readonly TProtocol wrapped;

        protected TProtocolDecorator(TProtocol protocol) : base(protocol.Transport) { wrapped = protocol; }

        public override void WriteMessageBegin(TMessage message) { wrapped.WriteMessageBegin(message); }
        public override void WriteMessageEnd() { wrapped.WriteMessageEnd(); }
        public override void WriteStructBegin(TStruct struc) { wrapped.WriteStructBegin(struc); }
        public override void WriteStructEnd() { wrapped.WriteStructEnd(); }
        public override void WriteFieldBegin(TField field) { wrapped.WriteFieldBegin(field); }
        public override void WriteFieldEnd() { wrapped.WriteFieldEnd(); }
        public override void WriteFieldStop() { wrapped.WriteFieldStop(); }
        public override void WriteBool(bool b) { wrapped.WriteBool(b); }
        public override void WriteByte(sbyte b) { wrapped.WriteByte(b); }
        public override void WriteI16(short i16) { wrapped.WriteI16(i16); }
        public override void WriteI32(int i32) { wrapped.WriteI32(i32); }
        public override void WriteI64(long i64) { wrapped.WriteI64(i64); }
        public override void WriteDouble(double d) { wrapped.WriteDouble(d); }
        public override void WriteBinary(byte[] b) { wrapped.WriteBinary(b); }
        public override void WriteListBegin(TList list) { wrapped.WriteListBegin(list); }
        public override void WriteListEnd() { wrapped.WriteListEnd(); }
        public override TMessage ReadMessageBegin() { return wrapped.ReadMessageBegin(); }
        public override void ReadMessageEnd() { wrapped.ReadMessageEnd(); }
        public override TStruct ReadStructBegin() { return wrapped.ReadStructBegin(); }
        public override void ReadStructEnd() { wrapped.ReadStructEnd(); }
        public override TField ReadFieldBegin() { return wrapped.ReadFieldBegin(); }
        public override void ReadFieldEnd() { wrapped.ReadFieldEnd(); }
        public override bool ReadBool() { return wrapped.ReadBool(); }
        public override sbyte ReadByte() { return wrapped.ReadByte(); }
        public override short ReadI16() { return wrapped.ReadI16(); }
        public override int ReadI32() { return wrapped.ReadI32(); }
        public override long ReadI64() { return wrapped.ReadI64(); }
        public override double ReadDouble() { return wrapped.ReadDouble(); }
        public override byte[] ReadBinary() { return wrapped.ReadBinary(); }
        public override TList ReadListBegin() { return wrapped.ReadListBegin(); }
        public override void ReadListEnd() { wrapped.ReadListEnd(); }
    }

    /// <summary>Client side of a multiplexed server: calls go out as "Service:method".</summary>
    public class TMultiplexedProtocol : TProtocolDecorator
    {
        private readonly string serviceName;

        public TMultiplexedProtocol(TProtocol protocol, string serviceName) : base(protocol) { this.serviceName = serviceName; }

        public override void WriteMessageBegin(TMessage message)
        {
            if (message.Type == TMessageType.Call || message.Type == TMessageType.Oneway)
                message.Name = serviceName + ":" + message.Name;
            base.WriteMessageBegin(message);
        }
    }

    /// <summary>Serves several services on one connection; each call names its service as "Service:method".</summary>
    public class TMultiplexedProcessor : TProcessor
    {
        private readonly Dictionary<string, TProcessor> processors = new Dictionary<string, TProcessor>();

        public void RegisterProcessor(string serviceName, TProcessor processor) { processors[serviceName] = processor; }

        /// <summary>
        /// The public TMultiplexedProcessor first answers any message that is not a Call or Oneway
        /// with an InvalidMessageType exception. This stub does no such check and routes every
        /// message type by its name.
        /// </summary>
        public bool Process(TProtocol iprot, TProtocol oprot)
        {
            TMessage message = iprot.ReadMessageBegin();
            int colon = message.Name.IndexOf(':');
            TProcessor processor = null;
            if (colon < 0 || !processors.TryGetValue(message.Name.Substring(0, colon), out processor))
            {
                TProtocolUtil.Skip(iprot, TType.Struct);
                iprot.ReadMessageEnd();
                var x = new TApplicationException(TApplicationException.ExceptionType.UnknownMethod,
                    colon < 0 ? "Service name not found in message name: " + message.Name : "Service name not found: " + message.Name.Substring(0, colon));
                oprot.WriteMessageBegin(new TMessage(message.Name, TMessageType.Exception, message.SeqID));
                x.Write(oprot);
                oprot.WriteMessageEnd();
                oprot.Transport.Flush();
                return true;
            }
            message.Name = message.Name.Substring(colon + 1);
            return processor.Process(new StoredMessageProtocol(iprot, message), oprot);
        }

        /// <summary>Hands the inner processor the message begin already read, with the bare method name.</summary>
        private class StoredMessageProtocol : TProtocolDecorator
        {
            private readonly TMessage message;
            public StoredMessageProtocol(TProtocol protocol, TMessage message) : base(protocol) { this.message = message; }
            public override TMessage ReadMessageBegin() { return message; }
        }
    }
}
