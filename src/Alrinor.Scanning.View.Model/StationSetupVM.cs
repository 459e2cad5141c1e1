/*
 * Drives the station setup screen: the user picks a setup method, a station point with its
 * instrument height, or a new station ID, and the view model opens the matching definition panel
 * or writes a quick orientation setup itself. The constructor loads the projects and applies the
 * last used method, and `FillWithInstrumentData` fills in default station and height values
 * whenever the method changes. `OnCont` checks the inputs with `OnCanCont`, may ask for
 * re-levelling, copies or renames the station point into the current project through
 * `TakeOrInsertPoint`, and then pushes a child panel in `OnCreateSetup`. When a child panel
 * closes, `DoOnceAndCleanUp` either records a traverse setup, opens a foresight panel, or pops
 * this panel. Every path ends in `SinglePickFinished(bool)`, which sets `SetupSaved` and pops this
 * panel. The traverse method instead uses `OnSet`, which computes a new orientation from a
 * reference azimuth and the target azimuth.
 */
#region using clause

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Point = Alrinor.Scanning.Data.Point;

#endregion

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public class StationSetupVM : ViewModelBase, ISetupDefinitonVM
    {
        /// <summary>
        /// True when this screen is part of a traverse. It makes the constructor force the
        /// known-backsights method, makes resection station IDs use the foresight prefix, and makes
        /// a saved setup continue into the traverse record or a foresight panel.
        /// </summary>
        private bool _isInTraverse;

        /// <summary>
        /// Captured once in the constructor and handed to every live-image pick panel opened by
        /// `OnPickAz`.
        /// </summary>
        private readonly ScanParameter _defaultScanParameter;

        private ProjectInfo _stationProject;

        private double? _instrHeight;

        /// <summary>
        /// Height used only by the two instrument resection methods. It is passed to their panels
        /// in place of `InstrumentHeight`.
        /// </summary>
        private double _instrHeightForResection;

        private double _targetAzimuth;

        private Point _stationPoint;

        private PreSelectedSetup _method;

        private IEnumerable<ProjectInfo> _projects;

        private string _stationId = "";

        private bool _isSetupSaved;

        /// <summary>
        /// Despite the name, this holds an azimuth: either the direction picked in the live image
        /// or, failing that, the current laser direction. NaN means "not chosen yet", which makes
        /// `OnSetStationPoint` read the laser direction; `OnSetAzToZero` resets it to NaN.
        /// </summary>
        private double _instrHeightBeforeSelection = double.NaN;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StationSetupVM(IViewContext context, bool inTraverse = false)
            : base(context)
        {
            try
            {
                _isInTraverse = inTraverse;
                // Snapshot taken before anything on this screen can change the current setup.
                OldSetup = ScanControl.GetCurrentSetup();

                _defaultScanParameter = DefaultScanParameters;
                SetupSaved = false;

                Projects = Environment.ScanStore.GetProjects().OrderBy(e => e.Name).ToList();
                // Re-reads the current project from the store so that its setups and points are up
                // to date before station defaults are derived from them.
                CurrentProject = ScanStore.GetProject(CurrentProject.Id);
                // `First` throws if the current project is missing from the sorted list. Setting
                // `StationProject` here also selects its first point through the setter. This runs
                // before `_method` is assigned, so that selection sees the field's default method
                // value.
                StationProject = Projects.First(e => e.Id == CurrentProject.Id);

                // In a traverse the known-backsights method is forced and the stored last-used
                // method is ignored.
                _method = IsInTraverse
                    ? PreSelectedSetup.KnownBacksightsDefinition
                    : Configuration.ResectionMethodLastUsed;

                ToolBarNr = _method == PreSelectedSetup.Traverse ? 1 : 0;

                // Sets the toolbar, station ID, station point and height defaults for the chosen
                // method. These may override the point that was selected above.
                FillWithInstrumentData();
            }
            catch (Exception e)
            {
                TraceException(e);
                throw;
            }
        }

        public IEnumerable<ProjectInfo> Projects
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _projects; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { _projects = value; }
        }

        public ProjectInfo StationProject
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _stationProject; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_stationProject == value) return;
                _stationProject = value;
                OnPropertyChanged("StationProject");
                // The point list depends on the project, so bindings must re-read it before the
                // first point of the new project is selected. That selection is null when the
                // project has no usable points.
                OnPropertyChanged("SelectableStationPoints");
                StationPoint = SelectableStationPoints.FirstOrDefault();
            }
        }

        public IEnumerable<Point> SelectableStationPoints
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                try
                {
                    if (StationProject == null)
                    {
                        // Without a project no points are offered, so `FirstOrDefault` on this
                        // list gives null and resection ID checks find no clashes.
                        return new Point[0];
                    }

                    var pointsOfProject = Environment.ScanStore.GetPoints(StationProject.Id);
                    // The query is deferred and the store is read again on every get, so each
                    // enumeration reflects current store contents. Points flagged deleted, or
                    // belonging to another project, are filtered out and the rest are sorted by
                    // name.
                    return pointsOfProject.Where(e => e.ProjectId == StationProject.Id && !e.IsDeleted).OrderBy(e => e.Name);
                }
                catch (Exception e)
                {
                    TraceException(e);
                    throw;
                }
            }
        }

        public double? InstrumentHeight
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _instrHeight; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_instrHeight == value) return;
                _instrHeight = value;
                OnPropertyChanged("InstrumentHeight");
            }
        }

        public double InstrumentHeightForResection
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _instrHeightForResection; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_instrHeightForResection == value) return;
                _instrHeightForResection = value;
                OnPropertyChanged("InstrumentHeightForResection");
            }
        }

        public double TargetAzimuth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _targetAzimuth; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_targetAzimuth == value) return;
                _targetAzimuth = value;
                OnPropertyChanged("TargetAzimuth");
            }
        }

        public Point StationPoint
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _stationPoint; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Compares by reference, so assigning an equal but distinct `Point` still re-runs
                // the height lookup below.
                if (ReferenceEquals(_stationPoint, value)) return;
                _stationPoint = value;
                OnPropertyChanged("StationPoint");

                // Clearing the station leaves `InstrumentHeight` at its previous value.
                if (_stationPoint is null)
                {
                    return;
                }

                // For a known station, the height over point comes from the newest setup on that
                // point in the station's project. If no setup exists, the current height is kept.
                if (_stationPoint.IsStationPoint)
                {
                    // Uses the in-memory current project when it matches, so setups added during
                    // this session are seen without a store read.
                    var project = StationProject.Id == CurrentProject.Id
                        ? CurrentProject
                        : Environment.ScanStore.GetProject(StationProject.Id);
                    var setup =
                        project.Setups.OrderByDescending(e => e.TimeStamp)
                            .FirstOrDefault(e => e.StationPoint.Id == _stationPoint.Id);
                    if (setup != null)
                        InstrumentHeight = setup.HeightOverPoint;
                }
                else if (_stationPoint.IsMeasuredPoint)
                {
                    var targetInstrumentHeight = GetInstrHeightFromTarget(_stationPoint.LastTarget);
                    // With known backsights, a null height from the target is kept, which forces
                    // the user to type one because `OnCanCont` rejects a null height. Other
                    // methods fall back to 0.
                    InstrumentHeight = SelectedMethod == PreSelectedSetup.KnownBacksightsDefinition
                        ? targetInstrumentHeight
                        : targetInstrumentHeight ?? 0;
                }
            }
        }

        public string StationId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _stationId; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_stationId == value) return;
                _stationId = value;
                OnPropertyChanged("StationId");
            }
        }

        public PreSelectedSetup SelectedMethod
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _method; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (_method == value) return;
                _method = value;
                // The choice is persisted before defaults are refilled, so the next screen opened
                // outside a traverse starts with it.
                Configuration.ResectionMethodLastUsed = _method;
                // Refilling before the notifications means bindings read the updated station, ID
                // and height together with the new method.
                FillWithInstrumentData();
                OnPropertyChanged("SelectedMethod");
                OnPropertyChanged("IsResectionMethod");
            }
        }

        public bool IsResectionMethod
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                switch (SelectedMethod)
                {
                    case PreSelectedSetup.SetAzimuth:
                    case PreSelectedSetup.KnownBacksightsDefinition:
                    case PreSelectedSetup.NewManualResection:
                    case PreSelectedSetup.NewAutomatedResection:
                    case PreSelectedSetup.Traverse:
                        return false;
                    case PreSelectedSetup.InstrumentResection:
                    case PreSelectedSetup.AutoInstrumentResection:
                        return true;
                    default:
                        // Any method not listed here, including values added to the enum later,
                        // throws when this property is read.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public IEnumerable<PreSelectedSetup> SetupMethods
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                yield return PreSelectedSetup.Traverse;

                if (Environment.Features.SetAzimuthSetMethodSupported)
                    yield return PreSelectedSetup.SetAzimuth;

                yield return PreSelectedSetup.KnownBacksightsDefinition;

                if (Environment.Features.ResectionSetupMethodSupported)
                {
                    yield return PreSelectedSetup.InstrumentResection;
                    yield return PreSelectedSetup.AutoInstrumentResection;
                }
            }
        }

        /// <summary>
        /// Gets the setup that was current when the station setup began.
        /// </summary>
        public Setup OldSetup { get; private set; }

        public bool SetupSaved
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _isSetupSaved; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { _isSetupSaved = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnCont()
        {
            try
            {
                // Validation also writes `StatusText`, so a rejected continue shows the reason to
                // the user.
                if (!OnCanCont())
                {
                    return;
                }

                switch (SelectedMethod)
                {
                    case PreSelectedSetup.SetAzimuth:
                    case PreSelectedSetup.KnownBacksightsDefinition:
                        // The station point is first made to belong to the current project, which
                        // may involve a rename dialog. Only then does `OnCreateSetup` receive the
                        // resulting point, so the child panel never works with a point from
                        // another project.
                        LevelDeviceAndStartAction(() => TakeOrInsertPoint(StationPoint, OnCreateSetup));
                        break;
                    case PreSelectedSetup.InstrumentResection:
                    case PreSelectedSetup.AutoInstrumentResection:
                        // Resections create a new station named by `StationId`, so no existing
                        // point is passed.
                        OnCreateSetup(null);
                        break;
                    case PreSelectedSetup.Traverse:
                    case PreSelectedSetup.NewAutomatedResection:
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // Unlike most handlers here, the exception is only traced and not rethrown, so a
                // failing continue leaves the screen open.
                TraceException(e);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnCreateSetup(Point stationPoint)
        {
            try
            {
                // Checked again because this also runs as a delayed callback after levelling or
                // renaming, when the inputs may have changed.
                if (!OnCanCont())
                {
                    return;
                }

                var projects = Environment.ScanStore.GetProjects().OrderBy(e => e.Name).ToList();
                // A missing height counts as 0 here. `OnCanCont` has already rejected null for the
                // two methods that use it.
                double instrHeight = InstrumentHeight ?? 0;

                switch (SelectedMethod)
                {
                    case PreSelectedSetup.SetAzimuth:
                        {
                            SetAzimuthDefinitionVM vm =
                                new SetAzimuthDefinitionVM(Context, projects, stationPoint, instrHeight);

                            // Each child panel reports back through `DoOnceAndCleanUp` when it is
                            // popped, and that call decides whether this panel closes too.
                            PanelStack.Push(vm, () => DoOnceAndCleanUp(vm));
                            break;
                        }

                    case PreSelectedSetup.KnownBacksightsDefinition:
                        {
                            // This panel receives the view model itself rather than the context,
                            // unlike its siblings.
                            var vm = new KnownBacksightDefinitionVM(this, projects, stationPoint, instrHeight);

                            PanelStack.Push(vm, () => DoOnceAndCleanUp(vm));
                            break;
                        }

                    case PreSelectedSetup.InstrumentResection:
                        {
                            ResectionDefinitionVM vm = new ResectionDefinitionVM(
                                Context,
                                projects,
                                StationId,
                                InstrumentHeightForResection);

                            PanelStack.Push(vm, () => DoOnceAndCleanUp(vm));
                            break;
                        }

                    case PreSelectedSetup.AutoInstrumentResection:
                        {
                            AutoResectionVM autoResVM = new AutoResectionVM(
                                Context,
                                projects,
                                StationId,
                                InstrumentHeightForResection);

                            PanelStack.Push(autoResVM, () => DoOnceAndCleanUp(autoResVM));
                            break;
                        }

                    case PreSelectedSetup.Traverse:
                    default:
                        return;
                }
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DoOnceAndCleanUp(ISetupDefinitonVM vm)
        {
            // Only a saved setup made during a traverse extends the traverse. Otherwise this panel
            // closes and reports the child's saved flag.
            if (vm.SetupSaved && IsInTraverse)
            {
                // A foresight is skipped when the configured sequence takes backsight, data and
                // foresight as separate steps, or when the current station is a control point.
                if (Configuration.TraverseMeasSequence == TraverseMeasSequence.BsDataFs || CurrentTraverse.IsCurrentStationControlPoint())
                {
                    //Insert new setup without fwd obs
                    var setup = ScanControl.GetCurrentSetup();
                    // Prefers the last measured coordinates of the new station and falls back to
                    // its current coordinate when none exist.
                    var coord = setup.StationPoint.LastMeasuredCoordinates ?? setup.StationPoint.CurrentCoordinate;
                    CurrentTraverse.AddTraverseSetupWithoutForesight(setup.Id, coord);
                    ScanStore.Update(CurrentTraverse);
                    SinglePickFinished(vm.SetupSaved);
                }
                else
                {
                    // Otherwise a foresight panel is opened, and this panel closes only after that
                    // panel is popped.
                    OnAddForesight(vm.SetupSaved);
                }
                return;
            }
            SinglePickFinished(vm.SetupSaved);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool OnCanCont()
        {
            switch (SelectedMethod)
            {
                case PreSelectedSetup.SetAzimuth:
                case PreSelectedSetup.KnownBacksightsDefinition:
                    // Both methods need a station and a height. A null height happens when the
                    // target type requires manual entry (see `GetInstrHeightFromTarget`).
                    if (StationPoint == null)
                    {
                        StatusText = StringTable.Translate("Please specify a station!@StatusBar");
                        return false;
                    }
                    if (InstrumentHeight == null)
                    {
                        StatusText = StringTable.Translate("Please enter instrument height!");
                        return false;
                    }
                    break;
                case PreSelectedSetup.AutoInstrumentResection:
                case PreSelectedSetup.InstrumentResection:
                    if (string.IsNullOrEmpty(StationId))
                    {
                        StatusText = StringTable.Translate("Please enter a station ID!@StatusBar");
                    }
                    else if (!IsValidName(StationId))
                    {
                        StatusText = StringTable.Translate("Invalid station ID!@StatusBar");
                    }
                    else if (SelectableStationPoints.Any(e => string.CompareOrdinal(e.Name, StationId) == 0))
                    {
                        StatusText = StringTable.Translate("This point ID is already in use!@StatusBar");
                    }
                    else
                    {
                        StatusText = null;
                    }
                    // The resection branch uses the cleared status text as its success flag.
                    // Example: an empty ID, such as the result of a blank foresight prefix, sets
                    // the "enter a station ID" text and returns false.
                    return StatusText == null;
                case PreSelectedSetup.Traverse:
                case PreSelectedSetup.NewAutomatedResection:
                default:
                    // Traverse is continued through `OnSet`, not through this path.
                    return false;
            }

            StatusText = null;
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnNewPoint()
        {
            try
            {
                if (!OnCanNewPoint())
                {
                    return;
                }

                // The new control point always goes into the current project, whatever
                // `StationProject` is showing.
                EditControlPointVM controlPointVM = new EditControlPointVM(Context, null, CurrentProject.Id);
                // When the edit panel closes, its point, which may be null if nothing was created,
                // is selected as the station.
                PanelStack.Push(controlPointVM, () => OnSelectByName(controlPointVM.ControlPoint));
            }
            catch (Exception e)
            {
                TraceException(e);
                throw;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSelectByName(Point pointToSelect)
        {
            try
            {
                // Nothing was created, so the current selection is left alone.
                if (pointToSelect == null) return;

                // If the project changes, its setter first selects that project's first point, and
                // the assignment below then overrides it.
                StationProject = Projects.First(e => e.Id == CurrentProject.Id);
                // Raised again for the case where the project did not change, so the list shows
                // the newly created point before it is selected.
                OnPropertyChanged("SelectableStationPoints");

                StationPoint = pointToSelect;
            }
            catch (Exception e)
            {
                TraceException(e);
                throw;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool OnCanNewPoint()
        {
            switch (SelectedMethod)
            {
                case PreSelectedSetup.SetAzimuth:
                case PreSelectedSetup.KnownBacksightsDefinition:
                case PreSelectedSetup.Traverse:
                    return true;
                case PreSelectedSetup.InstrumentResection:
                case PreSelectedSetup.AutoInstrumentResection:
                    return false;
                default:
                    return false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnSetAzToZero()
        {
            try
            {
                TargetAzimuth = 0;
                // Forgetting the picked direction makes `OnSetStationPoint` use the laser's
                // current direction as the reference instead.
                _instrHeightBeforeSelection = double.NaN;
            }
            catch (Exception e)
            {
                TraceException(e);
                throw;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnPickAz()
        {
            try
            {
                // The pick panel needs a ready sensor. If waiting does not reach that state,
                // nothing is opened.
                if (!WaitForScanner(ScanControlState.SensorReady))
                {
                    return;
                }
                var pick = new PickVectorFromLiveImageViewModel(Context, _defaultScanParameter);
                // The reference direction is recorded only after the pick panel is popped, and
                // only if a vector was chosen.
                PanelStack.Push(pick, () => SinglePickFinished(pick));
            }
            catch (Exception e)
            {
                TraceException(e);
                throw;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool OnCanPickAz()
        {
            return ScannerState.CheckFlagAndNoError(ScanControlState.SensorConnected);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void TakeOrInsertPoint(Point pt, Action<Point> onCont)
        {
            // A point that already belongs to the current project is used as is.
            if (CurrentProject.Id == pt.ProjectId)
            {
                onCont(pt); // Point (pst) already in project. Use it
                return;
            }
            // Exact point already in project??
            var pointsInProject = ScanStore.GetPoints(CurrentProject.Id);
            // Points are matched by exact name within the current project.
            var sameNamePoint = pointsInProject.FirstOrDefault(e => e.Name == pt.Name);
            if (sameNamePoint == null)
            {
                var typeCurrent = CoordinateType.External;
                // No point with same name in project. We are clear
                sameNamePoint = new Point(pt.Name, CurrentProject.Id, typeCurrent,
                    pt.Easting, pt.Northing, pt.Height); // add it
                onCont(sameNamePoint);
            }
            else
            {
                // point with same name in project exists, check if point is equal
                Vector delta = pt.CurrentCoordinate - sameNamePoint.CurrentCoordinate;
                // Per-axis tolerance on the coordinate difference. Example: a delta of (0.000004,
                // 0, 0) reuses the existing point, while 0.00002 on any axis leads to the rename
                // dialog.
                double tol = 0.00001;
                if (Math.Abs(delta.X) <= tol && Math.Abs(delta.Y) <= tol && Math.Abs(delta.Z) <= tol)
                {
                    // coordinates are the same, use existing point!
                    onCont(sameNamePoint);
                }
                else
                {
                    // duplicate point name
                    var rImPt = new RenameImportPointVM(Context, pt.Name, pointsInProject);
                    var rImPtNext = new Action(
                        () =>
                        {
                            // Ask again after submitting a new name whether the new point was already defined in the project
                            if (pointsInProject.Any(e => e.Name == rImPt.Name))
                            {
                                // If the new name also clashes, `onCont` is never called and the
                                // setup flow simply stops.
                                return; // name already in use
                            }

                            sameNamePoint = new Point(
                                rImPt.Name,
                                CurrentProject.Id,
                                CoordinateType.External,
                                pt.Easting,
                                pt.Northing,
                                pt.Height); // add it
                            onCont(sameNamePoint);
                        });
                    string message = string.Format(StringTable.Translate(
                      "A point with the point ID {0} already exists in {1}!\n\nPlease enter a different point ID."),
                    pt.Name, CurrentProject.Name);

                    // The rename panel opens only after the information box is acknowledged.
                    MessageBoxOk("Information", message, null, MessageBoxImage.Information, () => PanelStack.Push(rImPt, rImPtNext));
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnSet()
        {
            try
            {
                // Used by the traverse method. The station is first moved into the current
                // project, then the quick orientation setup is built.
                TakeOrInsertPoint(StationPoint, OnSetStationPoint);
            }
            catch (Exception e)
            {
                TraceException(e);
                throw;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSetStationPoint(Point stationPoint)
        {
            try
            {
                // With no picked direction, the instrument's current laser azimuth serves as the
                // reference.
                if (double.IsNaN(_instrHeightBeforeSelection))
                {
                    _instrHeightBeforeSelection =
                        ScanControl.GetCurrentLaserDirection().Item1.Az;
                }

                Setup currentSetup = ScanControl.GetCurrentSetup();
                // `zeroSightAz` is the reference direction's azimuth with the current setup's
                // orientation removed. `newOrientation` makes that direction read as
                // `TargetAzimuth`. Example: a reference of 120 and an orientation of 20 give 100;
                // a target of 0 then gives -100. No wrap into a range is applied here.
                double zeroSightAz = _instrHeightBeforeSelection - currentSetup.Orientation;
                double newOrientation = TargetAzimuth - zeroSightAz;

                double instrHeight = this.InstrumentHeight ?? 0;
                Setup newSetup = CurrentProject.AddQuickOrientationSetup(
                    Environment.SystemInfo.SerialNr,
                    Environment.SystemInfo.InstrumentType,
                    Environment.SystemInfo.FirmwareNr,
                    stationPoint,
                    CurrentEnvironmentalCorrection,
                    instrHeight,
                    newOrientation,
                    TargetAzimuth);

                // The new setup becomes current before it is stored, so later steps such as
                // `DoOnceAndCleanUp` see it through `GetCurrentSetup`.
                ScanControl.SetCurrentSetup(newSetup);
                ScanStore.Update(newSetup);

                if (IsInTraverse)
                {
                    // Same traverse branching as `DoOnceAndCleanUp`, except that there is no
                    // control-point check and the station's current coordinate is always used.
                    if (Configuration.TraverseMeasSequence == TraverseMeasSequence.BsDataFs)
                    {
                        CurrentTraverse.AddTraverseSetupWithoutForesight(newSetup.Id, newSetup.StationPoint.CurrentCoordinate);
                        ScanStore.Update(CurrentTraverse);
                        SinglePickFinished(true);
                    }
                    else
                    {
                        OnAddForesight(true);
                    }
                }
                else
                {
                    SinglePickFinished(true);
                }
            }
            catch (Exception e)
            {
                TraceException(e);
                throw;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool OnCanSet()
        {
            // Only the traverse method uses Set. For every other method this returns false and
            // leaves `StatusText` unchanged.
            if (SelectedMethod == PreSelectedSetup.Traverse)
            {
                StatusText = StationPoint == null
                    ? StringTable.Translate("Please specify a station!@StatusBar")
                    : null;
                // Both a connected sensor without error and a chosen station are required; the
                // status text only reports the missing station.
                return ScannerState.CheckFlagAndNoError(ScanControlState.SensorConnected) && StationPoint != null;
            }
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnConfig()
        {
            try
            {
                if (!OnCanConfig())
                {
                    return;
                }
                // No close callback, so returning from configuration changes nothing on this
                // screen.
                PanelStack.Push(new SetupConfigurationVM(Context), null);
            }
            catch (Exception e)
            {
                TraceException(e);
                throw;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool OnCanConfig()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnStationIdConfig()
        {
            // After the ID configuration closes, the defaults are refilled so the resection
            // station ID is regenerated with the possibly changed prefix.
            PanelStack.Push(new StationIdConfigVM(Context, false), FillWithInstrumentData);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FillWithInstrumentData()
        {
            switch (SelectedMethod)
            {
                case PreSelectedSetup.InstrumentResection:
                case PreSelectedSetup.AutoInstrumentResection:
                    // In a traverse the ID must be unique among `StationProject`'s points and uses
                    // the foresight prefix. Otherwise the store creates a unique name in the
                    // current project from the station prefix.
                    StationId = _isInTraverse
                        ? GetUniqueIdWithPrefix(Configuration.ForesightIdPrefix)
                        : ScanStore.CreateUniquePointName(CurrentProject.Id, Configuration.StationIdPrefix);
                        
                    // Written to the field directly, so no change notification is raised and no
                    // height lookup runs.
                    _stationPoint = null;
                    ToolBarNr = 2;
                    break;

                case PreSelectedSetup.Traverse:
                    ToolBarNr = 1;
                    GetInstrumentHeightOfLastSetup();
                    break;

                case PreSelectedSetup.SetAzimuth:
                    ToolBarNr = 0;
                    GetInstrumentHeightOfLastSetup();
                    break;

                case PreSelectedSetup.KnownBacksightsDefinition:
                    ToolBarNr = 0;
                    // Prefer the station of the latest target measurement. Fall back to the newest
                    // setup of the project only when that fails.
                    bool succeeded = SelectStationPointFromLastMeasurementHasSucceeded();
                    if (!succeeded)
                    {
                        GetInstrumentHeightOfLastSetup();
                    }
                    break;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SelectStationPointFromLastMeasurementHasSucceeded()
        {
            Setup currentSetup = ScanControl.GetCurrentSetup();

            // The results are enumerated as non-generic so that `OfType` keeps only target scan
            // results, whatever other result types exist. The newest one is chosen by start time.
            TargetScanResult lastTargetScanResult = ((IEnumerable)ScanStore.GetResults(currentSetup))
                .OfType<TargetScanResult>()
                .OrderByDescending(e => e.Begin)
                .FirstOrDefault();

            if (lastTargetScanResult == null)
            {
                return false;
            }

            // The target's name must match a point of `StationProject`. A target from another
            // project or with a new name gives false.
            var stationPoint = SelectableStationPoints.FirstOrDefault(e => e.Name == lastTargetScanResult.Name);
            if (stationPoint == null)
            {
                return false;
            }

            StationPoint = stationPoint;
            // Overrides any height the `StationPoint` setter just derived, using the target's own
            // height. This may be null, which forces manual entry.
            InstrumentHeight = GetInstrHeightFromTarget(lastTargetScanResult.Target);
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private double? GetInstrHeightFromTarget(Target target)
        {
            var templTarget =
                                Configuration.GetTargetTypes()
                                    .FirstOrDefault(e => e.Name == target.TypeName);
            if (templTarget == null)
            {
                // An unknown target type gives height 0, not null, so no manual entry is forced.
                return 0;
            }
            // A measured-class template with a default height larger than 0.0001 in magnitude
            // gives null, which `OnCanCont` treats as a missing height.
            if (templTarget.Class == TargetClass.Measured && Math.Abs(templTarget.DefaultHeight) > 0.0001)
            {
                return null;
            }

            return target.Height;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GetInstrumentHeightOfLastSetup()
        {
            // Picks the newest setup of the current project by time stamp.
            Setup setup =
                CurrentProject.Setups.OrderByDescending(e => e.TimeStamp).FirstOrDefault();
            if (setup != null)
            {
                // Setting the station may itself derive a height through the setter; the setup's
                // own height over point then replaces it.
                StationPoint = setup.StationPoint;
                InstrumentHeight = setup.HeightOverPoint;
            }
            else
            {
                // With no setups yet, the station is left unchanged and the height becomes 0.
                InstrumentHeight = 0;
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SinglePickFinished(PickVectorFromLiveImageViewModel pick)
        {
            try
            {
                if (pick.SelectedVector == null)
                    return;

                // Only the azimuth of the picked direction is kept; `OnSetStationPoint` combines
                // it with the current setup's orientation.
                _instrHeightBeforeSelection = pick.SelectedVector.Direction.Az;
            }
            catch (Exception e)
            {
                TraceException(e);
                throw;
            }
        }



        /// <summary>
        /// Levels the device, or if not requested continues out.
        /// </summary>
        /// <param name="onCont">Action to be done after leveling or skip.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LevelDeviceAndStartAction(Action onCont)
        {
            if (onCont == null)
            {
                return;
            }

            // With tilt compensation on, the action runs at once. Otherwise the user is asked to
            // re-level.
            if (!ScannerState.CheckFlag(ScanControlState.TiltCompensationOn))
            {
                // "Yes" repeats this check, so the question comes back until compensation is on or
                // the user answers "No". "No" proceeds without levelling.
                Action onYes = () => this.LevelDeviceAndStartAction(onCont);
                Action onNo = () => onCont();
                MessageBoxYesNo("Compensator is deactivated!",
                    "Please make sure the instrument is levelled accurately.\nDo you want to re-level now?",
                    onYes, onNo);
                return;
            }

            onCont();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetUniqueIdWithPrefix(string prefix)
        {
            // A blank prefix gives an empty ID, which `OnCanCont` then rejects with "Please enter
            // a station ID".
            if (prefix.Trim() == string.Empty)
            {
                return string.Empty;
            }
            // Uniqueness is checked against the names of `StationProject`'s non-deleted points
            // only.
            IEnumerable<string> existingIdsOfProject = SelectableStationPoints.Select(e => e.Name);
            return Naming.GenerateUniqueName(
                prefix, existingIdsOfProject);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnAddForesight(bool lastSaved)
        {
            var projects = Environment.ScanStore.GetProjects().OrderBy(e => e.Name).ToList();
            ForesightDefinitionVM fwdVM = new ForesightDefinitionVM(Context, projects);
            // Closing the foresight panel passes on the saved flag of the setup step, not any
            // result of the foresight panel.
            PanelStack.Push(fwdVM, () => SinglePickFinished(lastSaved));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SinglePickFinished(bool lastSaved)
        {
            try
            {
                // The flag is set before the pop, so whoever reacts to this panel closing can read
                // `SetupSaved`.
                SetupSaved = lastSaved;
                PanelStack.Pop();
            }
            catch (Exception e)
            {
                TraceException(e);
                throw;
            }
        }
    }
}
