/*
 * The three image resolutions a caller can choose among.
 */
namespace Alrinor.Scanning.Measurement
{
  public enum ImageResolution
  {
    ImageResolution640,
    ImageResolution960,
    ImageResolution1920,
  }
}
