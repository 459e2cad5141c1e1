namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Defines the interface to the assembly control factory.
    /// </summary>
    public interface IAssemblyControlFactory
    {
        /// <summary>
        /// Creates an instance of this assembly control.
        /// </summary>
        /// <param name="address">The address of the assembly control in remote case.</param>
        /// <returns>An instance of the assembly control.</returns>
        IAssemblyControl Open(string address);
    }
}
