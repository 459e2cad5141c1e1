/*
 * Declares instrument-level queries and settings: identity strings, power and storage status, tilt
 * handling, kinematic parameters and lookup tables. Battery, storage and pen drive status each
 * have a matching subscription method for changes. The interface is IDisposable, so its owner
 * releases it with Dispose when done.
 */
using System;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.BackendAdapter
{
    public interface ISystemControl : IDisposable
    {
        String GetInstrumentType();
        String GetSerialNumber();
        String GetFirmwareVersion();

        Boolean HasSensitivityFeature();

        BatteryStatus GetBatteryStatus();
        Boolean IsExternallyPowered();

        StorageStatus GetStorageStatus();
        /// <summary>
        /// Pen drive status uses the same StorageStatus type as internal storage, with its own
        /// change subscription below.
        /// </summary>
        StorageStatus GetPenDriveStatus();

        Alrinor.Scanning.Control.TiltCompensation GetTiltCompensation();
        void SetTiltCompensation(Alrinor.Scanning.Control.TiltCompensation tiltCompensation);

        Alrinor.Scanning.Control.OutOfRangeHandling GetTiltOutOfRangeHandling();
        void SetTiltOutOfRangeHandling(Alrinor.Scanning.Control.OutOfRangeHandling outOfRangeHandling);

        Alrinor.Scanning.Control.KinematicParameters GetKinematicParameters();

        /// <summary>
        /// The name, stream and availability calls share the resolution and temperature key, and
        /// the stream call adds lwpoResolution and azStep. A caller can therefore call
        /// IsLookupTableAvailable with the same key first.
        /// </summary>
        String GetLookupTableName(Alrinor.Scanning.ScannerAPI.Data.ScanResolution resolution, LookupTableTemperature temperature);
        System.IO.Stream GetLookupTableStream(Alrinor.Scanning.ScannerAPI.Data.ScanResolution resolution, LookupTableTemperature temperature, Int32 lwpoResolution, Int32 azStep);
        bool IsLookupTableAvailable(Alrinor.Scanning.ScannerAPI.Data.ScanResolution resolution, LookupTableTemperature temperature);

        void OnBatteryStatusChanged(ref Subscription<BatteryStatus> subscription, EventHandler<BatteryStatus> callback);
        void OnNotification(ref Subscription<Alrinor.Scanning.Measurement.Notification> subscription, EventHandler<Alrinor.Scanning.Measurement.Notification> callback);
        void OnStorageStatusChanged(ref Subscription<StorageStatus> subscription, EventHandler<StorageStatus> callback);
        void OnPenDriveStatusChanged(ref Subscription<StorageStatus> subscription, EventHandler<StorageStatus> callback);
    }
}
