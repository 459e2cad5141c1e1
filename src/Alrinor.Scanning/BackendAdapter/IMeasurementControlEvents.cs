using System;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.BackendAdapter
{
    /// <summary>
    /// The events a measurement control raises when a measurement is set up or its parameters change.
    /// </summary>
    public interface IMeasurementControlEvents
    {
        event EventHandler<InitMeasurementEventArgs> InitMeasurementEvent;

        event EventHandler<SetMeasurementParametersEventArgs> SetMeasurementParametersEvent;
    }
}
