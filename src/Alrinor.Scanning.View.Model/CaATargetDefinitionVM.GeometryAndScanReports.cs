/*
 * Geometry helpers and trace reports for the target definition view model.
 * CalculateIntermediateTargetVarianceAngles asks IsMeasuredOnStation1 which station measured a
 * result. For station 2 results it uses RotateTargetResultCoordinate to express station 1 in
 * station 2's horizontal frame, and it normalises angles through ConvertAngleValue.
 * UpdateCurrentTargetScanDef rebuilds the current batch's definitions from earlier batches
 * depending on the CaA state. The report writers format batch and intermediate results into
 * Verbose trace events. Exceptions are traced; some methods rethrow, others return an empty string
 * or just continue.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Alrinor.Scanning.Data;
using static Alrinor.Scanning.Data.CaAHelper;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.View.Model
{
 public sealed partial class CaATargetDefinitionVM : CaAPageableViewModelBase
 {
  #region Private Methods

  [MethodImpl(MethodImplOptions.NoInlining)]
  private double GetDistance(Point p, Point q)
  {
   try
   {
    double distance = Math.Sqrt(Math.Pow(p.Easting - q.Easting, 2) + Math.Pow(p.Northing - q.Northing, 2) + Math.Pow(p.Height - q.Height, 2));
    Trace.TraceInformation("GetDistance({0},{1}) => {2}", p, q, distance);
    return distance;
   }
   catch (Exception ex)
   {
    TraceException(ex);
    throw;
   }
  }

  #region Methods for Intermediate Scan/Batch Calculation State

  /// <summary>
  /// Returns three values for a result. [0] is |azI - azStation12 - π| in degrees and [1] is
  /// |elevation of face I| in degrees. [2] is the signed azimuth of the target relative to the line
  /// from the other station continued past the measuring one, kept in radians.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private double[] CalculateIntermediateTargetVarianceAngles(CaATargetScanResult targetScanResults)
  {
   try
   {
    double[] targetVariance = new double[3];
    Setup station2 = StationSetups[CaAStation.Station2];
    double x = station2.StationPoint.Easting;
    double y = station2.StationPoint.Northing;
    double oStation2 = StationSetups[CaAStation.Station2].Kappa;
    // On station 1, Atan2(easting, northing) of station 2's position is used directly. Otherwise
    // that position is rotated by Kappa and negated, which points from station 2 back toward
    // station 1.
    double azStation12 = IsMeasuredOnStation1(targetScanResults) ? Math.Atan2(x, y) : Math.Atan2(-Math.Cos(oStation2) * x + Math.Sin(oStation2) * y, -Math.Sin(oStation2) * x - Math.Cos(oStation2) * y);
    double xi = targetScanResults.CenterFaceI.Easting;
    double yi = targetScanResults.CenterFaceI.Northing;
    double zi = targetScanResults.CenterFaceI.Height;
    Trace.TraceInformation("Check, if both faces are in range: x_I = {0} y_I = {1}, z_I = {2}", xi, yi, zi);
    double rangeI = Math.Sqrt(xi * xi + yi * yi + zi * zi);
    double azI = ConvertAngleValue(Math.Atan2(xi, yi));
    double elI = ConvertAngleValue(Math.Asin(zi / rangeI));
    Trace.TraceInformation("Calculate range, az and el for face I: range_I = {0} az_I = {1}, el_I = {2}", rangeI, azI, elI);
    // Subtracting π compares against the reverse direction. azStation12 is not normalised, so the
    // degree value is not limited to 180.
    targetVariance[0] = Math.Abs((azI - azStation12 - Math.PI).Rad2Deg());
    targetVariance[1] = Math.Abs((elI).Rad2Deg());
    Trace.TraceInformation("Calculate 3D deviation: az = {0} el = {1}", targetVariance[0], targetVariance[1]);

    double azitContinuation = 0;
    if (IsMeasuredOnStation1(targetScanResults))
    {
     double azStation1Station2 = ConvertAngleValue(Math.Atan2(x, y));
     double azStation2TargetS = ConvertAngleValue(Math.Atan2(xi, yi));
     azitContinuation = ConvertAngleValue((azStation2TargetS - azStation1Station2 - Math.PI));
     Trace.TraceInformation("Calculate Azimut of Target behind Station{0}: az = {1} (az12 = {2}, az1t = {3} )", "1", azitContinuation, azStation1Station2, azStation2TargetS);
    }
    else
    {
     // For station 2, station 1's coordinate is first expressed in station 2's frame, and the
     // target direction is taken relative to station 2's position.
     Vector s2NormCoordinates = RotateTargetResultCoordinate(StationSetups[CaAStation.Station1].StationPoint.CurrentCoordinate, station2);
     double azStation21 = ConvertAngleValue(Math.Atan2(s2NormCoordinates.Easting, s2NormCoordinates.Northing));
     double azStation1TargetS = ConvertAngleValue(Math.Atan2(xi - x, yi - y));
     // The final ConvertAngleValue keeps the continuation angle in [-π, π).
     azitContinuation = ConvertAngleValue((azStation1TargetS - azStation21 - Math.PI));
     Trace.TraceInformation("Calculate Azimut of Target behind Station{0}: az = {1} (az12 = {2}, az1t = {3}, s1 = {4} )", "2", azitContinuation, azStation21, azStation1TargetS, s2NormCoordinates);
    }
    targetVariance[2] = azitContinuation;
    return targetVariance;
   } 
   catch (Exception ex)
   {
    TraceException(ex);
    throw;
   }
  }

  #endregion

 /// <summary>
 /// The same direction as a signed angle in [-π, π), so that small deviations on either side stay small.
 /// </summary>
 private static double ConvertAngleValue(double radian)
 {
  return AngleFunctions.ConvertToSignedRadian(radian);
 }

 #region Methods for Designated Scan/Batch Calculation State

 /// <summary>
 /// Shifts p1 horizontally to station 2's position and rotates it by station 2's Orientation,
 /// keeping the height. It then rebuilds the point as a vector from azimuth, elevation and range.
 /// Example: with o = 0, p1 at (12, 5, 1) and station 2 at (10, 5, z) give (2, 0, 1). z is only
 /// traced.
 /// </summary>
 [MethodImpl(MethodImplOptions.NoInlining)]
 private Vector RotateTargetResultCoordinate(Coordinate p1, Setup station2)
 {
  try
  {
   double x = station2.StationPoint.Easting;
   double y = station2.StationPoint.Northing;
   double z = station2.StationPoint.Height;
   double o = station2.Orientation;
   Trace.TraceInformation("S2 {0}: x = {1}, y = {2}, z = {3}, o = {4}", string.Empty, x, y, z, o);

   //! Axial transform of s1 onto z-axis of s2
   double x1 = p1.Easting;
   double y1 = p1.Northing;
   double z1 = p1.Height;
   Trace.TraceInformation("{0}'S1: x = {1}, y = {2}, z = {3}", string.Empty, x1, y1, z1);
   double x1New = Math.Cos(o) * (x1 - x) - Math.Sin(o) * (y1 - y);
   double y1New = Math.Sin(o) * (x1 - x) + Math.Cos(o) * (y1 - y);
   double z1New = z1;
   Trace.TraceInformation("{0}'S2: x = {1}, y = {2}, z = {3}", string.Empty, x1New, y1New, z1New);
   double range = Math.Sqrt(x1New * x1New + y1New * y1New + z1New * z1New);
   double az = ConvertAngleValue(Math.Atan2(x1New, y1New));
   double el = ConvertAngleValue(Math.Asin(z1New / range));
   Trace.TraceInformation("{0}'S2: az = {1}, el = {2}, newTargetScanResults = {3}", string.Empty, az, el, range);
    
   Vector s2 = Vector.FromAzElDist(az, el, range);
   Trace.TraceInformation("Vector: {0}", s2);
   return s2;
  } 
  catch (Exception ex)
  {
   TraceException(ex);
   throw;
  }
  }

  #endregion

  /// <summary>
  /// Describes the scan control's current setup; any exception yields an empty string.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private string GetSetupDescripiton()
  {
   try
   {
    return GetSetupDescription(Environment.ScanControl.GetCurrentSetup());
   }
   catch (Exception ex)
   {
    TraceException(ex);
    return string.Empty;
   }
  }

  /// <summary>
  /// showState appends the application's current CaA state. Formatting errors give an empty string.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static string GetSetupDescription(Setup setup, bool showState = true)
  {
   try
   {
    return showState ? string.Format("{0}, Phi ={1}, Omega ={2}, Kappa ={3}, State = {4}", setup, setup.Phi, setup.Omega, setup.Kappa, CaAApplication.CurrentCaAState) : string.Format("{0}, Phi ={1}, Omega ={2}, Kappa ={3}", setup, setup.Phi, setup.Omega, setup.Kappa);
   }
   catch (Exception ex)
   {
    TraceException(ex);
    return string.Empty;
   }
  }

  /// <summary>
  /// Always replaces the current batch's definitions with an empty list, and fills it only in
  /// S2ScanningRemainingTargets. The other listed states leave it empty. Unlisted states throw
  /// NotImplementedException, which the catch traces without rethrowing.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private void UpdateCurrentTargetScanDef()
  {
   try
   {
    CurrentScanBatch.TargetScanDefinition = new List<CaATargetScan>();
    switch (CaACurrState)
    {
     case CaAState.S1SelectTargets:
     case CaAState.S1ScanningTargets:
     case CaAState.S1RescanningHeTargets:
     case CaAState.S2ScanningResectionTargets:
      break;

     case CaAState.S2ScanningRemainingTargets:
     {
      // Remaining targets are those scanned successfully in S1RescanningHeTargets whose Target.Id
      // is absent from the S2ScanningResectionTargets batch. Each gets a fresh definition aimed at
      // its GuessCenter.
      IList<CaATargetScan> scans = ScanBatches[CaAState.S1RescanningHeTargets].TargetScanDefinition.Where(o => o.SuccessfulScan).ToList();
      List<CaATargetScan> keepTargetScans = ScanBatches[CaAState.S2ScanningResectionTargets].TargetScanDefinition.ToList();
      var remainingTargetScans = scans.Where(t => !keepTargetScans.Any(r => r.Target.Id.Equals(t.Target.Id))).ToList();
      CurrentScanBatch.TargetScanDefinition.Clear();
      foreach (CaATargetScan scan in remainingTargetScans)
      {
       Vector center = scan.GuessCenter;
       CurrentScanBatch.TargetScanDefinition.Add(new CaATargetScan(scan.Target, center));
      }
     }
      break;

     default: 
      throw new NotImplementedException();
    }
   } 
   catch (Exception ex)
   {
    TraceException(ex);
   }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private Dictionary<Guid, Result> GetSuccessfullResults(Dictionary<Guid, Result> results, IEnumerable<CaATargetScan> scans)
  {
   try
   {
    // Keeps the entries whose SuccessStatus is true, under the same Guid keys.
    var successes = results.Where(r => r.Value.SuccessStatus);
    var successScans = successes.ToDictionary(key => key.Key, value => value.Value);
    return successScans;
   } 
   catch (Exception ex)
   {
    TraceException(ex);
    throw;
   }
   }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private bool IsMeasuredOnStation1(CaATargetScanResult targetScanResults)
  {
   try
   {
    // First throws if StationSetups has no Station1 entry, and the catch rethrows.
    Setup setup =StationSetups.First(o => o.Key == CaAStation.Station1).Value;
    bool isMeasuredOnStation1 = targetScanResults.SetupId == setup.Id;
    Trace.TraceInformation("IsMeasuredOnStation1...{0}", isMeasuredOnStation1);
    return isMeasuredOnStation1;
   } 
   catch (Exception ex)
   {
    TraceException(ex);
    throw;
   }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void ShowTargetCountStatus()
  {
   try
   {
    // More than seven definitions count as enough; at exactly seven the status asks for more.
    StatusText = (CurrentTargetScanDef.Count > 7) ? StringTable.Translate("Number of targets sufficient.@StatusBar") : StringTable.Translate("Please add more targets!@StatusBar");
   } 
   catch (Exception ex)
   {
    TraceException(ex);
   }
  }
  #endregion

  #region Public Methods

  /// <summary>
  /// Writes one line per result whose Target.Id matches a definition and skips results without one.
  /// The text goes to Tracer at Verbose level.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void WriteBatchScanReport(CaAScanBatch scanBatch, CaAState state)
  {
   try
   {
    var report = new StringBuilder();
    report.AppendLine(); report.AppendLine();
    // A line of 120 dashes used as separator.
    var separ = string.Format("{0}\n", string.Join(string.Empty, Enumerable.Repeat('-', 120).ToArray()));
    report.Append(separ);
    report.Append("Document:\tBatch Scan Report\n");
    report.AppendFormat("State:\t {0}\n", state);
    report.AppendFormat("Time:\t {0} {1}\n", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString());
    report.Append(separ);

    using (var tsr = scanBatch.TargetScanResult.GetEnumerator())
    {
     while (tsr.MoveNext())
     {
      var scanResult = tsr.Current;
      var def = scanBatch.TargetScanDefinition.FirstOrDefault(scan => scan.Target.Id.Equals(scanResult.Target.Id));
      if (def != null)
      {
       report.Append(string.Format("Target Definition: {0},\t Target Result: {1}\n", def, scanResult));
      }
     }
     report.AppendLine(); report.AppendLine();
     Tracer.TraceEvent(TraceEventType.Verbose, 0, report.ToString());
    }
   } 
   catch (Exception ex)
   {
    TraceException(ex);
   }
  }

  // Create a report for intermediate scan results 
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void WriteIntermediateScanReport(IList<CaATargetScanResult> s1Targets)
  {
   try
   {
    var report = new StringBuilder();
    var separ = string.Format("{0}\n", string.Join(string.Empty, Enumerable.Repeat('-', 120).ToArray()));
    report.AppendLine(); report.AppendLine();
    report.AppendFormat(separ);
    report.AppendFormat("Document:\tBatch Scan Repport\n");
    report.AppendFormat("State:\t{0}\n", CaACurrState);
    report.AppendFormat("Activiteis:\t{0}\n", CurrentScanBatch);
    report.AppendFormat("Time:\t {0} {1}\n", DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString());
    report.Append(separ);
    report.AppendFormat("Calculated Target Properties\n");
    report.AppendFormat(separ);
    foreach (var s1 in s1Targets)
    {
     report.AppendLine(SummaryForTarget(s1));
    }
    report.Append(separ);
    report.Append("Check State in Target Scans\n");
    report.Append(CaaStatistics.GetTargetCheckSummary());
    report.Append("Target Summary\n");
    report.Append(separ);
    // Counts and lists the ids of results whose Status is set.
    report.AppendFormat("Total {0} Targets ({1})\n", s1Targets.Count(t => t.Status), string.Join(", ", s1Targets.Where(t=>t.Status).Select(t => t.Target.Id).ToArray()));
    report.AppendFormat("Total {0} High Elevation Target(s) ({1})\n", s1Targets.Count(t => t.Status), string.Join(", ", s1Targets.Where(t => t.SpecialCase).Select(t => t.Target.Id).ToArray()));
    report.AppendFormat("Total {0} Targets scans used\n", s1Targets.Count);
    // Two faces are reported per result, so 4 results give 8 faces.
    report.AppendFormat("Total {0} Faces used\n", s1Targets.Count * 2);
    report.Append(separ);
    report.Append("Setup Summary\n");
    report.Append(separ);
    report.AppendFormat("Setup {0}\n",GetSetupDescription(StationSetups[CaAStation.Station1]));
    report.Append(separ);
    report.Append("Data Check Summary\n");
    report.Append(CaaStatistics.GetCheckSummary(CaaStatistics.CaaRuleType.Intermediate));
    report.Append("Rules Summary\n");
    report.Append(CaaStatistics.GetRuleSummary(CaaStatistics.CaaRuleType.Intermediate));
    report.AppendLine(); report.AppendLine();

    Tracer.TraceEvent(TraceEventType.Verbose, 0, report.ToString());
  }
  catch (Exception ex)
  {
   TraceException(ex);
  }
  }
  #endregion
 }
}
