using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The kind of a target type: built in, defined by the user, or a special target shape.
    /// </summary>
    [DataContract]
    public enum TargetClass
    {
        [EnumMember]
        BuiltIn,

        [EnumMember]
        User,

        [EnumMember]
        Auto,

        [EnumMember]
        Target,

        [EnumMember]
        Spherical,

        [EnumMember]
        SphereVariableSize,

        [EnumMember]
        WhiteSphere,

        [EnumMember]
        BridgePointSpheric,

        [EnumMember]
        DefinedHeight,

        [EnumMember]
        FenceTarget,

        [EnumMember]
        Permanent,

        [EnumMember]
        Stationary,

        [EnumMember]
        Measured,

        [EnumMember]
        SingleDef
    }
}
