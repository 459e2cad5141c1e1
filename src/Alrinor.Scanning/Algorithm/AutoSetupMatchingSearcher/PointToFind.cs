using System;

namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
    /// <summary>
    /// Any point that we need to find in the measurements
    /// </summary>
    public class PointToFind : IPointToFind
    {
        /// <summary>
        /// Location of the target that we're trying to find
        /// </summary>
        public IVector3D CoordsVector { get; set; }

        /// <summary>
        /// This temp name is the name that we'll use under the covers to try
        /// to match measurements to control points, may be different than
        /// the pretty name that we give them in the UI
        /// </summary>
        public string TmpName { get; set; }

        /// <summary>
        /// The Control Project that this point belongs to.
        /// </summary>
        public Guid ControlProjectId { get; set; }

        /// <summary>
        /// The SearchTarget Id of the search target that this point belongs to.
        /// </summary>
        public Guid ResultId { get; set; }
    }
}
