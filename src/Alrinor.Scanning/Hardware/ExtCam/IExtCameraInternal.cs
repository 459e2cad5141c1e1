using System;

namespace Alrinor.Scanning.Hardware.ExtCam
{
    /// <summary>
    /// extension camera functionality used internally
    /// </summary>
    public interface IExtCameraInternal : IExtCameraBase, IDisposable
    {
        bool Install();

        event EventHandler CamChange;
    }
}
