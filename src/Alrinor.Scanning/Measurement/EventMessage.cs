/*
 * Wraps one event's arguments so WCF can carry them to a client. The KnownType list names every
 * argument type the serializer may meet in Args.
 */
using System;
using System.Runtime.Serialization;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// One event that the <see cref="EventService"/> carries to a client: its arguments, whose type names the event.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ProgressEventArgs))]
    [KnownType(typeof(Notification))]
    [KnownType(typeof(ActivePowerSourceChangedArgs))]
    [KnownType(typeof(ScanParametersChangedEventArgs))]
    [KnownType(typeof(ScanControlStateChangedArgs))]
    [KnownType(typeof(PowerInfoChangedArgs))]
    [KnownType(typeof(DiskInfoChangedEventArgs))]
    [KnownType(typeof(WakeUpInfoChangedEventArgs))]
    [KnownType(typeof(UpsideDownEventArgs))]
    [KnownType(typeof(InitMeasurementEventArgs))]
    [KnownType(typeof(SetMeasurementParametersEventArgs))]
    public class EventMessage
    {
        public EventMessage(EventArgs args)
        {
            Args = args;
        }

        /// <summary>
        /// Args is typed as object, so the serializer writes its runtime type. An argument type
        /// missing from the KnownType list fails serialization, so a new event needs its type added
        /// above.
        /// </summary>
        [DataMember]
        public object Args { get; private set; }
    }
}
