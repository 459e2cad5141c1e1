/*
 * Builds the target scan definitions for the current batch from picked vectors, and runs the rule
 * checks that decide whether the scanned targets are enough. A picked vector goes from
 * CheckPickVectorFromSetup into AddVectorToCurrentTargetScanDefinition. That method replaces any
 * definition with the same vector and adds the new target, plus a "_2" companion while the last
 * target number is below 4. It then saves the configuration and asks CreateTargetName for the next
 * free name, which also sets _lastTargetNumber. IntermediateDataCheck and OverallDataCheck each
 * reset the shared CaaStatistics entries for their rule type. Each evaluates five numbered rules
 * over the scan results, records per-target and per-rule states, and collects messages for failed
 * rules. Each then runs a callback or shows the messages, and returns true only when no message
 * was collected.
 */
namespace Alrinor.Scanning.View.Model
{
    using Alrinor.Scanning.Data;
    using static Alrinor.Scanning.Data.CaAHelper;
    using Mathematics;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;

    /// <summary>
    ///     CaA'TargetDefinition' view model.
    /// </summary>
    public sealed partial class CaATargetDefinitionVM : CaAPageableViewModelBase
    {
        #region Method

        /// <summary>
        /// Adds a definition for the picked vector and does nothing when no vector is selected.
        /// Exceptions are traced and not rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddVectorToCurrentTargetScanDefinition(ISelVector viewModel)
        {
            try
            {
                if (viewModel.SelectedVector == null)
                {
                    return;
                }
                // Matching uses Equals on the vector, so picking the same vector again replaces
                // the first earlier definition with it rather than adding another.
                var preciousDef = this.CurrentScanBatch.TargetScanDefinition.FirstOrDefault(t => Equals(t.TargetScanVector, viewModel.SelectedVector));

                if (preciousDef != null)
                {
                    this.CurrentScanBatch.TargetScanDefinition.Remove(preciousDef);
                }

                // The name comes from TargetName, which CreateTargetName set after the previous
                // add. The type data comes from the currently selected TargetType.
                var target = new Target(TargetName, TargetType.Name, TargetType.FitType, TargetType.Diameter, TargetHeight, TargetType.TargetOffset);
                SelectedTargetScan = new CaATargetScan(target, viewModel.SelectedVector);

                this.CurrentScanBatch.TargetScanDefinition.Add(SelectedTargetScan);

                // in this Rule, 
                // there has to be a second target
                if (this._lastTargetNumber < 4)
                {
                    // _lastTargetNumber is the number CreateTargetName gave the current name.
                    // Targets T1 to T3 therefore get a companion with the same vector and the
                    // suffix _2, while from T4 on only one definition is added. Example:
                    // TargetName T2 adds T2 and T2_2.
                    var targetCopy = new Target(TargetName + "_2", TargetType.Name, TargetType.FitType, TargetType.Diameter, TargetHeight, TargetType.TargetOffset);
                    this.CurrentScanBatch.TargetScanDefinition.Add(new CaATargetScan(targetCopy, viewModel.SelectedVector));
                }

                // save current target type
                this.CurrentTargetTypeId = TargetType.Id;

                // Runs after CurrentTargetTypeId has been updated to the type just used.
                Context.SaveConfiguration();

                this.RefreshTargetScanList();
                // Runs last, proposing the name for the next add.
                this.CreateTargetName();
            }
            catch (Exception exception)
            {
                ViewModelBase.TraceException(exception);
            }
        }

