using System;

namespace Alrinor.Scanning
{
    /// <summary>
    /// The folders and versions of the scanner software's environment.
    /// </summary>
    public interface IScannerEnvironment
    {
        /// <summary>
        /// Version of the scanner's Windows image; an empty version where none is registered.
        /// </summary>
        Version WinImageVersion { get; }

        Version SbcVersion { get; }

        string DataFolder { get; }

        string UsbDataFolder { get; }

        string FactoryMachineConfigFolder { get; }

        string UserMachineConfigFolder { get; }

        string FactoryLicensingFolder { get; }

        string UserLicensingFolder { get; }

        string UserTempFolder { get; }

        string UserConfigFolder { get; }

        string LogFolder { get; }

        string UserFirmwareFolder { get; }

        string LookupTablesFolder { get; }

        string UsbLookupTablesFolder { get; }
    }
}
