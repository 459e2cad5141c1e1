namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Index of a target scan result's list when the check and adjust sorts results into valid and invalid ones.
    /// </summary>
    public enum TargetScanResultValidity
    {
        Valid = 0,
        Invalid = 1,
    }
}
