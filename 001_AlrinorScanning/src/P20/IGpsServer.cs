using System;

using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.P20
{
    public delegate void GpsJalvonorReceivedEventHandler(EventArgs e);

    public interface IGpsMessage
    {
        string Message { get; }
        GpsPositionSource Source { get; }
    }

    public interface IGpsServer : IDisposable
    {
        void Activate();
        void Deactivate();

        event GpsJalvonorReceivedEventHandler ReceivedMessageEvent;
        bool IsActivated { get; }
    }
}
