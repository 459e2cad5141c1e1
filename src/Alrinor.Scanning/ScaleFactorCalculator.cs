/*
 * Computes a distance correction in parts per million from weather readings. It compares the
 * refractive index of air at the given conditions with the index at fixed reference conditions. A
 * second correction depends on ground height alone.
 */
using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning
{
    public static class ScaleFactorCalculator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double CalculateAtmosphericCorrectionInPpm(double temperatureInGradC, double pressureInMilliBar, double humidityInPercent, double laserWavelengthInMicroMeter)
        {
            // Reference conditions are 12 °C, 1013.25 mbar and 60 % humidity, so passing exactly
            // these gives 0 ppm. An actual index below the reference gives a positive result.
            double referenceIndex = ComputeRefractiveIndex(12, 1013.25, 60, laserWavelengthInMicroMeter);
            double actualIndex = ComputeRefractiveIndex(temperatureInGradC, pressureInMilliBar, humidityInPercent, laserWavelengthInMicroMeter);
            return (referenceIndex / actualIndex - 1D) * 1000000D;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double ComputeRefractiveIndex(double temperature, double pressure, double humidity, double wavelength)
        {
            double groupIndex = 1D + 1E-06D * (287.61549999999999D + 4.88661D / Math.Pow(wavelength, 2D) + 0.06799999999999999D / Math.Pow(wavelength, 4D));
            // Humidity is in percent, so 60 scales the saturation pressure by 0.6. The next line
            // adds 273.15 to convert Celsius to kelvin.
            double saturationPressure = ComputeSaturationVaporPressure(temperature);
            double vaporPressure = saturationPressure * humidity / 100D;
            double refractiveIndex = 1D + ((groupIndex - 1D) * 273.14999999999998D / (temperature + 273.14999999999998D) * pressure / 1013.25D - 1.127E-05D / (temperature + 273.14999999999998D) * vaporPressure);
            return refractiveIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double ComputeSaturationVaporPressure(double temperature)
        {
            // Different coefficients apply at or above 0 °C and below it; 0 °C itself takes the
            // upper branch.
            if (temperature >= 0D)
                return Math.Pow(10D, 7.5D * temperature / (temperature + 237.29999999999998D) + 0.78569999999999995D);
            else
                return Math.Pow(10D, 9.5D * temperature / (temperature + 265.5D) + 0.78569999999999995D);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double CalculateGeometricCorrectionInPpm(double groundHeight)
        {
            // Linear in ground height with the sign reversed; for example 637.8 gives -100 ppm.
            return -groundHeight / 6.378D;
        }
    }
}
