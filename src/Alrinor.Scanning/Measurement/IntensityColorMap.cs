namespace Alrinor.Scanning.Measurement
{
  /// <summary>
  /// The colour scales that <see cref="ImageUtils.PseudoColorsToScaleLookup"/> maps the pseudo-coloured intensities to.
  /// </summary>
  public enum IntensityColorMap
  {
    /// <summary>
    /// Intensity i becomes the grey (i, i, i).
    /// </summary>
    Grey
  }
}
