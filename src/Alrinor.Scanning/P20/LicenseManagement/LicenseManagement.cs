using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Alrinor.Scanning.ApplicationControl;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20.LicenseManagement
{
    /// <summary>
    /// The scanner's licences and features. The identity of the instrument (type, serial, equipment
    /// number, unique id) comes from the base board. Licence keys, unlocking keys and firmware packages
    /// are accepted only when they verify for this scanner; no verification rule ships with this code,
    /// so every key and package is refused, no key is stored and the licensed options stay off.
    /// Features that describe the hardware come from the modules that report it (angle ring boards,
    /// internal camera) and from the machine (memory).
    /// </summary>
    public class LicenseManagement : ILicenseManager, IFeatureManager
    {
        private static readonly TraceSource Tracer = new TraceSource("LICENSE");
        private readonly IP20BaseBoard _baseBoard;
        private readonly IProcMan _procMan;
        private readonly List<string> _licenseKeys = new List<string>();
        private TimeSpan _dateOffset = TimeSpan.Zero;
        private AngleRingBoardTypes _angleRingBoardTypes;
        private VectorCameraType? _vectorCameraType;

        public LicenseManagement(IP20BaseBoard baseBoard, IProcMan procMan)
        {
            _baseBoard = baseBoard;
            _procMan = procMan;
            TotalPhysicalMemoryInGB = new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory / (1024.0 * 1024.0 * 1024.0);
        }

        public event EventHandler LicenceChange;

        public event EventHandler FeatureChange;

        #region Licence

        public bool ValidateLicenseKey(string key)
        {
            // A key counts only when it verifies for this scanner; no rule to verify one is known here.
            return false;
        }

        public void SetLicenseKey(string key)
        {
            if (!ValidateLicenseKey(key))
            {
                Tracer.TraceEvent(TraceEventType.Warning, 0, "License key refused");
                throw new ArgumentException("The license key is not valid for this scanner.", "key");
            }
            _licenseKeys.Add(key);
            OnLicenceChange();
        }

        public void ClearAllApplicationKeys()
        {
            _licenseKeys.Clear();
            OnLicenceChange();
        }

        public List<string> GetLicenceKeys()
        {
            return new List<string>(_licenseKeys);
        }

        public void ClearDemoFlag()
        {
            ClearAllApplicationKeys();
            _procMan.RestartSystem();
        }

        /// <summary>
        /// The end of maintenance that a valid licence carries; DateTime.MinValue without one.
        /// </summary>
        public DateTime GetMaintenanceDate()
        {
            return DateTime.MinValue;
        }

        public bool ValidateUnlockingKey(string key)
        {
            return false;
        }

        public bool DemoModeActive
        {
            get { return false; }
        }

        public bool ProductionModeActive
        {
            get { return false; }
        }

        #endregion

        #region Firmware

        public Tuple<bool, Version> CheckFirmwarePackage(string pathToPackage)
        {
            return Tuple.Create(ValidateFirmwarePackage(pathToPackage), (Version)null);
        }

        /// <summary>
        /// A firmware package is installed only when it verifies as made for this scanner; no rule to
        /// verify one is known here, so every package is refused.
        /// </summary>
        public bool ValidateFirmwarePackage(string pathToPackage)
        {
            Tracer.TraceEvent(TraceEventType.Warning, 0, "Firmware package {0} refused", pathToPackage);
            return false;
        }

        public bool UpdateScanner(string firmwareFileName)
        {
            if (!ValidateFirmwarePackage(firmwareFileName))
            {
                return false;
            }
            // a verified package is installed while the system restarts
            _procMan.RestartSystem();
            return true;
        }

        public bool ValidateBaseboardVersion()
        {
            // the base board reports no firmware version that could be verified
            return false;
        }

        public string AppsVersionInfo
        {
            get { return string.Empty; }
        }

        public Version OverAllFwPackageVersionInfo
        {
            get { return typeof(LicenseManagement).Assembly.GetName().Version; }
        }

        #endregion

        #region Instrument

        public string SerialNumber
        {
            get { return _baseBoard.SerialNumber; }
        }

        public ScannerType ScannerType
        {
            get { return _baseBoard.ScannerType; }
        }

        public string EquipmentNumber
        {
            get { return _baseBoard.EquipmentNumber; }
        }

        public void SetEquipmentNo(string equipmentNo)
        {
            _baseBoard.EquipmentNumber = equipmentNo;
        }

        public ulong GetUniqueId()
        {
            return _baseBoard.UniqueId;
        }

        public DateTime GetCurrentDate()
        {
            return DateTime.Now + _dateOffset;
        }

        public void SetCurrentDate(DateTime dateTime)
        {
            _dateOffset = dateTime - DateTime.Now;
        }

        #endregion

        #region Features

        public void ReloadFeatures()
        {
            var handler = FeatureChange;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        // Licensed options: only a valid licence key unlocks them.
        public bool IsExtCameraSupported { get { return false; } }
        public float MaxRangeSupported { get { return 0f; } }
        public bool IsMaxRangeSupported { get { return false; } }
        public bool IsFullSpeedSupported { get { return false; } }
        public bool IsCompensationSupported { get { return false; } }
        public bool ResectionSetupMethodSupported { get { return false; } }
        public bool SetAzimuthSetMethodSupported { get { return false; } }
        public bool IsCheckAndAdjustSupported { get { return false; } }
        public bool IsApiEnabledSupported { get { return false; } }

        // Hardware, as far as a module reports it.
        public bool IsCameraSupported
        {
            get { return _vectorCameraType.HasValue; }
        }

        public bool HasCameraBoardNewAdvOrSdram
        {
            get { return _vectorCameraType == VectorCameraType.Pid302RoadrunnerNewAdv || _vectorCameraType == VectorCameraType.Pid303RoadrunnerNewSdram; }
        }

        public bool HasEpcRingBoard
        {
            get
            {
                var types = _angleRingBoardTypes;
                return types != null && (types.AzAngleRingBoardType == AngleRingBoardType.Epc || types.ElAngleRingBoardType == AngleRingBoardType.Epc);
            }
        }

        public double TotalPhysicalMemoryInGB { get; private set; }

        // Hardware that no module reports.
        public bool IsPhaseBased { get { return false; } }
        public bool HasFiberLaser { get { return false; } }
        public bool HasCameraFilterV2 { get { return false; } }
        public bool HasWirelessConnections { get { return false; } }
        public bool HasMetalCoatedPrism { get { return false; } }
        public bool HasBaseboard3 { get { return false; } }

        public void AngleRingBoardTypeAvailableEventHandler(AngleRingBoardTypesMessage args)
        {
            _angleRingBoardTypes = args.AngleRingBoardTypes;
            ReloadFeatures();
        }

        public void VectorCameraTypeAvailableEventHandler(VectorCameraTypeMessage args)
        {
            _vectorCameraType = args.VectorCameraType;
            ReloadFeatures();
        }

        #endregion

        private void OnLicenceChange()
        {
            var handler = LicenceChange;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            ReloadFeatures();
        }
    }
}
