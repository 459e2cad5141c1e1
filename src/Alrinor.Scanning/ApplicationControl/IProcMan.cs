namespace Alrinor.Scanning.ApplicationControl
{
    /// <summary>
    /// The process manager of the scanner: it shuts the system down or restarts its applications.
    /// </summary>
    public interface IProcMan
    {
        void ShutdownSystem();

        void RestartSystem();
    }
}
