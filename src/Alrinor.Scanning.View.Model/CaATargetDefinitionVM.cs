using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    /// <summary>
    /// VM for managing the target measurement during C&A alignment task.
    /// </summary>
    public sealed partial class CaATargetDefinitionVM : CaAPageableViewModelBase
    {
        #region Public Members

        /// <summary>
        /// A breakpoint hit method to aid in testing and other debugging activities.
        /// Breakpoint is bypassed if source does not match target breakpoint name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CaaWorkflowBreakPoint(WorkflowBreakPoint sourceBp, Setup setup, CaAState state, CaAScanBatch batch = null)
        {
        }

        /// <summary>
        /// Constructs a new instance of the CaATargetDefinitionVM class.
        /// </summary>
        /// <param name="context">The ViewContext supplying the ScanControl and PanelStack objects.</param>
        /// <param name="scanParameters">The ScanParameters.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaATargetDefinitionVM(IViewContext context, ScanParameter scanParameters)
            : base(context)
        {
            _scanParameters = scanParameters;

            InitCaA();
            SetCaAState(CaAState.S1SelectTargets);

            ShowTargetCountStatus();
            BuildScannerAndTargetValidationResults();
            NewCurrTargetScan();
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Is invoked prior to any item being popped off the stack back to the previous panel.
        /// Ensures the current target is deleted if it is not complete.
        /// </summary>
        /// <param name="refusePopping">A boolean value which determines whether the panel should be popped or not.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            try
            {
                refusePopping = false;
                RemoveCurrTargetSafely();
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        #endregion

        #region Implementing ViewROModelBase

        /// <summary> 
        /// Initializes all local CaA parameter for later calculation loop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitCaA()
        {
            // set init CaA parameters
            calculatedAngularParameters = ScanControl.GetCheckAndAdjustParameters();
            if (TargetTypes != null)
                TargetType = ((ScanControl.GetFeatures().HasFiberLaser) ? TargetType.BWTarget4Inch : TargetType.BlackWhite);

            // Initialize all batch objects
            ScanBatches = new Dictionary<CaAState, CaAScanBatch>
            {
                { CaAState.S1ScanningTargets,          new CaAScanBatch(CaAState.S1ScanningTargets)          }, // first iteration
                { CaAState.S1RescanningHeTargets,      new CaAScanBatch(CaAState.S1RescanningHeTargets)      }, // first iteration
                { CaAState.S2ScanningResectionTargets, new CaAScanBatch(CaAState.S2ScanningResectionTargets) }, // second iteration
                { CaAState.S2ScanningRemainingTargets, new CaAScanBatch(CaAState.S2ScanningRemainingTargets) }, // second iteration
                { CaAState.Evaluate,                   new CaAScanBatch(CaAState.Evaluate)                   }, // second iteration
                { CaAState.SaveResults,                new CaAScanBatch(CaAState.SaveResults)                },
            };

            _saveToSetups = new Dictionary<CaAHelper.CaAStation, Setup>
            {
                {CaAHelper.CaAStation.Station1, Environment.ScanControl.GetCurrentSetup()},
                {CaAHelper.CaAStation.Station2, Environment.ScanControl.GetCurrentSetup()},
            };
        }

        /// <summary>
        /// Gets a value indicating whether the application can continue with the next step from
        /// a given state. Customizations for CaA.
        /// </summary>
        /// <param name="mode">The stepping mode, unused.</param>
        /// <returns>A value indicating if the application can continue.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanCont(string mode)
        {
            // check whether at least one definition is available ...
            return CurrentTargetScanDef.Count > 0;
        }

        /// <summary>
        /// Proceeds and performs the next step from a given state.
        /// </summary>
        /// <param name="mode">The stepping mode, unused.</param>
        /// <remarks>
        /// Normal members of the view model usually don't have an argument, but
        /// commands supplied to buttons are provided with one argument (here: mode).
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCont(string mode)
        {
            try
            {
                if (!OnCanCont(mode)) return;

                var state = CaACurrState;
                if (state == CaAState.S1SelectTargets)
                {
                    PrepareTargetScans();
                    StartScanning(CaAState.S1ScanningTargets, CurrentScanBatch);
                }
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        /// <summary>
        /// Gets a value indicating if a pick a target operation can be performed.
        /// <returns>A value indicating whether the operation can be performed.</returns>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanPickTarget()
        {
            // must specify a target name ...
            if (string.IsNullOrEmpty(TargetName))
            {
                StatusText = StringTable.Translate("Please specify a target ID!@StatusBar");
                return false;
            }

            // must not use any invalid characters ...
            if (!IsValidName(TargetName))
            {
                StatusText = StringTable.Translate("Invalid characters in target ID!@StatusBar");
                return false;
            }

            StatusText = null;

            // wait for at least one scan result ...
            if (TargetPickSource == TargetPickSource.Scan && !CurrentScanBatch.TargetScanResult.Any())
                return false;

            // wait for scanner has data (dot detect state) ...
            return TargetPickSource != TargetPickSource.VideoImage || ScannerState.CheckFlag(ScanControlState.SensorReady);
        }

        /// <summary>
        /// Executes opening the matching dialog to allow a user to select a new target from one of the available sources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPickTarget()
        {
            try
            {
                // check the sanity and wait for a valid state ...
                if (!OnCanPickTarget()) return;

                if (TargetPickSource == TargetPickSource.VideoImage)
                {
                    // open a live view instance ...
                    var pickVectorFromLiveImageViewModel = new PickVectorFromLiveImageViewModel(Context, _scanParameters, null);
                    PanelStack.Push(pickVectorFromLiveImageViewModel, () => CheckPickVectorFromSetup(pickVectorFromLiveImageViewModel));
                }
                else
                {
                    // get the results from the current available scan results ...
                    var pickVectorFromScanViewModel = new PickVectorFromScanViewModel(Context, _scanResults, null, null);
                    if (pickVectorFromScanViewModel.Results.Count == 0) return;

                    // and push the results to the panelstack to be shown in the banner ...
                    PanelStack.Push(pickVectorFromScanViewModel, () => AddVectorToCurrentTargetScanDefinition(pickVectorFromScanViewModel));
                }
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        #endregion

        #region Get Implementing Members

        /// <summary>
        /// Always returns false at the moment because the target definitions are fixed in a C&A alignment workflow.
        /// </summary>
        /// <returns>
        /// Always false at the moment.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanEdit()
        {
            try
            {
                return false; // as long as target parameter editing is not required for CaA we can disable that.
            }
            catch (Exception ex)
            {
                TraceException(ex);
                return false;
            }
        }

        /// <summary>
        /// Is supposed to execute to allow the user to edit the target scan parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEdit()
        {
            try
            {
                // if not in correct state, do nothing ...
                if (!OnCanEdit())
                    return;
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        #endregion

        #region Delete Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanDelete()
        {
            if (SelectedTargetScan == null)
                return false;
            
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDelete()
        {
            try
            {
                // if in incorrect state, do nothing ...
                if (!OnCanDelete())
                    return;

                MessageBoxYesNo("Confirmation", "Do you really want to delete the target {0}?",
                    OnDeleteSelectedTargetScan, null, SelectedTargetScan.Target.Id);
                RefreshTargetScanList();
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        #endregion

        #region PressButtonBackToMainMenu
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PressButtonBackToMainMenu()
        {
            try
            {
                angularCheckResult = GetCalculationResults().Values.OfType<CaACalculationResult>().FirstOrDefault();
                Tracer.TraceInformation("angularCheckResult:{0}", angularCheckResult);
                if (angularCheckResult == null)
                {
                    MessageBoxOk("Error", "Check & Adjust calculation failed.", MessageBoxImage.Error, BackToMainMenu);
                    return;
                }

                Action proceedOk = FeedbackOnSTQ;
                if (!ValidateCalculationData(null, null))
                {
                    MessageBoxYesNo("Error",
                        "Check & Adjust calculator has retrieved invalid data/activities!\n" +
                        "Please execute the check again.",
                        BackToMainMenu, null);
                }
                else
                    proceedOk();
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PressButtonToNext()
        {
            try
            {
                // add new scan results to current activities ...
                var scanResults = CollectScanResults();
                var isNewAutoRedo = IsNewAutoRedo(scanResults);
                CurrentScanBatch.UpdateOldAndAddNewFrom(scanResults);

                // While potentially heavy scanner movement is expected in the autoredo as we certainly will find
                // some new targets, reporting the current targets scanned to be incomplete can also happen but does
                // not mean that the currently scanned targets should be dumped and be rescanned again manually or
                // automatically.
                // Therefore the current state of the current scan batch is saved.
                CurrentScanBatch.Backup();

                switch (CaACurrState)
                {
                    case CaAState.S1ScanningTargets:
                        Action proceedByEvaluateResults = () => { EvaluateScanResults(0); };
                        if (!isNewAutoRedo)
                        {
                            if (!StartScanning(CaAState.S1ScanningTargets, CurrentScanBatch))
                            {
                                // Revert the current scan batch to the last state previous to the autoredo increment.
                                CurrentScanBatch.RestoreBestTargets();
                                // when the autoredo fails we still need to evaluate the results though so continue as
                                // usual.
                                proceedByEvaluateResults();
                            }
                            return;
                        }
                        proceedByEvaluateResults();
                        break;

                    case CaAState.S1RescanningHeTargets:
                        var heCount = CurrentScanBatch.Activities.Members.Count(ag => ag.Activity.Equals(Activity.HelmertMeasurement));
                        // When a non-empty (still incomplete) mixed batch could not be finalized.
                        if (CurrentScanBatch.Activities.Members.Count > 0 && !isNewAutoRedo)
                        {
                            if (!StartScanning(CaAState.S1RescanningHeTargets, CurrentScanBatch))
                            {
                                // Revert the current scan batch to the last state previous to the autoredo increment.
                                CurrentScanBatch.RestoreBestTargets();

                                // Merge with S1ScanningTargets results and discard Helmert/He Dot targets, which haven't been measured 
                                // successfully.
                                CurrentScanBatch.AddOnlyNewFrom(ScanBatches[CaAState.S1ScanningTargets]);
                                EvaluateResultsOfStation1AndEstimate();
                            }
                            return;
                        }

                        // Merge with S1ScanningTargets results and discard Helmert/He Dot targets, which haven't been measured 
                        // successfully.
                        CurrentScanBatch.AddOnlyNewFrom(ScanBatches[CaAState.S1ScanningTargets]);
                        EvaluateScanResults(heCount, EvaluateResultsOfStation1AndEstimate);
                        break;

                    case CaAState.S2ScanningRemainingTargets:
                        if (!isNewAutoRedo)
                        {
                            if (StartScanning(CaAState.S2ScanningRemainingTargets, CurrentScanBatch))
                                return;

                            // Revert the current scan batch to the last state previous to the autoredo increment.
                            CurrentScanBatch.RestoreBestTargets();

                            // when the autoredo fails we still need to evaluate the results though
                            CurrentScanBatch.AddOnlyNewFrom(ScanBatches[CaAState.S2ScanningRemainingTargets]);
                        }
                        // In the autoredo scenario, new targets can replace wrong ones.
                        CurrentScanBatch.AddOnlyNewFrom(ScanBatches[CaAState.S2ScanningResectionTargets]);
                        EvaluateResultsOfStation1AndEstimate();
                        break;
                }
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateResults(CaATargetResultsVM csVM)
        {
            try
            {
                // saved managed results ...
                CurrentScanBatch.AutoRedos = 0;
                _targetResultsVM = null;
                CurrentScanBatch.Activities = csVM.ActivityGroup;
                CurrentScanBatch.TargetScanDefinition = csVM.ActivityGroup.Activities.Cast<CaATargetScan>().ToList();
                CurrentScanBatch.TargetScanResult = csVM.Results.Select(x => x.CaaTargetScanResult).ToList();

                // inform continuing activity after inputting target ID ...
                if (csVM.IsContinuing)
                {
                    var foundMixedBatchMembers = CurrentScanBatch.Activities.Members.Any(ag =>
                            ag.Activity.In(Activity.HelmertMeasurement));

                    Action proceedByEvaluateResults = () => { EvaluateScanResults(0); };
                    switch (CaACurrState)
                    {
                        case CaAState.S1RescanningHeTargets:
                            // Contrary to former approach, evaluate the targets right here for deciding whether
                            // autoredo is required or not!
                            _canAutoRedo = foundMixedBatchMembers ?
                                IntermediateDataCheck(proceedByEvaluateResults, null, null) :
                                IntermediateDataCheck(proceedByEvaluateResults, EvaluateResultsOfStation1AndEstimate, AbortCheckAndAdjust);
                            break;

                        case CaAState.S2ScanningRemainingTargets:
                            // Stand alone mixed batches should not happen, so behaviour differs
                            _doRedo = foundMixedBatchMembers ?
                                        OverallDataCheck(proceedByEvaluateResults, null, null) :
                                        OverallDataCheck(proceedByEvaluateResults, AbortCheckAndAdjust, EvaluateResultsOfStation1AndEstimate);
                            break;
                    }
                }
                else
                {
                    NewCurrTargetScan();
                    CurrentScanBatch.TargetScanDefinition = new List<CaATargetScan>();
                    CurrentScanBatch.Sort();
                }
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }
        #region Workflow

        /// <summary>
        /// The setups of both stations, shared with the check and adjust menu that created them.
        /// </summary>
        private IDictionary<CaAHelper.CaAStation, Setup> StationSetups
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return CaAHelper.Setups; }
        }

        /// <summary>
        /// Makes the view ready for the next target: a new name, no selection, the list and status refreshed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewCurrTargetScan()
        {
            SelectedTargetScan = null;
            CreateTargetName();
            RefreshTargetScanList();
        }

        /// <summary>
        /// Tells the view that the target scan definitions changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshTargetScanList()
        {
            OnPropertyChanged("CurrentTargetScanDef");
            OnPropertyChanged("SortableTargetScanDef");
            OnPropertyChanged("ShowDeleteButton");
            ShowTargetCountStatus();
        }

        /// <summary>
        /// Clears the data check statistics of an earlier run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildScannerAndTargetValidationResults()
        {
            foreach (CaaStatistics.CaaRuleType type in Enum.GetValues(typeof(CaaStatistics.CaaRuleType)))
            {
                CaaStatistics.ClearScans(type);
            }
        }

        /// <summary>
        /// On leaving the view: the selection of an unfinished target is dropped and the scanner's tilt compensation,
        /// which the measurements override, is set back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveCurrTargetSafely()
        {
            SelectedTargetScan = null;
            if (_configuration != null)
            {
                RevertTiltCompensation();
            }
        }

        /// <summary>
        /// Prepares the measurements on station 1: dynamic tilt compensation (the scanner's own configuration is kept
        /// once, to be set back on leaving), no results of an earlier calculation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareTargetScans()
        {
            if (_configuration == null)
            {
                OverrideTiltCompensation();
            }

            ResetCalculationResults();
            BuildScannerAndTargetValidationResults();
            CurrentScanBatch.Sort();
        }

        /// <summary>
        /// Scans the targets of <paramref name="batch"/> in state <paramref name="state"/>; when the state is the current
        /// one, the targets not yet measured are scanned again. Returns false when no more automatic redo is allowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool StartScanning(CaAState state, CaAScanBatch batch)
        {
            CaaWorkflowBreakPoint(WorkflowBreakPoint.StartTargetScan, ScanControl.GetCurrentSetup(), state, batch);
            return StartTargetScanBatch(state, batch);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnScanPreviewCompleted()
        {
            CaaWorkflowBreakPoint(WorkflowBreakPoint.OnTargetScanCompleted, ScanControl.GetCurrentSetup(), CaACurrState, CurrentScanBatch);
            PressButtonToNext();
        }

        /// <summary>
        /// The results of the last scan run, completed by the batch's earlier results of the targets that the run did
        /// not scan again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<CaATargetScanResult> CollectScanResults()
        {
            var results = GetLastTargetScanResults().ToList();
            var earlier = CurrentScanBatch.LastBackup;
            if (earlier != null)
            {
                CaAScanBatch.AddOnlyNewFrom(results, earlier.TargetScanResult.Where(r => CurrentScanBatch.TargetScanDefinition.Any(d => d.Target.Id == r.Target.Id)));
            }

            return results;
        }

        /// <summary>
        /// Marks the batch's target scans: a target measured in both faces is done (no longer active), any other one is
        /// scanned again by the next run. Returns whether the batch is through, so that no automatic redo is due.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsNewAutoRedo(IEnumerable<CaATargetScanResult> scanResults)
        {
            if (CurrentScanBatch.Activities == null)
            {
                return true;
            }

            foreach (var member in CurrentScanBatch.Activities.Members)
            {
                var scan = member.Activity as CaATargetScan;
                if (scan == null)
                {
                    continue;
                }

                scan.SuccessfulScan = scanResults.Any(r => r.ActivityId == scan.Id && r.Success && r.HasTwoFaces);
                scan.Attempt++;
                member.Active = !scan.SuccessfulScan;
                member.Redo = !scan.SuccessfulScan;
            }

            return !CurrentScanBatch.HasRedos();
        }

        /// <summary>
        /// Checks the two faces of the batch's targets. After the first scans of station 1 the high elevation targets
        /// are scanned a second time; after that second round, <paramref name="onEvaluated"/> follows the message on them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EvaluateScanResults(int highElevationTargetCount, Action onEvaluated = null)
        {
            CheckScanResults(CurrentScanBatch.TargetScanResult.ToList());
            WriteBatchScanReport(CurrentScanBatch, CaACurrState);

            if (CaACurrState == CaAState.S1ScanningTargets)
            {
                IdentifyHighElevationTargets(CurrentScanBatch.TargetScanResult);
                StartScanning(CaAState.S1RescanningHeTargets, ScanBatches[CaAState.S1RescanningHeTargets]);
                return;
            }

            ShowHighElevationTargetMessage(highElevationTargetCount, onEvaluated ?? (() => { }));
        }

        /// <summary>
        /// Station 1 done: the intermediate data check decides between going on to station 2 and an estimate from
        /// station 1 alone (or adding targets). Station 2 done: the overall data check, then the calculation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EvaluateResultsOfStation1AndEstimate()
        {
            switch (CaACurrState)
            {
                case CaAState.S1RescanningHeTargets:
                    CaaWorkflowBreakPoint(WorkflowBreakPoint.IntermediateDataCheck, StationSetups[CaAHelper.CaAStation.Station1], CaACurrState, CurrentScanBatch);
                    IntermediateDataCheck(
                        () => { intermediateCheckSucceeded = true; StartResection(); },
                        AddMoreTargets,
                        () => { intermediateCheckSucceeded = false; StartCalculation(); });
                    WriteIntermediateScanReport(CurrentScanBatch.TargetScanResult);
                    break;

                case CaAState.S2ScanningRemainingTargets:
                    CaaWorkflowBreakPoint(WorkflowBreakPoint.OverallDataCheck, StationSetups[CaAHelper.CaAStation.Station2], CaACurrState, CurrentScanBatch);
                    CheckScanResults(CurrentScanBatch.TargetScanResult.ToList());
                    OverallDataCheck(
                        () => { overallCheckSucceeded = true; StartCalculation(); },
                        () => { overallCheckSucceeded = false; StartCalculation(); });
                    WriteOverallScanReport(GetResectionTargetLists(), GetOverallTargetScanResults(), ScanBatches[CaAState.S2ScanningResectionTargets].TargetScanResult);
                    break;
            }
        }

        /// <summary>
        /// Back to the target definition on station 1, keeping the targets measured so far.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddMoreTargets()
        {
            SetCaAState(CaAState.S1SelectTargets);
            NewCurrTargetScan();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AbortCheckAndAdjust()
        {
            RevertTiltCompensation();
            BackToMainMenu();
        }

        /// <summary>
        /// The targets of station 1 with a center.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<CaATargetScanResult> GetIntermediateTargetScanResults()
        {
            return CurrentScanBatch.TargetScanResult.Where(r => r.Success && r.Center != null).ToList();
        }

        /// <summary>
        /// The targets of both stations with a center.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<CaATargetScanResult> GetOverallTargetScanResults()
        {
            return ScanBatches[CaAState.S1RescanningHeTargets].TargetScanResult
                .Concat(CurrentScanBatch.TargetScanResult)
                .Where(r => r.Success && r.Center != null)
                .ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowIntermediateDataCheckResult(IList<string> messages, bool noMessageBox, Action onSuccess, Action onFailedMessageBoxYes, Action onFailedMessageBoxNo)
        {
            if (!messages.Any() || noMessageBox)
            {
                onSuccess?.Invoke();
                return;
            }

            var text = new System.Text.StringBuilder(cDialogMessages[1]);
            foreach (var message in messages)
            {
                text.AppendFormat("{0}\n\n", message);
            }

            text.Append(cDialogMessages[2]);
            MessageBoxYesNo(cDialogMessages[0], text.ToString(), onFailedMessageBoxYes, onFailedMessageBoxNo);
        }

        /// <summary>
        /// Whether a target lies nearer to station 1 than to station 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsInFirstSector(CaATargetScanResult scanResult)
        {
            return GetDistanceToStation(StationSetups[CaAHelper.CaAStation.Station1].StationPoint, scanResult.Center)
                <= GetDistanceToStation(StationSetups[CaAHelper.CaAStation.Station2].StationPoint, scanResult.Center);
        }

        /// <summary>
        /// The angles of a target in degrees: [0] its azimuth off the line between the stations, [1] its elevation,
        /// [2] its azimuth behind the station.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double[] GetAnglesFromStation(CaATargetScanResult scanResult)
        {
            var angles = CalculateIntermediateTargetVarianceAngles(scanResult);
            angles[2] = angles[2].Rad2Deg();
            return angles;
        }

        private static string IEnumerableIListToString(IList<IList<CaATargetScanResult>> lists)
        {
            return string.Join("; ", lists.Select(list => string.Join(",", list.Select(r => r.Name))));
        }

        /// <summary>
        /// The results of the last run, empty when there are none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<Guid, Result> GetCalculationResults()
        {
            return ScanControl.GetLastResults() ?? new Dictionary<Guid, Result>();
        }

        /// <summary>
        /// Whether the calculation delivered angular parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ValidateCalculationData(Dictionary<Guid, Result> results, Action onValid)
        {
            var result = (results ?? GetCalculationResults()).Values.OfType<CaACalculationResult>().FirstOrDefault();
            var valid = result != null && result.State == ResultState.Success && result.CalculatedAngularParameters != null;
            if (valid)
            {
                onValid?.Invoke();
            }

            return valid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetResectionSetupInfo()
        {
            return stationTwoSetup == null || stationTwoSetup.Setup == null ? string.Empty : GetSetupDescription(stationTwoSetup.Setup);
        }

        /// <summary>
        /// Keeps the targets measured for the resection on station 2 as the second round's first results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DefineSecondRoundScans(IList<CaATargetScanResult> resectionResults)
        {
            CurrentScanBatch.UpdateOldAndAddNewFrom(resectionResults);
            CurrentScanBatch.Backup();
        }

        /// <summary>
        /// The target lists per station that the calculation got.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IList<CaATargetScanResult>> GetCaATargetScanResultsForReport()
        {
            var activities = ScanBatches[CaAState.Evaluate].Activities;
            var calculation = activities == null ? null : activities.Activities.OfType<CaACalculation>().FirstOrDefault();
            return calculation == null || calculation.Targets == null ? new List<IList<CaATargetScanResult>>() : calculation.Targets;
        }

        /// <summary>
        /// The targets measured on station 1 and station 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<IList<CaATargetScanResult>> GetTargetScanResultsAfterEvaluationForReport()
        {
            return new List<IList<CaATargetScanResult>>
            {
                ScanBatches[CaAState.S1RescanningHeTargets].TargetScanResult,
                ScanBatches[CaAState.S2ScanningRemainingTargets].TargetScanResult,
            };
        }

        #endregion

        #region Private Members
        private List<Alrinor.Scanning.Data.CaAKinematicParameter> calculatedAngularParameters;
        private int _nCurrentColumnIndex;
        private string _sProcessingText;
        private double _currentFov;
        private TargetType _targetType;
        private TargetPickSource _targetPickSource;
        private CaATargetScan _selectedTargetScan;
        private Dictionary<CaAHelper.CaAStation, Setup> _saveToSetups;
        private CaACalculationResult angularCheckResult;
        private CaACalculateSetupResult _caaSetupResult;
        private ScannerConfiguration _configuration;
        private CaATargetResultsVM _targetResultsVM;
        private List<RangeScanResult> _scanResults;
        private bool _canAutoRedo;
        private bool _doRedo;
        private readonly ScanParameter _scanParameters;
        private IDictionary<CaAState, CaAScanBatch> _scanBatches;
        private int _lastTargetNumber;
        private string _targetName;
        private double _targetHeight;
        private bool intermediateCheckSucceeded;
        private bool overallCheckSucceeded;
        private CalculateSetupResult stationOneSetup;
        private CalculateSetupResult stationTwoSetup;
        #endregion
    }
}
