using System;
using System.Runtime.CompilerServices;


namespace Alrinor.Scanning.Hardware
{
  /// <summary>
  /// Holds the Azimuth and Elevation <see cref="AngleRingBoardType"/>.
  /// </summary>
  public class AngleRingBoardTypes
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AngleRingBoardTypes"/> class.
    /// </summary>
    /// <param name="azAngleRingBoardType">Type of the azimuth angle ring board.</param>
    /// <param name="elAngleRingBoardType">Type of the elevation angle ring board.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public AngleRingBoardTypes(AngleRingBoardType azAngleRingBoardType, AngleRingBoardType elAngleRingBoardType)
    {
      AzAngleRingBoardType = azAngleRingBoardType;
      ElAngleRingBoardType = elAngleRingBoardType;
    }

    /// <summary>
    /// Gets the azimuth angle ring board type.
    /// </summary>
    /// <value>
    /// The azimuth angle ring board type.
    /// </value>
    public AngleRingBoardType AzAngleRingBoardType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
    /// <summary>
    /// Gets the elevation angle ring board type.
    /// </summary>
    /// <value>
    /// The elevation angle ring board type.
    /// </value>
    public AngleRingBoardType ElAngleRingBoardType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
  }



}
