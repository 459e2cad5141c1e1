namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for target type.
    /// </summary>
    public interface ITargetType
    {
        /// <summary>
        /// Gets the name of the target type.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the diameter of the target type.
        /// </summary>
        double Diameter { get; }

        /// <summary>
        /// Gets the fit type of the target type.
        /// </summary>
        FitType FitType { get; }
    }
}
