using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Name and size of a lookup table file on the scanner.
    /// </summary>
    [DataContract]
    public class LookupTableFileInfo
    {
        public LookupTableFileInfo(string fileName, long fileSize)
        {
            FileName = fileName;
            FileSize = fileSize;
        }

        [DataMember]
        public string FileName { get; private set; }

        [DataMember]
        public long FileSize { get; private set; }
    }
}
