namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for power source info.
    /// </summary>
    public interface IPowerSourceInfo
    {
        /// <summary>
        /// Gets the type of power source (battery or external).
        /// </summary>
        SourceType Type { get; }

        /// <summary>
        /// Gets a value indicating whether this power source is available. This means it is plugged in.
        /// </summary>
        bool Available { get; }

        /// <summary>
        /// Gets a value indicating whether this power source is OK.
        /// </summary>
        bool ReadyToUse { get; }

        /// <summary>
        /// Gets a value indicating whether this power source is active.
        /// </summary>
        bool Active { get; }

        /// <summary>
        /// Gets the remaining capacity for this battery in mAh. When the power source is external, the return value is undefined.
        /// </summary>
        int RemainingCapacity { get; }

        /// <summary>
        /// Gets the remaining capacity for this battery in second. When the power source is external, the return value is undefined.
        /// </summary>
        int RemainingRunTime { get; }

        /// <summary>
        /// Indicates if the battery is cold.
        /// </summary>
        bool Cold { get; }
    }
}
