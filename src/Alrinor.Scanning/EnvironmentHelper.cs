using System;
using Microsoft.Win32;

namespace Alrinor.Scanning
{
    /// <summary>
    /// Tells whether the software runs on the scanner itself and on which hardware platform. The scanner's
    /// Windows image registers its versions under HKLM\Software\Alrinor Geosystems\Versions (see
    /// <see cref="IScannerEnvironment.WinImageVersion"/>); a PC has no such key.
    /// </summary>
    public static class EnvironmentHelper
    {
        private const string VersionsKey = @"Software\Alrinor Geosystems\Versions";

        private static readonly Lazy<bool> runsOnScanner = new Lazy<bool>(() => OpenVersionsKey(key => key != null));

        private static readonly Lazy<string> platform = new Lazy<string>(() => OpenVersionsKey(key => key == null ? null : key.GetValue("Platform") as string));

        /// <summary>
        /// Gets whether the software runs on the scanner.
        /// </summary>
        public static bool RunsOnScanner
        {
            get { return runsOnScanner.Value; }
        }

        /// <summary>
        /// Gets whether the software runs on a scanner of the Roadrunner platform.
        /// </summary>
        public static bool RunsOnRoadrunnerScanner
        {
            get { return RunsOnScanner && string.Equals(platform.Value, "Roadrunner", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Gets whether the software runs on a scanner of the Marvin platform.
        /// </summary>
        public static bool RunsOnMarvinScanner
        {
            get { return RunsOnScanner && string.Equals(platform.Value, "Marvin", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Gets or sets the folder below CommonApplicationData (starting with a backslash) that holds the data
        /// on a PC; null for the default "\Alrinor.Scanning".
        /// </summary>
        public static string RootFolder { get; set; }

        private static T OpenVersionsKey<T>(Func<RegistryKey, T> read)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(VersionsKey))
            {
                return read(key);
            }
        }
    }
}
