namespace Alrinor.Scanning.Hardware
{
    /// <summary>
    /// formats one drive with the settings it was created with
    /// </summary>
    public interface IDriveFormatter
    {
        /// <summary>
        /// formats the drive; all data on it is lost
        /// </summary>
        void Run();
    }
}
