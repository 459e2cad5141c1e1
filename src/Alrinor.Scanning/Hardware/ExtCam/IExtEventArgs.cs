/*
 * Read-only view of one event reported by the extension camera: its kind, the native pointers
 * involved, and property or object details.
 */
using System;

namespace Alrinor.Scanning.Hardware.ExtCam
{
    /// <summary>
    /// event data reported by the extension camera
    /// </summary>
    public interface IExtEventArgs
    {
        IntPtr Camera { get; }

        ExtCamEvent ExtCamEvent { get; }

        IntPtr InContext { get; }

        ObjectEvent InEvent { get; }

        uint InParameter { get; }

        PropId InPropertyId { get; }

        IntPtr InRef { get; }

        string ToString();

        object Val { get; }
    }
}
