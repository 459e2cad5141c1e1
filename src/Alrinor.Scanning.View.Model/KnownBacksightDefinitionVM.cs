/*
 * View model for defining a backsight on a known point during station setup or a traverse. Each
 * constructor runs Init, then picks a backsight point and heights, and only then creates a new
 * KnownBacksight setup on the current project and makes it the scan control's current setup. Edits
 * from the target-definition dialog are merged into DefinedTargetScans. Guessed target centers get
 * their distance recomputed from known point coordinates while keeping their scanned direction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Model;

namespace Alrinor.Scanning.View.Model
{
  public class KnownBacksightDefinitionVM : BacksightDefinitionVMBase
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override SetupResultVM GetResultVM(IViewContext context)
    {
      return new KnownBacksightResultVM(context);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public KnownBacksightDefinitionVM(IContextProvider vmb, IEnumerable<ProjectInfo> projects, Point stationPoint, double instrumentHeight)
      : base(vmb.Context)
    {
      this.ValidDistance = true;
      // Init picks BackSightProject from the given projects; when the caller is a station-setup
      // view model, that choice is replaced by its station project.
      this.Init(HlpSet.Trans(SetupMethod.KnownBacksight), projects, stationPoint, instrumentHeight);
      StationSetupVM stationSetupVm = vmb as StationSetupVM;
      if (stationSetupVm != null)
        this.BackSightProject = stationSetupVm.StationProject;
      // The newest setup by timestamp is used; if its station differs from the new station, that
      // previous station is preselected as the backsight point.
      Setup setup = this.CurrentProject.Setups.OrderByDescending<Setup, DateTime>(e => e.TimeStamp).FirstOrDefault<Setup>();
      if (setup != null)
      {
        Point stationPoint1 = setup.StationPoint;
        if (stationPoint1.Name != stationPoint.Name)
        {
          this.SelectedPoint = stationPoint1;
          // A single-definition target type whose default height exceeds 0.0001 in magnitude
          // supplies the height; a default of 0.0 falls back to the height over point stored in
          // the previous setup.
          bool flag = this.TargetTypeH.Class == TargetClass.SingleDef && Math.Abs(this.TargetTypeH.DefaultHeight) > 0.0001;
          this.TargetHeight = flag ? this.TargetTypeH.DefaultHeight : setup.HeightOverPoint;
        }
      }
      // The setup is created only after the heights are settled, so it takes the current
      // instrument height; the last three numeric arguments are zero.
      this.CurrentSetup = this.CurrentProject.AddSetup(SetupMethod.KnownBacksight, this.StationPoint, this.Environment.SystemInfo.SerialNr, this.Environment.SystemInfo.InstrumentType, this.Environment.SystemInfo.FirmwareNr, (GpsPosition) null, this.InstrumentHeightValue, 0.0, 0.0, 0.0);
      this.ScanControl.SetCurrentSetup(this.CurrentSetup);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public KnownBacksightDefinitionVM(IContextProvider vmb, Point stationPoint, Point backsightPoint)
      : base(vmb.Context)
    {
      this.ValidDistance = true;
      this.StationPoint = stationPoint;
      TraverseBeginVM traverseBeginVm = vmb as TraverseBeginVM;
      // With a traverse-begin caller, Init receives only this one project.
      if (traverseBeginVm != null)
        this.BackSightProject = traverseBeginVm.CurrentProjectInfo;
      this.Init(HlpSet.Trans(SetupMethod.KnownBacksight), (IEnumerable<ProjectInfo>) new ProjectInfo[1]
      {
        this.BackSightProject
      }, stationPoint, 0.0);
      this.SelectedPoint = backsightPoint;
      // This runs only when the traverse already has entries. A single-definition type with a
      // nonzero default height leaves the instrument height null and uses its default for the
      // target. Otherwise both heights come from values stored in the configuration.
      if (this.IsKnownBacksightId)
      {
        bool flag = this.TargetTypeH.Class == TargetClass.SingleDef && Math.Abs(this.TargetTypeH.DefaultHeight) > 0.0001;
        this.InstrumentHeight = flag ? new double?() : new double?(Configuration.TraverseLastTargetHeight);
        this.TargetHeight = flag ? this.TargetTypeH.DefaultHeight : Configuration.TraverseLastInstrumentHeight;
      }
      this.CurrentSetup = this.CurrentProject.AddSetup(SetupMethod.KnownBacksight, this.StationPoint, this.Environment.SystemInfo.SerialNr, this.Environment.SystemInfo.InstrumentType, this.Environment.SystemInfo.FirmwareNr, (GpsPosition) null, this.InstrumentHeightValue, 0.0, 0.0, 0.0);
      this.ScanControl.SetCurrentSetup(this.CurrentSetup);
    }

    public bool IsKnownBacksightId
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // True only inside a traverse that is not empty; outside a traverse it is always false.
        if (this.IsInTraverse)
          return !this.CurrentTraverse.IsEmpty;
        return false;
      }
    }

    public bool UnknownBacksightId
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return !this.IsKnownBacksightId;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool OnCanExecuteSetup()
    {
      // Setup needs at least one defined target scan and a scanner that is idle with no error.
      if (this.DefinedTargetScans.Count == 0)
        return false;
      return this.ScannerState.CheckFlagAndNoError(ScanControlState.Idle);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool OnCanPickTarget()
    {
      // Picking is blocked while the distance is invalid; both constructors start with it valid.
      if (!this.ValidDistance)
        return false;
      return base.OnCanPickTarget();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnEditTargetScanCompleted(EditTargetDefinitionVM vm)
    {
      // The dialog's Items and DefinedTargetScans are matched by index. A changed scan with no
      // existing item is added with no control point. An existing item is replaced by one built
      // from the edited scan that keeps the old control point and HideName flag.
      for (int index = 0; index < vm.Items.Count; ++index)
      {
        if (vm.Items[index].Changed)
        {
          TargetScan definedTargetScan = vm.DefinedTargetScans[index];
          BacksightTargetItem singelScan = this.DefinedTargetScans.GetSingelScan(definedTargetScan);
          if (singelScan == null)
          {
            this.DefinedTargetScans.SetNewTargetScans(new BacksightTargetItem[1]
            {
              new BacksightTargetItem(this.Configuration, definedTargetScan, (Point) null, true)
            });
          }
          else
          {
            this.DefinedTargetScans.Remove(singelScan);
            this.DefinedTargetScans.Add(new BacksightTargetItem(this.Configuration, definedTargetScan, singelScan.ControlPoint, singelScan.HideName));
          }
        }
      }
      // Afterwards, the target type and height are refreshed from the item named like the selected
      // point; an unmatched type name leaves TargetTypeH at its default value.
      BacksightTargetItem selectedItem = ((IEnumerable<BacksightTargetItem>) this.DefinedTargetScans).FirstOrDefault<BacksightTargetItem>(e => e.Name == this.SelectedPoint.Name);
      if (selectedItem != null)
      {
        this.TargetTypeH = this.TargetTypeList.FirstOrDefault<TargetTypeH>(e => e.Name == selectedItem.Value.Target.TypeName);
        this.TargetHeight = selectedItem.Value.Target.Height;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Init(PreSelectedSetup method, IEnumerable<ProjectInfo> projects, Point stationPoint, double instrumentHeight)
    {
      // The title is chosen by whether the traverse already has entries.
      this.Title = this.IsKnownBacksightId ? StringTable.Translate("Define Backsight@TitleBar") : StringTable.Translate("Define Backsight: Known Backsight@TitleBar");
      base.Init(method, projects, stationPoint, instrumentHeight);
      // Prefer the project whose Id equals the current project's, else the first project, else
      // null when the list is empty.
      this.BackSightProject = this.Projects.FirstOrDefault<ProjectInfo>((Func<ProjectInfo, bool>) (e => e.Id == this.CurrentProject.Id)) ?? this.Projects.FirstOrDefault<ProjectInfo>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnExecuteSetup()
    {
      // A changed target height is applied to the scanned target before setup runs. Inside a
      // traverse it is also saved as the last target height, which the traverse constructor reads
      // back. The flag is then cleared so the change is applied once.
      if (this.TargetHeightChanged)
      {
        this.RefreshScannedTarget(this.SelectedTarget.Target.Id);
        if (this.IsInTraverse)
        {
          this.Configuration.TraverseLastTargetHeight = this.TargetHeight;
          this.Context.SaveConfiguration();
        }
        this.TargetHeightChanged = false;
      }
      base.OnExecuteSetup();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void CalculateDistanceToTarget(IEnumerable<TargetScan> targetScans)
    {
      // The sequence is materialized once so it is not enumerated twice; an empty input changes
      // nothing.
      TargetScan[] array = targetScans as TargetScan[] ?? Enumerable.ToArray<TargetScan>(targetScans);
      if (targetScans == null || !array.Any<TargetScan>())
        return;
      foreach (TargetScan targetScan in array)
      {
        // Each scan's target Id is matched by name to a backsight point. The distance to that
        // point, computed with the target and instrument heights, replaces the guess center's
        // distance while its direction is kept. A null result leaves the scan unchanged.
        Point stationPoint1 = this.BacksightPoints.FirstOrDefault<Point>(e => e.Name == targetScan.Target.Id);
        Vector distanceAndDirection = this.CalculateGuessCenterFromPoint(stationPoint1, this.StationPoint, targetScan.Target.Height, this.InstrumentHeightValue);
        if ((object) distanceAndDirection == null)
          continue;
        double distance = distanceAndDirection.Distance;
        Direction direction = targetScan.GuessCenter.Direction;
        targetScan.GuessCenter = Vector.FromDirDist(direction, distance);
      }
    }
  }
}
