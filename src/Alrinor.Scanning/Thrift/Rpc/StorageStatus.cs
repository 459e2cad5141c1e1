/*
 * Holds a storage usage report, made of an attached flag plus used and free byte counts, and moves
 * it over a Thrift protocol. Every property setter also raises its flag in __isset, and Write,
 * Read and ToString consult those flags, so a field left unset is neither sent nor printed. Read
 * assigns through the setters, so fields present on the wire come back flagged and a
 * read-then-write round trip reproduces the same set of fields.
 */
namespace Thrift.Rpc {
    using System;
    using System.Runtime.CompilerServices;
    using System.Text;
    using Thrift;
    using Thrift.Collections;
    using Thrift.Protocol;
    using Thrift.Transport;
    using ms706;

    /// <summary>
    /// Placeholder class that represents IDL Struct StorageStatus
    /// </summary>
    [Serializable]
    public partial class StorageStatus : TBase, TAbstractBase {
        private bool _attached;
        private long _usedBytes;
        private long _freeBytes;

        /// <summary>
        /// Clearing a flag here drops that field from Write and ToString, while its stored value
        /// stays.
        /// </summary>
        public Isset __isset;

        public bool Attached {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _attached;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // The flag is set even when the value equals the default, so an explicit false is
                // still sent, unlike a field never assigned.
                __isset.attached = true;
                this._attached = value;
            }
        }

        public long UsedBytes {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _usedBytes;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                __isset.usedBytes = true;
                this._usedBytes = value;
            }
        }

        public long FreeBytes {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _freeBytes;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                __isset.freeBytes = true;
                this._freeBytes = value;
            }
        }
        /// <summary>
        /// Tracks which fields of StorageStatus have been set
        /// </summary>
        [Serializable]
        public struct Isset {
            public bool attached;
            public bool usedBytes;
            public bool freeBytes;
        }

        /// <summary>
        /// Leaves every field at its default and every flag false, so nothing is sent until a
        /// property is assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StorageStatus() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Read(TProtocol iprot) {
            // Thrift counts nesting depth to bound deeply nested input; the finally below keeps
            // the count balanced even when reading throws.
            iprot.IncrementRecursionDepth();
            try {
                TField field;
                iprot.ReadStructBegin();
                while (true) {
                    field = iprot.ReadFieldBegin();
                    if (field.Type == TType.Stop) {
                        break;
                    }
                    // Fields are matched by ID, not by order. An unknown ID, or a known ID with
                    // the wrong wire type, is skipped without an error, and the property keeps its
                    // earlier value and flag.
                    switch (field.ID) {
                        case 1:
                            if (field.Type == TType.Bool) {
                                Attached = iprot.ReadBool();
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == TType.I64) {
                                UsedBytes = iprot.ReadI64();
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == TType.I64) {
                                FreeBytes = iprot.ReadI64();
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        default:
                            TProtocolUtil.Skip(iprot, field.Type);
                            break;
                    }
                    // ReadFieldEnd runs for every field, skipped ones included, so the protocol
                    // stays aligned for the next ReadFieldBegin.
                    iprot.ReadFieldEnd();
                }
                iprot.ReadStructEnd();
            } finally {
                iprot.DecrementRecursionDepth();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Write(TProtocol oprot) {
            oprot.IncrementRecursionDepth();
            try {
                TStruct struc = new TStruct("StorageStatus");
                oprot.WriteStructBegin(struc);
                TField field = new TField();
                // Only flagged fields are written, so a freshly constructed StorageStatus writes
                // just the stop marker, an empty struct.
                if (__isset.attached) {
                    field.Name = "attached";
                    field.Type = TType.Bool;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteBool(Attached);
                    oprot.WriteFieldEnd();
                }
                if (__isset.usedBytes) {
                    field.Name = "usedBytes";
                    field.Type = TType.I64;
                    field.ID = 2;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI64(UsedBytes);
                    oprot.WriteFieldEnd();
                }
                if (__isset.freeBytes) {
                    field.Name = "freeBytes";
                    field.Type = TType.I64;
                    field.ID = 3;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI64(FreeBytes);
                    oprot.WriteFieldEnd();
                }
                // The stop marker ends the struct for the reader, whose loop breaks only on
                // TType.Stop.
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            } finally {
                oprot.DecrementRecursionDepth();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            StringBuilder __sb = new StringBuilder("StorageStatus(");
            bool __first = true;
            // The __first flag puts the separator only between printed fields. With only UsedBytes
            // = 1024 and FreeBytes = 2048 set, the result is StorageStatus(UsedBytes: 1024,
            // FreeBytes: 2048).
            if (__isset.attached) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Attached: ");
                __sb.Append(Attached);
            }
            if (__isset.usedBytes) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("UsedBytes: ");
                __sb.Append(UsedBytes);
            }
            if (__isset.freeBytes) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("FreeBytes: ");
                __sb.Append(FreeBytes);
            }
            __sb.Append(")");
            return __sb.ToString();
        }

    }
}
