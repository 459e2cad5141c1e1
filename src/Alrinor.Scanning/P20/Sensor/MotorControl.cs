/*
 * Forwards axis speed commands to the sensor board and remembers the last pair sent, so changing
 * one axis resends the other unchanged. Each AngularVelocity is converted from Hz to radians per
 * second before it reaches the board. Switching the azimuth motor goes through overridable hooks
 * and then forces IsAzMotorActive, which is otherwise kept for one second, to read the board again
 * so callers see the new state at once.
 */
using System;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20.Sensor
{
    /// <summary>
    /// Drives both axes through the sensor board (velocities in radian per second) and switches the
    /// azimuth motor.
    /// </summary>
    public class MotorControl : IMotorControl
    {
        private readonly ISensor _sensor;
        /// <summary>
        /// Last pair sent to the board; the single-axis setters resend the other axis from here.
        /// </summary>
        private AngularVelocity _azVelocity;
        private AngularVelocity _elVelocity;

        public MotorControl(ISensor sensor)
        {
            _sensor = sensor;
            IsAzMotorActive = new LazyProperty<bool>(TimeSpan.FromSeconds(1), _ => ReadAzMotorActive()) { Name = "IsAzMotorActive" };
        }

        public LazyProperty<bool> IsAzMotorActive { get; private set; }

        public void SetVelocities(AngularVelocity azVelocity, AngularVelocity elVelocity)
        {
            // The lock keeps storing the pair and sending it together, so two concurrent
            // SetVelocities calls cannot leave one pair stored and the other sent.
            lock (this)
            {
                _azVelocity = azVelocity;
                _elVelocity = elVelocity;
                _sensor.SetVelocity(RadianPerSecond(azVelocity), RadianPerSecond(elVelocity));
            }
        }

        public void SetAzVelocity(AngularVelocity azVelocity)
        {
            SetVelocities(azVelocity, _elVelocity);
        }

        public void SetElVelocity(AngularVelocity elVelocity)
        {
            SetVelocities(_azVelocity, elVelocity);
        }

        public void ActivateAzMotor()
        {
            SwitchAzMotor(true);
            // Without the forced refresh, the cached state could report the old switch position
            // for up to a second.
            IsAzMotorActive.ForceRefresh();
        }

        public void DeactivateAzMotor()
        {
            SwitchAzMotor(false);
            IsAzMotorActive.ForceRefresh();
        }

        public virtual double GetElMotorVoltage()
        {
            return _sensor.GetElMotorVoltage();
        }

        protected virtual void SwitchAzMotor(bool on)
        {
            _sensor.SwitchAzMotorOnOff(on);
        }

        protected virtual bool ReadAzMotorActive()
        {
            // Any nonzero board state counts as active.
            return _sensor.GetAzMotorState() != 0;
        }

        private static double RadianPerSecond(AngularVelocity velocity)
        {
            // One turn per second is 2π rad/s; for example, 0.5 Hz gives 0.5 × 2π ≈ 3.14 rad/s.
            return velocity.Hz * 2.0 * Math.PI;
        }
    }
}
