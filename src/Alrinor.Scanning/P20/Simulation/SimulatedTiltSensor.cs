/*
 * The tilt sensor over the simulated sensor board, which reads the inclination at the current
 * azimuth in its Bubble mode.
 */
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.P20.Sensor;

namespace Alrinor.Scanning.P20.Simulation
{
    public class SimulatedTiltSensor : TiltSensor
    {
        public SimulatedTiltSensor(ISensor sensor, IPointKinModule kinModule, ITimeBase timeBase, IAngleSensor angleSensor)
            : base(sensor, kinModule, timeBase, angleSensor)
        {
        }

        protected override TiltMode RawTiltMode
        {
            get { return TiltMode.Bubble; }
        }
    }
}
