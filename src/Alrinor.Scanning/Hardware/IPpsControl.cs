using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.Hardware
{
    /// <summary>
    /// Controls and observes the pps in the sensor
    /// </summary>
    public interface IPpsControl
    {
        /// <summary>
        /// Provide the pps baudrate of the sensor
        /// </summary>
        /// <remarks>On sensor reset the baudrate will be set to values in configuration</remarks>
        /// <value>The pps baudrate.</value>
        Baudrate PpsBaudrate { get; set; }

        /// <summary>
        /// Pps the utc start date.
        /// </summary>
        string PpsUtcStartDate { get; }

        /// <summary>
        /// Pps the utc date
        /// </summary>
        string PpsUtcDate { get; }
    }
}
