/*
 * Wraps one LicenseManagement and forwards every member to it, holding a single private lock for
 * each call, so no two calls through this wrapper run inside the inner object at once. All state
 * lives in the inner object; the wrapper adds only the lock. The two events are passed straight to
 * the inner events, so subscribing takes no lock. Handlers are raised by inner calls such as
 * SetLicenseKey, ClearAllApplicationKeys, ReloadFeatures and the two hardware handlers, so they
 * run on the calling thread while this lock is held. Calls made directly on the inner instance do
 * not take this lock.
 */
using System;
using System.Collections.Generic;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20.LicenseManagement
{
    /// <summary>
    /// Serialises every call into the licence management it wraps, which is shared by all services.
    /// </summary>
    public class LicenseManagementThreadSafe : ILicenseManager, IFeatureManager
    {
        /// <summary>
        /// The one monitor that every member takes; it is private, so only this class can lock on
        /// it.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Holds all the licence, date and feature state; this wrapper keeps none of its own.
        /// </summary>
        private readonly LicenseManagement _inner;

        public LicenseManagementThreadSafe(LicenseManagement inner)
        {
            _inner = inner;
        }

        /// <summary>
        /// Forwarded without the lock, so the handler list lives on the inner object and is raised
        /// by its calls, while the wrapper holds _lock.
        /// </summary>
        public event EventHandler LicenceChange
        {
            add { _inner.LicenceChange += value; }
            remove { _inner.LicenceChange -= value; }
        }

        public event EventHandler FeatureChange
        {
            add { _inner.FeatureChange += value; }
            remove { _inner.FeatureChange -= value; }
        }

        /// <summary>
        /// The inner check returns false for every key, so the lock here only keeps the call in
        /// line with the others.
        /// </summary>
        public bool ValidateLicenseKey(string key)
        {
            lock (_lock)
            {
                return _inner.ValidateLicenseKey(key);
            }
        }

        /// <summary>
        /// A refused key makes the inner call throw ArgumentException, which passes through; the
        /// lock statement releases the monitor as the exception leaves.
        /// </summary>
        public void SetLicenseKey(string key)
        {
            lock (_lock)
            {
                _inner.SetLicenseKey(key);
            }
        }

        public void ClearAllApplicationKeys()
        {
            lock (_lock)
            {
                _inner.ClearAllApplicationKeys();
            }
        }

        /// <summary>
        /// The inner call returns a new list, so the caller can read it after the lock is released
        /// without seeing later SetLicenseKey or ClearAllApplicationKeys changes.
        /// </summary>
        public List<string> GetLicenceKeys()
        {
            lock (_lock)
            {
                return _inner.GetLicenceKeys();
            }
        }

        /// <summary>
        /// Clearing the keys, raising both change events and asking the process manager to restart
        /// all happen while the lock is held.
        /// </summary>
        public void ClearDemoFlag()
        {
            lock (_lock)
            {
                _inner.ClearDemoFlag();
            }
        }

        public DateTime GetMaintenanceDate()
        {
            lock (_lock)
            {
                return _inner.GetMaintenanceDate();
            }
        }

        /// <summary>
        /// The inner call traces a warning and pairs a false result with a null version.
        /// </summary>
        public Tuple<bool, Version> CheckFirmwarePackage(string pathToPackage)
        {
            lock (_lock)
            {
                return _inner.CheckFirmwarePackage(pathToPackage);
            }
        }

        public bool ValidateFirmwarePackage(string pathToPackage)
        {
            lock (_lock)
            {
                return _inner.ValidateFirmwarePackage(pathToPackage);
            }
        }

        /// <summary>
        /// A refused package returns false without a restart; only a package that passes validation
        /// reaches the restart request, which is then made under the lock.
        /// </summary>
        public bool UpdateScanner(string firmwareFileName)
        {
            lock (_lock)
            {
                return _inner.UpdateScanner(firmwareFileName);
            }
        }

        /// <summary>
        /// The date is the clock plus a stored offset; the lock keeps this read from overlapping
        /// the offset write in SetCurrentDate.
        /// </summary>
        public DateTime GetCurrentDate()
        {
            lock (_lock)
            {
                return _inner.GetCurrentDate();
            }
        }

        /// <summary>
        /// Stores only the difference to the present clock, so the returned date keeps running from
        /// the value set.
        /// </summary>
        public void SetCurrentDate(DateTime dateTime)
        {
            lock (_lock)
            {
                _inner.SetCurrentDate(dateTime);
            }
        }

        public void SetEquipmentNo(string equipmentNo)
        {
            lock (_lock)
            {
                _inner.SetEquipmentNo(equipmentNo);
            }
        }

        public ulong GetUniqueId()
        {
            lock (_lock)
            {
                return _inner.GetUniqueId();
            }
        }

        public bool ValidateBaseboardVersion()
        {
            lock (_lock)
            {
                return _inner.ValidateBaseboardVersion();
            }
        }

        public bool ValidateUnlockingKey(string key)
        {
            lock (_lock)
            {
                return _inner.ValidateUnlockingKey(key);
            }
        }

        /// <summary>
        /// FeatureChange is raised on the calling thread with the lock held; a handler that calls
        /// back into this wrapper on the same thread re-enters the lock instead of blocking,
        /// because a C# lock is reentrant.
        /// </summary>
        public void ReloadFeatures()
        {
            lock (_lock)
            {
                _inner.ReloadFeatures();
            }
        }

        /// <summary>
        /// Storing the ring board types and raising FeatureChange form one locked step, so other
        /// threads reading features through this wrapper see the old types or the new, never the
        /// raise half done.
        /// </summary>
        public void AngleRingBoardTypeAvailableEventHandler(AngleRingBoardTypesMessage args)
        {
            lock (_lock)
            {
                _inner.AngleRingBoardTypeAvailableEventHandler(args);
            }
        }

        /// <summary>
        /// Same single locked step as the ring board handler, for the camera type that
        /// IsCameraSupported and HasCameraBoardNewAdvOrSdram read.
        /// </summary>
        public void VectorCameraTypeAvailableEventHandler(VectorCameraTypeMessage args)
        {
            lock (_lock)
            {
                _inner.VectorCameraTypeAvailableEventHandler(args);
            }
        }

        /// <summary>
        /// Each getter takes the lock for that one read only, so reading several features in a row
        /// gives no single snapshot: a hardware message can change values between two reads.
        /// </summary>
        public string AppsVersionInfo
        {
            get { lock (_lock) return _inner.AppsVersionInfo; }
        }

        public Version OverAllFwPackageVersionInfo
        {
            get { lock (_lock) return _inner.OverAllFwPackageVersionInfo; }
        }

        public string SerialNumber
        {
            get { lock (_lock) return _inner.SerialNumber; }
        }

        public ScannerType ScannerType
        {
            get { lock (_lock) return _inner.ScannerType; }
        }

        public string EquipmentNumber
        {
            get { lock (_lock) return _inner.EquipmentNumber; }
        }

        public bool DemoModeActive
        {
            get { lock (_lock) return _inner.DemoModeActive; }
        }

        public bool ProductionModeActive
        {
            get { lock (_lock) return _inner.ProductionModeActive; }
        }

        public bool IsCameraSupported
        {
            get { lock (_lock) return _inner.IsCameraSupported; }
        }

        public bool IsExtCameraSupported
        {
            get { lock (_lock) return _inner.IsExtCameraSupported; }
        }

        public float MaxRangeSupported
        {
            get { lock (_lock) return _inner.MaxRangeSupported; }
        }

        public bool IsMaxRangeSupported
        {
            get { lock (_lock) return _inner.IsMaxRangeSupported; }
        }

        public bool IsFullSpeedSupported
        {
            get { lock (_lock) return _inner.IsFullSpeedSupported; }
        }

        public bool IsCompensationSupported
        {
            get { lock (_lock) return _inner.IsCompensationSupported; }
        }

        public bool ResectionSetupMethodSupported
        {
            get { lock (_lock) return _inner.ResectionSetupMethodSupported; }
        }

        public bool SetAzimuthSetMethodSupported
        {
            get { lock (_lock) return _inner.SetAzimuthSetMethodSupported; }
        }

        public bool IsPhaseBased
        {
            get { lock (_lock) return _inner.IsPhaseBased; }
        }

        public bool IsCheckAndAdjustSupported
        {
            get { lock (_lock) return _inner.IsCheckAndAdjustSupported; }
        }

        public bool IsApiEnabledSupported
        {
            get { lock (_lock) return _inner.IsApiEnabledSupported; }
        }

        public bool HasFiberLaser
        {
            get { lock (_lock) return _inner.HasFiberLaser; }
        }

        public bool HasCameraFilterV2
        {
            get { lock (_lock) return _inner.HasCameraFilterV2; }
        }

        public bool HasCameraBoardNewAdvOrSdram
        {
            get { lock (_lock) return _inner.HasCameraBoardNewAdvOrSdram; }
        }

        public bool HasWirelessConnections
        {
            get { lock (_lock) return _inner.HasWirelessConnections; }
        }

        public bool HasMetalCoatedPrism
        {
            get { lock (_lock) return _inner.HasMetalCoatedPrism; }
        }

        public bool HasBaseboard3
        {
            get { lock (_lock) return _inner.HasBaseboard3; }
        }

        public bool HasEpcRingBoard
        {
            get { lock (_lock) return _inner.HasEpcRingBoard; }
        }

        /// <summary>
        /// Set once when the inner object is built and not changed afterwards.
        /// </summary>
        public double TotalPhysicalMemoryInGB
        {
            get { lock (_lock) return _inner.TotalPhysicalMemoryInGB; }
        }
    }
}
