/*
 * Derives the out-of-range flag and the fan intensity from the two temperatures of an
 * ITemperatureSensor by subscribing to their change events in the constructor. A turret change
 * only rechecks the range. A heat sink change rechecks the range and reruns the fan rule, and
 * turning automatic regulation on or off reruns it too. The constructor runs the fan rule once, so
 * FanIntensity matches the current heat sink reading before any change arrives.
 */
using System;

namespace Alrinor.Scanning.P20.Sensor
{
    /// <summary>
    /// Watches the temperatures: OutOfTemperatureRange is set while the turret or the heat sink is
    /// outside -20..60 °C. While AutomaticFanIntensityRegulation is on, the fan intensity follows the
    /// heat sink: 0 % up to 30 °C, rising linearly to 100 % at 50 °C.
    /// </summary>
    public class TemperatureManagement : ITemperatureManagement
    {
        private const double MinimumCelsius = -20.0;
        private const double MaximumCelsius = 60.0;
        private const double FanStartCelsius = 30.0;
        private const double FanFullCelsius = 50.0;
        private readonly ITemperatureSensor _temperatureSensor;

        public TemperatureManagement(ITemperatureSensor temperatureSensor)
        {
            _temperatureSensor = temperatureSensor;
            AutomaticFanIntensityRegulation = new ManualProperty<bool>(true) { Name = "AutomaticFanIntensityRegulation" };
            FanIntensity = new ManualProperty<int>(0) { Name = "FanIntensity" };
            // IsOutOfRange is also evaluated once here and passed in with the function, so the
            // flag reflects the current readings before the first change event.
            OutOfTemperatureRange = new ComputedProperty<bool>(_ => IsOutOfRange(), IsOutOfRange()) { Name = "OutOfTemperatureRange" };

            temperatureSensor.TurretTemperature.ValueChanged += (oldValue, newValue) => OutOfTemperatureRange.ForceRefresh();
            temperatureSensor.HeatSinkTemperature.ValueChanged += (oldValue, newValue) =>
            {
                OutOfTemperatureRange.ForceRefresh();
                RegulateFan();
            };
            // Turning regulation off leaves FanIntensity at its last value, because RegulateFan
            // returns at once; turning it back on recomputes it.
            AutomaticFanIntensityRegulation.ValueChanged += (oldValue, newValue) => RegulateFan();
            RegulateFan();
        }

        public ManualProperty<bool> AutomaticFanIntensityRegulation { get; private set; }

        public ManualProperty<int> FanIntensity { get; private set; }

        public ComputedProperty<bool> OutOfTemperatureRange { get; private set; }

        private bool IsOutOfRange()
        {
            return OutOfRange(_temperatureSensor.TurretTemperature.Value) || OutOfRange(_temperatureSensor.HeatSinkTemperature.Value);
        }

        private static bool OutOfRange(Temperature temperature)
        {
            // The limits themselves count as in range, so exactly 60 °C or exactly -20 °C does not
            // raise the flag.
            return temperature.Celsius < MinimumCelsius || temperature.Celsius > MaximumCelsius;
        }

        private void RegulateFan()
        {
            if (!AutomaticFanIntensityRegulation.Value)
            {
                return;
            }
            double celsius = _temperatureSensor.HeatSinkTemperature.Value.Celsius;
            // For example, 40 °C gives (40 − 30) / 20 = 0.5, which is 50 %; 25 °C gives −0.25,
            // clamped to 0 %; 55 °C gives 1.25, clamped to 100 %.
            double fraction = (celsius - FanStartCelsius) / (FanFullCelsius - FanStartCelsius);
            FanIntensity.Value = (int)Math.Round(100.0 * Math.Max(0.0, Math.Min(1.0, fraction)));
        }
    }
}
