using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The state of a <see cref="Traverse"/>.
    /// </summary>
    [DataContract]
    public enum TraverseState
    {
        /// <summary>
        /// Stations are being measured.
        /// </summary>
        [EnumMember] Open,

        /// <summary>
        /// The measurement is finished and the closing error is calculated.
        /// </summary>
        [EnumMember] Closed,

        /// <summary>
        /// The closing error is distributed over the stations.
        /// </summary>
        [EnumMember] Adjusted,

        /// <summary>
        /// The measurement was given up before the traverse could be closed.
        /// </summary>
        [EnumMember] Aborted
    }
}
