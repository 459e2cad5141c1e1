namespace Alrinor.Scanning.ScanControl.ContainerObservers
{
    using System;

    using Alrinor.Scanning.Hardware;

    /// <summary>
    /// Interface for a scan line observer which handles lwpo generation
    /// </summary>
    internal interface ILwpoScanLineObserver : IScanLineObserver
    {
        /// <summary>
        /// Event is fired when the <see cref="ILwpoScanLine"/> is not full for at least one scan line.
        /// </summary>
        event EventHandler LwpoGenerationFailed;
    }
}
