namespace Alrinor.Scanning.View.Infrastructure
{
    /// <summary>
    /// The possible viewer locations.
    /// </summary>
    public enum ViewerLocation
    {
        Inside,
        Out
    }
}
