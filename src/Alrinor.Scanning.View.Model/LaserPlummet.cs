namespace Alrinor.Scanning.View.Model {
    /// <summary>
    /// Define two statuses of laser plummet for the laser plummet switch.
    /// </summary>
    public enum LaserPlummet {
        On,
        Off,
    }
}
