/*
 * The motor control over the simulated sensor board, which moves both axes but has no motor
 * switch and no motor voltages: the azimuth motor switch is kept here, and the elevation motor
 * voltage reads 0 V.
 */
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.P20.Sensor;

namespace Alrinor.Scanning.P20.Simulation
{
    public class SimulatedMotorControl : MotorControl
    {
        private bool _azMotorActive = true;

        public SimulatedMotorControl(ISensor sensor)
            : base(sensor)
        {
        }

        public override double GetElMotorVoltage()
        {
            return 0.0;
        }

        protected override void SwitchAzMotor(bool on)
        {
            _azMotorActive = on;
        }

        protected override bool ReadAzMotorActive()
        {
            return _azMotorActive;
        }
    }
}
