using System;
using System.IO;
using System.Text;

namespace Alrinor.Scanning.Measurement.Decoders
{
    /// <summary>
    /// Reads a field scan preview lookup table, a calibration file of the scanner (little-endian):
    /// UInt32 magic "PICI", Int32 version, 16 bytes ASCII serial number (zero padded), Int32 cube resolution,
    /// Int32 number of line time indices; then per time index a UInt16 point count and per point
    /// UInt16 elevation index, Byte cube face, UInt16 column, UInt16 row.
    /// </summary>
    public class PiCiLookupTableDecoder
    {
        public const uint Magic = 0x49434950;
        public const int SerialNumberSize = 16;
        public const int PointSize = 7;

        private readonly BinaryReader reader;

        public PiCiLookupTableDecoder(Stream lookupTable)
        {
            this.reader = new BinaryReader(lookupTable);
        }

        /// <summary>The time index whose points <see cref="ReadPoints"/> reads next.</summary>
        internal int NextTimeIndex { get; set; }

        internal PiCiLookupTableHeader ReadHeader()
        {
            this.reader.BaseStream.Position = 0;
            if (this.reader.ReadUInt32() != Magic)
            {
                throw new InvalidDataException("Not a field scan preview lookup table");
            }
            var header = new PiCiLookupTableHeader
            {
                Version = this.reader.ReadInt32(),
                SerialNumber = Encoding.ASCII.GetString(this.reader.ReadBytes(SerialNumberSize)).TrimEnd('\0'),
                Resolution = this.reader.ReadInt32(),
                NumTimeIndices = this.reader.ReadInt32()
            };
            if (header.Resolution <= 0 || header.NumTimeIndices < 0)
            {
                throw new InvalidDataException("Lookup table header out of range");
            }
            return header;
        }

        internal long Position
        {
            get { return this.reader.BaseStream.Position; }
            set { this.reader.BaseStream.Position = value; }
        }

        internal ushort ReadPointCount()
        {
            return this.reader.ReadUInt16();
        }

        internal PiCiLookupPoint[] ReadPoints(int count)
        {
            var points = new PiCiLookupPoint[count];
            for (int i = 0; i < count; ++i)
            {
                points[i].PointIndex = this.reader.ReadUInt16();
                points[i].Face = this.reader.ReadByte();
                points[i].Column = this.reader.ReadUInt16();
                points[i].Row = this.reader.ReadUInt16();
            }
            return points;
        }

        /// <summary>
        /// True when the file is a lookup table whose points all lie on the cube.
        /// </summary>
        public static bool CheckLookupTable(string fileName)
        {
            try
            {
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    var decoder = new PiCiLookupTableDecoder(stream);
                    PiCiLookupTableHeader header = decoder.ReadHeader();
                    for (int t = 0; t < header.NumTimeIndices; ++t)
                    {
                        foreach (PiCiLookupPoint point in decoder.ReadPoints(decoder.ReadPointCount()))
                        {
                            if (point.Face >= Data.CubeMap.NumFaces || point.Column >= header.Resolution || point.Row >= header.Resolution)
                            {
                                return false;
                            }
                        }
                    }
                    return stream.Position == stream.Length;
                }
            }
            catch (IOException)
            {
                return false;
            }
        }

        public static string GetSerialNumber(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return new PiCiLookupTableDecoder(stream).ReadHeader().SerialNumber;
            }
        }
    }
}
