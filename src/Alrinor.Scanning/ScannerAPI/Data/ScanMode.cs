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
        LongRange,
        /// <summary>The one range of scanners that offer scan qualities instead of modes.</summary>
        FixRange
    }
}
