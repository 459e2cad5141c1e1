namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for scanner info.
    /// </summary>
    public interface IScannerInfo
    {
        /// <summary>
        /// Gets the instrument type.
        /// </summary>
        string InstrumentType { get; }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        string Firmware { get; }

        /// <summary>
        /// File system address.
        /// </summary>
        string Address { get; }
    }
}