        /// <summary>
        /// Finds the lowest T&lt;n&gt;, starting at T1, that is neither a target id in
        /// CurrentTargetScanDef nor a result name in ResultsInScanStore. Example: with T1 and T2
        /// taken and T3 free, the loop stops at i = 3, so TargetName becomes T3 and
        /// _lastTargetNumber becomes 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateTargetName()
        {
            var i = 0;
            string name;
            do
            {
                i++;
                // The "#0" format writes i without padding, giving T1, T9, T10 and so on.
                name = $"{"T"}{i.ToString("#0")}";
            } while (this.CurrentTargetScanDef.Any(x => x.Target.Id == name) || this.ResultsInScanStore.Any(x => x.Name == name));

            // Kept so AddVectorToCurrentTargetScanDefinition can tell whether this name gets a _2
            // companion.
            this._lastTargetNumber = i;
            TargetName = name;
        }


        /// <summary>
        /// Stores the range scan results from the pick view model in _scanResults even when no
        /// vector was picked. A definition is added only when one was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckPickVectorFromSetup(PickVectorFromLiveImageViewModel viewModel)
        {
            try
            {
                this._scanResults = viewModel.RangeScanResults;
                if (viewModel.SelectedVector != null)
                {
                    this.AddVectorToCurrentTargetScanDefinition(viewModel);
                }
            }
            catch (Exception exception)
            {
                ViewModelBase.TraceException(exception);
            }
        }

