using System;
using System.Globalization;
using System.Management;

namespace Alrinor.Scanning.Hardware
{
    /// <summary>
    /// Formats a drive through the volume's WMI Format method (Win32_Volume).
    /// </summary>
    public class DriveFormatter : IDriveFormatter
    {
        private readonly char driveLetter;
        private readonly string label;
        private readonly string fileSystem;
        private readonly bool quickFormat;
        private readonly bool enableCompression;
        private readonly uint? clusterSize;

        private DriveFormatter(char driveLetter, string label, string fileSystem, bool quickFormat, bool enableCompression, uint? clusterSize)
        {
            this.driveLetter = char.ToUpperInvariant(driveLetter);
            this.label = label;
            this.fileSystem = fileSystem;
            this.quickFormat = quickFormat;
            this.enableCompression = enableCompression;
            this.clusterSize = clusterSize;
        }

        /// <summary>
        /// Creates a formatter for the drive <paramref name="driveLetter"/>.
        /// </summary>
        /// <param name="driveLetter">letter of the drive to format</param>
        /// <param name="label">volume label</param>
        /// <param name="fileSystem">file system, e.g. "NTFS"</param>
        /// <param name="quickFormat">true for a quick format</param>
        /// <param name="enableCompression">true to compress the volume</param>
        /// <param name="clusterSize">cluster size in bytes; null for the file system's default</param>
        public static IDriveFormatter Create(char driveLetter, string label, string fileSystem, bool quickFormat, bool enableCompression, uint? clusterSize)
        {
            return new DriveFormatter(driveLetter, label, fileSystem, quickFormat, enableCompression, clusterSize);
        }

        /// <summary>
        /// Formats the drive.
        /// </summary>
        /// <exception cref="InvalidOperationException">the drive is not found or formatting failed</exception>
        public void Run()
        {
            string query = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM Win32_Volume WHERE DriveLetter = '{0}:'", this.driveLetter);
            using (var searcher = new ManagementObjectSearcher(query))
            using (ManagementObjectCollection volumes = searcher.Get())
            {
                foreach (ManagementObject volume in volumes)
                {
                    using (volume)
                    using (ManagementBaseObject parameters = volume.GetMethodParameters("Format"))
                    {
                        parameters["FileSystem"] = this.fileSystem;
                        parameters["QuickFormat"] = this.quickFormat;
                        parameters["Label"] = this.label;
                        parameters["EnableCompression"] = this.enableCompression;
                        if (this.clusterSize.HasValue)
                        {
                            parameters["ClusterSize"] = this.clusterSize.Value;
                        }

                        using (ManagementBaseObject result = volume.InvokeMethod("Format", parameters, null))
                        {
                            uint returnValue = Convert.ToUInt32(result["ReturnValue"], CultureInfo.InvariantCulture);
                            if (returnValue != 0)
                            {
                                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Formatting drive {0}: failed with code {1}", this.driveLetter, returnValue));
                            }
                        }
                    }

                    return;
                }
            }

            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Drive {0}: not found", this.driveLetter));
        }
    }
}
