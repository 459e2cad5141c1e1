namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Marks a view model that picks targets from the live image (PickTargetsFromLiveImageViewModel).
    /// </summary>
    public interface IDefinedTargetScans
    {
    }
}
