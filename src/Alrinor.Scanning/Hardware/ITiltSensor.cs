using System;

namespace Alrinor.Scanning.Hardware
{
    public interface ITiltSensor
    {
        /// <summary>
        /// gets the Tilt
        /// </summary>
        INotifyProperty<Tilt> Tilt { get; }

        /// <summary>
        /// Will be triggered whnenever a new tilt state arrived from the hardware
        /// </summary>
        event Action<bool, bool> TiltValidChanged;

        /// <summary>
        /// Gets the RawTilt-Tilt.
        /// </summary>
        LazyProperty<Tilt> RawTilt { get; }


        /// <summary>
        /// overrides the default refreshTime
        /// </summary>
        /// <param name="refreshTime">new refreshtime, if null refreshtime will be reseted it default refreshtime</param>
        void OverrideRefreshRate(TimeSpan? refreshTime);

        /// <summary>
        /// Forces the TiltSensor to take the given tilt as reference tilt by overriding the value.
        /// NOT TO BE USED LIGHTLY!
        /// </summary>
        /// <param name="tilt">overriden Tilt</param>
        void OverrideTilt(Tilt tilt);
    }
}
