using System;

namespace Alrinor.Scanning.Mathematics
{
    /// <summary>
    /// The arithmetic of P20 scan lines. Each turn of the elevation axis gives a front line (the
    /// front half of the turn) and, where the window needs it, a back line (the back half, looking at
    /// azimuth + π). The azimuth axis turns over the front span of the window, at most π for a single
    /// scan and half the window for a double scan (window 4π). The back lines cover the rest of the
    /// window, so they come first in time, paired with the first front lines:
    /// time order F0 B0 F1 B1 … F(b-1) B(b-1) Fb … F(f-1), front lines at even time indices.
    /// The spatial index orders the lines by azimuth across the window: front lines 0 … f-1, then
    /// back lines f … f+b-1.
    /// </summary>
    public static class LinePosTransform
    {
        private const double TwoPi = 2.0 * Math.PI;

        private const long TicksPerMicrosecond = TimeSpan.TicksPerMillisecond / 1000;

        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Whether an azimuth span is the full circle (or more).
        /// </summary>
        public static bool IsTargetAll(double deltaAz, double tolerance)
        {
            return deltaAz >= TwoPi - tolerance;
        }

        /// <summary>
        /// Whether an azimuth span is more than the full circle: a double scan covers 4π, every
        /// direction once with front and once with back lines.
        /// </summary>
        public static bool IsTargetAllDoubleScan(double deltaAz, double tolerance = 1e-6)
        {
            return deltaAz > TwoPi + tolerance;
        }

        /// <summary>
        /// Whether the front lines of a window centred at this elevation lie in face II, the elevation
        /// being beyond the zenith or nadir, (π/2, 3π/2) in the unsigned circle.
        /// </summary>
        public static bool FrontScanLineInFaceII(double elevationCenterOri)
        {
            double elevation = AngleHelper.ConvertToUnsignedRadian(elevationCenterOri);
            return elevation > Math.PI / 2.0 && elevation < 1.5 * Math.PI;
        }

        /// <summary>
        /// The number of back lines among <paramref name="numAz"/> lines spread evenly over the window.
        /// </summary>
        public static int CalculateNumBackScanLines(double deltaAz, int numAz)
        {
            if (deltaAz <= 0.0 || numAz <= 0)
            {
                return 0;
            }

            return (int)Math.Floor(numAz * (deltaAz - FrontSpan(deltaAz)) / deltaAz + 1e-9);
        }

        /// <summary>
        /// Splits the window between front and back lines. The front lines cover the front span, the
        /// back lines the rest of the window; a back line turned past the end of the window (at the
        /// wrap of a full circle) overlaps the first front lines and is not counted as non-overlapping.
        /// </summary>
        public static OverlapCalcOutParams ApplyOverlapAngleAndExtraLines(double deltaAz, int numAz, int numBackScanLines)
        {
            double frontSpan = FrontSpan(deltaAz);
            int numFront = numAz - numBackScanLines;
            int numBackNonOverlapping = numBackScanLines;
            if (numFront > 1)
            {
                // back line j is taken after j + 1 front lines and looks at π + (j + 1)·step
                double step = frontSpan / (numFront - 1);
                int fitting = (int)Math.Floor((deltaAz - Math.PI) / step + 0.5 + 1e-9);
                numBackNonOverlapping = Math.Max(0, Math.Min(numBackScanLines, fitting));
            }

            return new OverlapCalcOutParams(frontSpan, frontSpan, deltaAz - frontSpan, numFront, numBackNonOverlapping);
        }

        /// <summary>
        /// The spatial index of the line with the given time index.
        /// </summary>
        /// <param name="isForward">true for a front line.</param>
        public static int LineTimeIndexToSpatialIndex(int lineTimeIndex, int numAz, int numBackScanLines, out bool isForward)
        {
            int numFront = numAz - numBackScanLines;
            if (lineTimeIndex < 2 * numBackScanLines)
            {
                isForward = lineTimeIndex % 2 == 0;
                return isForward ? lineTimeIndex / 2 : numFront + lineTimeIndex / 2;
            }

            isForward = true;
            return lineTimeIndex - numBackScanLines;
        }

        /// <summary>
        /// The spatial index of the line with the given time index, with the face the line lies in.
        /// </summary>
        /// <param name="frontLineInFaceII">whether the front lines lie in face II (<see cref="FrontScanLineInFaceII"/>).</param>
        /// <param name="backLine">true for a back line.</param>
        /// <param name="face">the face of the line, 1 or 2.</param>
        public static int LineTimeIndexToSpatialIndex(int lineTimeIndex, int numAz, int numBackScanLines, bool frontLineInFaceII, out bool backLine, out int face)
        {
            bool isForward;
            int spatialIndex = LineTimeIndexToSpatialIndex(lineTimeIndex, numAz, numBackScanLines, out isForward);
            backLine = !isForward;
            face = (isForward ^ frontLineInFaceII) ? 1 : 2;
            return spatialIndex;
        }

        /// <summary>
        /// The time index of the line with the given spatial index.
        /// </summary>
        /// <param name="isBackScan">true for a back line.</param>
        public static int LineSpatialIndexToTimeIndex(int lineSpatialIndex, int numAz, int numBackScanLines, out bool isBackScan)
        {
            int numFront = numAz - numBackScanLines;
            if (lineSpatialIndex >= numFront)
            {
                isBackScan = true;
                return 2 * (lineSpatialIndex - numFront) + 1;
            }

            isBackScan = false;
            return lineSpatialIndex < numBackScanLines ? 2 * lineSpatialIndex : lineSpatialIndex + numBackScanLines;
        }

        /// <summary>
        /// The numbers of front and back lines with a time index up to and including
        /// <paramref name="lineTimeIndex"/> (none for a negative index).
        /// </summary>
        public static void CalculateNumberOfScannedLines(int lineTimeIndex, int numAz, int numBackScanLines, out int numFrontScanLines, out int numBackScanLinesScanned)
        {
            int scanned = Math.Max(0, Math.Min(lineTimeIndex, numAz - 1) + 1);
            int paired = Math.Min(scanned, 2 * numBackScanLines);
            numBackScanLinesScanned = paired / 2;
            numFrontScanLines = scanned - numBackScanLinesScanned;
        }

        /// <summary>
        /// The time of a P20 time stamp, counted in microseconds since 1970-01-01 UTC.
        /// </summary>
        public static DateTime P20LineTimestamp(ulong timeStamp)
        {
            return UnixEpoch.AddTicks((long)timeStamp * TicksPerMicrosecond);
        }

        /// <summary>
        /// The time of point <paramref name="position"/> (from 0) of a line of
        /// <paramref name="numElevations"/> points sampled evenly from the first to the last time stamp.
        /// </summary>
        public static DateTime InterpolateP20PointTimeStamp(ulong firstPointTimeStamp, ulong lastPointTimeStamp, int position, int numElevations)
        {
            if (numElevations < 2)
            {
                return P20LineTimestamp(firstPointTimeStamp);
            }

            double span = (double)lastPointTimeStamp - firstPointTimeStamp;
            double offset = span * position / (numElevations - 1);
            return P20LineTimestamp(firstPointTimeStamp).AddTicks((long)Math.Round(offset * TicksPerMicrosecond));
        }

        /// <summary>
        /// The azimuth the front lines turn over: the window, at most π for a single scan; half the
        /// window for a double scan.
        /// </summary>
        private static double FrontSpan(double deltaAz)
        {
            return Math.Max(deltaAz / 2.0, Math.Min(deltaAz, Math.PI));
        }
    }
}
