using System;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for station data.
    /// </summary>
    public interface IStation
    {
        /// <summary>
        /// Gets the name of the station.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the id of the station.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets the creation date of the station data.
        /// </summary>
        DateTime CreationDate { get; }

        /// <summary>
        /// Gets the northing of the station.
        /// </summary>
        double Northing { get; }

        /// <summary>
        /// Gets the easting of the station.
        /// </summary>
        double Easting { get; }

        /// <summary>
        /// Gets the height of the station.
        /// </summary>
        double Height { get; }

        /// <summary>
        /// Gets the number of scanworld which belongs to the station.
        /// </summary>
        int NumberOfScanWorlds { get; }

        /// <summary>
        /// Gets the project id.
        /// </summary>
        Guid ProjectId { get; }

    }
}
