/*
 * Returns a fixed 10 m range for every direction, with intensity rising with elevation. It also
 * reports an optional constant tilt and temperature with every point.
 */
using System;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.P20.Simulation
{
    public class DummySimPointCloud : ISimulatedPointCloud
    {
        #region Constructor and fields
        private readonly Tilt tilt;
        private Temperature? temperature;

        readonly UserIntensityMap intensityMap = new UserIntensityMap(Guid.Empty, .05f, .8f, .12f, .99f);

        public DummySimPointCloud(Tilt tilt = null, Temperature? temperature = null)
        {
            // The tilt is stored rotated to azimuth zero to match the AtAz0 outputs; without a
            // tilt, those outputs stay null.
            if (tilt != null)
                this.tilt = tilt.RotateToAz(Angle.Zero);
            this.temperature = temperature;
        }
        #endregion Constructor and fields

        #region Interface implementation
        public System.Diagnostics.TraceSource Tracer { get; set; }

	    public string Name { get; set; } = "Sim point cloud";

	    public bool Measure(double facelessAz, double facelessEl, int face, out float measuredRange, out float measuredIntensity, 
                            out MeasurePointStatus status, 
                            out double? measuredTiltLengthAtAz0, out double? measuredTiltCrossAtAz0, out double? measuredTemperature)
        {
            measuredRange = 10;
            // Elevation in degrees is mapped linearly so that -55° gives 0 and 90° gives 1; angles
            // outside that span give values below 0 or above 1.
            var relIntensity = (float)((facelessEl * 180/Math.PI +55) / 145);
            // The relative value passes through the intensity map before it is reported.
            measuredIntensity = this.intensityMap.AdjustInverseIntensity(relIntensity);

            status = new MeasurePointStatus { AzValid = true, ElValid = true };
            if (tilt != null)
            {
                measuredTiltLengthAtAz0 = this.tilt.Length;
                measuredTiltCrossAtAz0 = this.tilt.Cross;
            }
            else
            {
                measuredTiltLengthAtAz0 = null;
                measuredTiltCrossAtAz0 = null;

            }

            // Every point reports the same temperature in Celsius, or null when none was given.
            if (this.temperature.HasValue)
                measuredTemperature = this.temperature.Value.Celsius;
            else
                measuredTemperature = null;

            return true;
        }

        public void Dispose()
        {
        }
        #endregion Interface implementation
    }
}
