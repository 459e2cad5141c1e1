using System;
using System.IO;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// One block of binary result data (a scan line, an image, a footer) on its way to the store.
    /// The fields are written one by one by the binary TCP proxy, so their types fix the wire format.
    /// </summary>
    public class BinaryData
    {
        public Guid ResultId { get; set; }

        public BinaryType BinaryType { get; set; }

        public int Session { get; set; }

        public short Pass { get; set; }

        public int LineNumber { get; set; }

        public long TimeStampBegin { get; set; }

        public long TimeStampEnd { get; set; }

        public int Size { get; set; }

        public Stream Data { get; set; }
    }
}
