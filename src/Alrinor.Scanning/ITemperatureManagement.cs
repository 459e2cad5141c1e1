namespace Alrinor.Scanning
{
    /// <summary>
    /// interface for the temperature sensors in the system
    /// </summary>
    public interface ITemperatureManagement
    {
        /// <summary>
        /// service sfor the user control TemperatureControl
        /// </summary>
        /// <remarks>
        /// It is about the fan settings 
        /// </remarks>
        ManualProperty<bool> AutomaticFanIntensityRegulation { get; }

        ManualProperty<int> FanIntensity { get; }

        ComputedProperty<bool> OutOfTemperatureRange { get; }
    }
}
