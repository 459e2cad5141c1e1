using System;
using System.Globalization;
using System.Runtime.Serialization;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// One scan setting of the <see cref="ScanParameter"/>: resolution (point spacings in meters at
  /// <see cref="Distance"/>), quality, range scan mode and task.
  /// </summary>
  [DataContract]
  public class ScanSetting
  {
    private const double ReferenceDistance = 10.0;

    public ScanSetting()
    {
      Distance = ReferenceDistance;
      HorizontalResolution = 0.0125;
      VerticalResolution = 0.0125;
      ResolutionType = ResolutionType.Res12mm5At10m;
      QualityType = QualityType.Fast_30_20Q;
      RangeScanMode = RangeScanMode.Standard;
      ResolutionReferenceDistance = ResolutionReferenceDistance.Distance;
      TaskType = TaskType.RangeScan;
    }

    /// <summary>
    /// Raised when <see cref="Change(ScanSetting)"/> or the long <c>Change</c> with notification changed the setting.
    /// </summary>
    public event Action SettingsChanged;

    [DataMember]
    public double Distance { get; set; }

    [DataMember]
    public double HorizontalResolution { get; set; }

    [DataMember]
    public double VerticalResolution { get; set; }

    [DataMember]
    public ResolutionType ResolutionType { get; set; }

    [DataMember]
    public QualityType QualityType { get; set; }

    [DataMember]
    public RangeScanMode RangeScanMode { get; set; }

    [DataMember]
    public ResolutionReferenceDistance ResolutionReferenceDistance { get; set; }

    [DataMember]
    public TaskType TaskType { get; set; }

    /// <summary>
    /// The horizontal point spacing reprojected to 10 m, in millimeters.
    /// </summary>
    public double ResolutionInMmAt10Metters
    {
      get { return GetNormalizedResolution(HorizontalResolution, Distance).DistanceStep.Meters * 1000; }
    }

    /// <summary>
    /// The state the scanner must reach before the task runs: an initialised camera for image tasks, idle otherwise.
    /// </summary>
    public ScanControlState NeededScanControlState
    {
      get { return TaskType == TaskType.AcquireImages ? ScanControlState.CameraInitialized : ScanControlState.Idle; }
    }

    /// <summary>
    /// The resolution of <paramref name="resolution"/> meters at <paramref name="distance"/> meters, reprojected to 10 m.
    /// </summary>
    public static AngularResolution GetNormalizedResolution(double resolution, double distance)
    {
      return new AngularResolution(Alrinor.Scanning.Distance.FromMeters(resolution), Alrinor.Scanning.Distance.FromMeters(distance))
        .ReprojectDistance(Alrinor.Scanning.Distance.FromMeters(ReferenceDistance));
    }

    /// <summary>
    /// Sets both spacings to <paramref name="resolutionAt10m"/> (meters at 10 m) reprojected to <see cref="Distance"/>.
    /// </summary>
    public void SetResolution(double resolutionAt10m)
    {
      var step = new AngularResolution(Alrinor.Scanning.Distance.FromMeters(resolutionAt10m), Alrinor.Scanning.Distance.FromMeters(ReferenceDistance))
        .ReprojectDistance(Alrinor.Scanning.Distance.FromMeters(Distance)).DistanceStep.Meters;
      HorizontalResolution = step;
      VerticalResolution = step;
    }

    public void Change(double distance, double horizontalResolution, double verticalResolution, ResolutionType resolutionType,
      QualityType qualityType, ResolutionReferenceDistance resolutionReferenceDistance, RangeScanMode rangeScanMode, bool notify = true)
    {
      Distance = distance;
      HorizontalResolution = horizontalResolution;
      VerticalResolution = verticalResolution;
      ResolutionType = resolutionType;
      QualityType = qualityType;
      ResolutionReferenceDistance = resolutionReferenceDistance;
      RangeScanMode = rangeScanMode;
      if (notify)
        OnSettingsChanged();
    }

    /// <summary>
    /// Takes every value of <paramref name="other"/> and tells the listeners.
    /// </summary>
    public void Change(ScanSetting other)
    {
      if (other == null)
        throw new ArgumentNullException("other");
      TaskType = other.TaskType;
      Change(other.Distance, other.HorizontalResolution, other.VerticalResolution, other.ResolutionType, other.QualityType,
        other.ResolutionReferenceDistance, other.RangeScanMode, true);
    }

    /// <summary>
    /// A copy without the listeners.
    /// </summary>
    public ScanSetting CloneT()
    {
      var clone = (ScanSetting)MemberwiseClone();
      clone.SettingsChanged = null;
      return clone;
    }

    internal bool ValueEquals(ScanSetting other)
    {
      return other != null && Distance == other.Distance && HorizontalResolution == other.HorizontalResolution
        && VerticalResolution == other.VerticalResolution && ResolutionType == other.ResolutionType
        && QualityType == other.QualityType && RangeScanMode == other.RangeScanMode
        && ResolutionReferenceDistance == other.ResolutionReferenceDistance && TaskType == other.TaskType;
    }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "{0} {1}x{2}m@{3}m {4} {5} {6}", TaskType, HorizontalResolution,
        VerticalResolution, Distance, QualityType, RangeScanMode, ResolutionType);
    }

    private void OnSettingsChanged()
    {
      var handler = SettingsChanged;
      if (handler != null)
        handler();
    }
  }
}
