using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using System.Windows;
using Point = System.Windows.Point;

namespace Alrinor.Scanning.View.Model
{
  using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
  /// <summary>
  /// Represents a view model to define a pick vector from a live image.
  /// </summary>
  public class PickVectorFromLiveImageViewModel : LiveImageVM, ISelVector
  {
    #region Member
    private bool showStatusText;
    #endregion

    #region Constructor
    /// <summary>
    /// Creates a new instance of the PickVectorFromLiveImageViewModel class.
    /// </summary>
    public PickVectorFromLiveImageViewModel(IViewContext context, ScanParameter scanParameters, ImageViewerSettings viewerSettings = null)
      : base(context, scanParameters.CameraSettingInternal, scanParameters.ImageWhiteBalance, viewerSettings)
    {
      this.RangeScanResults = new List<RangeScanResult>();

      // register on scanner state changed
      Environment.ScannerStateChanged += this.Environment_ScannerStateChanged;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets whether the scan symbol should be visible.
    /// </summary>
    public bool ShowScanSymbol
    {
      get { return this.ViewerSettings.AllowStartScan; }
    }

    /// <summary>
    /// Gets whether the pick by fence is allowed or not.
    /// </summary>
    public bool AllowPickByFence
    {
      get { return this.ViewerSettings.AllowPickByFence; }
    }

    /// <summary>
    /// Gets or sets the scan results.
    /// </summary>
    protected internal List<RangeScanResult> RangeScanResults { get; set; }

    /// <summary>
    /// Gets the selected vector.
    /// </summary>
    public Vector SelectedVector { get; private set; }

    /// <summary>
    /// Gets or sets if the status bar should be shown or not.
    /// </summary>
    public bool ShowStatusText
    {
      get
      {
        return showStatusText;
      }

      set
      {
        // check new value
        if (showStatusText == value)
        {
          return;
        }

        // set new value
        showStatusText = value;

        // notify listeners
        this.OnPropertyChanged("ShowStatusText");
      }
    }

    /// <summary>
    /// Gets or sets whether the pick target call from scan button or not.
    /// </summary>
    public bool FromScanButton { get; private set; }
    #endregion

    #region public methods
    /// <summary>
    /// Called when the user has double clicked on the target.
    /// </summary>
    public override void OnDoubleClick(Point pickedPoint)
    {
      // info
      this.PickedPoint = pickedPoint;

      // pick target
      this.PickTargetManually();
    }

    /// <summary>
    /// Called when the pick target operation shall be initialized.
    /// </summary>
    public virtual void OnPickTarget()
    {
      // can pick target?
      if (!this.OnCanPickTarget())
      {
        return;
      }

      // call from pick
      this.FromScanButton = false;

      // pick target
      this.OnDoPickTarget();
    }

    /// <summary>
    /// Checks if the pick target operation can be executed.
    /// </summary>
    public virtual bool OnCanPickTarget()
    {
      // check pick target mode
      if (this.PickTargetMode)
      {
        return this.PickedPoint != null;
      }

      // check fence mode
      if (this.FenceMode)
      {
        return this.FenceWindow != null;
      }

      // check live image
      return LiveImage != null;
    }
    #endregion

    #region helpers
    /// <summary>
    /// Opens a dialog to select a target from a scan.
    /// </summary>
    private void OpenPickTargetFromScanDialog()
    {
      // get range scan result
      var scanResults = this.ScanControl.GetLastResults();
      if (scanResults == null)
      {
        return;
      }

      // get first range scan result
      RangeScanResult rangeScanResult = scanResults.Values.OfType<RangeScanResult>().FirstOrDefault();
      if (rangeScanResult == null)
      {
        return;
      }

      // add to internal range scan list
      this.RangeScanResults.Add(rangeScanResult);

      // show pick target from scan dialog
      ViewerSettings viewerSettings = new ViewerSettings
      {
        AllowBubbleView = false,
        InitialViewerMode = ViewerMode.PickTarget
      };

      // create a new pick vector from scan viewmodel
      PickVectorFromScanViewModel vm = new PickVectorFromScanViewModel(this.Context,
        this.RangeScanResults, rangeScanResult, viewerSettings);
      if (vm.Results.Count == 0)
      {
        return;
      }

      // add view model to stack
      this.PanelStack.Push(vm, () => { this.CompletePickTarget(vm.SelectedVector); });
    }

    /// <summary>
    /// Completes the pick target.
    /// </summary>
    /// <param name="guessCenter">The center value.</param>
    protected virtual void CompletePickTarget(Vector guessCenter)
    {
      // store vector
      this.SelectedVector = guessCenter;

      // check from scan button
      if (this.FromScanButton)
      {
        // do scan work
        DoScanWork w = new DoScanWork(this);
        w.CalibrateTiltCompensatorBefore(() =>
        {
          this.PanelStack.Pop();
        });
      }
      else
      {
        // pop view model
        this.PanelStack.Pop();
      }
    }
    #endregion

    #region commands
    /// <summary>
    /// Called when the user has pressed the scan button.
    /// </summary>
    public void OnScanR()
    {
      // can pick target?
      if (!this.OnCanScanR())
      {
        return;
      }

      // call from scan
      this.FromScanButton = true;

      // pick target
      this.OnDoPickTarget();
    }

    /// <summary>
    /// Checks if the pick target operation can be executed.
    /// </summary>
    public bool OnCanScanR()
    {
      // check possible scan
      return this.OnCanPickTarget();
    }
    #endregion

    #region private helpers
    /// <summary>
    /// Called when the user has pressed the "Pick" button.
    /// </summary>
    private void OnDoPickTarget()
    {
      // check mode
      if (this.PickTargetMode)
      {
        this.PickTargetManually();
        return;
      }

      // check fence mode
      if (this.FenceMode)
      {
        // get fence window
        Rect rect = (Rect)this.FenceWindow;

        // convert rect to az / el
        Direction rectTopLeft = this.ScanControl.PixelToLaserDirection(this.LiveImage.Center,
                  this.LiveImage.Face, this.LiveImage.RotationAngle, this.LiveImage.Zoom, rect.Left, rect.Top);
        Direction rectBottomRight = this.ScanControl.PixelToLaserDirection(this.LiveImage.Center,
                  this.LiveImage.Face, this.LiveImage.RotationAngle, this.LiveImage.Zoom, rect.Right, rect.Bottom);

        HxWindow win = HxWindow.FromLTRB(rectTopLeft.Az, rectTopLeft.El, rectBottomRight.Az, rectBottomRight.El);

        // trace point
        ViewModelBase.Tracer.TraceEvent(TraceEventType.Information, 0, "Fence picked direction: AzPrj={0} ElPrj={1}",
          win.Center.Az, win.Center.El);

        // calculate distance
        double minWindowAngle = Math.Min(win.DeltaAz, win.DeltaEl);
        double distance = Math.Max(10, 0.3 / (2.0 * Math.Tan(minWindowAngle / 2.0)));

        // create quality calculations
        ScannerType stype = Environment.ScannerType;
        IQualityCalulations qualityCalculations = QualityCalulationsFactory.Create(stype);

        // calculate delta az & delta el
        AngularResolution angularResolution = new AngularResolution(Distance.FromMeters(0.0125), Distance.FromMeters(distance))
          .ReprojectDistance(Distance.FromMeters(10.0));

        // get resolution table index
        int resolutionIdx = qualityCalculations.GetResolutionIdx(angularResolution.DistanceStep.Meters);
        AngularResolution storableResolution = new AngularResolution(Distance.FromMeters(qualityCalculations.SupportedResolutionsTable[resolutionIdx]),
          Distance.FromMeters(10.0));

        // create range scan
        RangeScan rangeScan = new RangeScan(win, FieldOfViewType.UserDefined, ResolutionType.Delta, RangeScanMode.Single,
          angularResolution.Distance.Meters, storableResolution.DistanceStep.Meters, storableResolution.DistanceStep.Meters,
          this.CurrentEnvironmentalCorrection);

        // input quality type
        QualityType qualityType = qualityCalculations.GetQualityType(1, storableResolution, RangeScanMode.Single);
        rangeScan.SetScanModeParameters(qualityType: qualityType);

        // create activity group
        ActivityGroup actGroup = new ActivityGroup("Pick Target By Fence", new Activity[] { rangeScan });

        //start quick range scan
        DoScanWork w = new DoScanWork(this);
        w.UseScanPreview(actGroup, () => { this.OpenPickTargetFromScanDialog(); });

        return;
      }

      // get live image picked point
      Point imagePosPrj = new Point(0.5, 0.5);

      // convert point in an az / el
      Direction laserPrj = this.ScanControl.PixelToLaserDirection(this.LiveImage.Center, 
        this.LiveImage.Face, this.LiveImage.RotationAngle, this.LiveImage.Zoom, imagePosPrj.X, imagePosPrj.Y);

      // trace point
      ViewModelBase.Tracer.TraceEvent(TraceEventType.Information,  0, "Crosshair picked direction: AzPrj={0} ElPrj={1}, imagePos x={2} y={3}",
        laserPrj.Az, laserPrj.El, imagePosPrj.X, imagePosPrj.Y);      

      // pick target
      this.CompletePickTarget(Vector.FromDirDist(laserPrj, 0.0));
    }

    /// <summary>
    /// Picks a target manually.
    /// </summary>
    private void PickTargetManually()
    {
      // check picked point
      if (this.PickedPoint == null)
      {
        return;
      }

      // get live image picked point
      Point imagePosPrj = (Point)PickedPoint;

      // convert point in an az / el
      Direction laserPrj = this.ScanControl.PixelToLaserDirection(this.LiveImage.Center,
        this.LiveImage.Face, this.LiveImage.RotationAngle, this.LiveImage.Zoom, imagePosPrj.X, imagePosPrj.Y);

      // trace point
      ViewModelBase.Tracer.TraceEvent(TraceEventType.Information, 0, "Manually picked direction: AzPrj={0} ElPrj={1}, imagePos x={2} y={3}",
        laserPrj.Az, laserPrj.El, imagePosPrj.X, imagePosPrj.Y);

      // pick target
      this.CompletePickTarget(Vector.FromDirDist(laserPrj, 0.0));
    }
    #endregion

    /// <summary>
    /// Handles the scanner state Changed Event.
    /// </summary>
    /// <param name="scanState">The ScanControlState.</param>
    private void Environment_ScannerStateChanged(ScanControlState scanState)
    {
      // check tilt sensor calibration
      if(scanState.CheckFlagAndNoError(ScanControlState.CalibratingTiltSensor))
      {
        // calibrate tilt sensor -> set status bar
        this.StatusText = StringTable.Translate("Calibrating tilt sensor...@StatusBar");
        this.ShowStatusText = true;
      }
      else
      {
        // no tilt sensor calibration -> clear status bar
        this.StatusText = null;
        this.ShowStatusText = false;
      }
    }
  }
}
