/*
 * Holds a four-part version number (Major, Release, Build, Revision) and moves it over a Thrift
 * protocol with all four fields required. It keeps no presence flags. Write always sends all four
 * values, while Read tracks in local flags which IDs arrived and rejects the message, once the
 * struct is consumed, if any is missing. The four-argument constructor fills every field; the
 * empty constructor leaves them at zero, and those zeros are what Write then sends.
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
    /// Placeholder class that represents IDL Struct Version
    /// </summary>
    [Serializable]
    public partial class Version : TBase, TAbstractBase {
        /// <summary>
        /// All four backing fields default to 0, and with no presence flags a field never assigned
        /// cannot be told apart from one set to 0.
        /// </summary>
        private int _major;
        private int _release;
        private int _build;
        private int _revision;

        public int Major {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _major;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._major = value;
            }
        }

        public int Release {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _release;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._release = value;
            }
        }

        public int Build {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _build;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._build = value;
            }
        }

        public int Revision {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _revision;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this._revision = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Version() {
        }

        /// <summary>
        /// Chains to the empty constructor, then assigns through the setters. With arguments 2, 1,
        /// 0, 35 it writes major 2, release 1, build 0 and revision 35.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Version(int major, int release, int build, int revision) : this() {
            this.Major = major;
            this.Release = release;
            this.Build = build;
            this.Revision = revision;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Read(TProtocol iprot) {
            iprot.IncrementRecursionDepth();
            try {
                // These flags are local rather than kept in an Isset field, so they live only for
                // this call and each Read checks presence for its own message only.
                bool isset_major = false;
                bool isset_release = false;
                bool isset_build = false;
                bool isset_revision = false;
                TField field;
                iprot.ReadStructBegin();
                while (true) {
                    field = iprot.ReadFieldBegin();
                    if (field.Type == TType.Stop) {
                        break;
                    }
                    switch (field.ID) {
                        case 1:
                            if (field.Type == TType.I32) {
                                // The value is stored as soon as it arrives, so if a later check
                                // throws, this instance has already been partly overwritten with
                                // the new values.
                                Major = iprot.ReadI32();
                                isset_major = true;
                            } else {
                                // A field 1 with the wrong wire type is skipped and leaves
                                // isset_major false, so it ends in the missing-field exception
                                // below, not in a type error.
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == TType.I32) {
                                Release = iprot.ReadI32();
                                isset_release = true;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == TType.I32) {
                                Build = iprot.ReadI32();
                                isset_build = true;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == TType.I32) {
                                Revision = iprot.ReadI32();
                                isset_revision = true;
                            } else {
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        // Extra IDs are skipped and do not affect the required-field checks.
                        default:
                            TProtocolUtil.Skip(iprot, field.Type);
                            break;
                    }
                    iprot.ReadFieldEnd();
                }
                iprot.ReadStructEnd();
                // These checks run after ReadStructEnd, so the whole struct, stop marker included,
                // has been consumed before a missing field is reported. Example: a message with
                // only fields 1, 2 and 4 passes the first two checks and throws INVALID_DATA at
                // the build check.
                if (!isset_major) {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
                if (!isset_release) {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
                if (!isset_build) {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
                if (!isset_revision) {
                    throw new TProtocolException(TProtocolException.INVALID_DATA);
                }
            } finally {
                // In finally, so the depth counter is restored even when a missing field throws
                // above.
                iprot.DecrementRecursionDepth();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Write(TProtocol oprot) {
            oprot.IncrementRecursionDepth();
            try {
                TStruct struc = new TStruct("Version");
                oprot.WriteStructBegin(struc);
                // There are no presence checks here: every field is written every time, in ID
                // order 1 to 4, reusing one TField whose Name, Type and ID are all reassigned each
                // time.
                TField field = new TField();
                field.Name = "major";
                field.Type = TType.I32;
                field.ID = 1;
                oprot.WriteFieldBegin(field);
                oprot.WriteI32(Major);
                oprot.WriteFieldEnd();
                field.Name = "release";
                field.Type = TType.I32;
                field.ID = 2;
                oprot.WriteFieldBegin(field);
                oprot.WriteI32(Release);
                oprot.WriteFieldEnd();
                field.Name = "build";
                field.Type = TType.I32;
                field.ID = 3;
                oprot.WriteFieldBegin(field);
                oprot.WriteI32(Build);
                oprot.WriteFieldEnd();
                field.Name = "revision";
                field.Type = TType.I32;
                field.ID = 4;
                oprot.WriteFieldBegin(field);
                oprot.WriteI32(Revision);
                oprot.WriteFieldEnd();
                // The stop marker ends the loop in Read on the receiving side.
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            } finally {
                oprot.DecrementRecursionDepth();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            StringBuilder __sb = new StringBuilder("Version(");
            __sb.Append("Major: ");
            __sb.Append(Major);
            __sb.Append(", Release: ");
            __sb.Append(Release);
            __sb.Append(", Build: ");
            __sb.Append(Build);
            __sb.Append(", Revision: ");
            __sb.Append(Revision);
            __sb.Append(")");
            return __sb.ToString();
        }

    }
}
