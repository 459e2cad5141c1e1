/*
 * Declares the contract for running a scan on an instrument: reading its features, preparing a
 * measurement for a project, starting and stopping it, and polling or subscribing to progress and
 * state. Start and GetEstimatedTime each come in two matching overloads. Change callbacks are
 * registered through subscription handles passed by reference, alongside the events inherited from
 * IMeasurementControlEvents.
 */
using System;

namespace Alrinor.Scanning.BackendAdapter
{
    public interface IMeasurementControl : IMeasurementControlEvents
    {
        Alrinor.Scanning.ScannerAPI.Data.IScannerFeatures GetScannerFeatures();

        /// <summary>
        /// The setup name defaults to an empty string, so a project id alone is enough.
        /// </summary>
        void InitMeasurement(Guid projectId, string setupName = "");


        /// <summary>
        /// The two overloads differ only in taking ScanMode plus ScanSensitivity versus a single
        /// ScanQuality. integrationTimeMilliseconds is a TimeSpan, so its unit travels with the
        /// value.
        /// </summary>
        void Start(Alrinor.Scanning.Measurement.TaskType taskType, Alrinor.Scanning.ScannerAPI.Data.ScanMode scanMode, Alrinor.Scanning.ScannerAPI.Data.ScanResolution scanResolution, Alrinor.Scanning.ScannerAPI.Data.ScanSensitivity scanSensitivity, bool doubleScan, Alrinor.Scanning.ScannerAPI.Data.PictureResolution picResolution, bool autoExposure, TimeSpan integrationTimeMilliseconds, Alrinor.Scanning.ScannerAPI.Data.WhiteBalance whiteBalance, bool useHdr);
        void Start(Alrinor.Scanning.Measurement.TaskType taskType, Alrinor.Scanning.ScannerAPI.Data.ScanResolution scanResolution, Alrinor.Scanning.ScannerAPI.Data.ScanQuality scanQuality, bool doubleScan, Alrinor.Scanning.ScannerAPI.Data.PictureResolution picResolution, bool autoExposure, TimeSpan integrationTimeMilliseconds, Alrinor.Scanning.ScannerAPI.Data.WhiteBalance whiteBalance, bool useHdr);


        void Stop();

        Progress Progress();

        Alrinor.Scanning.ScannerAPI.Control.ScannerState State();

        Guid GetActiveProject();
        Guid GetActiveSetup();

        /// <summary>
        /// The result is nullable, so callers must handle the case where no estimate is given. The
        /// arguments match the Start overload of the same shape.
        /// </summary>
        TimeSpan? GetEstimatedTime(Alrinor.Scanning.Measurement.TaskType taskType, Alrinor.Scanning.ScannerAPI.Data.ScanMode scanMode, Alrinor.Scanning.ScannerAPI.Data.ScanResolution scanResolution, Alrinor.Scanning.ScannerAPI.Data.ScanSensitivity scanSensitivity, bool doubleScan, Alrinor.Scanning.ScannerAPI.Data.PictureResolution picResolution, bool autoExposure, TimeSpan integrationTimeMilliseconds, Alrinor.Scanning.ScannerAPI.Data.WhiteBalance whiteBalance, bool useHdr);
        TimeSpan? GetEstimatedTime(Alrinor.Scanning.Measurement.TaskType taskType, Alrinor.Scanning.ScannerAPI.Data.ScanResolution scanResolution, Alrinor.Scanning.ScannerAPI.Data.ScanQuality scanQuality, bool doubleScan, Alrinor.Scanning.ScannerAPI.Data.PictureResolution picResolution, bool autoExposure, TimeSpan integrationTimeMilliseconds, Alrinor.Scanning.ScannerAPI.Data.WhiteBalance whiteBalance, bool useHdr);

        /// <summary>
        /// The subscription is passed by ref, so the implementation can write the handle back into
        /// the caller's variable.
        /// </summary>
        void OnNotification(ref Alrinor.Scanning.Measurement.Subscription<Alrinor.Scanning.Measurement.Notification> subscription, EventHandler<Alrinor.Scanning.Measurement.Notification> callback);
        void OnProgressChanged(ref Alrinor.Scanning.Measurement.Subscription<Alrinor.Scanning.ProgressEventArgs> subscription, EventHandler<Alrinor.Scanning.ProgressEventArgs> callback);
        void OnStateChanged(ref Alrinor.Scanning.Measurement.Subscription<StateChangedEventArgs> subscription, EventHandler<StateChangedEventArgs> callback);
    }
}
