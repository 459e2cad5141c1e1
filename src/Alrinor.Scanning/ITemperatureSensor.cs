/*
 * Exposes turret and heat sink temperatures as polled properties.
 */
namespace Alrinor.Scanning
{
    public interface ITemperatureSensor
    {
        PolledProperty<Temperature> TurretTemperature { get; }

        PolledProperty<Temperature> HeatSinkTemperature { get; }
    }
}
