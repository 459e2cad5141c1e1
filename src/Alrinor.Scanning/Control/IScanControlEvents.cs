using System;
using System.ServiceModel;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// The events that the scan control service raises. .NET events do not cross WCF: callers in the scanner's process
    /// subscribe here, and the event service (<c>EventService</c>) carries them to remote clients.
    /// </summary>
    [ServiceContract]
    public interface IScanControlEvents
    {
        event EventHandler<ProgressEventArgs> ProgressChangedEvent;

        event EventHandler<Notification> NotificationEvent;

        event EventHandler<ActivePowerSourceChangedArgs> ActivePowerSourceChanged;

        event EventHandler<ScanParametersChangedEventArgs> ScanParametersChangedEvent;

        event EventHandler<ScanControlStateChangedArgs> ScanControlStateChanged;

        event EventHandler<PowerInfoChangedArgs> PowerInfoChanged;

        event EventHandler<DiskInfoChangedEventArgs> DiskInfoChanged;

        event EventHandler<WakeUpInfoChangedEventArgs> WakeUpInfoChanged;

        event EventHandler<UpsideDownEventArgs> UpsideDownChanged;
    }
}
