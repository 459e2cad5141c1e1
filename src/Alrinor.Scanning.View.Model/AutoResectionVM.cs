/*
 * Runs an automatic resection. Each picked target scan with a measured center becomes a search
 * point, and the target searcher matches these points against the control points of the backsight
 * project. Each matched scan is renamed after its first matching control point and becomes a
 * backsight definition passed into a CalculateSetup activity. Target picking runs as a loop: the
 * picker collects targets and can prescan unfinished ones. It then reopens at the camera direction
 * last recorded through SetLastCamereaPosition, until the list is taken or picking is left. The
 * searcher object that matches points also issues temporary names for newly picked targets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public class AutoResectionVM : ResectionDefinitionVM, ICamOriTempName, ICamOriVM, SetupTargetListVM.IOnWork
    {
        /// <summary>
        /// Every trace message of this class goes through this source; verbose picking messages are
        /// only formatted when its switch allows them.
        /// </summary>
        private static readonly TraceSource Tracer = new TraceSource("AUTORESECTION");
        /// <summary>
        /// Built over ScanStore and also exposed as INewTempName, so matching and temporary naming
        /// share one object.
        /// </summary>
        private readonly ITargetSearcher _targetSearcher;
        private readonly HashSet<string> _missingTemporaryNames = new HashSet<string>();
        /// <summary>
        /// Set from outside through SetLastCamereaPosition and used only as the camera target when
        /// picking reopens after a prescan; while it is null the camera is not moved.
        /// </summary>
        private Direction _lastCamerePosition;

        public AutoResectionVM(IViewContext context, IEnumerable<ProjectInfo> projects, string stationName, double instrumentHeight)
            : base(context, projects, stationName, instrumentHeight, PreSelectedSetup.AutoInstrumentResection)
        {
            _targetSearcher = new TargetSearcher(ScanStore, true);
            LateBacksightDefinition = true;
            SelectedPoint = null;                        // do not fill the view with data if resection is selected            
        }

        /// <summary>
        /// See base class: hides all the name labels when a new backsight definition project is selected
        /// </summary>
        public override ProjectInfo BackSightProject
        {
            get { return base.BackSightProject; }
            set
            {
                // The labels are hidden before the base setter runs, so names shown for the
                // previous project's targets are cleared before the new project takes effect.
                DefinedTargetScans.HideAllNames(true);
                base.BackSightProject = value;
            }
        }

        /// <summary>
        /// Gets the setup calculation activity. This is the entrance to the pipeline that calculates the setup.
        /// It attaches any target found on the base project (anything usefull to do a resection) and exports
        /// it to the Activity, naming it after the control project name.
        /// It then takes the actual activity that allows to do the backsight definition and safes
        /// it along (so in the last step we can safe the setup too)
        /// </summary>
        /// <returns>The Setup calculation activity to use</returns>
        protected override CalculateSetup GetSetupCalculationActivity()
        {
            // Scans without a computed Center are left out, so numberOfPointToSearch counts only
            // scans that can actually be searched.
            var targetScans = (from o in DefinedTargetScans.AllScanned()
                               where (null != o.Center)
                               select o).ToArray();
            var pointsToSearch = (from o in targetScans 
                                  select ConvertTargetScanResultToPointToFind(o)).ToArray();
            int numberOfPointToSearch = pointsToSearch.Count();
            // Each match pairs a TemporaryPoint with a list of candidate ControlPoints, and that
            // list may be empty.
            var result = _targetSearcher.FindCorrespondingTargets(pointsToSearch);


            var found = result.Matches.ToArray();

            Tracer.TraceInformation("GetSetupCalculationActivity: Using control project: {0} with {1} Traverse", BackSightProject.Name, BackSightProject.NumberOfControlPoints);

            // Builds one trace line in the form "T1: CP3,CP7,; T2: ; ", giving each temporary name
            // followed by all of its candidate control point names.
            var sb = new StringBuilder();
            foreach (var o in found)
            {
                sb.Append(o.TemporaryPoint.TmpName);
                sb.Append(": ");
                foreach (var matchPoint in o.ControlPoints)
                {
                    sb.Append(matchPoint.Name);
                    sb.Append(",");
                }
                sb.Append("; ");
            }
            Tracer.TraceInformation("GetSetupCalculationActivity: matching control points: {0}", sb);


            // Matches with no candidates still count here, so this warning only catches points
            // that got no match entry at all; empty matches are counted separately below.
            if (numberOfPointToSearch != found.Count())
            {
                Tracer.TraceEvent(TraceEventType.Warning, 0, "Could not find matches for all points");
            }
            // Only matches with at least one candidate count; for example, three matches with
            // candidate lists of sizes 2, 0 and 1 give foundCount 2. The trace prints the searched
            // count first and the found count second.
            var foundCount = found.Count(e => e.ControlPoints.Count >= 1);
            Tracer.TraceInformation("GetSetupCalculationActivity: Matches found {0}/{1}", numberOfPointToSearch, foundCount);

            // A 4-parameter resection needs at least 2 matched targets and a 6-parameter resection
            // needs at least 3. With fewer, names are hidden, an error box is shown and null is
            // returned so no setup is computed; any other method throws.
            switch (ToUseOnExecute)
            {
                case SetupMethod.Resection:
                    if (foundCount < 2)
                    {
                        DefinedTargetScans.HideAllNames(true);
                        MessageBoxVM.ShowOk("Error",
                            StringTable.Translate("Not enough control points found to compute a 4 Parameter Resection\nCheck selected Control point Project and the list of picked targets."), 
                            Context, PanelStack, null, MessageBoxImage.Error);

                        Tracer.TraceEvent(TraceEventType.Error, 0, "Not enough targets found!");
                        return null;
                    }
                    break;

                case SetupMethod.Resection6Parameter:
                    if (foundCount < 3)
                    {
                        DefinedTargetScans.HideAllNames(true);
                        MessageBoxVM.ShowOk("Error",
                            StringTable.Translate("Not enough control points found to compute a 6 Parameter Resection\nCheck selected Control point Project and the list of picked targets."), 
                            Context, PanelStack, null, MessageBoxImage.Error);

                        Tracer.TraceEvent(TraceEventType.Error, 0, "Not enough targets found!");
                        return null;
                    }
                    break;

                default:
                    Tracer.TraceEvent(TraceEventType.Critical, 0, "GetSetupCalculationActivity: Setup method {0} used in AutoResection!", ToUseOnExecute);
                    throw new ArgumentOutOfRangeException();
            }

            DefinedTargetScans.BackToHidden();

            // so a match per backsight target definition is available
            var allBacksights = new List<BacksightDefinition>();

            // Matches without candidates are skipped, and for the rest only the first candidate is
            // used, even when several control points matched.
            foreach (var match in found)
            {
                var tmpTargetScanId = match.TemporaryPoint.ResultId;
                if (match.ControlPoints.Count < 1)
                    continue;
                var findMatch = match.ControlPoints.First();

                // Maps the control point into the current project, so the backsight definition
                // refers to a point belonging to that project.
                var foundControlPoint = GetPointFromCurrentProject(findMatch.Point);
                var controlPointName = foundControlPoint.Name;

                var backSight = DefinedTargetScans.TargetScanResult(tmpTargetScanId);

                var backsightActivityId = backSight.ActivityId;

                // The scan result, its target and the list entry all receive the control point
                // name, so the scan store, the view list and the backsight definition agree.
                backSight.Name = controlPointName;
                backSight.Target.Id = controlPointName;
                DefinedTargetScans.SetFoundData(tmpTargetScanId, backSight, controlPointName);

                var bks = SetupDefinitonVM.AddBacksightDefinitions(foundControlPoint, backsightActivityId);

                allBacksights.Add(bks);

                var target = DefinedTargetScans.Single(e => e.ScannedId == tmpTargetScanId);
                target.Value.Target.Id = controlPointName;

                // Persists the renamed scan and the control point, which may be a newly created
                // copy from GetPointFromCurrentProject.
                ScanStore.Update(backSight);
                ScanStore.Update(foundControlPoint);
            }

            // PreTargetScan receives every scanned item, including those that had no center or no
            // match.
            var calculateSetup = new CalculateSetup(ToUseOnExecute, allBacksights)
            {
                PreTargetScan = DefinedTargetScans.AllScanned().ToArray()
            };

            return calculateSetup;
        }

        /// <summary>
        /// Returns a point with the same name and coordinates in the current project, or e itself
        /// if it already belongs there. If a same-named point differs by more than 1e-05 on any
        /// axis, suffixed names are tried until a free name gives a new RawData point, which is not
        /// stored here, or a coincident point is found. For example, CP5 clashes and CP5_01 is
        /// absent, so a new CP5_01 is returned.
        /// </summary>
        private Point GetPointFromCurrentProject(Point e)
        {
            if (e == null)
                return null;
            var nextToGo = CurrentProject.Id;
            if (nextToGo == e.ProjectId)
                return e;
            var checkList = ScanStore.GetPoints(nextToGo);
            var name = e.Name;
            var i = 1;
            while (true)
            {
                var point = checkList.SingleOrDefault(pt => pt.Name == name);
                if (point == null)
                {
                    var newPoint = new Point(name, nextToGo, CoordinateType.RawData, e.Easting, e.Northing, e.Height);
                    return newPoint;
                }
                var vectorDiff = e.CurrentCoordinate - point.CurrentCoordinate;
                if (Math.Abs(vectorDiff.X) <= 1e-05 && Math.Abs(vectorDiff.Y) <= 1e-05 && Math.Abs(vectorDiff.Z) <= 1e-05)
                    return point;
                // The "00" format pads the counter: i = 1 gives "_01", and i = 123 gives "_123".
                name = string.Format("{0}_{1:00}", e.Name, i);
                // Gives up with an exception after more than 100000 renaming attempts instead of
                // looping forever.
                if (i > 100000)
                {
                    throw new InvalidOperationException("Stack Overflow");
                }
                ++i;
            }
        }

        /// <summary>
        /// Targets can be picked only while no command is executing.
        /// </summary>
        public override Boolean OnCanPickTarget()
        {
            return !IsExecutingCommand;
        }

        protected override ITargetScanView MakeTargetScanViewItem(BacksightTargetItem ts)
        {
            return new TargetScanView(ts, this, "----");
        }

        /// <summary>
        /// The given point is ignored; the interactive picker starts with no earlier list and no
        /// camera move.
        /// </summary>
        protected override void PickTargetFromPoint(Point pt)
        {

            TargetPickTargetWrapper();
        }

        protected  override void PickTargetFromLaser(Point point)
        {
            Tuple<Direction, Face> currentLaserDirection = ScanControl.GetCurrentLaserDirection();
            // The current laser direction is used to find a center from an earlier scan; if none
            // is found, nothing is added.
            var earlierScannedPoint = GetGuessCenterFromPickedDirection(currentLaserDirection.Item1);
            var tmpName = GetINewTempName.GetNewTempName();
            if (earlierScannedPoint == null)
            {
                return;
            }

            var target = new Target(tmpName, TargetType.Name, TargetType.FitType, TargetType.Diameter, TargetHeight, TargetType.TargetOffset);

            // Both faces are scanned when the configuration asks for two-face setups; otherwise
            // only Face1 is scanned.
            var ts = new TargetScan(target, Configuration.SetupTwoFaces ? Face.Both : Face.Face1, earlierScannedPoint,CurrentEnvironmentalCorrection);

            var backsightTargetItem = new BacksightTargetItem(Configuration, ts, null, true);

            DefinedTargetScans.Add(backsightTargetItem);
        }

        public void SetLastCamereaPosition(Direction camDir)
        {
            _lastCamerePosition = camDir;
        }

        /// <summary>
        /// Starts the picker, optionally handing it an earlier list to continue. The camera move to
        /// moveTo in Face1 is issued only after picking has begun, and the finish callback runs
        /// when the picker closes.
        /// </summary>
        private void TargetPickTargetWrapper(BacksightTargetItems result = null, Direction moveTo = null)
        {
            var targetPicker = new TmpNameClass(this, this, result);
            targetPicker.TargetPickingBegin(TargetType, TargetHeight, () => TargetPickTargetWrapper_finished(targetPicker));
            if (null != moveTo)
            {
                ScanControl.MoveCamera(moveTo, Face.Face1);
            }
        }

        private void TargetPickTargetWrapper_finished(TmpNameClass tpt)
        {
            // ReturnScan prescans the entries that have no result, then restarts the picker with
            // the same list at the last camera position. ReturnTakeList copies every picked entry
            // into DefinedTargetScans, JustReturn adds nothing, and NonDef or any other value
            // throws.
            switch (tpt.Return)
            {
                case ERetVal.ReturnScan:
                    PreScanTarget(tpt.DefinedTargetScans.Where(e => e.Result == null), () => TargetPickTargetWrapper(tpt.DefinedTargetScans, _lastCamerePosition));
                    break;
                case ERetVal.ReturnTakeList:
                    foreach (var item in tpt.DefinedTargetScans)
                    {
                        if (Tracer.Switch.ShouldTrace(TraceEventType.Verbose))
                        {
                            Tracer.TraceEvent(TraceEventType.Verbose, 0, "Picked target: Az: {0}, El: {1}, height: {2}, offset: {3}, typeName: {4}", item.Value.GuessCenter.Direction.Az, item.Value.GuessCenter.Direction.El, item.Target.Height, item.Target.Offset, item.Target.TypeName);
                        }
                        DefinedTargetScans.Add(item);
                    }
                    break;
                case ERetVal.JustReturn:
                    break;
                case ERetVal.NonDef:
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #region Implementation of ICamOriVM

        /// <summary>
        /// The camera and white balance values are passed straight through from
        /// DefaultScanParameters.
        /// </summary>
        public CameraSetting CameraSettingInt
        {
            get { return DefaultScanParameters.CameraSettingInternal; }
        }

        public CameraSetting CameraSettingExt
        {
            get { return DefaultScanParameters.CameraSettingExternal; }
        }

        public ImageWhiteBalance ImageWhiteBalance
        {
            get { return DefaultScanParameters.ImageWhiteBalance; }
        }

        /// <summary>
        /// Returns this object, since it implements ICamOriVM itself.
        /// </summary>
        public ICamOriVM GetICamOriVm
        {
            get { return this; }
        }

        #endregion

        #region Implementation of ICamOriTempName

        /// <summary>
        /// The searcher that matches targets also issues the temporary names, so both draw on one
        /// source.
        /// </summary>
        public INewTempName GetINewTempName
        {
            get { return _targetSearcher; }
        }

        #endregion

        /// <summary>
        /// Handles the already made Target scan list.
        /// </summary>
        /// <param name="item">The item of the scan that has the target name.</param>
        /// <param name="targetSelected">The target selected as obtained from OnCanEditGetTargetScan</param>
        protected override void OnSaveItem(IEditItem item, BacksightTargetItem targetSelected)
        {
            base.OnSaveItem(item, targetSelected);
            // After the base save, the target's name label is hidden.
            targetSelected.HideName = true;
        }


        /// <summary>
        /// Tells the interface what can be changed.   see <see cref="IEditAllow" /> for what is configurable
        /// </summary>
        /// <param name="targetScan">The target scan</param>
        /// <returns>
        /// The Iterface for changing the target
        /// </returns>
        public override IEditAllow CanEdit(BacksightTargetItem targetScan)
        {
            // Names are assigned from the matched control points in GetSetupCalculationActivity,
            // so name editing is turned off.
            return new ResectionEditAllow { NameEdit = false };
        }

        private PointToFind ConvertTargetScanResultToPointToFind(TargetScanResult e)
        {
            var v0 = e.MeasuredCenter;
            // For an upside-down scan, azimuth and elevation are negated before the
            // polar-to-Cartesian conversion.
            var v1 = e.UpsideDown ? Vector.FromAzElDist(-v0.Direction.Az, -v0.Direction.El, v0.Distance) : Vector.FromAzElDist(v0.Direction.Az, v0.Direction.El, v0.Distance);
            var targetScan = e.Target;
            // Z is reduced by the target's TotalHeight; for example, a center Z of 1.50 with a
            // TotalHeight of 0.20 gives 1.30. ResultId keeps the scan result Id, so
            // GetSetupCalculationActivity can find the scan again after matching.
            var searchResult = new PointToFind
            {
                CoordsVector = new Vector3D(v1.X, v1.Y, v1.Z - targetScan.TotalHeight),
                ControlProjectId = BackSightProject.Id,
                TmpName = targetScan.Id,
                ResultId = e.Id
            };
            return searchResult;
        }
    }
}
