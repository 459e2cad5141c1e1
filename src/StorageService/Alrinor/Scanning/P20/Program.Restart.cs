namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// The rest of the program class: the flags of kernel32's RegisterApplicationRestart.
    /// </summary>
    internal static partial class Program
    {
        [System.Flags]
        private enum RestartFlags : uint
        {
            NONE = 0
        }
    }
}
