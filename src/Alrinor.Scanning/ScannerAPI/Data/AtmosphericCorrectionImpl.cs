/*
 * Holds a pair of atmospheric correction values, a temperature and a pressure, behind
 * IAtmosphericCorrection. Callers can only read them because both setters are private. The values
 * are given directly or copied from a scan result.
 */
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.ScannerAPI.Data {
    internal class AtmosphericCorrectionImpl : IAtmosphericCorrection {
        public double TemperatureInGradC {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public double PressureInMilliBar {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AtmosphericCorrectionImpl(double temperatureInGradC, double pressureInMilliBar) {
            TemperatureInGradC = temperatureInGradC;
            PressureInMilliBar = pressureInMilliBar;
        }

        /// <summary>
        /// Copies both values out of scanResult.EnvironmentalCorrection through the other
        /// constructor. A null scanResult throws NullReferenceException before any field is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AtmosphericCorrectionImpl(ScanResult scanResult)
            : this(scanResult.EnvironmentalCorrection.TemperatureInGradC,
                   scanResult.EnvironmentalCorrection.PressureInMilliBar) {
        }
    }
}
