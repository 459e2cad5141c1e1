namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Marks a view model that picks targets from a scan (PickTargetsFromScanViewModel).
    /// </summary>
    public interface IPickTargets
    {
    }
}
