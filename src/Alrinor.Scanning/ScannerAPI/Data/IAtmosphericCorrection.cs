namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for atmospheric correction.
    /// </summary>
    public interface IAtmosphericCorrection
    {
        /// <summary>
        /// Gets the ambient temperature in Celsius.
        /// </summary>
        double TemperatureInGradC { get; }

        /// <summary>
        /// Gets the atmospheric pressure in millibars.
        /// </summary>
        double PressureInMilliBar { get; }
    }
}
