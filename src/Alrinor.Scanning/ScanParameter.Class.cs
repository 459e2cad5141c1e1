/*
 * Immutable bundle of the settings for one scan, fixed in the constructor. Besides storing the
 * requested values, the constructor derives ScanWindow and ScanNumEl. They equal Window and NumEl
 * unless HasExtendedWindow holds, that is, an extended-range quality type with an elevation span
 * under 145 degrees. In that case 30 elevation points are added and the span is widened at the
 * same angular step, split evenly above and below the requested window. Later code can use
 * ScanWindow and ScanNumEl for what is actually scanned, and Window and NumEl for what was asked
 * for.
 */
using System;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning
{

    public class ScanParameter
    {
        /// <summary>
        /// Number of elevation points added to NumEl when the window is extended.
        /// </summary>
        public const int ExtraPointsForExtendedRangeScan = 30;

        public ScanParameter(OriWindow window, int numOfRequestedAz, int numOfFrontkScanLines, int numOfNonOverlappingFrontkScanLines,
                             int numOfBackScanLines, int numOfNonOverlappingBackScanLines, int numEl, int numberOfReturns, bool tiltCorrected, 
                             ScanMode scanMode, QualityType qualityType, BinaryType binaryType, TimeSpan expectedTime, 
                             double elevationRotationTime, RangeFilter rangeFilter, bool applyTraceFilter, double? oriScanElevationOffset)
        {
            Window = window;
            MinMaxFilter = rangeFilter;
            NumEl = numEl;
            NumOfRequestedAz = numOfRequestedAz;
            NumOfFrontScanLines = numOfFrontkScanLines;
            NumOfNonOverlappingFrontScanLines = numOfNonOverlappingFrontkScanLines;
            NumOfBackScanLines = numOfBackScanLines;
            NumOfNonOverlappingBackScanLines = numOfNonOverlappingBackScanLines;
            NumberOfReturns = numberOfReturns;
            ScanMode = scanMode;
            TiltCorrected = tiltCorrected;
            QualityType = qualityType;
            BinaryType = binaryType;
            EstimatedTime = expectedTime;
            ElevationRotationTime = elevationRotationTime;
            MinMaxFilter = rangeFilter;
            ApplyTraceFilter = applyTraceFilter;
            OriScanElevationOffset = oriScanElevationOffset;
			// For extended range, additional points are scanned in elevation direction so that
			// targets nearer to the center are seen in both faces.
            if (HasExtendedWindow)
            {
                ScanNumEl = NumEl + ExtraPointsForExtendedRangeScan;
                // The span grows in proportion to the point count, keeping the step between points
                // unchanged. Example: NumEl 101 over 100° is a 1° step; ScanNumEl 131 gives
                // (131-1)/(101-1)·100° = 130°.
                Angle deltaElAdjusted = Window.DeltaEl * (ScanNumEl - 1) / (NumEl - 1);
                // Extra span only, 30° in the example above.
                Angle offset = deltaElAdjusted - Window.DeltaEl;
                // Half of the extra span goes below the original centre elevation, 15° in the
                // example, so the widening is symmetric.
                Angle elMin = Window.Center.El - 0.5 * offset;
                ScanWindow = new OriWindow(new OriDirection(Window.Center.Az, elMin), Window.DeltaAz, deltaElAdjusted);
            }
            else
            {
                ScanNumEl = NumEl;
                // Without extension the scan window is the same object as the requested window.
                ScanWindow = Window;
            }
			
        }

        public OriWindow Window { get; private set; }

        public int NumEl { get; private set; }

        public int NumOfRequestedAz { get; private set; }

        public int NumOfFrontScanLines { get; private set; }

        public int NumOfNonOverlappingFrontScanLines { get; private set; }

        public int NumOfBackScanLines { get; private set; }

        public int NumOfNonOverlappingBackScanLines { get; private set; }

        public int NumberOfReturns { get; private set; }

        public ScanMode ScanMode { get; private set; }

        public QualityType QualityType { get; private set; }

        public TimeSpan EstimatedTime { get; private set; }

        public double ElevationRotationTime { get; private set; }
		
        public bool TiltCorrected { get; private set; }

        public BinaryType BinaryType { get; private set; }

        public RangeFilter MinMaxFilter { get; private set; }

        public bool ApplyTraceFilter { get; private set; }

        public double? OriScanElevationOffset { get; private set; }
		
        /// <summary>
        /// Window actually scanned; differs from Window only when HasExtendedWindow is true.
        /// </summary>
        public OriWindow ScanWindow { get; private set; }
		
        /// <summary>
        /// Elevation point count actually scanned, NumEl plus 30 when extended.
        /// </summary>
        public int ScanNumEl { get; private set; }

        /// <summary>
        /// Spans of 145 degrees or more keep the requested window even for extended-range quality
        /// types.
        /// </summary>
        public bool HasExtendedWindow
        {
            get { return IsExtendedRangeScan() && Window.DeltaEl.Degree < 145; }
        }

		// Special treatment if the scan is done with any of the extended range measurement quality types.
        public bool IsExtendedRangeScan()
        {
            return IsExtendedRangeScan(QualityType);
        }

        /// <summary>
        /// Static form so a quality type can be classified without building a ScanParameter; only
        /// the twelve listed types return true.
        /// </summary>
        public static bool IsExtendedRangeScan(QualityType qualityType)
        {
            switch (qualityType)
            {
                case QualityType.Extended_Range_05mm:
                case QualityType.Extended_Range_1mm:
                case QualityType.Extended_Range_2mm:
                case QualityType.Extended_Range_5mm:
                case QualityType.Extended_Range_10mm:
                case QualityType.Extended_Range_15mm:
                case QualityType.Extended_Range_20mm:
                case QualityType.Extended_Range_25mm:
                case QualityType.Extended_Range_30mm:
                case QualityType.Extended_Range_35mm:
                case QualityType.Extended_Range_40mm:
                case QualityType.Extended_Range_50mm:
                    return true;
                default:
                    return false;
            }
        }
    }
}
