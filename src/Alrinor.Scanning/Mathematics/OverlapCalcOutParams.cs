namespace Alrinor.Scanning.Mathematics
{
    /// <summary>
    /// How the azimuth span of a scan window splits into front and back scan lines, as
    /// <see cref="LinePosTransform.ApplyOverlapAngleAndExtraLines"/> computes it.
    /// </summary>
    public class OverlapCalcOutParams
    {
        public OverlapCalcOutParams(double deltaAzFront, double deltaAzFrontNonOverlapping, double deltaAzBackNonOverlapping,
                                    int numOfNonOverlappingFrontLines, int numOfNonOverlappingBackLines)
        {
            DeltaAzFront = deltaAzFront;
            DeltaAzFrontNonOverlapping = deltaAzFrontNonOverlapping;
            DeltaAzBackNonOverlapping = deltaAzBackNonOverlapping;
            NumOfNonOverlappingFrontLines = numOfNonOverlappingFrontLines;
            NumOfNonOverlappingBackLines = numOfNonOverlappingBackLines;
        }

        /// <summary>
        /// The azimuth turned from the first to the last front line, in radians.
        /// </summary>
        public double DeltaAzFront { get; private set; }

        /// <summary>
        /// The part of the window the front lines alone cover, in radians.
        /// </summary>
        public double DeltaAzFrontNonOverlapping { get; private set; }

        /// <summary>
        /// The part of the window the back lines alone cover, in radians.
        /// </summary>
        public double DeltaAzBackNonOverlapping { get; private set; }

        public int NumOfNonOverlappingFrontLines { get; private set; }

        public int NumOfNonOverlappingBackLines { get; private set; }
    }
}
