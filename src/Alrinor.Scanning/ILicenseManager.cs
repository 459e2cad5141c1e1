using System;
using System.Collections.Generic;

namespace Alrinor.Scanning
{
    /// <summary>
    /// interface for application settings
    /// </summary>
    public interface ILicenseManager
    {
        /// <summary>
        /// verifies the given application key is valid for this scanner
        /// </summary>
        /// <param name="key">key to verify</param>
        /// <returns>true if key is valid, false if key is invalid</returns>
        bool ValidateLicenseKey(string key);

        /// <summary>
        /// sets an application key
        /// </summary>
        /// <param name="key">key to register</param>
        void SetLicenseKey(string key);

        /// <summary>
        /// clears all keys
        /// </summary>
        void ClearAllApplicationKeys();

        /// <summary>
        /// Returns all used licence keys
        /// </summary>
        /// <returns>string list with all licence keys</returns>
        List<string> GetLicenceKeys();

        /// <summary>
        /// clears the demo flag
        /// 1. clears all keys
        /// 2. reboot to initial state
        /// </summary>
        void ClearDemoFlag();

        /// <summary>
        /// Gets the Maintenance Date
        /// </summary>
        DateTime GetMaintenanceDate();

        /// <summary>
        /// checks the scanner firmware 
        /// </summary>
        /// <param name="pathToPackage">Path to the fw package which shall be checked</param>
        Tuple<bool, Version> CheckFirmwarePackage(string pathToPackage);

        /// <summary>
        /// verifies the given application firmware package 
        /// </summary>
        /// <param name="pathToPackage">Path to the fw package which shall be checked</param>
        bool ValidateFirmwarePackage(string pathToPackage);

        /// <summary>
        /// Information about potentially incorrect applications installed on the field pc
        /// </summary>
        string AppsVersionInfo { get; }

        /// <summary>
        /// Returns the version of the AggregateComponents.dll
        /// Used to check if wrong/old FW files have been una-bidgedly installed on the FieldPC
        /// </summary>
        Version OverAllFwPackageVersionInfo { get; }

        string SerialNumber { get; }
        ScannerType ScannerType { get; }
        string EquipmentNumber { get; }
        bool UpdateScanner(string firmwareFileName);
        DateTime GetCurrentDate();
        void SetCurrentDate(DateTime dateTime);
        void SetEquipmentNo(string equipmentNo);
        ulong GetUniqueId();
        bool DemoModeActive { get; }
        bool ProductionModeActive { get; }
        event EventHandler LicenceChange;
        bool ValidateBaseboardVersion();
        bool ValidateUnlockingKey(string key);
    }
}
