/*
 * Extends an image result with the exposure mode, the white balance and the azimuth and elevation
 * of the image center.
 */
using Alrinor.Scanning.ScannerAPI.Data;

namespace Alrinor.Scanning.BackendAdapter
{
    public interface IImageResultEx : IImageResult
    {
        bool AutoExposure { get; set; }

       WhiteBalance WhiteBalance { get; set; }

        double CenterAz { get; set; }

        double CenterEl { get; set; }
    }
}
