using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Name and size of a log file on the scanner.
    /// </summary>
    [DataContract]
    public class LogFileInfo
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public long FileSize { get; set; }
    }
}
