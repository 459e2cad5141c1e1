namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Scan Mode Enum
    /// </summary>
    public enum ScanMode
    {
        Speed,
        Range,
        MediumRange,
        LongRange
    }
}
