namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// The power source the scanner runs on.
    /// </summary>
    public enum PowerSourceSelectedId
    {
        InternalBattery,
        ExternalBattery,
        ExternalPowerMain
    }
}
