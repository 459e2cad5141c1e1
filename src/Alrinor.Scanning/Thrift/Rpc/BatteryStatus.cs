/*
 * Carries the status of two batteries and moves it over a Thrift protocol: for each battery,
 * whether it is available, whether it is active and a percent value. Each setter records in
 * __isset that its field was assigned. Write and ToString emit only those fields, and Read fills
 * fields through the setters, so presence survives a round trip. Fields 1 to 4 are booleans and 5
 * to 6 are 32-bit integers on the wire, and Read and Write use the same ID-to-field map.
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
    /// Placeholder class that represents IDL Struct BatteryStatus
    /// </summary>
    [Serializable]
    public partial class BatteryStatus : TBase, TAbstractBase {
        /// <summary>
        /// The backing fields are reached only through the properties below, which keep __isset in
        /// step; assigning them directly inside the class would bypass the flags.
        /// </summary>
        private bool _battery1Available;
        private bool _battery2Available;
        private bool _battery1Active;
        private bool _battery2Active;
        /// <summary>
        /// Stored as int and written as I32 with no range check, so any 32-bit value set here,
        /// including negatives or values over 100, is sent as is.
        /// </summary>
        private int _battery1Percent;
        private int _battery2Percent;

        /// <summary>
        /// Holds one flag per field, all false after construction. Isset is a struct copied by
        /// value, so a flag must be changed through this field itself, not through a local copy of
        /// it.
        /// </summary>
        public Isset __isset;

        public bool Battery1Available {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _battery1Available;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Assigning false still flags the field, so Write sends an explicit false rather
                // than omitting it; only fields never assigned are left out.
                __isset.battery1Available = true;
                this._battery1Available = value;
            }
        }

        public bool Battery2Available {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _battery2Available;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                __isset.battery2Available = true;
                this._battery2Available = value;
            }
        }

        public bool Battery1Active {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _battery1Active;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                __isset.battery1Active = true;
                this._battery1Active = value;
            }
        }

        public bool Battery2Active {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _battery2Active;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                __isset.battery2Active = true;
                this._battery2Active = value;
            }
        }

        public int Battery1Percent {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _battery1Percent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Assigning 0 is likewise flagged and sent, so a reader cannot confuse it with a
                // missing field, whose flag simply stays false.
                __isset.battery1Percent = true;
                this._battery1Percent = value;
            }
        }

        public int Battery2Percent {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _battery2Percent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                __isset.battery2Percent = true;
                this._battery2Percent = value;
            }
        }
        /// <summary>
        /// Tracks which fields of BatteryStatus have been set
        /// </summary>
        [Serializable]
        public struct Isset {
            public bool battery1Available;
            public bool battery2Available;
            public bool battery1Active;
            public bool battery2Active;
            public bool battery1Percent;
            public bool battery2Percent;
        }

        /// <summary>
        /// Starts with all six fields unset, so writing it untouched produces an empty struct.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BatteryStatus() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Read(TProtocol iprot) {
            // The depth is raised before any read and lowered in finally, so a protocol exception
            // partway through the struct still leaves the counter balanced for the caller.
            iprot.IncrementRecursionDepth();
            try {
                TField field;
                iprot.ReadStructBegin();
                while (true) {
                    field = iprot.ReadFieldBegin();
                    // The stop marker is the only way out of the loop; input that never reaches
                    // one keeps the loop asking the protocol for fields until the protocol fails.
                    if (field.Type == TType.Stop) {
                        break;
                    }
                    // Example: a message with field 5 as I32 75 and field 2 as a string sets
                    // Battery1Percent = 75 and skips field 2, leaving Battery2Available and its
                    // flag as they were.
                    switch (field.ID) {
                        case 1:
                            if (field.Type == TType.Bool) {
                                Battery1Available = iprot.ReadBool();
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == TType.Bool) {
                                Battery2Available = iprot.ReadBool();
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == TType.Bool) {
                                Battery1Active = iprot.ReadBool();
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == TType.Bool) {
                                Battery2Active = iprot.ReadBool();
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 5:
                            if (field.Type == TType.I32) {
                                Battery1Percent = iprot.ReadI32();
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 6:
                            if (field.Type == TType.I32) {
                                Battery2Percent = iprot.ReadI32();
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        // IDs above 6 are skipped, so messages with extra fields can still be
                        // read.
                        default:
                            TProtocolUtil.Skip(iprot, field.Type);
                            break;
                    }
                    // Called after every field, whether read or skipped, so the protocol state
                    // stays in step.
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
                TStruct struc = new TStruct("BatteryStatus");
                oprot.WriteStructBegin(struc);
                // One TField is reused for every field. Name, Type and ID are all reassigned
                // before each WriteFieldBegin, so nothing carries over from the previous field.
                TField field = new TField();
                // Fields are written in ascending ID order, but Read accepts them in any order.
                if (__isset.battery1Available) {
                    field.Name = "battery1Available";
                    field.Type = TType.Bool;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteBool(Battery1Available);
                    oprot.WriteFieldEnd();
                }
                if (__isset.battery2Available) {
                    field.Name = "battery2Available";
                    field.Type = TType.Bool;
                    field.ID = 2;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteBool(Battery2Available);
                    oprot.WriteFieldEnd();
                }
                if (__isset.battery1Active) {
                    field.Name = "battery1Active";
                    field.Type = TType.Bool;
                    field.ID = 3;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteBool(Battery1Active);
                    oprot.WriteFieldEnd();
                }
                if (__isset.battery2Active) {
                    field.Name = "battery2Active";
                    field.Type = TType.Bool;
                    field.ID = 4;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteBool(Battery2Active);
                    oprot.WriteFieldEnd();
                }
                if (__isset.battery1Percent) {
                    field.Name = "battery1Percent";
                    field.Type = TType.I32;
                    field.ID = 5;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(Battery1Percent);
                    oprot.WriteFieldEnd();
                }
                if (__isset.battery2Percent) {
                    field.Name = "battery2Percent";
                    field.Type = TType.I32;
                    field.ID = 6;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(Battery2Percent);
                    oprot.WriteFieldEnd();
                }
                // Required by the reader, whose loop exits only on TType.Stop.
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            } finally {
                // Runs even when a write throws, matching the increment above.
                oprot.DecrementRecursionDepth();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            // Example: with only Battery1Available = true and Battery1Percent = 80 set, the result
            // is BatteryStatus(Battery1Available: True, Battery1Percent: 80), because
            // StringBuilder appends a bool as True or False.
            StringBuilder __sb = new StringBuilder("BatteryStatus(");
            bool __first = true;
            if (__isset.battery1Available) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Battery1Available: ");
                __sb.Append(Battery1Available);
            }
            if (__isset.battery2Available) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Battery2Available: ");
                __sb.Append(Battery2Available);
            }
            if (__isset.battery1Active) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Battery1Active: ");
                __sb.Append(Battery1Active);
            }
            if (__isset.battery2Active) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Battery2Active: ");
                __sb.Append(Battery2Active);
            }
            if (__isset.battery1Percent) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Battery1Percent: ");
                __sb.Append(Battery1Percent);
            }
            if (__isset.battery2Percent) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Battery2Percent: ");
                __sb.Append(Battery2Percent);
            }
            __sb.Append(")");
            return __sb.ToString();
        }

    }
}
