namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
    /// <summary>
    /// How far the horizontal and the height distances between two measured points may differ from those
    /// between two control points for the pairs to match.
    /// </summary>
    public class SearchTolerance
    {
        /// <summary>
        /// The tolerance used by the resection: 0.1 m horizontally and in height.
        /// </summary>
        public static readonly SearchTolerance Standard = new SearchTolerance(Distance.FromMeters(0.1), Distance.FromMeters(0.1));

        public SearchTolerance(Distance planimetricTolerance, Distance altimetricTolerance)
        {
            PlanimetricTolerance = planimetricTolerance;
            AltimetricTolerance = altimetricTolerance;
        }

        public Distance PlanimetricTolerance { get; private set; }

        public Distance AltimetricTolerance { get; private set; }
    }
}
