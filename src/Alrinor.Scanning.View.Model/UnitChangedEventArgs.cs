namespace Alrinor.Scanning.View.Model
{
    using System;

    /// <summary>
    /// Arguments for events when the Unit changes.
    /// </summary>
    public class UnitChangedEventArgs : EventArgs
    {
        public UnitChangedEventArgs(
            AngleUnit angleUnit,
            UnitDecimals angleDecimals,
            DistanceUnit distanceUnit,
            UnitDecimals distanceDecimals,
            TemperatureUnit temperatureUnit,
            UnitDecimals temperatureDecimals,
            PressureUnit pressureUnit,
            UnitDecimals pressureDecimals)
        {
            this.AngleUnit = angleUnit;
            this.AngleDecimals = angleDecimals;
            this.DistanceUnit = distanceUnit;
            this.DistanceDecimals = distanceDecimals;
            this.TemperatureUnit = temperatureUnit;
            this.TemperatureDecimals = temperatureDecimals;
            this.PressureUnit = pressureUnit;
            this.PressureDecimals = pressureDecimals;
        }

        /// <summary>
        /// Gets a value indicating how many decimals for pressure to use.
        /// </summary>
        public UnitDecimals PressureDecimals { get; private set; }

        /// <summary>
        /// Gets a value indicating the used pressure unit.
        /// </summary>
        public PressureUnit PressureUnit { get; private set; }

        /// <summary>
        /// Gets a value indicating how many decimals for temperature to use.
        /// </summary>
        public UnitDecimals TemperatureDecimals { get; private set; }

        /// <summary>
        /// Gets a value indicating the used temperature unit.
        /// </summary>
        public TemperatureUnit TemperatureUnit { get; private set; }

        /// <summary>
        /// Gets a value indicating how many decimals for distance to use.
        /// </summary>
        public UnitDecimals DistanceDecimals { get; private set; }

        /// <summary>
        /// Gets a value indicating the used distance unit.
        /// </summary>
        public DistanceUnit DistanceUnit { get; private set; }

        /// <summary>
        /// Gets a value indicating how many decimals for angles to use.
        /// </summary>
        public UnitDecimals AngleDecimals { get; private set; }

        /// <summary>
        /// Gets a value indicating the used angle unit.
        /// </summary>
        public AngleUnit AngleUnit { get; private set; }
    }
}
