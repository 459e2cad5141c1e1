/*
 * Defines InvalidPathException as a Thrift exception struct with no fields. Read consumes and
 * discards every incoming field until Stop, so a peer that sends extra fields is still accepted,
 * and Write emits only an empty struct with its stop marker.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace Thrift.Rpc
{
    [Serializable]
    public class InvalidPathException : TException, TBase, TAbstractBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvalidPathException()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Read(TProtocol iprot)
        {
            iprot.IncrementRecursionDepth();
            try
            {
                iprot.ReadStructBegin();
                while (true)
                {
                    TField tfield = iprot.ReadFieldBegin();
                    if (tfield.Type != TType.Stop) {
                        // Each field is skipped by its wire type, which also consumes any nested
                        // structs or lists it holds.
                        TProtocolUtil.Skip(iprot, tfield.Type);
                        iprot.ReadFieldEnd();
                    }
                    else
                        break;
                }
                iprot.ReadStructEnd();
            }
            finally
            {
                iprot.DecrementRecursionDepth();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Write(TProtocol oprot)
        {
            // Depth tracking in try/finally keeps the protocol's counter balanced if the write
            // throws.
            oprot.IncrementRecursionDepth();
            try
            {
                oprot.WriteStructBegin(new TStruct()
                {
                    Name = "InvalidPathException"
                });
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            }
            finally
            {
                oprot.DecrementRecursionDepth();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // With no fields, the text is always InvalidPathException().
            StringBuilder stringBuilder = new StringBuilder("InvalidPathException(");
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }
    }
}
