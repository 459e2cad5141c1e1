using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;


namespace Alrinor.Scanning
{
  /// <summary>
  /// Holds information about the imaging parameters for the external camera.
  /// </summary>
  public class ImagingExtCamParameter
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ImagingExtCamParameter"/> class.
    /// </summary>
    /// <param name="positions">The image positions for acquisition.</param>
    /// <param name="exposure">Camera exposure time for one image</param>
    /// <param name="usePcWizParams">Use exposure and image properties from PcWizard (true) or the values configured in camera LM (false)</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ImagingExtCamParameter(ImagePosition[] positions, TimeSpan exposure, bool usePcWizParams = false)
    {
      Positions = positions;
      BinaryType = BinaryType.ExternalCam;
      Exposure = exposure;
      UsePcWizParams = usePcWizParams;
    }

    /// <summary>
    /// Gets the image positions for which image acquisition will be done.
    /// </summary>
    /// <value>The image positions for acquisition.</value>
    public ImagePosition[] Positions { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary>
    /// Gets the camera exposure time for one image.
    /// </summary>
    /// <value>
    /// The exposure value.
    /// </value>
    public TimeSpan Exposure { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary>
    /// Gets the type of the binary of the camera image.
    /// </summary>
    /// <value>
    /// The type of the binary.
    /// </value>
    public BinaryType BinaryType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary>
    /// Gets a value indicating whether [use pc wizard parameters].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [use pc wizard parameters]; otherwise, <c>false</c>.
    /// </value>
    public bool UsePcWizParams { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
  }
}
