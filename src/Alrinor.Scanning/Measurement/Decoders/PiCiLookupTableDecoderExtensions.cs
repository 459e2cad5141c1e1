using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace Alrinor.Scanning.Measurement.Decoders
{
    public static class PiCiLookupTableDecoderExtensions
    {
        /// <summary>Distance at which a point spacing is given, in meters.</summary>
        private const double ReferenceDistance = 10.0;

        /// <summary>
        /// Reads the header and indexes the table: per time index the offset of its point count and the number of its points.
        /// </summary>
        public static void InitLookupTables(this PiCiLookupTableDecoder decoder, out PiCiLookupTableHeader header,
            out long[] timeIndexToOffsetLut, out ushort[] timeIndexToNumOfPointsLut)
        {
            header = decoder.ReadHeader();
            timeIndexToOffsetLut = new long[header.NumTimeIndices];
            timeIndexToNumOfPointsLut = new ushort[header.NumTimeIndices];
            for (int t = 0; t < header.NumTimeIndices; ++t)
            {
                timeIndexToOffsetLut[t] = decoder.Position;
                timeIndexToNumOfPointsLut[t] = decoder.ReadPointCount();
                decoder.Position += timeIndexToNumOfPointsLut[t] * PiCiLookupTableDecoder.PointSize;
            }
        }

        /// <summary>
        /// Makes <paramref name="timeIndexStart"/> the first time index that <see cref="DecodePoints"/> reads.
        /// </summary>
        public static void InitDecodingPoints(this PiCiLookupTableDecoder decoder, long[] timeIndexToOffsetLut, int timeIndexStart)
        {
            decoder.NextTimeIndex = timeIndexToOffsetLut.Length == 0 ? 0 : timeIndexStart % timeIndexToOffsetLut.Length;
        }

        /// <summary>
        /// Reads the points of the next <paramref name="numberOfLines"/> time indices, going on at index 0 after the
        /// last one, into <paramref name="pointList"/>. The table's pixels are taken as they are, in the resolution of
        /// its cube (<paramref name="treatResolutionAsNativeDce4"/>).
        /// </summary>
        public static void DecodePoints(this PiCiLookupTableDecoder decoder, int numberOfLines, Dictionary<uint, PiCiLookupPoint[]> pointList,
            bool treatResolutionAsNativeDce4, long[] timeIndexToOffsetLut)
        {
            int numTimeIndices = timeIndexToOffsetLut.Length;
            for (int i = 0; i < numberOfLines && numTimeIndices > 0; ++i)
            {
                int t = decoder.NextTimeIndex;
                decoder.Position = timeIndexToOffsetLut[t];
                pointList[(uint)t] = decoder.ReadPoints(decoder.ReadPointCount());
                decoder.NextTimeIndex = (t + 1) % numTimeIndices;
            }
        }

        /// <summary>
        /// File name of the lookup table for a point spacing (mm at 10 m) and a temperature range.
        /// </summary>
        public static string GetLookupTableName(double pointSpacing, LookupTableTemperature temperature)
        {
            return string.Format(CultureInfo.InvariantCulture, "PiCi_{0:0.###}_{1}.lut", pointSpacing, temperature);
        }

        /// <summary>
        /// File name of the lookup table for a point spacing, an LWPO resolution and an azimuth step.
        /// </summary>
        public static string GetLookupTableName(double pointSpacing, int lwpoResolution, int azStep, LookupTableTemperature temperature)
        {
            return string.Format(CultureInfo.InvariantCulture, "PiCi_{0:0.###}_{1}_{2}_{3}.lut", pointSpacing, lwpoResolution, azStep, temperature);
        }

        /// <summary>
        /// True when <paramref name="folder"/> holds a valid lookup table for the point spacing and temperature range.
        /// </summary>
        public static bool IsLookupTableAvailable(string folder, double pointSpacing, LookupTableTemperature temperature)
        {
            string fileName = Path.Combine(folder, GetLookupTableName(pointSpacing, temperature));
            return File.Exists(fileName) && PiCiLookupTableDecoder.CheckLookupTable(fileName);
        }

        /// <summary>
        /// True when <paramref name="fileName"/> is named as <see cref="GetLookupTableName"/> names lookup tables.
        /// </summary>
        public static bool ValidateLookupTableName(string fileName)
        {
            Match match = Regex.Match(Path.GetFileName(fileName ?? string.Empty), @"^PiCi_\d+(\.\d+)?_(\w+)\.lut$");
            return match.Success && Enum.IsDefined(typeof(LookupTableTemperature), match.Groups[2].Value);
        }

        /// <summary>
        /// Number of azimuth positions that a point spacing (mm at 10 m) gives in <paramref name="angle"/> (radian).
        /// </summary>
        public static double GetNumberOfAngularPositions(this double pointSpacing, double angle)
        {
            return angle / Math.Atan(pointSpacing / 1000.0 / ReferenceDistance);
        }
    }
}
