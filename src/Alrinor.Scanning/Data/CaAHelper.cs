using System.Collections.Generic;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The two stations of a check and adjust run: their setups and station names, kept while the
    /// run goes through its screens.
    /// </summary>
    public static class CaAHelper
    {
        /// <summary>
        /// The setups of the check and adjust project by station.
        /// </summary>
        public static readonly Dictionary<CaAStation, Setup> Setups = new Dictionary<CaAStation, Setup>();

        /// <summary>
        /// The station of a check and adjust run.
        /// </summary>
        public enum CaAStation
        {
            Station1,
            Station2
        }

        /// <summary>
        /// Gets or sets the name of the first station's point.
        /// </summary>
        public static string CaaStation1Name { get; set; }

        /// <summary>
        /// Gets or sets the name of the second station's point.
        /// </summary>
        public static string CaaStation2Name { get; set; }
    }
}
