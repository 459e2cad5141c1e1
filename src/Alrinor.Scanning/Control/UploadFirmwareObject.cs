using System.IO;
using System.ServiceModel;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// A file streamed to the scanner (firmware package, C&amp;A report, lookup table).
    /// </summary>
    [MessageContract]
    public class UploadFirmwareObject
    {
        [MessageHeader(MustUnderstand = true)]
        public string FileName { get; set; }

        [MessageHeader(MustUnderstand = true)]
        public long Length { get; set; }

        [MessageBodyMember(Order = 1)]
        public Stream FileByteStream { get; set; }
    }
}
