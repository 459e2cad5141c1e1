/*
 * A view model for defining camera target scans from a live image, plus a menu item that builds
 * view models from composition parts. A target's guess direction comes from one of three places:
 * the image centre, a picked pixel, or a fence rectangle. The fence path first runs a quick range
 * scan, and the user then picks a vector from the result. Every path ends in
 * AddTargetToList(Vector), which appends a TargetScanEx to DefinedTargetScans, saves the
 * configuration and, in its finally block, leaves picking or fence mode.
 */
namespace Alrinor.Scanning.View.Model
{
  using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel.Composition.Primitives;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.Windows;
  using Alrinor.Scanning.Data;
  using Alrinor.Scanning.Measurement;
  using Vector = Alrinor.Scanning.Vector;
  using Point = System.Windows.Point;
  public class CamOriTargetPickingVM : LiveImageVM
  {
    private double _targetHeight;
    private ObservableCollection<string> _pointNames;
    private readonly ScanParameter _scanParameter;
    private bool _return;
    private bool _allowPickByFence;
    /// <summary>
    /// Set only by OnAddTargetToList. After a fence pick the camera is moved back to this direction
    /// and face, or to direction 0 on Face1 while it is still null.
    /// </summary>
    private Tuple<Direction, Face> _refScanLocation;
    private readonly ICamOriTempName _getViewConfEnv;
    private IList<TargetScanEx> _definedTargetScans;
    private IList<RangeScanResult> _rangeScanResults;
    /// <summary>
    /// The field initializer bypasses the TargetType setter, so TargetHeight stays 0 until
    /// TargetType is assigned through the property.
    /// </summary>
    private TargetType _targetType = TargetType.BlackWhite;
    private Setup _currentSetup;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public CamOriTargetPickingVM(ICamOriTempName getViewConfEnv, ScanParameter scanParameter, Setup currentSetup, IList<RangeScanResult> rangeScanResults = null, IEnumerable<TargetScanEx> definedTargetScans = null, ImageViewerSettings viewerSettings = null)
      : base(getViewConfEnv.GetICamOriVm.Context, getViewConfEnv.GetICamOriVm.CameraSettingInt, getViewConfEnv.GetICamOriVm.ImageWhiteBalance, viewerSettings)
    {
      _getViewConfEnv = getViewConfEnv;
      _scanParameter = scanParameter;

      AllowPickByFence = ViewerSettings.AllowPickByFence;
      // Return stays true unless OnStartScan gets past its guard.
      Return = true;

      if (QualityCalulationsFactory.GetScanSettingsFamily(Environment.ScannerType) != ScanSettingsFamily.Family1)
      {
        _targetType = TargetType.BWTarget4Inch;
      }

      CurrentSetup = currentSetup;
      // The caller's list, when given, is used as is, so each fence scan result is added to that
      // same list; defined scans are copied instead.
      RangeScanResults = rangeScanResults ?? new List<RangeScanResult>();
      DefinedTargetScans = definedTargetScans != null ? new List<TargetScanEx>(definedTargetScans) : new List<TargetScanEx>();

      var pointNames =
        from point in ScanStore.GetPoints(CurrentSetup.ProjectId)
        select point.Name;
      var scanNames =
        from result in ScanStore.GetResults(CurrentSetup.ProjectId, CurrentSetup.Id).OfType<TargetScanResult>()
        select result.Name;
      // Union already drops repeated names. For example, points {B, A} and scans {A, C} give A, B,
      // C.
      var allNames =
        (from name in pointNames.Union(scanNames)
         orderby name
         select name).Distinct();

      PointNames = new ObservableCollection<string>(allNames);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool OnCanAddTargetToList()
    {
      // Each branch checks the value that the matching branch of AddTargetToList dereferences:
      // PickedPoint, FenceWindow or LiveImage.
      if (PickTargetMode)
      {
        return PickedPoint != null;
      }
      else if (FenceMode)
      {
        return FenceWindow != null;
      }
      return LiveImage != null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnAddTargetToList()
    {
      if (!OnCanAddTargetToList())
      {
        return;
      }

      // Captured before adding so the finally block in AddTargetToList(Vector) can return the
      // camera here after a fence pick. OnDoubleClick does not update it.
      _refScanLocation = this.ScanControl.GetCurrentCameraDirection();
      AddTargetToList();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnDoubleClick(Point info)
    {
      // Adds straight from the clicked pixel without the OnCanAddTargetToList check, so LiveImage
      // must be set.
      PickedPoint = info;
      AddTargetToList2();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual bool OnCanShowList()
    {
      return DefinedTargetScans.Count > 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void OnShowList()
    {
      if (!OnCanShowList())
      {
        return;
      }

      // The list panel edits a copy. The Push callback writes the copy back to DefinedTargetScans
      // and raises NoOfTargets.
      var definedTargetScans = new ObservableCollection<TargetScanEx>(DefinedTargetScans);
      var viewModel = new CamOriTargetListVM(Context, definedTargetScans);

      PanelStack.Push(viewModel, () => { DefinedTargetScans = new List<TargetScanEx>(definedTargetScans); OnPropertyChanged("NoOfTargets"); });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual bool OnCanStartScan()
    {
      return DefinedTargetScans.Count > 0 || OnCanAddTargetToList();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void OnStartScan()
    {
      if (!OnCanStartScan())
      {
        return;
      }

      // With nothing defined yet, the current pick or image centre is added before the panel is
      // popped.
      if (DefinedTargetScans.Count == 0)
      {
        AddTargetToList();
      }
      Return = false;
      PanelStack.Pop();
    }

    public bool Return { [MethodImpl(MethodImplOptions.NoInlining)] get { return _return; } [MethodImpl(MethodImplOptions.NoInlining)] private set { _return = value; } }
    public bool AllowPickByFence { [MethodImpl(MethodImplOptions.NoInlining)] get { return _allowPickByFence; } [MethodImpl(MethodImplOptions.NoInlining)] private set { _allowPickByFence = value; } }
    public IList<TargetScanEx> DefinedTargetScans { [MethodImpl(MethodImplOptions.NoInlining)] get { return _definedTargetScans; } [MethodImpl(MethodImplOptions.NoInlining)] private set { _definedTargetScans = value; } }
    public IList<RangeScanResult> RangeScanResults { [MethodImpl(MethodImplOptions.NoInlining)] get { return _rangeScanResults; } [MethodImpl(MethodImplOptions.NoInlining)] private set { _rangeScanResults = value; } }
    public ObservableCollection<string> PointNames { [MethodImpl(MethodImplOptions.NoInlining)] get { return _pointNames; } [MethodImpl(MethodImplOptions.NoInlining)] private set { if (value != _pointNames) { _pointNames = value; OnPropertyChanged("PointNames"); } } }
    public Setup CurrentSetup { [MethodImpl(MethodImplOptions.NoInlining)] get { return _currentSetup; } [MethodImpl(MethodImplOptions.NoInlining)] private set { _currentSetup = value; } }
    public double TargetHeight { [MethodImpl(MethodImplOptions.NoInlining)] get { return _targetHeight; } [MethodImpl(MethodImplOptions.NoInlining)] set { if (_targetHeight != value) { _targetHeight = value; OnPropertyChanged("TargetHeight"); } } }
    /// <summary>
    /// The height is editable when the type has no default height (0) or is a fence target.
    /// </summary>
    public bool CanChangeTargetHeight { [MethodImpl(MethodImplOptions.NoInlining)] get { return TargetType.DefaultHeight == 0 || TargetType.Class == TargetClass.FenceTarget; } }
    /// <summary>
    /// Changing the type also raises CanChangeTargetHeight and resets TargetHeight to the new
    /// type's default height, replacing any height the user entered.
    /// </summary>
    public TargetType TargetType { [MethodImpl(MethodImplOptions.NoInlining)] get { return _targetType; } [MethodImpl(MethodImplOptions.NoInlining)] set { if (_targetType != value) { _targetType = value; OnPropertyChanged("TargetType"); OnPropertyChanged("CanChangeTargetHeight"); if (_targetType != null) { TargetHeight = _targetType.DefaultHeight; } } } }
    /// <summary>
    /// Derived from the list and not stored, so code that changes the list raises NoOfTargets
    /// itself.
    /// </summary>
    public int NoOfTargets { [MethodImpl(MethodImplOptions.NoInlining)] get { return DefinedTargetScans.Count; } }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddTargetToList()
    {
      if (PickTargetMode)
      {
        AddTargetToList2();
        return;
      }

      if (FenceMode)
      {
        // Fence and pick coordinates are passed in the same units as the image centre (0.5, 0.5),
        // and the two corners become an azimuth/elevation window.
        var rect = FenceWindow.Value;
        var tl = this.ScanControl.PixelToLaserDirection(LiveImage.Center, LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom, rect.Left, rect.Top);
        var br = this.ScanControl.PixelToLaserDirection(LiveImage.Center, LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom, rect.Right, rect.Bottom);
        var fence = HxWindow.FromLTRB(tl.Az, tl.El, br.Az, br.El);
        var fovinn = Math.Min(fence.DeltaAz, fence.DeltaEl);
        // The range at which 0.3 m spans the smaller fence angle, with a floor of 10 m. For
        // example, fovinn = 0.01 gives 0.3 / (2 · tan 0.005) ≈ 30 m, while fovinn = 0.1 gives
        // about 3 m and is raised to 10.
        var range = Math.Max(10.0, 0.3 / (2.0 * Math.Tan(fovinn / 2.0)));
        var scantype = Environment.ScannerType;
        var calc = QualityCalulationsFactory.Create(scantype);
        var idealResolution = 0.0125;
        // A 0.0125 m spacing at that range is reprojected to a 10 m reference, then snapped to the
        // nearest entry the scanner's resolution table supports.
        var fenceresolution = new AngularResolution(Distance.FromMeters(idealResolution), Distance.FromMeters(range)).ReprojectDistance(Distance.FromMeters(10.0));
        var idx = calc.GetResolutionIdx(fenceresolution.DistanceStep.Meters);
        var supportedResolution = new AngularResolution(Distance.FromMeters(calc.SupportedResolutionsTable[idx]), Distance.FromMeters(10.0));
        var scanActivity = new RangeScan(fence, FieldOfViewType.Fence, ResolutionType.Fast, RangeScanMode.Standard, fenceresolution.Distance.Meters, supportedResolution.DistanceStep.Meters, supportedResolution.DistanceStep.Meters, this.CurrentEnvironmentalCorrection, null);
        var quality = calc.GetQualityType(1, supportedResolution, RangeScanMode.Standard);
        scanActivity.SetScanModeParameters(null, quality, null, null);
        var scanGroup = new ActivityGroup("Pick Target By Fence", scanActivity);
        var dowork = new DoScanWork(this);
        // The scan runs through the preview, and OnPickByFenceDone is its completion callback, so
        // control returns here before the scan finishes.
        dowork.UseScanPreview(scanGroup, () => OnPickByFenceDone(scanGroup));
        return;
      }

      var center = new Point(0.5, 0.5);
      // With no pick and no fence, the target is guessed at the image centre.
      var center3D = this.ScanControl.PixelToLaserDirection(LiveImage.Center, LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom, center.X, center.Y);
      AddTargetToList(Vector.FromDirDist(center3D, 0.0));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddTargetToList2()
    {
      var pixel = PickedPoint.Value;
      var center3d = this.ScanControl.PixelToLaserDirection(LiveImage.Center, LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom, pixel.X, pixel.Y);
      // Distance 0 keeps only the direction as the guess centre.
      AddTargetToList(Vector.FromDirDist(center3d, 0.0));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnPickByFenceDone(ActivityGroup scanGroup)
    {
      var dict = this.ScanControl.GetLastResults();
      if (dict == null)
      {
        return;
      }
      // Only the first range scan result of the last run is used. It is added to RangeScanResults
      // so the selection screen sees every fence scan made in this view.
      var result = dict.Values.OfType<RangeScanResult>().FirstOrDefault();
      if (result == null)
      {
        return;
      }
      RangeScanResults.Add(result);

      var selectScreen = new PickVectorFromScanViewModel(Context, RangeScanResults, result);

      // When the screen offers nothing to choose, no panel is pushed and no target is added.
      if (selectScreen.Results.Count == 0)
      {
        return;
      }

      PanelStack.Push(selectScreen, () => AddTargetToList(selectScreen.SelectedVector));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void AddTargetToList(Vector guessCenter)
    {
      try
      {
        // A temporary name is requested before the null check, so one is drawn even when no target
        // is added.
        var scanName = _getViewConfEnv.GetINewTempName.GetNewTempName();

        if (guessCenter == null)
        {
          return;
        }

        var target = new Target(scanName, TargetType.Name, TargetType.FitType, TargetType.Diameter, TargetHeight, TargetType.TargetOffset);
        // New scans always start on Face1 with the current environmental correction.
        var scan = new TargetScanEx(target, Face.Face1, guessCenter, CurrentEnvironmentalCorrection);

        DefinedTargetScans.Add(scan);

        OnPropertyChanged("NoOfTargets");
        // Remembers the chosen type and saves the configuration after each added target.
        CurrentTargetTypeId = TargetType.Id;
        Context.SaveConfiguration();
      }
      finally
      {
        // Runs on every exit, including the early null return and exceptions. It leaves picking or
        // fence mode, and only fence mode triggers a camera move.
        if (ViewerMode != ViewerMode.None)
        {
          var moveToArea = ViewerMode == ViewerMode.Fence;
          ViewerMode = ViewerMode.None;
          if (moveToArea)
          {
            if (_refScanLocation != null)
            {
              // The move runs through AsyncAction, so this method returns without waiting for the
              // camera.
              new AsyncAction(() => this.ScanControl.MoveCamera(_refScanLocation.Item1, _refScanLocation.Item2)).Call();
            }
            else
            {
              new AsyncAction(() => this.ScanControl.MoveCamera(0, Face.Face1)).Call();
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Wraps a composition part definition for a menu. Header and Icon come from the metadata of the
  /// part's first export definition, so the part needs at least one export.
  /// </summary>
  public class PluginMenuItem
  {
    private ExportDefinition _exportDefinition;
    private ComposablePartDefinition _partDefinition;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PluginMenuItem(ComposablePartDefinition partDefinition)
    {
      _partDefinition = partDefinition;
      _exportDefinition = _partDefinition.ExportDefinitions.FirstOrDefault();

      object header = null;
      object icon = null;
      _exportDefinition.Metadata.TryGetValue("Header", out header);
      _exportDefinition.Metadata.TryGetValue("Icon", out icon);

      // A missing or non-string Header entry gives null to Translate, and a missing Icon gives
      // null.
      Header = StringTable.Translate(header as string);
      Icon = icon as string;
    }

    public string Header { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
    public string Icon { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ViewModelBase CreateViewModel()
    {
      // Each call creates a new part instance and returns its first export as a ViewModelBase, or
      // null when the export is of another type.
      var part = _partDefinition.CreatePart();
      var exportKey = part.ExportDefinitions.FirstOrDefault();
      var export = part.GetExportedValue(exportKey);
      return export as ViewModelBase;
    }
  }
}
