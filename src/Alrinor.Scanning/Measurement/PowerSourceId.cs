namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// Key of a power source in the power management's source table.
    /// </summary>
    public enum PowerSourceId
    {
        InternalBattery,
        ExternalBattery,
        ExternalPower
    }
}
