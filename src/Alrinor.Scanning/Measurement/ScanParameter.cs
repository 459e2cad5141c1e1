using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// The scan parameters of the scanner: the standard, custom and detail scan settings and which of them is active,
  /// the field of view, image and camera settings and the range filter. Angles in radians.
  /// </summary>
  [DataContract]
  public class ScanParameter : INotifyPropertyChanged
  {
    private const double FullCircle = 2 * Math.PI;

    [DataMember]
    private ScanSettingType activeScanSetting;
    [DataMember]
    private FieldOfViewType fieldOfViewType;
    [DataMember]
    private ImageResolution imageResolution;
    [DataMember]
    private ImageWhiteBalance imageWhiteBalance;
    [DataMember]
    private CameraType cameraType;
    [DataMember]
    private CameraSetting cameraSettingInternal;
    [DataMember]
    private CameraSetting cameraSettingExternal;

    public ScanParameter()
    {
      StandardScanSetting = new ScanSetting();
      CustomScanSetting = new ScanSetting();
      DetailScanSetting = new ScanSetting();
      activeScanSetting = ScanSettingType.Standard;
      fieldOfViewType = FieldOfViewType.Full;
      imageResolution = ImageResolution.ImageResolution1920;
      cameraType = CameraType.Internal;
      cameraSettingInternal = new CameraSetting(TimeSpan.Zero, ImageExposureType.Automatic, ImagingMode.Standard, Face.Face1);
      cameraSettingExternal = new CameraSetting(TimeSpan.Zero, ImageExposureType.Automatic, ImagingMode.Standard, Face.Face1);
      TargetAllTop = Math.PI / 2;
      TargetAllBottom = -0.9599310885968813;
      CustomLeft = 0;
      CustomRight = Math.PI / 2;
      CustomTop = Math.PI / 4;
      CustomBottom = -Math.PI / 4;
      MinMaxFilter = new RangeFilter(0, 1200, false);
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [DataMember]
    public ScanSetting StandardScanSetting { get; private set; }

    [DataMember]
    public ScanSetting CustomScanSetting { get; private set; }

    [DataMember]
    public ScanSetting DetailScanSetting { get; private set; }

    public ScanSettingType ActiveScanSetting
    {
      get { return activeScanSetting; }
      set
      {
        if (activeScanSetting == value)
          return;
        activeScanSetting = value;
        OnPropertyChanged("ActiveScanSetting");
      }
    }

    /// <summary>
    /// The scan setting of <see cref="ActiveScanSetting"/>.
    /// </summary>
    public ScanSetting CurrentScanSetting
    {
      get { return GetScanSetting(ActiveScanSetting); }
    }

    /// <summary>
    /// The range scan mode of the overview (standard and custom) scan settings.
    /// </summary>
    public RangeScanMode OverviewRangeScanMode
    {
      get { return StandardScanSetting.RangeScanMode; }
      set
      {
        if (StandardScanSetting.RangeScanMode == value && CustomScanSetting.RangeScanMode == value)
          return;
        StandardScanSetting.RangeScanMode = value;
        CustomScanSetting.RangeScanMode = value;
        OnPropertyChanged("OverviewRangeScanMode");
      }
    }

    public RangeScanMode DetailRangeScanMode
    {
      get { return DetailScanSetting.RangeScanMode; }
      set
      {
        if (DetailScanSetting.RangeScanMode == value)
          return;
        DetailScanSetting.RangeScanMode = value;
        OnPropertyChanged("DetailRangeScanMode");
      }
    }

    public TaskType TaskType
    {
      get { return CurrentScanSetting.TaskType; }
      set
      {
        if (CurrentScanSetting.TaskType == value)
          return;
        CurrentScanSetting.TaskType = value;
        OnPropertyChanged("TaskType");
      }
    }

    public FieldOfViewType FieldOfViewType
    {
      get { return fieldOfViewType; }
      set
      {
        if (fieldOfViewType == value)
          return;
        fieldOfViewType = value;
        OnPropertyChanged("FieldOfViewType");
      }
    }

    public ImageResolution ImageResolution
    {
      get { return imageResolution; }
      set
      {
        if (imageResolution == value)
          return;
        imageResolution = value;
        OnPropertyChanged("ImageResolution");
      }
    }

    public ImageWhiteBalance ImageWhiteBalance
    {
      get { return imageWhiteBalance; }
      set
      {
        if (Equals(imageWhiteBalance, value))
          return;
        imageWhiteBalance = value;
        OnPropertyChanged("ImageWhiteBalance");
      }
    }

    public CameraType CameraType
    {
      get { return cameraType; }
      set
      {
        if (cameraType == value)
          return;
        cameraType = value;
        OnPropertyChanged("CameraType");
      }
    }

    public CameraSetting CameraSettingInternal
    {
      get { return cameraSettingInternal; }
      set
      {
        cameraSettingInternal = value;
        OnPropertyChanged("CameraSettingInternal");
      }
    }

    public CameraSetting CameraSettingExternal
    {
      get { return cameraSettingExternal; }
      set
      {
        cameraSettingExternal = value;
        OnPropertyChanged("CameraSettingExternal");
      }
    }

    /// <summary>
    /// Left edge (azimuth) of the custom field of view.
    /// </summary>
    [DataMember]
    public double CustomLeft { get; set; }

    [DataMember]
    public double CustomRight { get; set; }

    [DataMember]
    public double CustomTop { get; set; }

    [DataMember]
    public double CustomBottom { get; set; }

    /// <summary>
    /// Upper elevation of the full field of view.
    /// </summary>
    [DataMember]
    public double TargetAllTop { get; set; }

    /// <summary>
    /// Lower elevation of the full field of view.
    /// </summary>
    [DataMember]
    public double TargetAllBottom { get; set; }

    [DataMember]
    public RangeFilter MinMaxFilter { get; set; }

    public ScanSetting GetScanSetting(ScanSettingType scanSettingType)
    {
      switch (scanSettingType)
      {
        case ScanSettingType.Custom:
        case ScanSettingType.ResolutionCustom:
          return CustomScanSetting;
        case ScanSettingType.DetailScanSetting:
          return DetailScanSetting;
        default:
          return StandardScanSetting;
      }
    }

    /// <summary>
    /// Sets the custom field of view and makes it the one scanned.
    /// </summary>
    public void SetCustomFieldOfView(double left, double right, double top, double bottom)
    {
      CustomLeft = left;
      CustomRight = right;
      CustomTop = top;
      CustomBottom = bottom;
      FieldOfViewType = FieldOfViewType.Custom;
      OnPropertyChanged("CustomLeft");
      OnPropertyChanged("CustomRight");
      OnPropertyChanged("CustomTop");
      OnPropertyChanged("CustomBottom");
    }

    /// <summary>
    /// Sets the custom field of view to <paramref name="window"/> and makes it the one scanned.
    /// </summary>
    public void SetCustomWindow(HxWindow window)
    {
      SetCustomFieldOfView(window.Left, window.Right, window.Top, window.Bottom);
    }

    /// <summary>
    /// The window scanned for <see cref="FieldOfViewType"/>: the custom window, or the full turn starting at the laser
    /// azimuth, between <see cref="TargetAllBottom"/> and <see cref="TargetAllTop"/>.
    /// </summary>
    public HxWindow GetWindow(double laserAzimuth)
    {
      switch (FieldOfViewType)
      {
        case FieldOfViewType.SquareOrIrregular:
          double deltaAz = CustomRight - CustomLeft;
          if (deltaAz <= 0)
            deltaAz += FullCircle;
          return new HxWindow(new Direction(CustomLeft + deltaAz / 2, (CustomTop + CustomBottom) / 2), deltaAz, CustomTop - CustomBottom);
        default:
          return new HxWindow(new Direction(laserAzimuth + Math.PI, (TargetAllTop + TargetAllBottom) / 2), FullCircle, TargetAllTop - TargetAllBottom);
      }
    }

    /// <summary>
    /// Widens the custom window around its center so that it holds at least two points of the given spacings
    /// (meters at <paramref name="distance"/> meters) in each direction; <paramref name="laserAzimuth"/> as for <see cref="GetWindow"/>.
    /// </summary>
    public void StretchWindow(double distance, double horizontalResolution, double verticalResolution, double laserAzimuth = 0.0)
    {
      var window = GetWindow(laserAzimuth);
      double minDeltaAz = 2 * Math.Atan(horizontalResolution / distance);
      double minDeltaEl = 2 * Math.Atan(verticalResolution / distance);
      double deltaAz = Math.Max(window.DeltaAz, minDeltaAz);
      double deltaEl = Math.Max(window.DeltaEl, minDeltaEl);
      CustomLeft = window.Center.Az - deltaAz / 2;
      CustomRight = window.Center.Az + deltaAz / 2;
      CustomTop = window.Center.El + deltaEl / 2;
      CustomBottom = window.Center.El - deltaEl / 2;
    }

    /// <summary>
    /// The range scan of the setting <paramref name="scanSettingType"/> over <paramref name="window"/>, or over
    /// <see cref="GetWindow"/> when it is null; null when the setting's task takes no range scan.
    /// </summary>
    public RangeScan CreateRangeScanActivity(double laserAzimuth, ScanSettingType scanSettingType, bool lookupTableAvailable,
      bool doubleScan, HxWindow window, EnvironmentalCorrection environmentalCorrection)
    {
      var setting = GetScanSetting(scanSettingType);
      if (setting.TaskType == TaskType.AcquireImages)
        return null;

      var rangeScan = new RangeScan(window ?? GetWindow(laserAzimuth), FieldOfViewType, setting.ResolutionType, setting.RangeScanMode,
        setting.Distance, setting.HorizontalResolution, setting.VerticalResolution, environmentalCorrection);
      rangeScan.QualityType = setting.QualityType;
      rangeScan.SetDoubleScan(doubleScan || setting.TaskType == TaskType.DoubleRangeScan || setting.TaskType == TaskType.DoubleRangeScanAndAcquireImages);
      if (MinMaxFilter != null)
        rangeScan.SetRangeLimiterFilter(MinMaxFilter.ApplyRangeFilter, MinMaxFilter.MinRange, MinMaxFilter.MaxRange);
      return rangeScan;
    }

    /// <summary>
    /// The image task over the field of view: an <see cref="ImageScan"/> with the internal camera, an
    /// <see cref="ImageScanExtCam"/> with an external one.
    /// </summary>
    public Activity CreateImagingActivity(double laserAzimuth, CameraType cameraType)
    {
      var window = GetWindow(laserAzimuth);
      if (cameraType == CameraType.External)
        return new ImageScanExtCam(window, CameraSettingExternal.ExposureTime, false);

      int size = GetImageSize(ImageResolution);
      var setting = CameraSettingInternal;
      return new ImageScan(window, FieldOfViewType, size, size, true, setting.ExposureType != ImageExposureType.Manual,
        setting.ExposureTime, ImageWhiteBalance, setting.ImagingMode);
    }

    /// <summary>
    /// The tasks of the current scan setting: the range scan, the images, or both.
    /// </summary>
    public List<Activity> CreateActivities(double laserAzimuth, EnvironmentalCorrection environmentalCorrection, bool lookupTableAvailable,
      bool doubleScan, HxWindow window)
    {
      var activities = new List<Activity>();
      var rangeScan = CreateRangeScanActivity(laserAzimuth, ActiveScanSetting, lookupTableAvailable, doubleScan, window, environmentalCorrection);
      if (rangeScan != null)
        activities.Add(rangeScan);

      switch (CurrentScanSetting.TaskType)
      {
        case TaskType.AcquireImages:
        case TaskType.RangeScanAndAcquireImages:
        case TaskType.DoubleRangeScanAndAcquireImages:
          activities.Add(CreateImagingActivity(laserAzimuth, CameraType));
          break;
      }
      return activities;
    }

    /// <summary>
    /// A deep copy without the listeners.
    /// </summary>
    public ScanParameter CloneT()
    {
      var clone = (ScanParameter)MemberwiseClone();
      clone.PropertyChanged = null;
      clone.StandardScanSetting = StandardScanSetting.CloneT();
      clone.CustomScanSetting = CustomScanSetting.CloneT();
      clone.DetailScanSetting = DetailScanSetting.CloneT();
      return clone;
    }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "{0} FoV:{1} [{2}]", ActiveScanSetting, FieldOfViewType, CurrentScanSetting);
    }

    private static int GetImageSize(ImageResolution resolution)
    {
      switch (resolution)
      {
        case ImageResolution.ImageResolution640:
          return 640;
        case ImageResolution.ImageResolution960:
          return 960;
        default:
          return 1920;
      }
    }

    protected virtual void OnPropertyChanged(string propertyName)
    {
      var handler = PropertyChanged;
      if (handler != null)
        handler(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
