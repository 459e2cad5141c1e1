/*
 * Estimates how long a scan takes and how its azimuth lines split into front and back lines. Each
 * front line costs 2π divided by the smaller of the fixed elevation speed and a sampling-based
 * line rate, plus a flat 2 s margin. For example, if the sampling-based rate exceeds 314.159…,
 * each line takes 2π/314.159… = 0.02 s, so 600 front lines give 12 s + 2 s = 14 s.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using Alrinor.Scanning;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.P20.Simulation
{
    public class P20SensorSimulatorHelper
    {
        public static Tuple<TimeSpan, double, int, int, int, int> CalculateScanParamters(double scanWindowDeltaAz, double scanWindowDeltaEl,
                    int numAz, int numEl, double elevationSpeed, BinaryType binaryType, ScanMode scanMode, QualityType qualityType)
        {
            int numBackScanLines = LinePosTransform.CalculateNumBackScanLines(scanWindowDeltaAz, numAz);
            int numFrontScanLines = numAz - numBackScanLines;

            elevationSpeed = 314.1592653589793; // 50[Hz]
            RangeScanMode rangeScanMode = ScanParameterHelper.GetRangeScanMode(qualityType);
            double HoriScanRes = ScanParameterHelper.GetSamplingRate(qualityType, rangeScanMode) * (scanWindowDeltaEl / numEl);
            double linerate = Math.Min(elevationSpeed, HoriScanRes);
            var tFinalVerticalAngularSpeed = 2 * Math.PI / linerate;
            var overlapCalcOutParams = LinePosTransform.ApplyOverlapAngleAndExtraLines(scanWindowDeltaAz, numAz, numBackScanLines);
         
           
            // Setting the minimal elevation speed to the rotation speed
            var estimatedTime = TimeSpan.FromSeconds(numFrontScanLines * tFinalVerticalAngularSpeed);

            estimatedTime += TimeSpan.FromSeconds(2); // add some extra time

            // Tuple order: estimated time, seconds per line, front lines, non-overlapping front
            // lines, back lines, non-overlapping back lines.
            return Tuple.Create(estimatedTime, tFinalVerticalAngularSpeed,
                numFrontScanLines, (int)overlapCalcOutParams.NumOfNonOverlappingFrontLines, numBackScanLines, (int)overlapCalcOutParams.NumOfNonOverlappingBackLines);
        }
    }
}
