using System.Collections.Generic;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Names for new points, targets and projects that do not clash with the names in use.
    /// </summary>
    public static class Naming
    {
        /// <summary>
        /// The base name without its trailing digits, followed by the number after the highest number used with it
        /// in <paramref name="knownNames"/>: "T" gives "T1", "CamOri-1" gives "CamOri-3" when "CamOri-2" is in use.
        /// </summary>
        public static string GenerateUniqueName(string baseName, IEnumerable<string> knownNames)
        {
            return Project.NextNumberedName((baseName ?? string.Empty).TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9'), knownNames);
        }
    }
}
