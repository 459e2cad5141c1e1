/*
 * Builds two polled temperature properties over one ISensor, one per board channel, and each is
 * read every 10 seconds. Each read function ignores its argument and asks the board directly. Each
 * function is also called once in the constructor, and its result is passed in as the property's
 * initial value, so creating the object performs two board reads.
 */
using System;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20.Sensor
{
    /// <summary>
    /// The turret temperature (sensor board) and the heat sink temperature (laser unit), read from the
    /// sensor board every 10 seconds.
    /// </summary>
    public class TemperatureSensor : ITemperatureSensor
    {
        private static readonly TimeSpan PollingInterval = TimeSpan.FromSeconds(10);

        public TemperatureSensor(ISensor sensor)
        {
            Func<Temperature, Temperature> turret = _ => Temperature.FromCelsius(sensor.GetTemperature(TemperatureSensorTypes.SensorBoard));
            Func<Temperature, Temperature> heatSink = _ => Temperature.FromCelsius(sensor.GetTemperature(TemperatureSensorTypes.LaserUnit));
            TurretTemperature = new PolledProperty<Temperature>(PollingInterval, turret, turret(default(Temperature))) { Name = "TurretTemperature" };
            HeatSinkTemperature = new PolledProperty<Temperature>(PollingInterval, heatSink, heatSink(default(Temperature))) { Name = "HeatSinkTemperature" };
        }

        public PolledProperty<Temperature> TurretTemperature { get; private set; }

        public PolledProperty<Temperature> HeatSinkTemperature { get; private set; }
    }
}
