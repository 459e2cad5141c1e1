/*
 * Describes a failed operation as a Thrift struct with one optional text description. It derives
 * from TException, so it can also be thrown and caught as an exception. The setter flags the field
 * in __isset; Write and ToString include the field only when it is both flagged and non-null, and
 * Read fills it through the setter.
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
    /// Placeholder class that represents IDL Struct InvalidOperationException
    /// </summary>
    [Serializable]
    public partial class InvalidOperationException : TException, TBase, TAbstractBase {
        /// <summary>
        /// Travels as Thrift field 1 of type String; null means no description is sent.
        /// </summary>
        private string _invalidOperationDescription;

        public Isset __isset;

        public string InvalidOperationDescription {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _invalidOperationDescription;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                // Setting null still raises the flag, which is why Write and ToString also test
                // for null.
                __isset.invalidOperationDescription = true;
                this._invalidOperationDescription = value;
            }
        }
        /// <summary>
        /// Tracks which fields of InvalidOperationException have been set
        /// </summary>
        [Serializable]
        public struct Isset {
            public bool invalidOperationDescription;
        }

        /// <summary>
        /// Leaves the description null and unflagged, so Write sends an empty struct.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvalidOperationException() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Read(TProtocol iprot) {
            iprot.IncrementRecursionDepth();
            try {
                TField field;
                iprot.ReadStructBegin();
                while (true) {
                    field = iprot.ReadFieldBegin();
                    if (field.Type == TType.Stop) {
                        break;
                    }
                    switch (field.ID) {
                        case 1:
                            // Only a String-typed field 1 is taken. Any other type or ID is
                            // skipped, leaving the description and its flag as they were.
                            if (field.Type == TType.String) {
                                InvalidOperationDescription = iprot.ReadString();
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        default:
                            TProtocolUtil.Skip(iprot, field.Type);
                            break;
                    }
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
                TStruct struc = new TStruct("InvalidOperationException");
                oprot.WriteStructBegin(struc);
                TField field = new TField();
                // Both tests are needed, because a flag raised by assigning null would otherwise
                // pass null to WriteString. Example: after InvalidOperationDescription = null,
                // only the stop marker is written.
                if (InvalidOperationDescription != null && __isset.invalidOperationDescription) {
                    field.Name = "invalidOperationDescription";
                    field.Type = TType.String;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteString(InvalidOperationDescription);
                    oprot.WriteFieldEnd();
                }
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            } finally {
                oprot.DecrementRecursionDepth();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            StringBuilder __sb = new StringBuilder("InvalidOperationException(");
            bool __first = true;
            // Uses the same condition as Write, so the text matches what is sent. A description
            // "disk full" prints as InvalidOperationException(InvalidOperationDescription: disk
            // full), and a null one prints as InvalidOperationException().
            if (InvalidOperationDescription != null && __isset.invalidOperationDescription) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("InvalidOperationDescription: ");
                __sb.Append(InvalidOperationDescription);
            }
            __sb.Append(")");
            return __sb.ToString();
        }

    }
}
