using System;
using System.Runtime.InteropServices;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// Layout of one scan line of the sensor stream, as the simulator's ScanLineStream writes it and the
    /// containers and decoders read it (all little-endian):
    /// header = sync marker (16 bytes 0x00, 0x11 ... 0xFF) + <see cref="P20ScanLineHeader"/>;
    /// body = per elevation one <see cref="P20ScanPointDirection"/> and NumReturns <see cref="P20ScanPointReturn"/>;
    /// footer = <see cref="P20ScanLineFooter"/> (12 bytes) + 120 reserved bytes + the sync marker again.
    /// </summary>
    public static class SensorStreamFormat
    {
        public const int SyncMarkerSize = 16;
        public const int FooterReservedSize = 120;

        /// <summary>Header flags.</summary>
        public const int FlagBackLine = 1, FlagFirstLineInTime = 2, FlagTrigonometricData = 4, FlagTiltValid = 8;

        /// <summary>Footer flags.</summary>
        public const int FlagLastLineInTime = 1;

        /// <summary>The low byte of a return's status: a measured return, or no return.</summary>
        public const int StatusValid = 7, StatusNoReturn = 19;

        /// <summary>Bits of a return's status beside its low byte.</summary>
        public const int StatusMixedPixel = 0x100, StatusAdcOverflow = 0x200, StatusAmbiguity = 0x400;

        /// <summary>Ranges are fixed point in units of 2^-20 m.</summary>
        public const double RangeUnitsPerMeter = 1 << 20;

        /// <summary>Direction cosines and sines are fixed point with 0x7fffffff as one.</summary>
        public const double TrigonometricOne = 0x7fffffff;

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct P20ScanLineHeader
        {
            public int LineTimeIndex;
            public int NumElevations;
            public int NumReturns;
            public int Flags;
            /// <summary>Degrees Celsius.</summary>
            public double Temperature;
            public double InclLenOriAtAz0;
            public double InclCroOriAtAz0;
            /// <summary>Microseconds since 1970-01-01 UTC.</summary>
            public ulong FirstPointTimeStamp;
            public ulong LastPointTimeStamp;
        }

        /// <summary>
        /// Either two unsigned angles ([0, 2π) over the full uint range, each written twice), or the fixed
        /// point cosines and sines of the angles, as the header's trigonometric flag says.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 16)]
        public struct P20ScanPointDirection
        {
            [FieldOffset(0)] public uint Azimuth;
            [FieldOffset(4)] public uint AzimuthDuplicate;
            [FieldOffset(8)] public uint Elevation;
            [FieldOffset(12)] public uint ElevationDuplicate;

            [FieldOffset(0)] public int CosAzOri;
            [FieldOffset(4)] public int SinAzOri;
            [FieldOffset(8)] public int CosElOri;
            [FieldOffset(12)] public int SinElOri;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct P20ScanPointReturn
        {
            public int Range;
            /// <summary>Fraction of ushort.MaxValue.</summary>
            public ushort Intensity;
            public short Status;
            public int StatusExt;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct P20ScanLineFooter
        {
            public int Flags;
            public long Reserved;
        }

        public static unsafe int CalculateRawLineHeaderSize()
        {
            return SyncMarkerSize + sizeof(P20ScanLineHeader);
        }

        public static unsafe int CalculateRawLineBodySize(int numElevations, int numReturns)
        {
            return numElevations * (sizeof(P20ScanPointDirection) + numReturns * sizeof(P20ScanPointReturn));
        }

        public static unsafe int CalculateRawLineFooterSize()
        {
            return sizeof(P20ScanLineFooter) + FooterReservedSize + SyncMarkerSize;
        }

        public static int CalculateRawLineSize(int numElevations, int numReturns)
        {
            return CalculateRawLineHeaderSize() + CalculateRawLineBodySize(numElevations, numReturns) + CalculateRawLineFooterSize();
        }

        public static unsafe void WriteSyncMarker(byte* dest)
        {
            for (int i = 0; i < SyncMarkerSize; ++i)
            {
                dest[i] = (byte)(i * 17);
            }
        }

        public static unsafe bool CheckSyncMarker(byte* src)
        {
            for (int i = 0; i < SyncMarkerSize; ++i)
            {
                if (src[i] != (byte)(i * 17))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks the markers that open and close a line whose body holds the given number of elevations and returns.
        /// </summary>
        public static unsafe bool CheckLineSync(byte[] line, int offset, int numElevations, int numReturns)
        {
            long closing = offset + (long)numElevations * (sizeof(P20ScanPointDirection) + (long)numReturns * sizeof(P20ScanPointReturn)) + CalculateRawLineHeaderSize() + CalculateRawLineFooterSize() - SyncMarkerSize;
            if (line == null || offset < 0 || numElevations < 0 || numReturns < 0 || closing + SyncMarkerSize > line.Length)
            {
                return false;
            }
            fixed (byte* p = line)
            {
                return CheckSyncMarker(p + offset) && CheckSyncMarker(p + (int)closing);
            }
        }

        public static unsafe P20ScanLineHeader ReadHeader(byte[] line, int offset)
        {
            if (offset + CalculateRawLineHeaderSize() > line.Length)
            {
                throw new ArgumentException("Scan line shorter than its header");
            }
            fixed (byte* p = line)
            {
                return *(P20ScanLineHeader*)(p + offset + SyncMarkerSize);
            }
        }

        /// <summary>Unsigned angle of the raw stream to radian in [0, 2π).</summary>
        public static double AngleToRadian(uint angle)
        {
            return angle * (2.0 * Math.PI / 4294967296.0);
        }

        /// <summary>Angle of a fixed point cosine and sine, in [0, 2π).</summary>
        public static double TrigonometricToRadian(int cos, int sin)
        {
            double angle = Math.Atan2(sin / TrigonometricOne, cos / TrigonometricOne);
            return angle < 0 ? angle + 2.0 * Math.PI : angle;
        }

        /// <summary>
        /// Range in meters, or -1 for a return without a measurement.
        /// </summary>
        public static float DecodeRange(P20ScanPointReturn r)
        {
            return IsValid(r) ? (float)(r.Range / RangeUnitsPerMeter) : -1f;
        }

        /// <summary>
        /// Intensity in [0, 1], or -1 for a return without a measurement.
        /// </summary>
        public static float DecodeIntensity(P20ScanPointReturn r)
        {
            return IsValid(r) ? r.Intensity / (float)ushort.MaxValue : -1f;
        }

        public static bool IsValid(P20ScanPointReturn r)
        {
            return (r.Status & 0xff) == StatusValid;
        }
    }
}
