namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// A target scan as a setup definition lists it: the picked item and the texts shown for it.
    /// </summary>
    public interface ITargetScanView : ITargetScanViewVM, ITargetScanViewXml
    {
    }
}
