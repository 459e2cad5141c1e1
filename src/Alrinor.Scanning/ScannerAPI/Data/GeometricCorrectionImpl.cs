/*
 * Holds a ground height and a user-defined correction in ppm behind IGeometricCorrection,
 * read-only to callers. The values come either from the arguments or from a scan result's
 * environmental correction.
 */
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScannerAPI.Data {
    internal class GeometricCorrectionImpl : IGeometricCorrection {
        public double GroundHeight {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public double UserDefCorrectionInPpm {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GeometricCorrectionImpl(double groundHeight, double userDefCorrectionInPpm) {
            GroundHeight = groundHeight;
            UserDefCorrectionInPpm = userDefCorrectionInPpm;
        }

        /// <summary>
        /// Forwards EnvironmentalCorrection.GroundHeight and UserDefGeometricCorrectionInPpm to the
        /// two-argument constructor. A null scanResult throws NullReferenceException there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GeometricCorrectionImpl(Scanning.Data.ScanResult scanResult)
            : this(scanResult.EnvironmentalCorrection.GroundHeight,
                   scanResult.EnvironmentalCorrection.UserDefGeometricCorrectionInPpm) {
        }
    }
}
