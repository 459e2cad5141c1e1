/*
 * Event data for ActivePowerSourceChanged, marked as a data contract so it can also be serialized
 * across a service call.
 */
using System;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Carries the power source now in use.
    /// </summary>
    [DataContract]
    public class ActivePowerSourceChangedArgs : EventArgs
    {
        public ActivePowerSourceChangedArgs(PowerSourceSelectedId activePowerSource)
        {
            ActivePowerSource = activePowerSource;
        }

        /// <summary>
        /// The private setter leaves writing to the constructor and the serializer.
        /// </summary>
        [DataMember]
        public PowerSourceSelectedId ActivePowerSource { get; private set; }
    }
}
