namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for internal orientation. Values are only valid for external cameras.
    /// </summary>
    public interface IIntOrientation
    {
        /// <summary>
        /// Gets the x-component of the principal point in µm.
        /// </summary>
        double PrincipalPointX { get; }

        /// <summary>
        /// Gets the y-component of the principal point in µm.
        /// </summary>
        double PrincipalPointY { get; }

        /// <summary>
        /// Gets the focal length in µm.
        /// </summary>
        double FocalLength { get; }

        /// <summary>
        /// Gets the pixel size in µm.
        /// </summary>
        double PixelSize { get; }
    }
}
