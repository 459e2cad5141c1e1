using System;
using System.Diagnostics;
using System.IO;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Measurement.Decoders;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.ScanControl.ContainerObservers {
  // Handle and model the acquisition of field scan preview information (lwpo).
  static class LwpoScanLineObserverFactory {
    private static readonly TraceSource Tracer = new TraceSource("SCANCTRL");

    /// <summary>
    /// Constructs an ILwpoScanLineObserver from given arguments.
    /// </summary>
    /// <returns>The observer, or null if the lookup table does not exist.</returns>
    internal static ILwpoScanLineObserver Create(Guid resultId, IControlScanStore scanStore, 
      ScanParameter scanParameter, RangeScan activity, LookupTableTemperature lookupTableTemperature) {

      double sweepFrequency = activity.AzResolution * 1000.0;

      bool doubleScan = activity.DoubleScan;

      bool isTargetAll = LinePosTransform.IsTargetAll(activity.Window.DeltaAz, 1.0e-6);

      // create lookup table name using the scan sync frequency and the scanner temperature
      string lookupTableName = PiCiLookupTableDecoderExtensions.GetLookupTableName(sweepFrequency, lookupTableTemperature);

      string lookupTablePath = Path.Combine(ScannerEnvironment.Instance.LookupTablesFolder, lookupTableName);

      // calc angular positions once
      double nOffsetAzimuth = sweepFrequency.GetNumberOfAngularPositions(scanParameter.Window.Left.UnsignedCircle.Radian);
      // this implements is identical to the MCS implementation
      double nFFP = sweepFrequency.GetNumberOfAngularPositions(2 * Math.PI);
      // this implements is identical to the MCS implementation
      double nOffsetElevation = sweepFrequency.GetNumberOfAngularPositions(scanParameter.Window.Bottom.Radian - - 0.9599310885968813);
      // this number of azimuth positions is calculated with PI (MCS- style). Compare with 2.655 (TCS - style) in constructor of
      // PiCiLookupTableDecoder.cs 
      double nFOV = sweepFrequency.GetNumberOfAngularPositions(2.5307274153917776);

      // check if the look up table exists
      if (File.Exists(lookupTablePath)) {
        Tracer.TraceInformation("Field scan preview: lookup table {0}, offset az {1:F3}/{2:F3}, offset el {3:F3}/{4:F3}", lookupTableName, nOffsetAzimuth, nFFP, nOffsetElevation, nFOV);

        if (isTargetAll) {
          return new LwpoScanLineObserverTargetAll(resultId, scanStore, doubleScan, nOffsetAzimuth, nFFP, nOffsetElevation, lookupTablePath);
        } 
        return new LwpoScanLineObserverCustom(resultId, scanStore, doubleScan, nOffsetAzimuth, nFFP, nOffsetElevation, activity.NumAz, lookupTablePath);
      } 
      Tracer.TraceEvent(TraceEventType.Warning, 0, "Field scan preview lookup table {0} not found - ignore", lookupTableName);
      return null;
    }
  }
}
