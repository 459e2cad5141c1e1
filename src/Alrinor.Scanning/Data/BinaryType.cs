using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The format of a block of binary data in the store; sent as its number by the binary TCP proxy.
    /// </summary>
    [DataContract]
    public enum BinaryType
    {
        [EnumMember]
        Image,

        [EnumMember]
        Tag,

        [EnumMember]
        IntensityDistancePolar,

        [EnumMember]
        P20V1,

        [EnumMember]
        P20V2,

        [EnumMember]
        BLK360,

        [EnumMember]
        HDS6200,

        [EnumMember]
        ExternalCam,

        [EnumMember]
        FullDistIntDevCode,

        [EnumMember]
        VolatilityProfile,

        [EnumMember]
        RangeCube,

        [EnumMember]
        IntensityCube,

        [EnumMember]
        ValidityCube
    }
}
