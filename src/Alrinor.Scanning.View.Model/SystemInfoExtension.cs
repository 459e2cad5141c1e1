/*
 * Four extension methods check whether a scanner supports a feature, each in the same way. Each
 * parses the firmware number as a Version and maps the instrument type name to ScannerType,
 * ignoring case. It then fetches that type's feature table and requires both the feature flag and
 * firmware at or above the table's minimum version.
 */
using System;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    public static class SystemInfoExtension
    {
        public static bool CanMonitoring(this SystemInfo systemInfo)
        {
            // Throws if FirmwareNr is null or has fewer than two dotted components; "2.1" parses,
            // "2" does not.
            System.Version version = new System.Version(systemInfo.FirmwareNr);
            ScannerType type;
            // The TryParse result is ignored: an unrecognised name leaves type at
            // default(ScannerType), whose feature table is then used.
            Enum.TryParse<ScannerType>(systemInfo.InstrumentType, true, out type);
            var featureTable = FeatureTableHelper.Get(type);
            if (featureTable.HasMonitoring == false)
                return false;
            // Equal versions pass, so firmware 2.1 against a minimum of 2.1 returns true; "2.1"
            // still ranks below "2.1.0".
            return (version.CompareTo(featureTable.MinVersionForMonitoring) >= 0);
        }

        public static bool CanStoreOnRemoteComputer(this SystemInfo systemInfo)
        {
            System.Version version = new System.Version(systemInfo.FirmwareNr);
            ScannerType type;
            Enum.TryParse<ScannerType>(systemInfo.InstrumentType, true, out type);
            var featureTable = FeatureTableHelper.Get(type);
            if (featureTable.IsStoreOnRemoteComputerSupported == false)
                return false;
            return (version.CompareTo(featureTable.MinVersionForStoreOnRemoteComputer) >= 0);
        }

        public static bool CanSynchInfo(this SystemInfo systemInfo)
        {
            System.Version version = new System.Version(systemInfo.FirmwareNr);
            ScannerType type;
            Enum.TryParse<ScannerType>(systemInfo.InstrumentType, true, out type);
            var featureTable = FeatureTableHelper.Get(type);
            if (featureTable.HasSynchInfo == false)
                return false;
            return (version.CompareTo(featureTable.MinVersionForSynchInfo) >= 0);
        }

        public static bool HasTransactions(this SystemInfo systemInfo)
        {
            System.Version version = new System.Version(systemInfo.FirmwareNr);
            ScannerType type;
            Enum.TryParse<ScannerType>(systemInfo.InstrumentType, true, out type);
            var featureTable = FeatureTableHelper.Get(type);
            if (featureTable.HasTransactions == false)
                return false;
            return (version.CompareTo(featureTable.MinVersionForTransactions) >= 0);
        }
    }
}
