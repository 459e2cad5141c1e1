/*
 * Validates a finished set of target scans, flags high-elevation targets and queues them for
 * rescanning, checks the calculation results returned by ScanControl, and switches tilt
 * compensation to dynamic and back. The TRACE define keeps the System.Diagnostics.Trace calls in
 * this file compiled in. CheckScanResults splits results by measurement state and runs
 * DoTwoFacesCheck on the successful ones. That check writes IsTwoFaceDeviationInRanage and both
 * high-elevation flags onto each result, and IdentifyHighElevationTargets later reads the
 * candidate flag. OverrideTiltCompensation stores the current configuration in _configuration, and
 * RevertTiltCompensation restores it, so the override must run before the revert.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.View.Infrastructure;
using System.Runtime.CompilerServices;
using System.Collections;


namespace Alrinor.Scanning.View.Model
{
    public sealed partial class CaATargetDefinitionVM : CaAPageableViewModelBase
    {
        #region private methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DoTwoFacesCheck(IEnumerable<CaATargetScanResult> scanResults)
        {
            // Deviation limits are in arc seconds and the elevation thresholds in degrees,
            // compared against Rad2Deg of the measured elevation; the value 18 is compared against
            // MeasuredCenter.Z, not an angle.
            const double MaxDeviationInArcSecPhaseScanner = 60;
            const double MaxDeviationInArcSec = 24;
            const double HighElevationTargetFilterLowThreshold = 20;
            const double HighElevationTargetFilterHighThreshold = 73;
            const double HighElevationTargetFilterHigherThreshold = 18;
            try
            {
                // A null sequence fails the check without touching any result's flags.
                if (scanResults == null)
                {
                    System.Diagnostics.Trace.TraceInformation("TwoFaceDeviationCheck failed. Invalid arguments <NULL>");
                    return false;
                }

                double maxDeviationInArcSec;

                foreach (var resCaAScanResult in scanResults)
                {
                    System.Diagnostics.Trace.TraceInformation("TwoFaceDeviationCheck - Target {0}...", resCaAScanResult.Target.Id);

                    // Reset before any test, so a result skipped by a later continue ends up
                    // marked out of range instead of keeping a value from an earlier run.
                    resCaAScanResult.IsTwoFaceDeviationInRanage = false;

                    // Only successful measurements that have both azimuth and elevation two-face
                    // deviations are judged; the rest stay false and make the whole check fail.
                    if (!(resCaAScanResult.TargetScanResultState == TargetScanResultState.MeasurementSucceeded &&
                        resCaAScanResult.TwoFaceDeviationInAzimuth.HasValue &&
                        resCaAScanResult.TwoFaceDeviationInElevation.HasValue))
                    {
                        System.Diagnostics.Trace.TraceInformation("TwoFaceDeviationCheck - failed. Target {0} was not scanned in both faces", resCaAScanResult.Target.Id);
                        continue;
                    }

                    // A candidate needs an elevation of at least 20 degrees, e.g. El = 0.5 rad is
                    // about 28.6 degrees, so it is a candidate. It is not a high-elevation target,
                    // which also needs at least 73 degrees and a Z of at least 18.
                    resCaAScanResult.IsHighElevationTargetCandidate = Alrinor.Scanning.Mathematics.AngleFunctions.Rad2Deg(resCaAScanResult.MeasuredCenter.Direction.El) >= HighElevationTargetFilterLowThreshold;
                    System.Diagnostics.Trace.TraceInformation("TwoFaceDeviationCheck - IsHighElevationTargetCandidate = {0}", resCaAScanResult.IsHighElevationTargetCandidate.GetValueOrDefault());
                    resCaAScanResult.IsHighElevationTarget = resCaAScanResult.MeasuredCenter.Z >= HighElevationTargetFilterHigherThreshold &&
                                                        Alrinor.Scanning.Mathematics.AngleFunctions.Rad2Deg(resCaAScanResult.MeasuredCenter.Direction.El) >= HighElevationTargetFilterHighThreshold;
                    System.Diagnostics.Trace.TraceInformation("TwoFaceDeviationCheck - IsHighElevationTarget = {0}   Parameters: scanresult.MeasuredCenter.Direction.El = {1}deg)", resCaAScanResult.IsHighElevationTarget.GetValueOrDefault(), Alrinor.Scanning.Mathematics.AngleFunctions.Rad2Deg(resCaAScanResult.MeasuredCenter.Direction.El));

                    // Phase-based scanners get the looser 60 arcsec limit, others 24 arcsec; the
                    // feature query runs again for every result.
                    maxDeviationInArcSec = ScanControl.GetFeatures().IsPhaseBased ? MaxDeviationInArcSecPhaseScanner : MaxDeviationInArcSec;
                    System.Diagnostics.Trace.TraceInformation("TwoFaceDeviationCheck - maxDeviationInArcSec = {0}", maxDeviationInArcSec);

                    System.Diagnostics.Trace.TraceInformation("TwoFaceDeviationCheck - TwoFaceDeviationInAzimuth = {0}", resCaAScanResult.TwoFaceDeviationInAzimuth);

                    // The deviation is in radians, so the limit is converted first; 24 arcsec is
                    // about 1.164e-4 rad. A deviation equal to the limit already counts as out of
                    // range.
                    if (resCaAScanResult.TwoFaceDeviationInAzimuth >= Alrinor.Scanning.Mathematics.AngleFunctions.ArcSec2Rad(maxDeviationInArcSec))
                    {
                        Tracer.TraceInformation("Check2FaceScan => Azimut of Traget '{0}' was 'Out Of Range' : ({1}arcsec >= {2}arcsec) ", resCaAScanResult.Id, Alrinor.Scanning.Mathematics.AngleFunctions.Rad2ArcSec(resCaAScanResult.TwoFaceDeviationInAzimuth ?? 0d), maxDeviationInArcSec);

                        continue;
                    }

                    System.Diagnostics.Trace.TraceInformation("TwoFaceDeviationCheck - TwoFaceDeviationInElevation = {0}", resCaAScanResult.TwoFaceDeviationInElevation);

                    // Same rule as azimuth; elevation is only tested when azimuth passed.
                    if (resCaAScanResult.TwoFaceDeviationInElevation >= Alrinor.Scanning.Mathematics.AngleFunctions.ArcSec2Rad(maxDeviationInArcSec))
                    {
                        Tracer.TraceInformation("Check2FaceScan => Elevation of Target {0} was 'Out Of Range' : ({1}arcsec >= {2}arcsec) ", resCaAScanResult.Id, Alrinor.Scanning.Mathematics.AngleFunctions.Rad2ArcSec(resCaAScanResult.TwoFaceDeviationInElevation ?? 0d), maxDeviationInArcSec);
                        continue;
                    }

                    // Reached only when both deviations are below the limit.
                    resCaAScanResult.IsTwoFaceDeviationInRanage = true;
                    System.Diagnostics.Trace.TraceInformation("TwoFaceDeviationCheck - IsTwoFaceDeviationInRanage = {0}m", resCaAScanResult.IsTwoFaceDeviationInRanage);

                }

                // Null and false both count as invalid here; this query only feeds the trace
                // output.
                var invalidResults = scanResults.Where(r => r.IsTwoFaceDeviationInRanage == null || !r.IsTwoFaceDeviationInRanage.GetValueOrDefault());
                if (invalidResults.Any())
                {
                    System.Diagnostics.Trace.TraceInformation("TwoFaceDeviationCheck - invalid Targets: {0}", String.Join(",", invalidResults.Select(r => r.Target.Id)));
                }

                var resultsInValidTwoFaceDeviation = scanResults.Where(r => r.IsTwoFaceDeviationInRanage == true);
                System.Diagnostics.Trace.TraceInformation("TwoFaceDeviationCheck - {0} of {1} scanned Targets, have valid TwoFaceDeviationInDistance: {2}", resultsInValidTwoFaceDeviation.Count(), scanResults.Count(), String.Join(",", resultsInValidTwoFaceDeviation.Select(r => r.Target.Id)));

                // True only when every result passed. An empty sequence gives 0 == 0 and so
                // returns true, and any exception returns false after tracing.
                return resultsInValidTwoFaceDeviation.Count() == scanResults.Count();
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowHighElevationTargetMessage(int highElevationTargetCount, Action followUpAction)
        {
            try
            {
                // With a positive count the user sees a translated information box formatted with
                // the count, and followUpAction is handed to the box. Otherwise followUpAction
                // runs at once. Exceptions are traced and swallowed, so the follow-up may never
                // run.
                System.Diagnostics.Trace.TraceInformation("ShowHighElevationTargetMessage..{0} High Elevation Targets found!", highElevationTargetCount);
                if (highElevationTargetCount > 0)
                    MessageBoxOk("Information", string.Format(StringTable.Translate(cAdditionalExpectedUnconsideredResults), highElevationTargetCount),
                                 MessageBoxImage.Information,
                                 followUpAction);
                else
                    followUpAction();

            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
            }
        }

        /// <summary>
        /// Identify high elevation targets after target scans are completed
        /// The identified elev. targets are put into the target scan batch of CaAState.S1RescanningHeTargets
        /// </summary>
        /// <param name="scanResults"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IdentifyHighElevationTargets(IEnumerable<CaATargetScanResult> scanResults)
        {
            // Only acts while the state machine is in S1ScanningTargets; in any other state the
            // rescan batch is left untouched.
            try
            {
                //Identify high elevation target and add them to CaASState.RescanningHeTargets
                if (CaACurrState == CaAState.S1ScanningTargets)
                {
                    var heTargetScans = new List<CaATargetScan>();

                    // Relies on IsHighElevationTargetCandidate having been set by DoTwoFacesCheck;
                    // a null flag counts as false.
                    var heTargetScanResults = scanResults.Where(x => x.IsHighElevationTargetCandidate.GetValueOrDefault());

                    foreach (var heTargetScanResult in heTargetScanResults)
                    {
                        if (heTargetScanResult.IsHighElevationTargetCandidate.GetValueOrDefault() && CaACurrState == CaAState.S1ScanningTargets)
                        {
                            // Looks up the original scan definition by target Id. First throws if
                            // none matches, which is caught below and leaves the rescan batch
                            // unchanged.
                            var heOriginalTargetScan = ScanBatches[CaAState.S1ScanningTargets].TargetScanDefinition
                                .First(t => t.Target.Id == heTargetScanResult.Target.Id).Clone();

                            var heNewTargetScan = heOriginalTargetScan.Clone();
                            // The rescan starts from the centre found in the first scan rather
                            // than the original guess.
                            heNewTargetScan.GuessCenter = Vector.FromEastingNorthingHeight(heTargetScanResult.Center.Easting,
                                heTargetScanResult.Center.Northing, heTargetScanResult.Center.Height);

                            // The copy gets a suffixed Id, e.g. target "T7" becomes "T7_2", so its
                            // results can be told apart from the first scan.
                            heNewTargetScan.Target.Id = String.Format("{0}_2", heNewTargetScan.Target.Id);

                            System.Diagnostics.Trace.TraceInformation(String.Format("IdentifyHighElevationTargets..High Elevation Target found: {0}", heOriginalTargetScan));
                            System.Diagnostics.Trace.TraceInformation(String.Format("IdentifyHighElevationTargets..High Elevation Target added: {0}", heNewTargetScan));
                            heTargetScans.Add(heNewTargetScan);
                        }
                    }

                    // Replaces the whole rescan definition, which becomes an empty list when no
                    // candidates exist, and drops any results from an earlier rescan.
                    ScanBatches[CaAState.S1RescanningHeTargets].TargetScanDefinition = new List<CaATargetScan>(heTargetScans);
                    ScanBatches[CaAState.S1RescanningHeTargets].TargetScanResult.Clear();
                }
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckResults(Dictionary<Guid, Result> results = null, Action longoperationcompleted = null)
        {
            try
            {
                // Results passed in are used as given; otherwise the latest ones are fetched from
                // ScanControl.
                Tracer.TraceInformation("CheckResults..checking if results available...");

                //get latest, query results if not already available
                if (results == null)
                    results = ScanControl.GetLastResults();

                //validate
                if (results == null || results.Count == 0)
                {
                    Trace.TraceWarning("CheckResults..No Calculation results received from ServiceHost!");
                    return false;
                }

                Trace.TraceWarning("CheckResults..Results returned from ServiceHost OK! : {0}", String.Join<Result>(",", results.Values));
                var allResults = results.Values;

                // Every value is cast to CaACalculateSetupResult, so any other result type throws
                // InvalidCastException, which is traced and rethrown. Only an explicit false
                // fails; a null flag passes here, unlike in DoTwoFacesCheck.
                if (allResults.Any(r => ((CaACalculateSetupResult)r).IsTwoFaceDeviationInRanage == false))
                {
                    var invalidResults = allResults.Where(r => ((CaACalculateSetupResult)r).IsTwoFaceDeviationInRanage == false);
                    Tracer.TraceEvent(TraceEventType.Error, 0, "{0} of {1} activiteis arer in invalid state:\n{2}", invalidResults.Count(), allResults.Count(), String.Join("\n", invalidResults.Select(r => r.ToString())));
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
                // Rethrows, so callers must handle failures, unlike the check methods that return
                // false.
                throw;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckScanResults(IEnumerable<CaATargetScanResult> scanResults)
        {
            try
            {
                // Null fails the check, while an empty sequence skips everything below and returns
                // true without changing any activity member.
                if (scanResults == null)
                    return false;

                if (scanResults.Any())
                {
                    // Two buckets indexed by casting TargetScanResultValidity to int, which
                    // assumes Valid and Invalid map to 0 and 1.
                    List<CaATargetScanResult>[] validAndInvalidTargetScanResults = new[] { new List<CaATargetScanResult>(), new List<CaATargetScanResult>() };
                    Tracer.TraceInformation("Checking 'Target Scan Results' states...");
                    //add invalid target scan
                    validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Invalid].AddRange(scanResults.Where(t => t.TargetScanResultState != TargetScanResultState.MeasurementSucceeded));
                    validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Valid].AddRange(scanResults.Where(t => t.TargetScanResultState == TargetScanResultState.MeasurementSucceeded));
                    Tracer.TraceInformation("Total {0} of {1} 'Target Scans' are  invalid : {2}", validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Invalid].Count(), scanResults.Count(), String.Join(",", validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Invalid].Select(t => t.Id)));
                    Tracer.TraceInformation("Total {0} of {1} 'Target Scans' are valid: {2}", validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Valid].Count(), scanResults.Count(), String.Join(",", validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Valid].Select(t => t.Id)));
                    if (validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Invalid].Count == 0)
                        Tracer.TraceInformation("Checking 'Target Scan Results' states...OK");
                    Tracer.TraceInformation("Checking '2 face deviation' of all targets...");
                    // Only successfully measured results are checked for two-face deviation. When
                    // that check fails, the out-of-range ones are also added to the invalid bucket
                    // while staying in the valid one.
                    if (validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Valid].Count > 0 && !DoTwoFacesCheck(validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Valid]))
                    {
                        //target results are checked for two faces deviation
                        var defectiveResults = validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Valid].Where(x =>
                            x.IsTwoFaceDeviationInRanage == null || !x.IsTwoFaceDeviationInRanage.GetValueOrDefault());

                        validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Invalid].AddRange(defectiveResults);
                        // The count is traced against all scan results, not just the valid ones.
                        Tracer.TraceInformation("'{0}/{1}  where 'Two Face Scan' is 'Out Of Range': {2}", defectiveResults.Count(), scanResults.Count(), string.Join(",", defectiveResults.Select(r => r.Target.Id)));
                    }
                    else
                    {
                        Tracer.TraceInformation("{0} Targets with valid 'Two Face Deviation: {1}", validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Valid].Count(), string.Join(",", validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Valid].Select(t => t.Id)));

                        Tracer.TraceInformation("Checking '2 Face Deviation'...OK!");
                    }

                    // Mark any activity group containing a target where scan failed as bad
                    CurrentScanBatch.Activities.Members.ForEach((member) => member.Used = true);
                    // Every member was first marked used. Any member whose current or first
                    // one-face activity targets an invalid scan is then marked unused, so flags
                    // from an earlier call never carry over.
                    CurrentScanBatch.Activities.Members.Where((member) => validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Invalid].Any((res) => (res.Target.Id == member.OneFaceCurrentCalculationActivity.HighPrecisionTarget.Target.Id || res.Target.Id == member.OneFaceFirstCalculationActivity.HighPrecisionTarget.Target.Id))).ToList().ForEach((member) => member.Used = false);

                    // Any failed measurement or out-of-range two-face deviation makes the whole
                    // check fail, after the activity flags are updated.
                    if (validAndInvalidTargetScanResults[(int)TargetScanResultValidity.Invalid].Any())
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
                // Rethrows after tracing, so the caller sees the failure.
                throw;
            }


        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RevertTiltCompensation()
        {
            try
            {
                var cfg = ScanControl.GetConfiguration();
                // Restores the saved configuration only when tilt compensation differs from the
                // current setting. If OverrideTiltCompensation never ran, _configuration may be
                // null, and the resulting exception is traced and swallowed.
                if (_configuration.TiltCompensation != cfg.TiltCompensation)
                {
                    ScanControl.SetConfiguration(_configuration);
                }
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OverrideTiltCompensation()
        {
            try
            {
                // The configuration read before any change is kept in _configuration for
                // RevertTiltCompensation; cfg is the one changed and written back.
                _configuration = ScanControl.GetConfiguration();
                var cfg = ScanControl.GetConfiguration();
                // Writes the configuration only when tilt compensation is not already dynamic.
                if (cfg.TiltCompensation != TiltCompensation.Dynamic)
                {
                    cfg.TiltCompensation = TiltCompensation.Dynamic;
                    ScanControl.SetConfiguration(cfg);
                }
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
            }
        }

        /// <summary>
        /// normalizes a rad angle to the range (-PI, PI]
        /// </summary>
        /// <param name="angle"></param>
        /// <returns>rad angle</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double CalculateAngleDiff(double angle)
        {
            try
            {
                double result = angle;
                // Steps by full turns until the value lies in (-PI, PI]. For example 3.5 PI
                // becomes 1.5 PI and then -0.5 PI, and -PI becomes PI because the lower bound is
                // excluded. NaN passes both loops unchanged.
                while (result > Math.PI)
                {
                    result -= 2.0 * Math.PI;
                }

                while (result <= -Math.PI)
                {
                    result += 2.0 * Math.PI;
                }
                return result;
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
                throw;
            }
        }
        #endregion private methods
    }
}
