namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for geometric correction.
    /// </summary>
    public interface IGeometricCorrection
    {
        /// <summary>
        /// Gets the ground height.
        /// </summary>
        double GroundHeight { get; }

        /// <summary>
        /// Gets the user-defined correction in ppm.
        /// </summary>
        double UserDefCorrectionInPpm { get; }
    }
}
