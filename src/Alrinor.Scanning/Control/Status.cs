/*
 * Declares the status values that IAssemblyControl.GetStatus returns.
 */
namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Device status
    /// Not implemented yet.
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// Being zero, it is also the enum's default value.
        /// </summary>
        statTODO=0
    }
}
