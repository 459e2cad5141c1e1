// Stand-in for the legacy synchronous Apache Thrift C# runtime (not served by any registry):
// the exception and processor types that 011's generated code and server call.
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace Thrift
{
    public class TException : Exception
    {
        public TException() { }
        public TException(string message) : base(message) { }
    }

    /// <summary>An error reported by the other side as a message of type Exception: message (1), type (2).</summary>
    public class TApplicationException : TException
    {
        public enum ExceptionType
        {
            Unknown = 0,
            UnknownMethod = 1,
            InvalidMessageType = 2,
            WrongMethodName = 3,
            BadSequenceID = 4,
            MissingResult = 5,
            InternalError = 6,
            ProtocolError = 7,
        }

        public ExceptionType Type { get; private set; }

        public TApplicationException() { }
        public TApplicationException(ExceptionType type, string message) : base(message) { Type = type; }

        public static TApplicationException Read(TProtocol iprot)
        {
            string message = null;
            ExceptionType type = ExceptionType.Unknown;
            iprot.ReadStructBegin();
            while (true)
            {
                TField field = iprot.ReadFieldBegin();
                if (field.Type == TType.Stop) break;
                if (field.ID == 1 && field.Type == TType.String) message = iprot.ReadString();
                else if (field.ID == 2 && field.Type == TType.I32) type = (ExceptionType)iprot.ReadI32();
                else TProtocolUtil.Skip(iprot, field.Type);
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
            return new TApplicationException(type, message);
        }

        public void Write(TProtocol oprot)
        {
            oprot.WriteStructBegin(new TStruct("TApplicationException"));
            TField field = new TField();
            if (!string.IsNullOrEmpty(Message))
            {
                field.Name = "message"; field.Type = TType.String; field.ID = 1;
                oprot.WriteFieldBegin(field);
                oprot.WriteString(Message);
                oprot.WriteFieldEnd();
            }
            field.Name = "type"; field.Type = TType.I32; field.ID = 2;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)Type);
            oprot.WriteFieldEnd();
            oprot.WriteFieldStop();
            oprot.WriteStructEnd();
        }
    }

    /// <summary>Handles one call: reads the request from iprot and writes the reply to oprot. False ends the connection.</summary>
    public interface TProcessor
    {
        bool Process(TProtocol iprot, TProtocol oprot);
    }
}
