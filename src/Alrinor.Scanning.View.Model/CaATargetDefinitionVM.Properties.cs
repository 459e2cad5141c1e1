#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.Data;
using Target = Alrinor.Scanning.Data.Target;
using Point = Alrinor.Scanning.Data.Point;
using Vector = Alrinor.Scanning.Vector;

#endregion

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// The View Model class for the Check &amp; Adjust: Target Definition page 
    /// </summary>
    public sealed partial class CaATargetDefinitionVM : CaAPageableViewModelBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCaAAngParametersDataExchangeRequest(CaAAngParametersVM e)
        {
            var saveParams = e.UserWantsToSaveTheParameters;
            if (saveParams)
            {
                //Store the parameters within the Calibration page. Only checked and adjusted parameters shown to the user are stored.
                this.ScanControl.SetCheckAndAdjustParameters(angularCheckResult.CalculatedAngularParameters.Values.Cast<CaAKinematicParameter>().ToList());
                MessageBoxOk("Information", "Check & Adjust parameters saved!", MessageBoxImage.Information);
            }
            IList<IList<CaATargetScanResult>> targetScans = GetCaATargetScanResultsForReport();
            if (targetScans.Count > 0 && targetScans[0].ToList().Count < 1)
                WriteCaReport(GetTargetScanResultsAfterEvaluationForReport(), saveParams);
            else
                WriteCaReport(targetScans, saveParams);
            BackToMainMenu();
        }

        /// <summary>
        /// Runs the overall data check for the current scan batch and shows the target results page.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TriggerOverallCheckAndEvaluation()
        {
            try
            {
                // Reset all activities with sub-string "_"
                CurrentScanBatch.Activities.Members.ForEach(e => { if (e.Name.Contains("_")) { e.Redo = false; } });

                Func<Action, Action, Action, bool> overallDataCheck = null;

                switch (CaACurrState)
                {
                    case CaAState.S1RescanningHeTargets:

                        // Load scan results from ScanStore (results from current setup and the one collected in this step)
                        Result[] rsTmp = ScanStore.GetResults(Environment.ScanControl.GetCurrentSetup());
                        IEnumerable<TargetScanResult> rs = rsTmp.OfType<TargetScanResult>();

                        // Merge results collected in S1 and S1RescanningHeTargets state together, add to the rescanned list the ones from ScanningTargets step and also the ones with limited states from ScanningTargets & RescanningHeTargets
                        ScanBatches[CaAState.S1RescanningHeTargets].AddOnlyNewFrom(ScanBatches[CaAState.S1ScanningTargets].Previous);
                        ScanBatches[CaAState.S1RescanningHeTargets].AddOnlyNewFrom(ScanBatches[CaAState.S1RescanningHeTargets].Previous);

                        // Filter the 3FG results per current setup
                        var results = ScanBatches[CaAState.S1RescanningHeTargets].TargetScanResult.Where(e => rs.Any(f => f.Id == e.Id));

                        // Select only Target Scan Definition of the results (targets associated with  a result)
                        var definition = ScanBatches[CaAState.S1RescanningHeTargets].TargetScanDefinition.Where(e => results.Any(f => f.Target.Id == e.Target.Id));

                        // Reassign the filtered results
                        ScanBatches[CaAState.S1RescanningHeTargets].TargetScanResult = new List<CaATargetScanResult>(results);
                        ScanBatches[CaAState.S1RescanningHeTargets].TargetScanDefinition = new List<CaATargetScan>(definition);

                        // Backup the rescan step list of results and definition
                        ScanBatches[CaAState.S1RescanningHeTargets].Backup();

                        // Assign the overall checks and STQ evaluations to S1RescanningHeTargets!
                        overallDataCheck = IntermediateDataCheck;
                        intermediateCheckSucceeded = IntermediateDataCheck(null, null, null);

                        break;

                    case CaAState.S2ScanningRemainingTargets:

                        // Assign the overall checks and STQ evaluations to S2ScanningRemainingTargets!
                        overallDataCheck = OverallDataCheck;
                        overallCheckSucceeded = OverallDataCheck(null, null, null);

                        break;

                    case CaAState.S1ScanningTargets:

                        break;

                }

                _targetResultsVM = new CaATargetResultsVM(Context, CurrentScanBatch.Activities, CurrentScanBatch.TargetScanResult,
                    Environment.ScanControl.GetCurrentSetup(), TargetPointsInScanStoreFromCurrentSetup.ToArray(), overallDataCheck);

                bool finished = CaACurrState == CaAState.S2ScanningRemainingTargets && CurrentScanBatch.TargetScanDefinition.Count == 0;

                if (finished)
                {
                    FeedbackOnSTQ();
                }
                else
                {
                    PanelStack.Push(_targetResultsVM, BackToMainMenu);
                }
            }
            catch (Exception e)
            {
                ViewModelBase.TraceException(e);
            }
        }

        /// <summary>
        /// Test the User Visibility of the Delete Target Scan "-" Definition function per CaAState
        /// </summary>
        /// <value> True when in Left-Hand Side one of the Scanning Steps </value>
        public bool ShowDeleteButton
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                switch (CaACurrState)
                {
                    case CaAState.S1SelectTargets:
                    case CaAState.S1ScanningTargets:
                    case CaAState.S1RescanningHeTargets:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// The list of reference points, which exist in the scan store, filtered for the current setup
        /// </summary>
        public List<Point> TargetPointsInScanStoreFromCurrentSetup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var pointsInScanStore = TargetPointsInScanStore;

                var targetPointsInScanStoreFromCurrentSetup = pointsInScanStore.Where(
                    ValidateTarget);

                // Create list with target points!
                return targetPointsInScanStoreFromCurrentSetup.ToList();
            }
        }

        /// <summary>
        /// The list of reference points, which exist in the scan store
        /// </summary>
        public List<Point> TargetPointsInScanStore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Point[] pointsInScanStore = ScanStore.GetPoints(CurrentProject.Id);

                var nonNamedTargets = pointsInScanStore.Where(targetPointHasNamedPosition => { return true; });

                // Create list with target points!
                return nonNamedTargets.ToList();
            }
        }

        /// <summary>
        /// Target point names of all target points in the scan store
        /// </summary>
        public string[] PointNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var pointNamesList = TargetPointsInScanStoreFromCurrentSetup.Select(s => s.Name).Distinct().OrderBy(name => name);

                return pointNamesList.ToArray();
            }
        }

        /// <summary>
        /// List of all target types defined in the scan store
        /// </summary>
        public IEnumerable<TargetType> TargetTypes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var targetBw = this.ScanControl.GetFeatures().HasFiberLaser ? TargetType.BWTarget4Inch : TargetType.BlackWhite;

                var tt = new Collection<TargetType>();

                tt.Add(targetBw);

                return tt;
            }
        }

        /// <summary>
        /// The list of target scan results, which exist in the scan store (for current setup)
        /// </summary>
        public List<TargetScanResult> ResultsInScanStore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var tss = ScanControl.GetCurrentSetup();

                // Create list of target scan result items
                return
                    ScanStore.GetResults(tss.ProjectId, tss.Id).
                    OfType<TargetScanResult>().
                    ToList();
            }
        }

        /// <summary>
        /// Activates a state of the Check And Ajust process
        /// </summary>
        /// <param name="state"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCaAState(CaAState state)
        {
            if (state == CaACurrState) return;
            UpdateTitle(state);
            ViewModelBase.Tracer.TraceInformation("==> GOING FROM CHECK&ADJUST STATE  '{0}' TO '{1}'...", CaACurrState, state);
            CaACurrState = state;
        }

        /// <summary>
        /// Keeps scan inventory backups per state
        /// </summary>
        public IDictionary<CaAState, CaAScanBatch> ScanBatches
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _scanBatches; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _scanBatches = value; }
        }

        /// <summary>
        /// Gets the current scan batch based on current state.
        /// </summary>
        public CaAScanBatch CurrentScanBatch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                switch (CaACurrState)
                {
                    case CaAState.S1SelectTargets:
                    case CaAState.S1ScanningTargets:
                        return ScanBatches[CaAState.S1ScanningTargets];
                    case CaAState.S1RescanningHeTargets:
                        return ScanBatches[CaAState.S1RescanningHeTargets];
                    case CaAState.S2ScanningResectionTargets:
                        return ScanBatches[CaAState.S2ScanningResectionTargets];
                    case CaAState.S2ScanningRemainingTargets:
                        return ScanBatches[CaAState.S2ScanningRemainingTargets];
                    case CaAState.Evaluate:
                        return ScanBatches[CaAState.Evaluate];
                    case CaAState.SaveResults:
                        return ScanBatches[CaAState.SaveResults];
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Gets the collection of target scan items which should be captured in the current state.
        /// </summary>
        public ObservableCollection<CaATargetScanListItem> CurrentTargetScanDef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                switch (CaACurrState)
                {
                    case CaAState.S1SelectTargets:
                    case CaAState.S1ScanningTargets:
                    case CaAState.S1RescanningHeTargets:
                    case CaAState.S2ScanningResectionTargets:
                    case CaAState.S2ScanningRemainingTargets:
                        return new ObservableCollection<CaATargetScanListItem>(CurrentScanBatch.TargetScanDefinition.Select(CreateListViewItemForCaATargetScan));
                    default:
                        return new ObservableCollection<CaATargetScanListItem>();
                }
            }
        }

        /// <summary>
        /// The ListCollectionView over the current target scan definitions
        /// </summary>
        public ListCollectionView SortableTargetScanDef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new ListCollectionView(CurrentTargetScanDef);
            }
        }

        /// <summary>
        /// The current target name
        /// </summary>
        public string TargetName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _targetName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // NOTE: true, if new name equals current name
                if (_targetName == value) return;

                // Store the new name as name property!
                _targetName = value;
                OnPropertyChanged("TargetName");

                // Declare, get and set the existing point with current target name!
                var targetPoint = TargetPointsInScanStoreFromCurrentSetup.FirstOrDefault(e => e.Name == value);

                if (targetPoint != null && targetPoint.LastTarget != null)
                {
                    // Retrieve from target height from target name!
                    TargetHeight = targetPoint.LastTarget.Height;

                    // Retrieve and set the target type from target name!
                    if (TargetTypes != null)
                    {
                        var tt = TargetTypes.FirstOrDefault(e => e.Name == targetPoint.LastTarget.TypeName);

                        if (tt != null)
                        {
                            TargetType = tt;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The target height routed through from the view and into the target point
        /// </summary>
        public double TargetHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _targetHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Skip if the height property does not changed the value!
                if (_targetHeight == value) return;

                // Store the new height value
                _targetHeight = value;
                OnPropertyChanged("TargetHeight");
            }
        }

        /// <summary>
        /// Whether the target height may be changed for the current target type
        /// </summary>
        public bool CanChangeTargetHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _targetType.DefaultHeight == 0.0 || _targetType.Class == TargetClass.WhiteSphere;
            }
        }

        /// <summary>
        /// The type of the target at he point being measured
        /// </summary>
        public TargetType TargetType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _targetType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Skip if the type property does not hift the object reference!
                if (_targetType == value) return;

                // Store the new target type!
                _targetType = value;
                OnPropertyChanged("TargetType");
                OnPropertyChanged("CanChangeTargetHeight");

                // If the type of target has a default height modify the current TargetHeight with it
                if (_targetType != null && _targetType.DefaultHeight != 0.0)
                {
                    TargetHeight = _targetType.DefaultHeight;
                }
            }
        }

        /// <summary>
        /// The output string name of the type of the target at the point being measured
        /// </summary>
        public string TargetTypeStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return TargetType.Name;
            }
        }

        /// <summary>
        /// The location of the target point
        /// </summary>
        public TargetPickSource TargetPickSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _targetPickSource;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Skip if the type property does not hit the object reference!
                if (_targetPickSource == value) return;

                // Store the new pick source!
                _targetPickSource = value;
                OnPropertyChanged("TargetPickSource");
            }
        }

        /// <summary>
        /// A target scan item (definition) selected by the user in CaATargetDefinitionVM page!
        /// </summary>
        public CaATargetScan SelectedTargetScan
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _selectedTargetScan;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Compare references and skip if ReferenceEquals returns true!
                if (_selectedTargetScan == value) return;

                _selectedTargetScan = value;
                OnPropertyChanged("SelectedTargetScan");
            }
        }

        /// <summary>
        /// The target scan item (definition) selected by the user in CaATargetDefinitionVM page deleted from batch!
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDeleteSelectedTargetScan()
        {
            if (SelectedTargetScan == null) return;

            // Remove also the "_2" for the face 2 measurements ... just to cover that name as well ...
            string IdToRemove = SelectedTargetScan.Target.Id.Replace("_2", "");
            var ItemsToRemove = CurrentScanBatch.TargetScanDefinition.Where(scan => scan.Target.Id.Replace("_2", "") == IdToRemove).ToArray();

            foreach (var item in ItemsToRemove)
                CurrentScanBatch.TargetScanDefinition.Remove(item);

            RefreshTargetScanList();
        }

  		/// <summary>
        /// Method to give feedback to the user, if the STQ evaluation finished successfull or not successfull.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FeedbackOnSTQ()
        {
            Action a = () => { GivingFeedbackIfWishAndSaveReport(); };
            if (angularCheckResult.CheckEvaluationQualityFailed == true)
            {
                MessageBoxOk("Warning",
                "Cannot achieve the required measurement accuracy for a thoroughly system check! Only a subset of the system parameters can be checked.",
                MessageBoxImage.Warning, a);
            }
            else
            {
                a.Invoke();
            }
        }
            

        /// <summary>
        /// Check if significant changes in result occurs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GivingFeedbackIfWishAndSaveReport()
        {
            if (angularCheckResult.SignificantParameterChangeDetected == true)
            {
                MessageBoxOk("Warning",
                "At least one parameter result differs significantly from its current value.\nIt is not recommended to update your system parameters by these results. Consider repeating the Check & Adjust process by following the instructions in the Check & Adjust manual. Before starting Check & Adjust wait for the instrument to become acclimatized to the ambient temperature. In case repeated checks still result in significant parameter differences, consider sending your instrument to your HDS service center for a re-calibration.",
                MessageBoxImage.Warning, () => { DisplayAngularSettings(); });
            }
            else
            {
                DisplayAngularSettings();
            }
        }

    }
}