        /// <summary>
        /// Checks the intermediate results against five rules measured from station 1. Rule 1 fails
        /// if any target is under 2.5 m away. Rule 2 needs a target within 20/3 m whose angles[1]
        /// lies strictly between -15 and 15. Rule 3 needs a target at 20 m or more in the same
        /// band. Rule 4 needs a high-elevation candidate, and rule 5 needs at least five distinct
        /// centers. Exceptions are traced and rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IntermediateDataCheck(Action onSuccess = null, Action onFailedMessageBoxYes = null, Action onFailedMessageBoxNo = null)
        {
            try
            {
                // With neither failure callback there is no box to answer, which changes how the
                // result is reported at the end.
                var noMessageBox = onFailedMessageBoxYes == null && onFailedMessageBoxNo == null;
                var closeTargetCount = 0;
                var distantTargetCount = 0;
                var highElevationTargetCount = 0;
                var messages = new List<string>();
                Func<CaATargetScanResult, string> nameOf = r => ((Result)r).Name;

                // Each run starts clean for this rule type: rules 1 to 5 are set to Failed. Rule 1
                // is then set Ok because it fails only when a too-close target shows up, while
                // rules 2 to 4 turn Ok only when a qualifying target is found.
                CaaStatistics.ClearScans(CaaStatistics.CaaRuleType.Intermediate);
                CaaStatistics.Rules[CaaStatistics.CaaRuleType.Intermediate].Clear();
                for (var rule = 0; rule < 5; rule++)
                {
                    CaaStatistics.Rules[CaaStatistics.CaaRuleType.Intermediate].Add(rule + 1, CaaStatistics.CaaRuleState.Failed);
                }
                CaaStatistics.Rules[CaaStatistics.CaaRuleType.Intermediate][1] = CaaStatistics.CaaRuleState.Ok;

                var scanResults = this.GetIntermediateTargetScanResults();
                var centers = new List<Coordinate>();
                Trace.TraceInformation(
                    "IntermediateDataCheck...{0}/{1} target have a target center! : {0}",
                    scanResults.Count,
                    this.CurrentScanBatch.TargetScanResult.Count,
                    this.CurrentScanBatch.TargetScanResult.Select(nameOf));

                foreach (var scanResult in scanResults)
                {
                    // The intermediate check measures from station 1 only.
                    var distanceToStation = this.GetDistanceToStation(this.StationSetups[CaAStation.Station1].StationPoint, ((TargetScanResult)scanResult).Center);
                    var tooClose = distanceToStation < 2.5;
                    if (tooClose)
                    {
                        // Rule 1 adds one message for every too-close target, so this rule alone
                        // can produce several messages.
                        messages.Add(string.Format(cValidationMessages[0], 2.5, ((Result)scanResult).Name, Math.Round(distanceToStation, (int)Configuration.DistanceDecimals)));
                        Trace.TraceWarning("IntermediateCheck failed. Reason {0}", messages.Last());
                        CaaStatistics.AddTargeScanEntry(scanResult, 1, CaaStatistics.CaaRuleType.Intermediate, CaaStatistics.CaaRuleState.Failed);
                        CaaStatistics.Rules[CaaStatistics.CaaRuleType.Intermediate][1] = CaaStatistics.CaaRuleState.Failed;
                    }
                    Trace.TraceInformation(
                        "IntermediateCheck failed. Reason {0}",
                        string.Format(
                            "Check for rule 1/5 is {0} for target {1} with: distanceToStation = {2}, MinDistanceInMetersBetweenStationAndTarget = {3}",
                            tooClose,
                            nameOf(scanResult),
                            distanceToStation,
                            2.5));

                    var angles = this.GetAnglesFromStation(scanResult);
                    // 6.666666666666667 is 20/3 m and the angle bounds are exclusive. A target at
                    // 5 m with angles[1] = 10 counts as close near the horizon; one at 7 m, or
                    // with angles[1] = 15, does not.
                    var closeNearHorizon = distanceToStation <= 6.666666666666667 && (angles[1] > -15d && angles[1] < 15d);
                    if (closeNearHorizon)
                    {
                        closeTargetCount++;
                        CaaStatistics.AddTargeScanEntry(scanResult, 2, CaaStatistics.CaaRuleType.Intermediate, CaaStatistics.CaaRuleState.Ok);
                        CaaStatistics.Rules[CaaStatistics.CaaRuleType.Intermediate][2] = CaaStatistics.CaaRuleState.Ok;
                    }
                    Trace.TraceInformation(
                        "IntermediateCheck failed. Reason {0}",
                        string.Format("Check for rule 2/5 is {0} for target {1} with: elevationAngleFromStation[1] = {2}", closeNearHorizon, nameOf(scanResult), angles[1]));

                    // Rule 3 counts targets at 20 m or more in the same band. A target between
                    // 20/3 and 20 m counts for neither rule 2 nor rule 3.
                    var distantNearHorizon = distanceToStation >= 20d && (angles[1] > -15d && angles[1] < 15d);
                    if (distantNearHorizon)
                    {
                        distantTargetCount++;
                        CaaStatistics.AddTargeScanEntry(scanResult, 3, CaaStatistics.CaaRuleType.Intermediate, CaaStatistics.CaaRuleState.Ok);
                        CaaStatistics.Rules[CaaStatistics.CaaRuleType.Intermediate][3] = CaaStatistics.CaaRuleState.Ok;
                    }
                    Trace.TraceInformation(
                        "IntermediateCheck failed. Reason {0}",
                        string.Format(
                            "Check for rule 3/5 is {0} for target {1} with: distanceToStation = {2}, elevationAngleFromStation[1] = {3}, MinDistanceInMetersBetwenStations = {4}, MaxElInDegOfTargetCloseToStationNearHorizont = {5} ",
                            closeNearHorizon,
                            nameOf(scanResult),
                            angles[1],
                            distanceToStation,
                            20d,
                            15d));

                    // A null IsHighElevationTargetCandidate counts as false.
                    var highElevation = scanResult.IsHighElevationTargetCandidate.GetValueOrDefault();
                    if (highElevation)
                    {
                        highElevationTargetCount++;
                        CaaStatistics.AddTargeScanEntry(scanResult, 4, CaaStatistics.CaaRuleType.Intermediate, CaaStatistics.CaaRuleState.Ok);
                        CaaStatistics.Rules[CaaStatistics.CaaRuleType.Intermediate][4] = CaaStatistics.CaaRuleState.Ok;
                    }
                    Trace.TraceInformation(
                        "IntermediateCheck failed. Reason {0}",
                        string.Format(
                            "Check for rule 4/5 is {0} for target {1} with:  scanresult.IsHighElevationTargetCandidate = {2} ",
                            closeNearHorizon,
                            nameOf(scanResult),
                            scanResult.IsHighElevationTargetCandidate.GetValueOrDefault()));

                    // Centers are compared with Equals, so results with equal centers count once
                    // toward rule 5.
                    var center = ((TargetScanResult)scanResult).Center;
                    if (!centers.Any(c => Equals(c, center)))
                    {
                        centers.Add(center);
                    }
                }

                // Rules 2 to 4 are decided only after all targets, since one qualifying target
                // already set them Ok. A zero count writes Failed back and adds a message with
                // that count.
                if (closeTargetCount < 1)
                {
                    messages.Add(string.Format(cValidationMessages[1], closeTargetCount));
                    Trace.TraceWarning("IntermediateCheck failed. Reason {0}", messages.Last());
                    CaaStatistics.Rules[CaaStatistics.CaaRuleType.Intermediate][2] = CaaStatistics.CaaRuleState.Failed;
                }

                if (distantTargetCount < 1)
                {
                    var message = string.Format(cValidationMessages[2], distantTargetCount);
                    messages.Add(message);
                    Trace.TraceWarning("IntermediateCheck failed. Reason {0}", message);
                    CaaStatistics.Rules[CaaStatistics.CaaRuleType.Intermediate][3] = CaaStatistics.CaaRuleState.Failed;
                }

                if (highElevationTargetCount < 1)
                {
                    messages.Add(string.Format(cValidationMessages[3], highElevationTargetCount));
                    Trace.TraceWarning("IntermediateCheck failed. Reason {0}", messages.Last());
                    CaaStatistics.Rules[CaaStatistics.CaaRuleType.Intermediate][4] = CaaStatistics.CaaRuleState.Failed;
                }

                // Rule 5 is set Ok first and overridden below five distinct centers. With four
                // distinct centers it fails.
                CaaStatistics.Rules[CaaStatistics.CaaRuleType.Intermediate][5] = CaaStatistics.CaaRuleState.Ok;
                if (centers.Count < 5)
                {
                    messages.Add(string.Format(cValidationMessages[4], centers.Count));
                    Trace.TraceWarning("IntermediateCheck failed. Reason {0}", messages.Last());
                    CaaStatistics.Rules[CaaStatistics.CaaRuleType.Intermediate][5] = CaaStatistics.CaaRuleState.Failed;
                }

                // The check state is Failed if any message was collected, including the per-target
                // messages of rule 1.
                CaaStatistics.Checks[CaaStatistics.CaaRuleType.Intermediate] = messages.Any() ? CaaStatistics.CaaRuleState.Failed : CaaStatistics.CaaRuleState.Ok;

                // With no failure callbacks and a success callback, onSuccess runs whatever the
                // outcome and nothing is shown. In every other case
                // ShowIntermediateDataCheckResult receives the messages and all callbacks.
                if (noMessageBox && onSuccess != null)
                {
                    onSuccess();
                }
                else
                {
                    this.ShowIntermediateDataCheckResult(messages, noMessageBox, onSuccess, onFailedMessageBoxYes, onFailedMessageBoxNo);
                }

                // The return value depends only on the messages, not on which callback ran.
                return !messages.Any();
            }
            catch (Exception exception)
            {
                ViewModelBase.TraceException(exception);
                throw;
            }
        }

