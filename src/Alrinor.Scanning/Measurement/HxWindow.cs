using System;
using System.Globalization;
using System.Runtime.Serialization;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// A scan or image window: its center direction and its extent in azimuth and elevation, all in radians.
  /// Elevation grows upwards, so <see cref="Top"/> is the larger elevation.
  /// </summary>
  [DataContract]
  public class HxWindow
  {
    public HxWindow(Direction center, double deltaAz, double deltaEl)
    {
      if (center == null)
        throw new ArgumentNullException("center");
      Center = center;
      DeltaAz = deltaAz;
      DeltaEl = deltaEl;
    }

    public HxWindow(double centerAz, double centerEl, double deltaAz, double deltaEl)
      : this(new Direction(centerAz, centerEl), deltaAz, deltaEl)
    {
    }

    [DataMember]
    public Direction Center { get; private set; }

    [DataMember]
    public double DeltaAz { get; set; }

    [DataMember]
    public double DeltaEl { get; set; }

    public double Left
    {
      get { return Center.Az - DeltaAz / 2; }
    }

    public double Right
    {
      get { return Center.Az + DeltaAz / 2; }
    }

    public double Top
    {
      get { return Center.El + DeltaEl / 2; }
    }

    public double Bottom
    {
      get { return Center.El - DeltaEl / 2; }
    }

    /// <summary>
    /// The window between the left/right azimuths and the top/bottom elevations.
    /// </summary>
    public static HxWindow FromLTRB(double left, double top, double right, double bottom)
    {
      return new HxWindow(new Direction((left + right) / 2, (top + bottom) / 2), right - left, top - bottom);
    }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "Center {0} ΔAz:{1} ΔEl:{2}", Center, Angle.FromRadian(DeltaAz), Angle.FromRadian(DeltaEl));
    }
  }
}
