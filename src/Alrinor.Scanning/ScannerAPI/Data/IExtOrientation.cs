namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for external orientation of images.
    /// </summary>
    public interface IExtOrientation
    {
        /// <summary>
        /// Location easting.
        /// </summary>
        double LocationEasting { get; }

        /// <summary>
        /// Location northing.
        /// </summary>
        double LocationNorthing { get; }

        /// <summary>
        /// Location height.
        /// </summary>
        double LocationHeight { get; }

        /// <summary>
        /// Rotation omega.
        /// </summary>
        double RotationOmega { get; }

        /// <summary>
        /// Rotation phi.
        /// </summary>
        double RotationPhi { get; }

        /// <summary>
        /// Rotation kappa.
        /// </summary>
        double RotationKappa { get; }
    }
}
