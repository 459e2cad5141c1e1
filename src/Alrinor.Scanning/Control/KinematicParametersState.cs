namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Calibration state of the kinematic parameters.
    /// </summary>
    public enum KinematicParametersState
    {
        NoCal,
        SingleTemperatureCal,
        SingleTemperatureReCal,
        ValidCal
    }
}
