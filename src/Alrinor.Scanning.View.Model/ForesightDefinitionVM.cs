/*
 * Drives the foresight step of a traverse: choosing the foresight target, scanning it and
 * recording the result in the traverse. The constructor fills the set of names the foresight may
 * not use, selects the foresight project and proposes a target name. Picking a target creates the
 * single defined scan, and Cont either scans it or reopens the result panel. Scan results return
 * through the result-view overrides, which push a ForesightResultVM. OnFeResultRedefined then
 * saves, moves, redoes, redefines or aborts based on that panel's state. The flags
 * _foresightAlreadyDefined and _foresightScanned decide where results go and whether Cont scans
 * again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Data;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Represents the data of the foresight definition.
    /// </summary>
    public sealed class ForesightDefinitionVM : TargetDefinitionVMBase
    {
        #region Fields

        /// <summary>
        /// Copy of _definedTargetScans, rebuilt on every change to that collection; it backs
        /// SortableTargetScans and OnView, and it is the list walked when new scan results are
        /// attached to items.
        /// </summary>
        private ObservableCollection<TargetScanListItem> _sortableTargetScans;
        /// <summary>
        /// Names the foresight may not take: the ones supplied by Environment plus the current
        /// station's name. They are removed from PointNames, and a TargetName found here sets
        /// _targetNameDuplicate.
        /// </summary>
        private HashSet<String>                         _targetNamesOfCurrentTraverse;
        /// <summary>
        /// Point of the foresight project whose name equals TargetName, or null when the name is
        /// forbidden or unknown; it decides foresightSentMeasurements and is the source copied by
        /// FindForesightPoint.
        /// </summary>
        private Point                                   _targetPointInProject;

        // switch dependencies
        private bool                        _targetNameDuplicate;
        /// <summary>
        /// Set by OnCont; while true, scan results open the foresight result panel instead of the
        /// base handling. Cleared by skip, Redefine, and after UpdateTraverseSetup.
        /// </summary>
        private bool                        _foresightAlreadyDefined;
        /// <summary>
        /// When false, UpdateTraverseSetup stores the foresight point itself; it takes the results
        /// panel's SaveResults and is reset to false after a direct result view.
        /// </summary>
        private bool                        _saveResults;
        /// <summary>
        /// Set only when the traverse returns to a control point whose first setup used
        /// SetupMethod.Traverse; while true, CanSelectForesightId is false.
        /// </summary>
        private bool                        _resultsOfFowardIsOK;
        /// <summary>
        /// Chooses in OnCont between starting a scan and reopening the result panel for the
        /// existing result.
        /// </summary>
        private bool                        _foresightScanned;

        private ProjectInfo                             _foresightProject;
        private ObservableCollection<TargetScanListItem> _definedTargetScans;

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters here. DefinedTargetScans must exist before the ForesightProject setter
        /// clears it. The forbidden names must be filled before that setter filters PointNames. The
        /// handler must be attached before the setter so that the name it proposes updates the
        /// duplicate flag.
        /// </summary>
        public ForesightDefinitionVM(IViewContext context, IEnumerable<ProjectInfo> projects)
            : base(context)
        {
            DefinedTargetScans      = new ObservableCollection<TargetScanListItem>();
            // clone design element
            _scanParameter          = DefaultScanParameters.CloneT();

            // CurrentProject is checked before its Id is used to choose ForesightProject below; a
            // missing project throws, although the exception names the projects argument.
            if (CurrentProject == null)
            {
                Debug.Assert(false, "No current project defined, exiting");
                throw new ArgumentNullException("projects");
            }

            TargetHeight            = TargetTypeH.DefaultHeight;
            CurrentSetup            = ScanControl.GetCurrentSetup();
            // Foresight scans are never transformed
            RangeScanResults        = new BindingList<RangeScanResult>().ToList();

            // fallback to VideoImage for target picking
            if (TargetPickSource == TargetPickSource.Scan)
                TargetPickSource    = TargetPickSource.VideoImage;

            // A passed list is reused as is; any other sequence is materialised once, so later
            // lookups don't enumerate it again.
            Projects                = projects as IList<ProjectInfo> ?? projects.ToArray();

            // collect all names of stations and foresights of the current traverse
            _targetNamesOfCurrentTraverse = Environment.CurrentTraverseForbiddenForesightNames;

            // The station the instrument stands on cannot be its own foresight.
            _targetNamesOfCurrentTraverse.Add(CurrentSetup.StationPoint.Name);

            PropertyChanged += OnPropertyChanged;
            // Prefers the project matching CurrentProject's Id, otherwise the first one. With no
            // projects the value is null, and the setter returns early because the field is still
            // null.
            ForesightProject = Projects.FirstOrDefault(e => e.Id == CurrentProject.Id) ?? Projects.FirstOrDefault();
            
            MoveTraverse = false;

            // Runs after the project is set, so PointNames is filled; it may replace the name
            // UpdateTargetName just proposed.
            InitTargetName();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Switch to mark whether the foresight has been already scanned
        /// </summary>
        public bool ForesightScanned
        {
            get { return _foresightScanned; }
            set { _foresightScanned = value; }
        }

        /// <summary>
        /// Gets all projects
        /// </summary>
        public IEnumerable<ProjectInfo> Projects { get; private set; }
                
        /// <summary>
        /// Becomes true only when the result panel ends in the Move state.
        /// </summary>
        public bool MoveTraverse { get; private set; }

        /// <summary>
        /// Gets or sets the foresight project.
        /// </summary>
        public ProjectInfo ForesightProject
        {
            get { return _foresightProject; }
            set
            {
                // Selecting the same project again leaves the defined scans untouched.
                if (_foresightProject == value)
                    return;

                // A defined target belongs to the previous project, so it is dropped.
                DefinedTargetScans.Clear();

                _foresightProject = value;
                PointsInProject = ScanStore.GetPoints(_foresightProject.Id).ToArray();
                // Forbidden names are removed, duplicates collapsed and the rest sorted; for
                // example, points A, B, B and station S1 give A, B.
                PointNames      = new ObservableCollection<string>(PointsInProject.Select(e => e.Name).Where(e => _targetNamesOfCurrentTraverse.Contains(e) == false).Distinct().OrderBy(e => e));

                OnPropertyChanged("ForesightProject");
                OnPropertyChanged("PointsInProject");

                // Proposes a name only after both point lists have been rebuilt.
                UpdateTargetName();
            }
        }

        #endregion
        #region Commands

        public override ObservableCollection<TargetScanListItem> DefinedTargetScans
        {
            get { return _definedTargetScans; }
            protected set
            {
                // Detaching from the old collection stops it from rebuilding the snapshot once
                // replaced.
                if (_definedTargetScans != null)
                    _definedTargetScans.CollectionChanged -= OnDefinedTargetScansOnCollectionChanged;

                _definedTargetScans = value;

                if (_definedTargetScans != null)
                    _definedTargetScans.CollectionChanged += OnDefinedTargetScansOnCollectionChanged;
            }
        }

        void OnDefinedTargetScansOnCollectionChanged(object sender, EventArgs e)
        {
            // The snapshot is a new collection, so the view below is decoupled from later edits
            // until the next change event.
            _sortableTargetScans = new ObservableCollection<TargetScanListItem>(_definedTargetScans.ToList());
            OnPropertyChanged("SortableTargetScans");
        }

        public override ListCollectionView SortableTargetScans 
        { 
            // Each read builds a new view over the current snapshot, so a grid rebinding after the
            // SortableTargetScans notification sees fresh data.
            get { return new ListCollectionView(_sortableTargetScans); } 
        }

        public override string PanelInfo
        {
            get { return "Foresight Definition"; }
        }

        public override string CommandScanButtonText
        {
            get { return "Cont"; }
        }
        #endregion
        #region Commands

        public TargetScanListItem SelectedTargetItem
        {
            get { return _selectedTargetItem; }
            set
            {
                if ( _selectedTargetItem == value ) 
                    return;

                _selectedTargetItem = value;
                OnPropertyChanged("SelectedTargetItem");
                // SelectedTargetScan reads the same field, so both bindings are notified.
                OnPropertyChanged("SelectedTargetScan");
            }
        }

        /// <summary>
        /// False on an empty traverse, and false at the first station (index 0) while it has no
        /// foresight result; otherwise true unless _resultsOfFowardIsOK is set.
        /// </summary>
        public bool CanSelectForesightId
        {
            get
            {
                if ( CurrentTraverse.IsEmpty )
                    return false;

                TraverseSetup setup = CurrentTraverse.GetCurrentSetup();
                if ( setup != null && setup.StationIdx == 0 )
                {
                    if ( setup.ForesightResultId.Equals(Guid.Empty) )
                        return false;
                }

                return _resultsOfFowardIsOK == false;
            }
        }

        public bool CanDefineNewForesightId
        {
            get
            {
                // A new foresight ID is offered only while the current station is not a control
                // point.
                return CurrentTraverse.IsCurrentStationControlPoint() == false;
            }
        }

        /// <summary>
        /// Tells whether to show the skip foresight button or not.
        /// It returns true when there is no current traverse setup or the current traverse setup already has a foresight result.
        /// </summary>
        public bool ShowSkipForesightButton
        {
            get
            {
                TraverseSetup current = CurrentTraverse.GetCurrentSetup();
                return current == null || !current.ForesightResultId.Equals(Guid.Empty);
            }
        }

        /// <summary>
        /// Writes are ignored; the selection changes only through SelectedTargetItem.
        /// </summary>
        public override TargetScanListItem SelectedTargetScan
        {
            get { return _selectedTargetItem; }
            set
            {
            }
        }

        /// <summary>
        /// Needs a project and at least one defined scan.
        /// </summary>
        public bool OnCanTargetScan()
        {
            if (CurrentProject == null)
                return false;

            // only scan target is available
            return DefinedTargetScans.Count > 0;
        }

        public void OnTargetScan()
        {
            if (!OnCanTargetScan())
                return;

            // A changed height is applied to the selected item's target and result and stored as
            // the last traverse height before scanning.
            if (TargetHeightChanged)
            {
                UpdateTargetHeightForAllTargets( SelectedTargetItem.Target.Id );
                Configuration.TraverseLastTargetHeight = TargetHeight;
                Context.SaveConfiguration();

                TargetHeightChanged = false;
            }

            // With two faces configured the scan items get the FaceIIString suffix, otherwise
            // none.
            string itemSuffix = Configuration.TraverseTwoFaces ? FaceIIString : string.Empty;
            
            OnScan(itemSuffix);
        }

        /// <summary>
        /// A name already used in the traverse blocks Cont even with a defined scan.
        /// </summary>
        public override bool OnCanCont()
        {
            if (CurrentProject == null)
                return false;

            return _targetNameDuplicate == false && DefinedTargetScans.Count > 0;
        }

        public override void OnCont()
        {
            if (!OnCanCont())
                return;

            // Marks the foresight as defined, so the scan results started below go to the
            // foresight result panel.
            _foresightAlreadyDefined = true;

            // The first Cont scans; after a scan, Cont reopens the result panel with the existing
            // result and the same completion callback.
            if (_foresightScanned == false)
            {
                OnTargetScan();
            }
            else
            {
                var panel = new ForesightResultVM(this, SelectedTargetItem.Result, CurrentSetup, false);

                PanelStack.Push(
                    panel,
                    () => OnFeResultRedefined(panel));
            }
        }

        /// <summary>
        /// Also writes the status text each time it is evaluated with a duplicate name.
        /// </summary>
        public override bool OnCanPickTarget()
        {
            if (_targetNameDuplicate == true)
            {
                StatusText = StringTable.Translate("The specified target ID already belongs to the traverse!@StatusBar");
                return false;
            }

            return base.OnCanPickTarget();
        }

        public override void OnPickTarget()
        {
            // A picked vector from the live image arrives in OnTargetPickedCompleted when the
            // picker panel closes.
            if (TargetPickSource == TargetPickSource.VideoImage)
            {
                if (!OnCanPickTarget())
                    return;

                var pointTarget = new PickVectorFromLiveImageViewModel(Context, _scanParameter, null);

                PanelStack.Push(pointTarget, () => OnTargetPickedCompleted(pointTarget.SelectedVector));
            }
            else
            {
                base.OnPickTarget();
                OnPropertyChanged("SortableTargetScans"); // workaround to refresh grid view
            }

            // Any new pick means the next Cont must scan again; the early return above leaves the
            // flag unchanged.
            ForesightScanned = false;
        }

        /// <summary>
        /// Succeeded results can be viewed; a missing center only when the result has scanned
        /// lines; unscanned items cannot; any other state throws.
        /// </summary>
        public bool OnCanView()
        {
            if (SelectedTargetItem == null)
                return false;

            switch (SelectedTargetItem.State)
            {
                case TargetScanResultState.MeasurementSucceeded:
                    return true;

                case TargetScanResultState.MeasuredCenterMissing:
                    var defined = SelectedTargetItem.Result;
                    return defined != null && defined.NumScannedLines > 0;

                case TargetScanResultState.NotScanned:
                    return false;
                    
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void OnView()
        {
            if (!OnCanView())
                return;

            // The viewer gets every result from the snapshot and opens at the selected one.
            var viewer = new TargetViewerVM(Context, _sortableTargetScans.Select(e => e.Result), SelectedTargetItem.Result);

            PanelStack.Push(viewer);
        }

        public bool OnCanSkipForesight()
        {
            return ShowSkipForesightButton;
        }

        public void OnSkipForesight()
        {
            if (!OnCanSkipForesight())
                return;

            // Adds the current setup to the traverse with Guid.Empty as foresight and then closes
            // this panel.
            AddToTraverseAndUpdateTraverseSetup(null); // no foresight result Id

            _foresightAlreadyDefined = false;

            PanelStack.Pop();
        }

        public bool OnCanQuit()
        {
            return true;
        }

        public void OnQuit()
        {
            if (!OnCanQuit())
                return;

            // The action runs only on Yes; QuitButton makes OnPopPanel skip its saving step.
            MessageBoxYesNo("No Foresight Target acquired.", "Do you want to abort the traverse?", () =>
            {
                CurrentTraverse.Abort();
                ScanStore.Update(CurrentTraverse);

                QuitButton = true;
                BackToMainMenu();
            });
        }

        #endregion
        #region Members

        /// <summary>
        /// Before Cont, results are handled by the base class. After Cont, each listed item gets
        /// the result whose target Id matches (or null), the last item ends up selected and the
        /// result panel is pushed.
        /// </summary>
        protected override void OnViewTargetScanResults(ActivityGroup activityGroup, IEnumerable<TargetScanResult> lastTargetScanResults)
        {
            if (lastTargetScanResults == null)
                return;

            if (_foresightAlreadyDefined == false)
            {
                base.OnViewTargetScanResults(activityGroup, lastTargetScanResults);
                return;
            }

            var arr = lastTargetScanResults as TargetScanResult[] ?? lastTargetScanResults.ToArray();

            // reconnect items from the markup item list with the newly acquired scan results
            foreach (TargetScanListItem tsi in _sortableTargetScans)
            {
                tsi.Result = arr.FirstOrDefault(e => e.Target != null && e.Target.Id == tsi.Target.Id);
                SelectedTargetItem = tsi;
            }

            var panel = new ForesightResultVM(this, SelectedTargetItem.Result, CurrentSetup, true);
                
            PanelStack.Push(
                panel, 
                () => OnFeResultRedefined(panel));

            _foresightScanned = true;
            // _saveResults is false here, so UpdateTraverseSetup will store the foresight point.
            _saveResults = false; // forget initial setting and wait until CONT
        }

        /// <summary>
        /// When any group member is marked Redo, the stored results of those activities are deleted
        /// and the group is scanned again after the compensator check. Otherwise matching results
        /// are attached, an item without a match keeps its old result, and SaveResults is taken
        /// over.
        /// </summary>
        protected override void OnViewTargetResultsCompleted(TargetResultsVM targetResultsVm)
        {
            if (targetResultsVm.ActivityGroup.Members.Any(e => e.Redo))
            {
                // delete the results of redone targets
                var ids = targetResultsVm.ActivityGroup.Members.Where(e => e.Redo).Select(e => e.Activity);

                foreach (Activity a in ids)
                {
                    var last = targetResultsVm.Results.FirstOrDefault(e => e.Value.ActivityId == a.Id);

                    // An activity without a stored result has nothing to delete.
                    if (last == null) 
                        continue;

                    ScanStore.DeleteResult(last.Value);
                }

                // check for compensator errors
                CheckCompensatorAndDoAction(() => StartTargetScans(targetResultsVm.ActivityGroup));
            }
            else
            {
                // reconnect items from the markup item list with the newly acquired scan results
                foreach (TargetScanListItem tsi in _sortableTargetScans)
                {
                    TargetScanResultListItem selectedResult = targetResultsVm.Results
                        .FirstOrDefault(e => e.Target != null && e.Target.Id == tsi.Target.Id);

                    if (selectedResult != null)
                        tsi.Result = selectedResult.Value;

                    SelectedTargetItem = tsi;
                }

                _foresightScanned = true;
                _saveResults = targetResultsVm.SaveResults;
            }
        }

        protected override void OnTargetPickedCompleted(Vector guessCenter)
        {
            // A null vector means no target was picked; the defined scan stays as it was.
            if (guessCenter == null)
                return;

            // Only one foresight target is defined at a time, so any earlier one is dropped.
            _definedTargetScans.Clear();

            // A vector without distance gets one from the known point coordinates, if available.
            guessCenter = GetLargestPossibleRange(guessCenter);

            Target target               = new Target(TargetName, TargetTypeH.Name, TargetTypeH.FitType, TargetTypeH.Diameter, TargetHeight, TargetTypeH.TargetOffset);
            RangeScanMode rangeScanMode = GetRangeScanMode();
            // The foresight is always defined on Face1 with the current target type and height.
            TargetScan scan             = new TargetScan(target, Face.Face1, guessCenter, rangeScanMode, CurrentEnvironmentalCorrection);
            TargetScanListItem item     = new TargetScanListItem(Configuration, scan);

            // add item to the list view of measurements
            _definedTargetScans.Add(item);
            SelectedTargetItem = item;
            TargetHeightChanged = false;
            
            //  save target type and target height to the measurement configuration

            TargetType tt           = TargetTypeH.Tt;
            // The chosen target type and height are kept in the configuration for the next
            // foresight.
            CurrentTargetTypeId     = tt.Id;

            Configuration.TraverseLastTargetHeight = TargetHeight;
            Context.SaveConfiguration();
        }

        /// <summary>
        /// Discard asks whether to abort; No pushes the same panel again with this callback, so the
        /// choice repeats. Redo scans again. Save and Move record the foresight and close this
        /// panel, Move also setting MoveTraverse. Redefine clears both flags so the next Cont scans
        /// anew. Any other state throws.
        /// </summary>
        private void OnFeResultRedefined(ForesightResultVM foresightResult)
        {
            switch (foresightResult.State)
            {
                case ForesightResultVmState.Discard:
                    MessageBoxYesNo("No Foresight Target acquired.", "Do you want to abort the traverse?",
                        delegate
                        {
                            _foresightScanned = false;
                            DefinedTargetScans.Clear();
                            CurrentTraverse.Abort();
                            ScanStore.Update(CurrentTraverse);

                            QuitButton = true;
                            BackToMainMenu();
                        },
                        delegate
                        {
                            PickForesightDefinitionStateParameters(foresightResult);
                        });
                    break;

                case ForesightResultVmState.Redo:
                    OnTargetScan();
                    break;
    
                case ForesightResultVmState.Save:
                    UpdateTraverseSetup(foresightResult);
                    PanelStack.Pop();
                    break;

                case ForesightResultVmState.Move:
                    UpdateTraverseSetup(foresightResult);
                    MoveTraverse = true;
                    PanelStack.Pop();
                    break;

                case ForesightResultVmState.Redefine:
                    _foresightAlreadyDefined    = false;
                    _foresightScanned           = false;
                    break;
                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        private void PickForesightDefinitionStateParameters(ForesightResultVM foresightResult)
        {
            PanelStack.Push(foresightResult, () => OnFeResultRedefined(foresightResult));
        }

        /// <summary>
        /// Nothing is done when the user quit. On return, a moved traverse gets the current setup
        /// appended without a foresight result; popping is never refused.
        /// </summary>
        public override void OnPopPanel(ref bool refusePopping)
        {
            if ( QuitButton )
                return;

            if ( ReturnButton )
            {
                // if the foresight has been saved and this ForesightDefinitionVM is closing,
                // then save the traverse information
                if ( CurrentTraverse.IsMoved )
                {
                    AddToTraverseAndUpdateTraverseSetup(); // no foresight result Id
                    _foresightAlreadyDefined = false;
                }

            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // Each name change recomputes the duplicate flag and the matching project point,
                // using exact string comparison.
                case "TargetName":
                    _targetNameDuplicate    = _targetNamesOfCurrentTraverse.Contains(TargetName);
                    _targetPointInProject   = _targetNameDuplicate ? null : PointsInProject.FirstOrDefault(e => e.Name == TargetName);
                    break;
            }
        }

        /// <summary>
        /// Stores the point unless the results panel already did. A moved traverse gets a new setup
        /// containing the result; otherwise the result is attached to the current setup.
        /// foresightSentMeasurements is true only with a result and a matching project point.
        /// </summary>
        private void UpdateTraverseSetup(ForesightResultVM foresightResult)
        {
            TargetScanResult result = foresightResult.Result;

            if (_saveResults == false)
                SaveForesightPoint(result);

            if (CurrentTraverse.IsMoved)
            {
                AddToTraverseAndUpdateTraverseSetup(result);
            }
            else
            {
                bool foresightSentMeasurements = false;
                Guid foresightResultId = Guid.Empty;

                if (result != null)
                {
                    foresightResultId = result.Id;
                    foresightSentMeasurements = _targetPointInProject != null;
                }

                CurrentTraverse.AddForesightToCurrentSetup(foresightResultId, foresightSentMeasurements);
                ScanStore.Update(CurrentTraverse);
            }

            // reset the remembered target height when it equals the default height
            if (Math.Abs(Configuration.TraverseLastTargetHeight - TargetTypeH.DefaultHeight) < 0.0001)
            {
                Configuration.TraverseLastTargetHeight = 0.0;
                Context.SaveConfiguration();
            }

            _foresightAlreadyDefined = false;
        }

        private void SaveForesightPoint(TargetScanResult result)
        {
            // Without a measured center there is nothing to store.
            if (result == null || result.Center == null)
                return;

            Point point = FindForesightPoint();

            if (point != null)
            {
                // An existing point becomes a control point before it receives the new coordinate.
                if (point.IsControlPoint == false)
                    point.ChangeToControlPoint();

                point.AddCoordinate(result.Center);
            }
            else
            {
                // No point is known anywhere, so a new one is made from the measured center in the
                // current project.
                point = new Point(TargetName, CurrentProject.Id, result.Center);
            }

            ScanStore.Update(point);
        }

        /// <summary>
        /// Searches the current project by name first. Next it uses the foresight project's point
        /// when that point belongs to the current project; otherwise it copies the point's current
        /// coordinate into a new point of the current project. A new point is stored only by
        /// SaveForesightPoint.
        /// </summary>
        private Point FindForesightPoint()
        {
            Point existing = ScanStore.GetPoints(CurrentProject.Id).FirstOrDefault(e => e.Name == TargetName);

            if (existing != null)
                return existing;

            if (_targetPointInProject == null)
                return null;

            if (_targetPointInProject.ProjectId == CurrentProject.Id)
                return _targetPointInProject;

            // copy the point of the foresight project into the current project
            Vector position = (Vector)_targetPointInProject.CurrentCoordinate;
            // The copy gets the Traverse coordinate type and no further coordinate data.
            Coordinate coordinate = Coordinate.FromXYZ(CoordinateType.Traverse, position.X, position.Y, position.Z, null);

            return new Point(TargetName, CurrentProject.Id, coordinate);
        }

        private void InitTargetName()
        {
            // When the traverse returns to a control point: if the first setup's backsights
            // include the current station, the first station is proposed and _resultsOfFowardIsOK
            // is set when that setup used the traverse method. Otherwise the first point name is
            // proposed, or null if there is none.
            if (CurrentTraverse.IsEmpty == false && CurrentTraverse.IsCurrentStationControlPoint())
            {
                // the traverse returns to a control point: propose the station of the first setup
                TraverseSetup firstSetup = CurrentTraverse.GetFirstSetup();
                Setup setup = ScanStore.GetSetup(CurrentTraverse.ProjectId, firstSetup.SetupId);
                string firstStationName = setup.StationPoint.Name;

                IEnumerable<string> backsightNames = ScanStore.GetBacksights(CurrentTraverse.ProjectId, firstSetup.SetupId).Select(e => e.Target.Id);

                if (backsightNames.Any(e => e == CurrentSetup.StationPoint.Name))
                {
                    TargetName = firstStationName;
                    _resultsOfFowardIsOK = setup.Method == SetupMethod.Traverse;
                    return;
                }

                TargetName = PointNames.FirstOrDefault();
                return;
            }

            // Without a returning traverse, a non-blank prefix yields a new unique name; a blank
            // prefix keeps the name from UpdateTargetName.
            if (Configuration.ForesightIdPrefix.Trim() != string.Empty)
                TargetName = GenerateUniqueName(Configuration.ForesightIdPrefix);
        }

        /// <summary>
        /// Takes the newest point that has a LastTarget, else the newest point at all. Its name is
        /// proposed only if PointNames contains it, so a forbidden or missing name gives null.
        /// </summary>
        private void UpdateTargetName()
        {
            Point point = PointsInProject.FirstOrDefault();

            if (point != null)
            {
                // phase 1: try to find the last known measurement of the same instrument setup
                point = PointsInProject.OrderByDescending(e => e.TimeStamp).FirstOrDefault(e => e.LastTarget != null);

                // phase 2: if that fails, find just the last measurement (perhaps from a different instrument setup)
                if (point == null)
                    point = PointsInProject.OrderByDescending(e => e.TimeStamp).FirstOrDefault();
            }

            TargetName = PointNames.FirstOrDefault(e => point != null && e.Equals(point.Name));
        }

        private string GenerateUniqueName(string baseName)
        {
            IEnumerable<string> knownNames = GetNamesOfAllCurrentPoints();
            return Naming.GenerateUniqueName(baseName, knownNames);
        }

        /// <summary>
        /// With a current setup, names of this setup's scans that are neither backsights nor the
        /// foresight (and not forbidden) are removed from PointNames, then the forbidden names are
        /// added. For example, PointNames {A, B, C}, such scans {B} and forbidden {S1} give {A, C,
        /// S1}. Without a setup: PointNames plus forbidden names.
        /// </summary>
        private IEnumerable<string> GetNamesOfAllCurrentPoints()
        {
            TraverseSetup current = CurrentTraverse.GetCurrentSetup();
            if (current != null)
            {
                // The current traverse
                IEnumerable<string> currentTraverseTargetNames = GetTargetNamesFromScanResults(CurrentSetup, current);
                IEnumerable<string> currentTraverseTargetNamesWithoutForesights = currentTraverseTargetNames.Except(_targetNamesOfCurrentTraverse);
                return PointNames.Except(currentTraverseTargetNamesWithoutForesights).Union(_targetNamesOfCurrentTraverse).ToArray();
            }

            return PointNames.Union(_targetNamesOfCurrentTraverse).ToArray();
        }

        private IEnumerable<string> GetTargetNamesFromScanResults(Setup scanSetup, TraverseSetup traverseSetup)
        {
            // obtain the set of Guids of back sight results of the current scan setup
            Backsight[] backSights = ScanStore.GetBacksights(scanSetup.ProjectId, scanSetup.Id);
            // A null backsight array counts as no backsights.
            IEnumerable<Guid> backSightScanIds = backSights == null ? new Guid[0] : backSights.Select(e => e.Scan.Id);
            // find all target scans in the results of the current scan setup, that are not backsight scans or scans of the foresight
            var scans = ScanStore.GetResults(scanSetup.ProjectId, scanSetup.Id).OfType<TargetScanResult>().ToList();
            // A scan counts here only when it is neither the setup's foresight result nor any
            // backsight scan.
            var orphanedScans = scans.Where(e => e.Id != traverseSetup.ForesightResultId && backSightScanIds.All(f => f != e.Id));
            // take their target names
            return orphanedScans.Select(e => e.Target.Id);
        }

        /// <summary>
        /// A vector with more than 0.001 distance is used as is. Otherwise the distance from the
        /// station (plus instrument height) to the named point (plus target height) is combined
        /// with the picked direction. With no such point the vector is returned unchanged.
        /// </summary>
        private Vector GetLargestPossibleRange(Vector vector)
        {
            if (Math.Abs(vector.Distance) > 0.001) // obviously a valid VectorCoordinate 
                return vector;

            // try to get the distance from the last known coordinates of the target point
            Point lastpointmeasured = ScanStore.GetPoints(_foresightProject.Id).FirstOrDefault(e => e.Name == TargetName);

            if (lastpointmeasured == null)
                return vector;

            // A control point uses its current coordinate, any other point its last measured
            // coordinates.
            Coordinate itempoint = lastpointmeasured.IsControlPoint ? lastpointmeasured.CurrentCoordinate : lastpointmeasured.LastMeasuredCoordinates;
                        
            Vector target = itempoint + Vector.FromEastingNorthingHeight(0.0, 0.0, TargetHeight);
            Vector station = CurrentSetup.StationPoint.CurrentCoordinate + Vector.FromEastingNorthingHeight(0.0, 0.0, CurrentSetup.HeightOverPoint);
            // For example, station at height 0 with 1.6 over point and a target 100 east at height
            // 0 with target height 1.6 give a difference of 100 east, 0 north, 0 height, so the
            // distance is 100.
            Vector diff = target - station;
            double distance = diff.Distance;

            return Vector.FromDirDist(vector.Direction, distance);
        }

        /// <summary>
        /// Without a result the setup is added with Guid.Empty and foresightSentMeasurements false;
        /// either way the station's current coordinate is recorded and the traverse is stored.
        /// </summary>
        private void AddToTraverseAndUpdateTraverseSetup(TargetScanResult foresight = null)
        {
            bool foresightSentMeasurements = false;
            Guid foresightResultId = Guid.Empty;

            if (foresight != null)
            {
                foresightResultId = foresight.Id;
                foresightSentMeasurements = _targetPointInProject != null;
            }

            CurrentTraverse.AddTraverseSetup(CurrentSetup.Id, foresightResultId, CurrentSetup.StationPoint.CurrentCoordinate, foresightSentMeasurements);
            ScanStore.Update(CurrentTraverse);
        }

        private void UpdateTargetHeightForAllTargets( string target_Id )
        {
            // A new Target with the given id and the current type and height replaces the target
            // on the selected item and on its result, if any.
            Target resTarget = new Target( target_Id, TargetTypeH.Name, TargetTypeH.FitType,
                                          TargetTypeH.Diameter, TargetHeight, TargetTypeH.TargetOffset );

            if ( SelectedTargetItem != null )
            {
                SelectedTargetItem.Target = resTarget;

                if ( SelectedTargetItem.Result != null )
                    SelectedTargetItem.Result.Target = resTarget;
            }
        }

        /// <summary>
        /// Returns the target of the first defined scan whose target Id equals value, or null when
        /// none matches.
        /// </summary>
        protected override Target GetTargetFromDefinedScans(string value)
        {
            Target t = null;

            if ( DefinedTargetScans != null )
            {
                TargetScanListItem ti = DefinedTargetScans.FirstOrDefault(e => e.Target.Id == value);
                if ( ti != null )
                    t = ti.Target;
            }

            return t;
        }

        #endregion
    }
}
