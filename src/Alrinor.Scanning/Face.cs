namespace Alrinor.Scanning
{
    /// <summary>
    /// The instrument face a direction is measured in; <see cref="Both"/> is the two faces together (Face1 | Face2).
    /// </summary>
    public enum Face
    {
        Face1 = 1,
        Face2 = 2,
        Both = Face1 | Face2
    }
}