        /// <summary>
        /// Checks all scan results against both stations. Rule 1 fails if any target is under 2.5 m
        /// from either station. Rule 2 needs close targets near the horizon in both sectors as told
        /// by IsInFirstSector. Rule 3 needs a target beyond the station distance within the ±5 band
        /// for both stations. Rule 4 needs a confirmed high-elevation target, and rule 5 needs the
        /// stations at least 20 m apart. Exceptions are traced and rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OverallDataCheck(Action onSuccess = null, Action onFailedMessageBoxYes = null, Action onFailedMessageBoxNo = null)
        {
            try
            {
                var noMessageBox = onFailedMessageBoxYes == null && onFailedMessageBoxNo == null;
                // One counter per sector: index 0 for targets IsInFirstSector accepts, index 1 for
                // the rest.
                var closeTargetCounts = new int[2];
                var distantTargetCount = 0;
                var highElevationTargetCount = 0;
                var stationsFarEnough = 0;
                IList<string> messages = new List<string>();

                CaaStatistics.ClearScans(CaaStatistics.CaaRuleType.Overall);
                CaaStatistics.Rules[CaaStatistics.CaaRuleType.Overall].Clear();
                for (var rule = 0; rule < 5; rule++)
                {
                    CaaStatistics.Rules[CaaStatistics.CaaRuleType.Overall].Add(rule + 1, CaaStatistics.CaaRuleState.Failed);
                }
                CaaStatistics.Rules[CaaStatistics.CaaRuleType.Overall][1] = CaaStatistics.CaaRuleState.Ok;

                var scanResults = this.GetOverallTargetScanResults();
                // This distance, from station 1 to station 2's current coordinate, is the
                // threshold for rule 3. Rule 5 uses a value recomputed with GetDistance after the
                // loop.
                var distanceBetweenStations = this.GetDistanceToStation(
                    this.StationSetups[CaAStation.Station1].StationPoint,
                    this.StationSetups[CaAStation.Station2].StationPoint.CurrentCoordinate);
                Func<CaATargetScanResult, string> nameOf = r => ((Result)r).Name;

                Trace.TraceInformation("OverallDataCheck...Total Target Scans: {0}", string.Join(",", scanResults.Select(nameOf)));

                foreach (var targetScan in scanResults)
                {
                    var distanceToStation1 = this.GetDistanceToStation(this.StationSetups[CaAStation.Station1].StationPoint, ((TargetScanResult)targetScan).Center);
                    var anglesFromStation1 = this.GetAnglesFromStation(targetScan);
                    var distanceToStation2 = this.GetDistanceToStation(this.StationSetups[CaAStation.Station2].StationPoint, ((TargetScanResult)targetScan).Center);
                    var anglesFromStation2 = this.GetAnglesFromStation(targetScan);

                    var tooClose = distanceToStation1 < 2.5 || distanceToStation2 < 2.5;
                    if (tooClose)
                    {
                        messages.Add(string.Format(
                            cValidationMessagesHE[0],
                            2.5,
                            ((Result)targetScan).Name,
                            Math.Round(distanceToStation1, (int)Configuration.DistanceDecimals),
                            Math.Round(distanceToStation2, (int)Configuration.DistanceDecimals)));
                        Trace.TraceWarning("OverallDataCheck failed. Reason {0}", messages.Last());
                        CaaStatistics.AddTargeScanEntry(targetScan, 1, CaaStatistics.CaaRuleType.Overall, CaaStatistics.CaaRuleState.Failed);
                        CaaStatistics.Rules[CaaStatistics.CaaRuleType.Overall][1] = CaaStatistics.CaaRuleState.Failed;
                    }
                    Trace.TraceInformation(
                        "OverallDataCheck failed. Reason {0}",
                        string.Format(
                            "Check for rule 1/5 is {0} for target {1} with: distanceToStation1 = {2}, distanceToStation2 = {3}, MinDistanceInMetersBetweenStationAndTarget = {4}",
                            tooClose,
                            nameOf(targetScan),
                            distanceToStation1,
                            distanceToStation2,
                            2.5));

                    // A target is close to a station when angles[2] lies in (-45, 45), angles[1]
                    // lies in (-15, 15) and the distance is at most 20/3 m. Being close to either
                    // station is enough.
                    var closeToStation1 = anglesFromStation1[2] > -45d && anglesFromStation1[2] < 45d && anglesFromStation1[1] > -15d && anglesFromStation1[1] < 15d && distanceToStation1 <= 6.666666666666667;
                    var closeToStation2 = anglesFromStation2[2] > -45d && anglesFromStation2[2] < 45d && anglesFromStation2[1] > -15d && anglesFromStation2[1] < 15d && distanceToStation2 <= 6.666666666666667;
                    var closeNearHorizon = closeToStation1 || closeToStation2;
                    if (closeNearHorizon)
                    {
                        closeTargetCounts[this.IsInFirstSector(targetScan) ? 0 : 1]++;
                        CaaStatistics.AddTargeScanEntry(targetScan, 2, CaaStatistics.CaaRuleType.Overall, CaaStatistics.CaaRuleState.Ok);
                        CaaStatistics.Rules[CaaStatistics.CaaRuleType.Overall][2] = CaaStatistics.CaaRuleState.Ok;
                    }
                    Trace.TraceInformation(
                        "OverallDataCheck failed. Reason {0}",
                        string.Format(
                            "Check for rule 2/5 is {0} for target {1} with: elevationAngleFromStation[0] = {2}, elevationAngleFromStation[1] = {3}, MaxAzInDegOfTargetCloseToStationNearHorizont = {4}, MaxElInDegOfTargetCloseToStationNearHorizont = {5})",
                            closeNearHorizon,
                            nameOf(targetScan),
                            anglesFromStation1[0],
                            anglesFromStation1[1],
                            distanceToStation1,
                            2.5));

                    // Rule 3 needs the target farther from each station than the stations are from
                    // each other, and angles[1] in (-5, 5) for both. Example: with stations 25 m
                    // apart, a target 30 m from one and 22 m from the other does not count.
                    var distantFromStation1 = distanceToStation1 > distanceBetweenStations && anglesFromStation1[1] > -5d && anglesFromStation1[1] < 5d;
                    var distantFromStation2 = distanceToStation2 > distanceBetweenStations && anglesFromStation2[1] > -5d && anglesFromStation2[1] < 5d;
                    var distantNearHorizon = distantFromStation1 && distantFromStation2;
                    if (distantNearHorizon)
                    {
                        distantTargetCount++;
                        CaaStatistics.AddTargeScanEntry(targetScan, 3, CaaStatistics.CaaRuleType.Overall, CaaStatistics.CaaRuleState.Ok);
                        CaaStatistics.Rules[CaaStatistics.CaaRuleType.Overall][3] = CaaStatistics.CaaRuleState.Ok;
                    }
                    Trace.TraceInformation(
                        "OverallDataCheck failed. Reason {0}",
                        string.Format(
                            "Check for rule 3/5 is {0} for target {1} with: distanceToStation = {2}, distanceToStation = {3}, distanceBetweenStations = {4}, elevationAngleFromStation[1] = {5}, MaxElInDegOfTargetInDistanceToStationNearHorizont = {6})",
                            distantNearHorizon,
                            nameOf(targetScan),
                            anglesFromStation1[0],
                            anglesFromStation1[1],
                            distanceToStation1,
                            distanceToStation2,
                            5d));

                    // Uses the confirmed IsHighElevationTarget rather than the candidate flag of
                    // the intermediate check. Null counts as false.
                    var highElevation = targetScan.IsHighElevationTarget.GetValueOrDefault();
                    if (highElevation)
                    {
                        highElevationTargetCount++;
                        CaaStatistics.AddTargeScanEntry(targetScan, 4, CaaStatistics.CaaRuleType.Overall, CaaStatistics.CaaRuleState.Ok);
                        CaaStatistics.Rules[CaaStatistics.CaaRuleType.Overall][4] = CaaStatistics.CaaRuleState.Ok;
                    }
                    Trace.TraceInformation(
                        "OverallDataCheck failed. Reason {0}",
                        string.Format("Check for rule 4/5 is {0} for target {1} with: targetScan.IsHighElevationTarget = {2}", highElevation, nameOf(targetScan), targetScan.IsHighElevationTarget));
                }

                // GetDistance gives the 3D distance between the two station points. At exactly 20
                // m rule 5 passes.
                distanceBetweenStations = this.GetDistance(this.StationSetups[CaAStation.Station1].StationPoint, this.StationSetups[CaAStation.Station2].StationPoint);
                var stationsApart = distanceBetweenStations >= 20d;
                if (stationsApart)
                {
                    // stationsFarEnough is only ever 0 or 1, and the rule 5 message reports it.
                    stationsFarEnough = 1;
                    CaaStatistics.Rules[CaaStatistics.CaaRuleType.Overall][5] = CaaStatistics.CaaRuleState.Ok;
                }
                Trace.TraceInformation(
                    "OverallDataCheck failed. Reason {0}",
                    string.Format("Check for rule 5/5 is {0} with: distanceBetweenStations = {1},  MinDistanceInMetersBetwenStation = {2}", stationsApart, distanceBetweenStations, 20d));

                // Both sectors need at least one close target, but the message reports their sum.
                // Counts of 3 and 0 therefore fail with 3 reported.
                if (closeTargetCounts[0] < 1 || closeTargetCounts[1] < 1)
                {
                    messages.Add(string.Format(cValidationMessagesHE[1], closeTargetCounts.Sum()));
                    Trace.TraceWarning("OverallDataCheck failed. Reason {0}", messages.Last());
                    CaaStatistics.Rules[CaaStatistics.CaaRuleType.Overall][2] = CaaStatistics.CaaRuleState.Failed;
                }

                if (distantTargetCount < 1)
                {
                    messages.Add(string.Format(cValidationMessagesHE[2], distantTargetCount));
                    Trace.TraceWarning("OverallDataCheck failed. Reason {0}", messages.Last());
                    CaaStatistics.Rules[CaaStatistics.CaaRuleType.Overall][3] = CaaStatistics.CaaRuleState.Failed;
                }

                if (highElevationTargetCount < 1)
                {
                    messages.Add(string.Format(cValidationMessagesHE[3], highElevationTargetCount));
                    Trace.TraceWarning("OverallDataCheck failed. Reason {0}", messages.Last());
                    CaaStatistics.Rules[CaaStatistics.CaaRuleType.Overall][4] = CaaStatistics.CaaRuleState.Failed;
                }

                if (stationsFarEnough != 1)
                {
                    messages.Add(string.Format(cValidationMessagesHE[4], stationsFarEnough));
                    Trace.TraceWarning("OverallDataCheck failed. Reason {0}", messages.Last());
                    CaaStatistics.Rules[CaaStatistics.CaaRuleType.Overall][5] = CaaStatistics.CaaRuleState.Failed;
                }

                CaaStatistics.Checks[CaaStatistics.CaaRuleType.Overall] = messages.Any() ? CaaStatistics.CaaRuleState.Failed : CaaStatistics.CaaRuleState.Ok;

                // With no messages and an onSuccess, onSuccess runs. Otherwise, when a failure
                // callback exists, a box lists the messages between two fixed texts, which
                // includes the case of no messages and no onSuccess. Without failure callbacks,
                // onSuccess runs whatever the outcome.
                if (!messages.Any() && onSuccess != null)
                {
                    onSuccess();
                }
                else if (!noMessageBox)
                {
                    var text = new StringBuilder(cDialogMessages2[1]);
                    foreach (var message in messages)
                    {
                        // Each message is followed by a blank line.
                        text.AppendFormat("{0}\n\n", message);
                    }
                    text.Append(cDialogMessages2[2]);
                    this.MessageBoxOk(cDialogMessages2.First(), text.ToString(), MessageBoxImage.Information, onFailedMessageBoxYes, new object[0]);
                }
                else if (onSuccess != null)
                {
                    onSuccess();
                }

                return !messages.Any();
            }
            catch (Exception exception)
            {
                ViewModelBase.TraceException(exception);
                throw;
            }
        }

        #endregion
    }
}
