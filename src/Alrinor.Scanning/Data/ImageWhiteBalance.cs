using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// White balance of the internal camera. The names match the scanner API's WhiteBalance,
    /// which is converted by name.
    /// </summary>
    [DataContract]
    public enum ImageWhiteBalance
    {
        [EnumMember]
        Sunny,

        [EnumMember]
        Cloudy,

        [EnumMember]
        ColdLight,

        [EnumMember]
        WarmLight,

        /// <summary>
        /// The balance last measured by adjusting on a grey target.
        /// </summary>
        [EnumMember]
        Custom,

        [EnumMember]
        None,

        /// <summary>
        /// The camera measures the balance on the current image (used while adjusting).
        /// </summary>
        [EnumMember]
        AdjustWhiteBalance
    }
}
