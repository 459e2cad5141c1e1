using System.IO;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// One record of a blob slice's line index (file beside the slice, ending ".idx"):
    /// line number, time stamps, offset and size of one written chunk, 32 bytes little-endian.
    /// </summary>
    public struct LineIndexEntry
    {
        public const int RecordSize = 32;

        public LineIndexEntry(int lineNumber, long timeStampBegin, long timeStampEnd, long offset, int size)
        {
            this.LineNumber = lineNumber;
            this.TimeStampBegin = timeStampBegin;
            this.TimeStampEnd = timeStampEnd;
            this.Offset = offset;
            this.Size = size;
        }

        public int LineNumber;
        public long TimeStampBegin;
        public long TimeStampEnd;
        public long Offset;
        public int Size;

        public void Write(BinaryWriter writer)
        {
            writer.Write(this.LineNumber);
            writer.Write(this.TimeStampBegin);
            writer.Write(this.TimeStampEnd);
            writer.Write(this.Offset);
            writer.Write(this.Size);
        }

        public static LineIndexEntry Read(BinaryReader reader)
        {
            return new LineIndexEntry(reader.ReadInt32(), reader.ReadInt64(), reader.ReadInt64(), reader.ReadInt64(), reader.ReadInt32());
        }
    }
}
