using System;
using System.Globalization;

namespace Alrinor.Scanning
{
    public static class VersionExtensions
    {
        /// <summary>
        /// Formats a version as firmware number "Major.Minor" with two minor digits (e.g. 2.47),
        /// followed by ".Build" when a build number is set. The revision is left out.
        /// </summary>
        public static string ToFirmwareNrString(this Version version)
        {
            string firmwareNr = string.Format(CultureInfo.InvariantCulture, "{0}.{1:00}", version.Major, version.Minor);
            if (version.Build > 0)
            {
                firmwareNr += string.Format(CultureInfo.InvariantCulture, ".{0}", version.Build);
            }
            return firmwareNr;
        }
    }
}
