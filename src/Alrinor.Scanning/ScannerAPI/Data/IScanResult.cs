using System;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// ScanQuality Enum
    /// </summary>
    public enum ScanQuality
    {
        Quality1,
        Quality2,
        Quality3,
        Quality4
    }

    /// <summary>
    /// ScanSensitivity Enum
    /// </summary>
    public enum ScanSensitivity
    {
        Normal,
        High
    }

    public enum ResultStatus
    {
        None,
        Finished,
        AbortedByUser,
        AbortedByError,
        AbortedByTiltOutOfRange
    }

    /// <summary>
    /// Interface for scan result data.
    /// </summary>
    public interface IScanResult
    {
        /// <summary>
        /// Gets the creation date of the result data.
        /// </summary>
        DateTime CreationDate { get; }

        /// <summary>
        /// Gets the resolution at 10 m.
        /// </summary>
        ScanResolution Resolution { get; }

        /// <summary>
        /// Gets the quality setting, if available. Only available with high quality option.
        /// </summary>
        ScanQuality? QualitySetting { get; }

        /// <summary>
        /// Gets a value indicating whether the compensator was active.
        /// </summary>
        bool Compensator { get; }

        /// <summary>
        /// Gets the horizontal center angle.
        /// </summary>
        double CenterAz { get; }

        /// <summary>
        /// Gets the vertical center angle.
        /// </summary>
        double CenterEl { get; }

        /// <summary>
        /// Gets the delta horizontal angle.
        /// </summary>
        double DeltaAz { get; }

        /// <summary>
        /// Gets the delta vertical angle.
        /// </summary>
        double DeltaEl { get; }

        /// <summary>
        /// Gets the number of horizontal points.
        /// </summary>
        int NumAz { get; }

        /// <summary>
        /// Gets the number of scanned lines.
        /// </summary>
        int NumScannedLines { get; }

        /// <summary>
        /// Gets the number of vertical points.
        /// </summary>
        int NumEl { get; }

        /// <summary>
        /// Gets the project id.
        /// </summary>
        Guid ProjectId { get; }

        /// <summary>
        /// Gets the setup setup id.
        /// </summary>
        Guid ScanWorldId { get; }

        /// <summary>
        /// Gets the result id.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Gets the name of the result.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the scan mode, if available (only TriMap HD or newer versions).
        /// Otherwise return null.
        /// </summary>
        ScanMode? ScanMode { get; }

        /// <summary>
        /// Gets the sensitivity setting, if available. Only available with scan mode: Speed.
        /// </summary>
        ScanSensitivity? SensitivitySetting { get; }

        /// <summary>
        /// Gets a value indicating whether environmental data is available.
        /// </summary>
        bool HasEnvironmentalCorrection { get; }

        /// <summary>
        /// Gets the atmospheric data (data for environmental correction).
        /// </summary>
        IAtmosphericCorrection AtmosphericCorrection { get; }

        /// <summary>
        /// Gets a value indicating whether double scan was done.
        /// </summary>
        bool DoubleScan { get; }

        /// <summary>
        /// Gets the resolution in mm at 10 m.
        /// </summary>
        double ResolutionInMm { get; }

        /// <summary>
        /// Returns the status of the result
        /// </summary>
        ResultStatus Status { get; }

        /// <summary>
        /// Gets the range filter configuration of the result data.
        /// </summary>
        IRangeFilter RangeFilter { get; }
    }
}
