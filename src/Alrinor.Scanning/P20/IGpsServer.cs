/*
 * Declares a GPS message source that can be activated and deactivated and that raises an event for
 * each message received.
 */
using System;

using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// The handler receives only EventArgs and has no sender argument.
    /// </summary>
    public delegate void GpsMessageReceivedEventHandler(EventArgs e);

    public interface IGpsMessage
    {
        string Message { get; }
        GpsPositionSource Source { get; }
    }

    public interface IGpsServer : IDisposable
    {
        void Activate();
        void Deactivate();

        event GpsMessageReceivedEventHandler ReceivedMessageEvent;
        bool IsActivated { get; }
    }
}
