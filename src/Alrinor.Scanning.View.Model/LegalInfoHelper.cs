/*
 * Supplies library names paired with license texts read from resources embedded in this assembly.
 * ResourceFileReader builds the resource name from the namespace and file name, and returns null
 * when no such resource exists.
 */
using System.Collections.Generic;
using System.IO;

namespace Alrinor.Scanning.View.Model
{
	public class LegalInfo
	{
		public string LibraryName { get; private set; }
		public string LicenseText { get; private set; }
		public LegalInfo(string libraryName, string licenseText)
		{
            LibraryName = libraryName;
		    LicenseText = licenseText;
		}
	}

	public static class LegalInfoHelper
	{
        /// <summary>
        /// Entries are created only during enumeration, so each enumeration reads both resources
        /// again.
        /// </summary>
        public static IEnumerable<LegalInfo> GetLegalInfos()
		{
			yield return new LegalInfo("Jpeg XR", ResourceFileReader("JpegXR_License.txt"));
			yield return new LegalInfo("Thrift", ResourceFileReader("thrift_License.txt"));
		}

		private static string ResourceFileReader(string filename)
		{
			System.Reflection.Assembly assem = typeof(LegalInfoHelper).Assembly;
			// For example, "thrift_License.txt" is looked up as
			// "Alrinor.Scanning.View.Model.thrift_License.txt".
			Stream myStream = assem.GetManifestResourceStream("Alrinor.Scanning.View.Model." + filename);
			if (null == myStream)
				return null;
			StreamReader sr = new StreamReader(myStream);
			string textContents = sr.ReadToEnd();
			return textContents;
		}
	}
}
