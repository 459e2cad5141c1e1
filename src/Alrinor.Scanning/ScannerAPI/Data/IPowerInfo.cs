namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// This enum specifies the power source type that can be queried in the IPowerInfo interface.
    /// </summary>
    public enum SourceType
    {
        Battery,
        External
    }

    /// <summary>
    /// Interface for power information on the scanner.
    /// </summary>
    public interface IPowerInfo
    {
        /// <summary>
        /// Gets the power source information of battery one.
        /// </summary>
        IPowerSourceInfo Battery1 { get; }

        /// <summary>
        /// Gets the power source information of battery two.
        /// </summary>
        IPowerSourceInfo Battery2 { get; }

        /// <summary>  
        ///  Gets the power source information of the external source. 
        /// </summary>
        IPowerSourceInfo External { get; }
    }
}
