using System;
namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Describes the SetupMethod Enum
    /// </summary>
    public enum SetupMethod
    {
        StandardSetup = 0,
        SetAzimuth = 1000,
        KnownBacksight = 1010,
        Resection = 1020,
        CheckBacksight = 1030,
        QuickOrientation = 1040,
        Resection6Parameter = 1050
    }

    /// <summary>
    /// Interface for setup data.
    /// </summary>
    public interface IScanWorld
    {
        /// <summary>
        /// Gets the number of scans the setup has.
        /// </summary>
        int NumberOfScans { get; }

        /// <summary>
        /// Gets the number of images taken in the setup.
        /// </summary>
        int NumberOfImages { get; }

        /// <summary>
        /// Gets the number of targets scanned in the setup.
        /// </summary>
        int NumberOfTargets { get; }

        /// <summary>
        /// Gets the creation date of the setup data.
        /// </summary>
        DateTime CreationDate { get; }

        /// <summary>
        /// Gets the setup method of the setup.
        /// </summary>
        SetupMethod SetupMethod { get; }

        /// <summary>
        /// Gets the instrument height of the setup.
        /// </summary>
        double InstrumentHeight { get; }

        /// <summary>
        /// Gets the name of the setup.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the id of the setup.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets the report of the setup.
        /// </summary>
        string Report { get; }

        /// <summary>
        /// Gets the project id.
        /// </summary>
        Guid ProjectId { get; }

        /// <summary>
        /// Gets info about the scanner that was used.
        /// </summary>
        IScannerInfo ScannerInfo { get; }

        /// <summary>
        /// Gets external orientation from old versions.
        /// </summary>
        IExtOrientation Orientation { get; }
    }
}
