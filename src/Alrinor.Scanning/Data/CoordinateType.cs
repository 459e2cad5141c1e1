namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Where a coordinate comes from.
    /// </summary>
    public enum CoordinateType
    {
        Unknown,
        RawData,
        Cartesian,
        SensorLeftHanded,
        ControlPoint,
        CPI0,
        Expected,
        Determined,
        External,
        Traverse,
        SetupCalculated
    }
}
