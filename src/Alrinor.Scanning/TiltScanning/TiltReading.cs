/*
 * Holds one sampled position and tilt as plain doubles, built either from coordinates plus a Tilt
 * or copied from another reading.
 */
using System.Runtime.CompilerServices;
using Alrinor.Scanning;
namespace TiltScanning {
    internal class TiltReading {
        public double X;
        public double Y;
        public double Z;
        public double TiltLength;
        public double TiltCross;
        public double Tag;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TiltReading(
            double x,
            double y,
            double z,
            Tilt tilt,
            double tag) {
            X = x;
            Y = y;
            Z = z;
            // Only the Tilt's Length and Cross values are stored, so later changes to that Tilt do
            // not reach this reading.
            TiltLength = tilt.Length;
            TiltCross = tilt.Cross;
            Tag = tag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TiltReading(
            TiltReading other) {
            // Copies all six fields into a separate object; a null other throws here.
            TiltLength = other.TiltLength;
            TiltCross = other.TiltCross;
            X = other.X;
            Y = other.Y;
            Z = other.Z;
            Tag = other.Tag;
        }
    }
}
