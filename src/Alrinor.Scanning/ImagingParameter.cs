using System;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;


namespace Alrinor.Scanning
{
  /// <summary>
  /// Holds information about the imaging parameters for the camera.
  /// </summary>
  public class ImagingParameter
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ImagingParameter"/> class.
    /// </summary>
    /// <param name="positions">The positions.</param>
    /// <param name="binaryType">Type of the binary.</param>
    /// <param name="compressed">if set to <c>true</c> [compressed].</param>
    /// <param name="width">The image width.</param>
    /// <param name="height">The image height.</param>
    /// <param name="exposure">The exposure.</param>
    /// <param name="tiltCorrected">if set to <c>true</c> [tilt corrected].</param>
    /// <param name="whiteBalance">The white balance setting for the image.</param>
    /// <param name="imagingMode">The imaging mode.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImagingParameter(ImagePosition[] positions, BinaryType binaryType,
      bool compressed, int width, int height, TimeSpan exposure, bool tiltCorrected,
      Data.ImageWhiteBalance whiteBalance, Control.ImagingMode imagingMode)
    {
      Positions = positions;
      BinaryType = binaryType;
      Width = width;
      Height = height;
      Exposure = exposure;
      TiltCorrected = tiltCorrected;
      Compressed = compressed;
      WhiteBalance = whiteBalance;
      ImagingMode = imagingMode;
    }

    /// <summary>
    /// Gets the positions.
    /// </summary>
    /// <value>
    /// The positions.
    /// </value>
    public ImagePosition[] Positions { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary>
    /// Gets the image width.
    /// </summary>
    /// <value>
    /// The width.
    /// </value>
    public int Width { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary>
    /// Gets the image height.
    /// </summary>
    /// <value>
    /// The height.
    /// </value>
    public int Height { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary>
    /// Gets the exposure time of one image.
    /// </summary>
    /// <value>
    /// The exposure.
    /// </value>
    public TimeSpan Exposure { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary>
    /// Gets a value indicating whether [tilt corrected].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [tilt corrected]; otherwise, <c>false</c>.
    /// </value>
    public bool TiltCorrected { [MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary>
    /// Gets the type of the binary of the camera image.
    /// </summary>
    /// <value>
    /// The type of the binary.
    /// </value>
    public BinaryType BinaryType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary>
    /// Gets a value indicating whether [compressed].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [compressed]; otherwise, <c>false</c>.
    /// </value>
    public bool Compressed { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary>
    /// Gets the white balance setting for the image.
    /// </summary>
    /// <value>The white balance setting.</value>
    public Data.ImageWhiteBalance WhiteBalance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary>
    /// The imaging mode.
    /// </summary>
    public Control.ImagingMode ImagingMode { [MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] private set; }
  }
}
