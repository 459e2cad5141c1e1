/*
 * Sets up a check-backsight station that reuses the scanner's current setup. The constructor reads
 * that setup and the current project's info, then preselects the first backsight point.
 * OnExecuteSetup records a pick of the selected point and adds a standard setup to the current
 * project. That setup copies OldSetup's station point, height, orientation, Omega and Phi, takes
 * this instrument's serial, type and firmware, and becomes the current setup. OnCanExecuteSetup
 * gates this on a chosen point, a valid distance and the scanner state. CalculateDistanceToTarget
 * gives a single target scan a guess center derived from the selected point.
 */
using System;
using System.Collections.Generic;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ComponentModel.Composition;
using System.Linq;

namespace Alrinor.Scanning.View.Model
{
    public class CheckBacksightDefinitionVM : BacksightDefinitionVMBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override SetupResultVM GetResultVM(IViewContext context)
        {
            return new CheckBacksightResultVM(context);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckBacksightDefinitionVM(IViewContext context)
            : base(context)
        {
            var actualSetup = ScanControl.GetCurrentSetup();
            // Construction stops here without a current setup, before Init or any other base state
            // is filled.
            if (actualSetup == null)
                throw new ArgumentNullException("actualSetup");

            // A one-element array holding only the current project's info; Init receives it as the
            // project list and its only entry becomes BackSightProject.
            var proj = new[] { ScanStore.GetProjectInfo(CurrentProject.Id) };
            Init(HlpSet.Trans(SetupMethod.CheckBacksight), proj, actualSetup.StationPoint, actualSetup.HeightOverPoint);
            BackSightProject = proj[0];
            // The first backsight point, or null when there is none; a null point keeps
            // OnCanExecuteSetup false.
            SelectedPoint = BacksightPoints.FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init(PreSelectedSetup method, IEnumerable<ProjectInfo> projects, Point stationPoint, double instrumentHeight)
        {
            base.Init(method, projects, stationPoint, instrumentHeight);
            // Prefers the listed project whose id matches the current project and falls back to
            // the first listed one; both give null when Projects is empty.
            BackSightProject = Projects.FirstOrDefault(e => e.Id == CurrentProject.Id) ?? Projects.FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnExecuteSetup()
        {
            if (!OnCanExecuteSetup()) return;

            // The selected point is reported as picked, with a zero vector and false, before the
            // new setup is created from OldSetup.
            OnTargetPickedCompleted(SelectedPoint.Name, SelectedPoint, Vector.FromXYZ(0, 0, 0), false);
            CurrentSetup = CurrentProject.AddStdSetup(OldSetup.StationPoint, Environment.SystemInfo.SerialNr,
                                                   Environment.SystemInfo.InstrumentType, Environment.SystemInfo.FirmwareNr,
                                                   null, OldSetup.HeightOverPoint, OldSetup.Orientation, OldSetup.Omega, OldSetup.Phi);

            ScanControl.SetCurrentSetup(CurrentSetup);

            base.OnExecuteSetup();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool OnCanExecuteSetup()
        {
            if (SelectedPoint == null) { return false; }
            if (!ValidDistance) { return false; }
            // PositionI and SensorReady are combined into one flag value and checked together
            // through CheckFlagAndNoError.
            return ScannerState.CheckFlagAndNoError(ScanControlState.PositionI|ScanControlState.SensorReady);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void CalculateDistanceToTarget(IEnumerable<TargetScan> targetScans)
        {
            var scans = targetScans as TargetScan[] ?? targetScans.ToArray();
            // Only exactly one scan gets a guess center; zero or several scans leave everything
            // untouched.
            if (targetScans == null || scans.Count() != 1) { return; }
            var ts = scans[0];
            var c = CalculateGuessCenterFromPoint(SelectedPoint, OldSetup.StationPoint, TargetHeight, OldSetup.HeightOverPoint);
            // A null center leaves any existing GuessCenter on the scan in place.
            if (c != null)
            {
                ts.GuessCenter = c;
            }
        }
    }
}
