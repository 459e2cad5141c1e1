namespace Alrinor.Scanning.Hardware
{
    public interface IMotorControl
    {
        /// <summary>
        /// moves the sensor with regards of the given constant velocities
        /// </summary>
        /// <param name="azVelocity">az velocity on in angle per second</param>
        /// <param name="elVelocity">el velocity in angle per second</param>
        void SetVelocities(AngularVelocity azVelocity, AngularVelocity elVelocity);

        /// <summary>
        /// changes az velocities with regards of the given constant velocities for the other direction 
        /// </summary>
        /// <param name="azVelocity">az velocity on in angle per second</param>
        void SetAzVelocity(AngularVelocity azVelocity);

        /// <summary>
        /// changes el velocities with regards of the given constant velocities for the other direction 
        /// </summary>
        /// <param name="elVelocity">el velocity in angle per second</param>
        void SetElVelocity(AngularVelocity elVelocity);

        /// <summary>
        /// Deactvates the azimuth motor BUT keeps backlight ON!
        /// </summary>
        void DeactivateAzMotor();

        /// <summary>
        /// Determines wheter the Az Motor is swithced off
        /// </summary>
        LazyProperty<bool> IsAzMotorActive { get; }

        /// <summary>
        /// Activates the azimuth motor 
        /// </summary>
        void ActivateAzMotor();

        /// <summary>
        /// Gets the motors voltage
        /// </summary>
        double GetElMotorVoltage();
    }
}
