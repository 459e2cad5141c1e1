/*
 * Reports the upside-down flag and raises an event when it changes.
 */
using System;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning
{
    public interface IUpsideDownDetector : IDisposable
    {
        bool UpsideDown { get; }
        event EventHandler<UpsideDownEventArgs> UpsideDownChanged;
    }
}
