namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Marks the helper that keeps the target scans picked for one target (DefinedTargetScanViewModel).
    /// </summary>
    public interface IDefinedTargetScanViewModel
    {
    }
}
