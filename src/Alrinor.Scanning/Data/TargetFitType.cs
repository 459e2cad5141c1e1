using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The shape model the target fitter uses for a target.
    /// </summary>
    [DataContract]
    public enum TargetFitType
    {
        [EnumMember]
        Sphere,

        [EnumMember]
        HDS6100,

        [EnumMember]
        HDS6100_6th_Gen,

        [EnumMember]
        CustomSphere,

        [EnumMember]
        N345Pac,

        [EnumMember]
        Cylinder,

        [EnumMember]
        Spherical100,

        [EnumMember]
        BlackWhite,

        [EnumMember]
        BlackWhite3,

        [EnumMember]
        BlackWhite4
    }
}
