/*
 * Declares target fitting. One method plans a range-scan window and grid counts around a guessed
 * center, and the other fits a target center from scan bytes, giving error and confidence.
 */
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Algorithm.TargetFitModule
{
   public enum TargetScanType
   {
      ClosedTarget = 0,
      FineScan2 = 1,
      DistanceMeasurement = 2
   }

   public interface ITargetFitModule
   {
      /// <summary>
      /// qualityType is passed by ref, so an implementation may change the quality the caller asked
      /// for.
      /// </summary>
      void GetRangeScanParameter(ScannerType scannerType, SensorVector guessCenter, TargetType targetType, TargetScanType targetScanType, RangeScanMode rangeScanMode, ref QualityType qualityType, out SensorWindow window, out int numAz, out int numEl);
      TargetFit FindTargetCenter(byte[] scan, BinaryType binaryType,  TargetType targetType, TargetScanType targetScanType, SensorVector guessCenter, out double error, out double confidence);
   }
}
