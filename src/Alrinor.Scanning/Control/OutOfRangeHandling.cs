namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// What a scan does when the tilt leaves the compensator range.
    /// </summary>
    public enum OutOfRangeHandling
    {
        Continue,
        CancelScan
    }
}
