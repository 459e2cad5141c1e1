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

            BuildTargetStatus();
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
            _caaKP = ScanControl.GetCheckAndAdjustParameters();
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
                    PanelStack.Push(pickVectorFromLiveImageViewModel, () => NewCurrTargetScan());
                }
                else
                {
                    // get the results from the current available scan results ...
                    var pickVectorFromScanViewModel = new PickVectorFromScanViewModel(Context, _scanResults, null, null);
                    if (pickVectorFromScanViewModel.Results.Count == 0) return;

                    // and push the results to the panelstack to be shown in the banner ...
                    PanelStack.Push(pickVectorFromScanViewModel, () => NewCurrTargetScan());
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
                    DeleteSelectedTargetScan, null, SelectedTargetScan.Target.Id);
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
                _caaCalculationResult = GetCalculationResults().Values.OfType<CaACalculationResult>().FirstOrDefault();
                Tracer.TraceInformation("_caaCalculationResult:{0}", _caaCalculationResult);
                if (_caaCalculationResult == null)
                {
                    MessageBoxOk("Error", "Check & Adjust calculation failed.", MessageBoxImage.Error, BackToMainMenu);
                }

                Action proceedOk = ProceedWithCalculationResult;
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
                                CurrScanBatchEvaluate(proceedByEvaluateResults, null, null) :
                                CurrScanBatchEvaluate(proceedByEvaluateResults, EvaluateResultsOfStation1AndEstimate, AbortCheckAndAdjust);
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
        #region Private Members
        private List<Alrinor.Scanning.Data.CaAKinematicParameter> _caaKP;
        private int _nCurrentColumnIndex;
        private string _sProcessingText;
        private double _currentFov;
        private TargetType _targetType;
        private TargetPickSource _targetPickSource;
        private CaATargetScan _selectedTargetScan;
        private Dictionary<CaAHelper.CaAStation, Setup> _saveToSetups;
        private CaACalculationResult _caaCalculationResult;
        private CaACalculateSetupResult _caaSetupResult;
        private ScannerConfiguration _configuration;
        private CaATargetResultsVM _targetResultsVM;
        private List<RangeScanResult> _scanResults;
        private bool _canAutoRedo;
        private bool _doRedo;
        private readonly ScanParameter _scanParameters;
        private IDictionary<CaAState, CaAScanBatch> _scanBatches;
        #endregion
    }
}
