using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The kind of scan a range scan was made as.
    /// </summary>
    [DataContract]
    public enum ScanMode
    {
        /// <summary>
        /// A scan of a field of view (window).
        /// </summary>
        [EnumMember]
        FieldOfView,

        /// <summary>
        /// A profile scan run by the profiler executor.
        /// </summary>
        [EnumMember]
        ProfileScan,

        /// <summary>
        /// A scan made for an image; left out of the lists of scans.
        /// </summary>
        [EnumMember]
        Image
    }
}
