/*
 * Works out the folder paths used by the scanning software, creates most of those directories, and
 * shares one instance per process through a lazily built singleton. Off the scanner, every path
 * sits under a root folder. Each later source of that root overrides the earlier ones: first the
 * common application-data folder plus a suffix, then a "RootFolder" setting in the entry
 * assembly's config file, then a "/rootfolder:" command-line argument. On the scanner, fixed drive
 * paths are used instead. There, if the data folder cannot be created for an IO reason other than
 * a missing directory, its drive is formatted and creation is tried again. The class also reports
 * one version read from the registry and another taken from the executing assembly.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using Alrinor.Scanning.Hardware;
using Microsoft.Win32;

namespace Alrinor.Scanning
{
    /// <summary>
    /// Implements <see cref="IScannerEnvironment"/>.
    /// The root folder can be set with the "RootFolder" entry of <see cref="ConfigurationManager.AppSettings"/>.
    /// To make method <see cref="ScannerEnvironment.ScannerEnvironment"/> configurable we search for a value stored in a call to <see cref="System.Environment.GetCommandLineArgs"/>.
    /// </summary>
    public class ScannerEnvironment : IScannerEnvironment
    {
        #region private data

        private static readonly object lockInstance = new object();
        /// <summary>
        /// Stays null until Instance is first read or SetInstance is called. Every property reader
        /// afterwards shares the same object.
        /// </summary>
        private static IScannerEnvironment instance;

        private string dataFolder;
        private string usbDataFolder;
        private string factoryMachineConfigFolder;
        private string userMachineConfigFolder;
        private string factoryLicensingFolder;
        private string userLicensingFolder;
        private string userTempFolder;
        private string userConfigFolder;
        private string logFolder;
        private string userFirmwareFolder;
        private string lookupTablesFolder;
        private string usbLookupTablesFolder;

        #endregion

        /// <summary>
        /// Sets your own <paramref name="scannerEnvironment"/>
        /// </summary>
        /// <param name="scannerEnvironment">your own <see cref="IScannerEnvironment" /></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This is a setter.")]
        public static void SetInstance(IScannerEnvironment scannerEnvironment)
        {
            // This assignment takes no lock and replaces any existing instance. Passing null makes
            // the next Instance read build a fresh ScannerEnvironment.
            instance = scannerEnvironment;
        }

        /// <summary>
        /// gets <see cref="IScannerEnvironment"/>
        /// </summary>
        public static IScannerEnvironment Instance
        {
            get
            {
                // In this double-checked pattern, the outer test skips the lock once an instance
                // exists. The inner test stops a second thread that also passed the outer test
                // from building another instance.
                if (instance == null)
                {
                    lock (lockInstance)
                    {
                        if (instance == null)
                        {
                            instance = new ScannerEnvironment();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.WinImageVersion"/>
        /// </summary>
        public Version WinImageVersion
        {
            get
            {
                // OpenSubKey returns null when the key is absent; the code then falls through and
                // returns new Version(), which is 0.0.
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(@"Software\Alrinor Geosystems\Versions"))
                {
                    if (registryKey != null)
                    {
                        // If any of the three values is missing, GetValue yields null and ToString
                        // throws. A non-numeric value makes int.Parse throw. For example, values
                        // 5, 2 and 1030 give version 5.2.1030.
                        int majorVersion = int.Parse(registryKey.GetValue("MajorVersion").ToString());
                        int minorVersion = int.Parse(registryKey.GetValue("MinorVersion").ToString());
                        int buildVersion = int.Parse(registryKey.GetValue("BuildVersion").ToString());
                        return new Version(majorVersion, minorVersion, buildVersion);
                    }
                }
                return new Version();
            }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.SbcVersion"/>
        /// </summary>
        public Version SbcVersion
        {
            get
            {
                // This is the version of the assembly containing this class, not of the
                // application that loaded it.
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScannerEnvironment"/> class.
        /// </summary>
        private ScannerEnvironment()
        {
            // The flag is read once so that both branches and the final firmware-folder check
            // agree.
            bool runsOnScanner = EnvironmentHelper.RunsOnScanner;

            if (!runsOnScanner)
            {
                // With SpecialFolderOption.Create, the common application-data folder is created
                // if it does not exist.
                string rootFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.Create);
                // The suffix is appended directly, so it must start with a backslash. For example,
                // C:\ProgramData plus \Alrinor.Scanning gives C:\ProgramData\Alrinor.Scanning.
                string rootFolderSuffix = EnvironmentHelper.RootFolder ?? @"\Alrinor.Scanning";
                rootFolder += rootFolderSuffix;

                // When no managed entry assembly exists, the config-file lookup is skipped.
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                if (null != entryAssembly)
                {
                    string p = entryAssembly.Location;
                    // OpenExeConfiguration reads the config file that belongs to that executable.
                    // HasFile is false when that file does not exist, and the default root is then
                    // kept.
                    Configuration config = ConfigurationManager.OpenExeConfiguration(p);
                    if (config.HasFile)
                    {
                        KeyValueConfigurationElement element = config.AppSettings.Settings["RootFolder"];
                        if (element != null)
                        {
                            // The configured value replaces the whole root, including the suffix,
                            // rather than being appended to it.
                            rootFolder = element.Value;
                        }
                    }
                }

                // Catch any errors resulting from the commandline
                try
                {
                    string[] commandLineArgs = Environment.GetCommandLineArgs();
                    // The prefix match ignores case, and the first matching argument wins. The
                    // value itself keeps its original casing. For example, "/RootFolder:D:\Scan"
                    // yields D:\Scan.
                    string commandLineArg = commandLineArgs.FirstOrDefault(a => a.ToLower().StartsWith("/rootfolder:"));
                    if (!string.IsNullOrEmpty(commandLineArg))
                    {
                        // Any exception during this lookup is swallowed, so the root chosen by the
                        // earlier sources stays in effect.
                        rootFolder = commandLineArg.Substring("/rootfolder:".Length);
                    }
                }
                catch (Exception)
                {
                }

                // CreateDirectory also creates missing parent folders and does nothing if the
                // folder already exists.
                Directory.CreateDirectory(rootFolder);

                // Each subfolder is the root plus a backslash and a name. A root that already ends
                // in a backslash therefore produces a doubled separator.
                DataFolder = rootFolder + @"\Data";
                UsbDataFolder = rootFolder + @"\UsbData";
                FactoryMachineConfigFolder = rootFolder + @"\FactoryMachineConfig";
                UserMachineConfigFolder = rootFolder + @"\UserMachineConfig";
                FactoryLicensingFolder = rootFolder + @"\FactoryLicensing";
                UserLicensingFolder = rootFolder + @"\UserLicensing";
                UserTempFolder = rootFolder + @"\Temp";
                UserConfigFolder = rootFolder + @"\Config";
                LogFolder = rootFolder + @"\Log";
                UserFirmwareFolder = rootFolder + @"\UsbFirmware";
                LookupTablesFolder = rootFolder + @"\LookupTables";
                UsbLookupTablesFolder = rootFolder + @"\UsbLookupTables";

                // UsbDataFolder, LogFolder and UsbLookupTablesFolder are never created by this
                // constructor, on either branch.
                Directory.CreateDirectory(DataFolder);
            }
            else
            {
                DataFolder = @"F:\Data";
                // The two USB paths are relative names, unlike the absolute drive paths around
                // them.
                UsbDataFolder = @"Data";
                FactoryMachineConfigFolder = @"D:\MachineConfig";
                UserMachineConfigFolder = @"E:\MachineConfig";
                FactoryLicensingFolder = @"D:\Licensing";
                UserLicensingFolder = @"E:\Licensing";
                UserTempFolder = @"E:\Temp";
                UserConfigFolder = @"E:\Config";
                LogFolder = @"E:\Log";
                // On the scanner, firmware shares the temp folder, which the creation step below
                // already covers.
                UserFirmwareFolder = @"E:\Temp";
                LookupTablesFolder = @"F:\LookupTables";
                UsbLookupTablesFolder = @"LookupTables";

                // If the data drive cannot be used, format it and try again.
                try
                {
                    Directory.CreateDirectory(DataFolder);
                }
                catch (IOException ex)
                {
                    // DirectoryNotFoundException derives from IOException, so it is rethrown here
                    // with its stack intact. Only other IO errors lead to formatting.
                    if (ex is DirectoryNotFoundException)
                    {
                        throw;
                    }

                    // The first character of the data path is its drive letter, for example 'F'
                    // for F:\Data.
                    char firstLetter = DataFolder[0];
                    // The drive letter is passed along with the strings "UserData" and "NTFS" and
                    // the remaining arguments as shown.
                    IDriveFormatter driveFormatter = DriveFormatter.Create(firstLetter, @"UserData", "NTFS", true, false, null);
                    driveFormatter.Run();
                    // This second attempt is not guarded. If it fails, the exception leaves the
                    // constructor and Instance, the instance stays null, and the next read tries
                    // the whole setup again.
                    Directory.CreateDirectory(DataFolder);
                }
            }

            // These folders are created on both branches, after the root and the data folder
            // exist.
            Directory.CreateDirectory(FactoryMachineConfigFolder);
            Directory.CreateDirectory(UserMachineConfigFolder);
            Directory.CreateDirectory(FactoryLicensingFolder);
            Directory.CreateDirectory(UserLicensingFolder);
            Directory.CreateDirectory(UserTempFolder);
            Directory.CreateDirectory(UserConfigFolder);
            Directory.CreateDirectory(LookupTablesFolder);

            // The firmware folder is created only off the scanner, because on the scanner it
            // equals UserTempFolder, which was already created.
            if (!runsOnScanner)
            {
                Directory.CreateDirectory(UserFirmwareFolder);
            }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.DataFolder"/>
        /// </summary>
        public string DataFolder
        {
            // Like every path property here, this one is assigned only in the private constructor
            // and is read-only afterwards.
            get { return dataFolder; }
            private set { dataFolder = value; }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.UsbDataFolder"/>
        /// </summary>
        public string UsbDataFolder
        {
            get { return usbDataFolder; }
            private set { usbDataFolder = value; }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.FactoryMachineConfigFolder"/>
        /// </summary>
        public string FactoryMachineConfigFolder
        {
            get { return factoryMachineConfigFolder; }
            private set { factoryMachineConfigFolder = value; }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.UserMachineConfigFolder"/>
        /// </summary>
        public string UserMachineConfigFolder
        {
            get { return userMachineConfigFolder; }
            private set { userMachineConfigFolder = value; }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.FactoryLicensingFolder"/>
        /// </summary>
        public string FactoryLicensingFolder
        {
            get { return factoryLicensingFolder; }
            private set { factoryLicensingFolder = value; }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.UserLicensingFolder"/>
        /// </summary>
        public string UserLicensingFolder
        {
            get { return userLicensingFolder; }
            private set { userLicensingFolder = value; }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.UserTempFolder"/>
        /// </summary>
        public string UserTempFolder
        {
            get { return userTempFolder; }
            private set { userTempFolder = value; }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.UserConfigFolder"/>
        /// </summary>
        public string UserConfigFolder
        {
            get { return userConfigFolder; }
            private set { userConfigFolder = value; }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.LogFolder"/>
        /// </summary>
        public string LogFolder
        {
            get { return logFolder; }
            private set { logFolder = value; }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.UserFirmwareFolder"/>
        /// </summary>
        public string UserFirmwareFolder
        {
            get { return userFirmwareFolder; }
            private set { userFirmwareFolder = value; }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.LookupTablesFolder"/>
        /// </summary>
        public string LookupTablesFolder
        {
            get { return lookupTablesFolder; }
            private set { lookupTablesFolder = value; }
        }

        /// <summary>
        /// <see cref="IScannerEnvironment.UsbLookupTablesFolder"/>
        /// </summary>
        public string UsbLookupTablesFolder
        {
            get { return usbLookupTablesFolder; }
            private set { usbLookupTablesFolder = value; }
        }
    }
}
