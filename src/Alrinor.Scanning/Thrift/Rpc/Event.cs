/*
 * Defines the Thrift struct that delivers one queued event to a client: field 1 is the required
 * 64-bit sender, set by the handlers to the subscription handle that produced the event, and field
 * 2 is the optional binary payload. Read and Write walk the fields in the usual Thrift way and
 * keep the protocol's recursion depth balanced. The Isset flag records whether Payload was
 * assigned, so Write can leave the field out.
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
    public class Event: TBase, Thrift.Protocol.TAbstractBase
    {
        private byte[] _payload;
        /// <summary>
        /// The Payload setter turns this flag on even when the value is null, and Write sends the
        /// payload only when the flag is set and the value is non-null.
        /// </summary>
        public Event.Isset __isset;
        private long _sender;

        public long Sender
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._sender;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._sender = value;
            }
        }

        public byte[] Payload
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._payload;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.__isset.payload = true;
                this._payload = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Event()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Event(long sender)
          : this()
        {
            // Sender needs no isset flag because Write always sends it.
            this.Sender = sender;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Read(TProtocol iprot)
        {
            // The depth counter goes up before parsing and comes down in finally, so it stays
            // balanced even when a read throws.
            iprot.IncrementRecursionDepth();
            try
            {
                // This entry records whether the required sender field was seen; payload needs
                // none because it is optional.
                bool[] flagArray = new bool[1];
                TField tfield;
                iprot.ReadStructBegin();
                while (true)
                {
                    tfield = iprot.ReadFieldBegin();
                    if (tfield.Type != TType.Stop)
                    {
                        switch (tfield.ID)
                        {
                            case 1:
                                if (tfield.Type == TType.I64)
                                {
                                    this.Sender = iprot.ReadI64();
                                    flagArray[0] = true;
                                    break;
                                }
                                else
                                {
                                    // A known field ID that arrives with an unexpected wire type
                                    // is skipped rather than rejected, so the property keeps its
                                    // current value.
                                    TProtocolUtil.Skip(iprot, tfield.Type);
                                    break;
                                }
                            case 2:
                                // Thrift carries binary data under the string wire type, so
                                // TType.String is the type expected for the payload.
                                if (tfield.Type == TType.String)
                                {
                                    this.Payload = iprot.ReadBinary();
                                    break;
                                }
                                else
                                {
                                    TProtocolUtil.Skip(iprot, tfield.Type);
                                    break;
                                }
                            default:
                                // Field IDs this struct does not know are skipped, so extra fields
                                // from a peer do not break the read.
                                TProtocolUtil.Skip(iprot, tfield.Type);
                                break;
                        }
                        iprot.ReadFieldEnd();
                    }
                    else
                        break;
                }
                iprot.ReadStructEnd();

                // A missing sender fails the read with a protocol exception only after the whole
                // struct has been consumed.
                if (!flagArray[0])
                    throw new TProtocolException(1);
            }
            finally
            {
                iprot.DecrementRecursionDepth();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Write(TProtocol oprot)
        {
            oprot.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("Event");
                oprot.WriteStructBegin(struc);
                TField field = new TField();
                field.Name = "sender";
                field.Type = TType.I64;
                field.ID = (short)1;
                oprot.WriteFieldBegin(field);
                // Sender is written even when it is zero.
                oprot.WriteI64(this.Sender);
                oprot.WriteFieldEnd();
                if (this.Payload != null && this.__isset.payload)
                {
                    field.Name = "payload";
                    field.Type = TType.String;
                    field.ID = (short)2;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteBinary(this.Payload);
                    oprot.WriteFieldEnd();
                }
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
            StringBuilder stringBuilder = new StringBuilder("Event(");
            stringBuilder.Append("Sender: ");
            stringBuilder.Append(this.Sender);
            if (this.Payload != null && this.__isset.payload)
            {
                stringBuilder.Append(", Payload: ");
                stringBuilder.Append((object)this.Payload);
            }
            stringBuilder.Append(")");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Holds one flag per optional field; sender is required and so has no flag.
        /// </summary>
        [Serializable]
        public struct Isset
        {
            public bool payload;
        }
    }
}
