using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// How the station and orientation of a setup were determined. The values shared with the
    /// scanner API's SetupMethod carry the same numbers there.
    /// </summary>
    [DataContract]
    public enum SetupMethod
    {
        /// <summary>
        /// The placeholder setup used before any setup is defined.
        /// </summary>
        [EnumMember]
        Unknown = -1,

        /// <summary>
        /// Station point and height only, orientation zero.
        /// </summary>
        [EnumMember]
        Standard = 0,

        [EnumMember]
        SetAzimuth = 1000,

        [EnumMember]
        KnownBacksight = 1010,

        /// <summary>
        /// Free station (3/4-parameter resection) from two or more known points.
        /// </summary>
        [EnumMember]
        Resection = 1020,

        [EnumMember]
        CheckBacksight = 1030,

        /// <summary>
        /// Orientation entered directly for a known station.
        /// </summary>
        [EnumMember]
        QuickOrientation = 1040,

        /// <summary>
        /// 6-parameter (3D Helmert) resection from three or more known points.
        /// </summary>
        [EnumMember]
        Resection6Parameter = 1050,

        /// <summary>
        /// A station of a traverse.
        /// </summary>
        [EnumMember]
        Traverse = 1060,

        /// <summary>
        /// Station found by matching the scanned targets against the control points.
        /// </summary>
        [EnumMember]
        AutoSetup = 1070
    }
}
