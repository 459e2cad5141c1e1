using System;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20.Sensor
{
    /// <summary>
    /// The inclination of the scanner. RawTilt is the sensor board's reading at the current laser
    /// azimuth (kept 100 ms); Tilt is that reading corrected by the tilt sensor's fine indices through
    /// the kinematic module, polled once a second (or at the rate set by OverrideRefreshRate) unless
    /// OverrideTilt fixed it. TiltValidChanged tells when Tilt becomes valid or invalid.
    /// </summary>
    public class TiltSensor : ITiltSensor
    {
        private static readonly TimeSpan DefaultRefreshRate = TimeSpan.FromSeconds(1);
        private readonly ISensor _sensor;
        private readonly IPointKinModule _kinModule;
        private readonly ITimeBase _timeBase;
        private readonly IAngleSensor _angleSensor;
        private readonly PolledProperty<Tilt> _tilt;
        private Tilt _overriddenTilt;

        public TiltSensor(ISensor sensor, IPointKinModule kinModule, ITimeBase timeBase, IAngleSensor angleSensor)
        {
            _sensor = sensor;
            _kinModule = kinModule;
            _timeBase = timeBase;
            _angleSensor = angleSensor;
            RawTilt = new LazyProperty<Tilt>(TimeSpan.FromMilliseconds(100), _ => ReadRawTilt()) { Name = "RawTilt" };
            _tilt = new PolledProperty<Tilt>(DefaultRefreshRate, _ => _overriddenTilt ?? CorrectedTilt(), Scanning.Tilt.OutOfRange) { Name = "Tilt" };
            _tilt.ValueChanged += (oldValue, newValue) =>
            {
                var handler = TiltValidChanged;
                if (handler != null && oldValue.Valid != newValue.Valid)
                {
                    handler(oldValue.Valid, newValue.Valid);
                }
            };
        }

        public INotifyProperty<Tilt> Tilt
        {
            get { return _tilt; }
        }

        public event Action<bool, bool> TiltValidChanged;

        public LazyProperty<Tilt> RawTilt { get; private set; }

        public void OverrideRefreshRate(TimeSpan? refreshTime)
        {
            _tilt.PollingInterval = refreshTime ?? DefaultRefreshRate;
        }

        public void OverrideTilt(Tilt tilt)
        {
            _overriddenTilt = tilt;
            _tilt.ForceRefresh();
        }

        /// <summary>
        /// The mode of the sensor board's tilt reading that gives the inclination at the current azimuth.
        /// </summary>
        protected virtual TiltMode RawTiltMode
        {
            get { return TiltMode.TILT_MODE_RAW; }
        }

        private Tilt ReadRawTilt()
        {
            double length, cross;
            Scanning.Tilt.Statuses status;
            _sensor.GetTiltData(RawTiltMode, out length, out cross, out status);
            return new Tilt(status, _timeBase.GetTimeStamp(), length, cross, _angleSensor.LaserOriDirection.Value.Az.Radian);
        }

        private Tilt CorrectedTilt()
        {
            double lengthIndex, crossIndex;
            _sensor.GetTiltSensorFineIndices(out lengthIndex, out crossIndex);
            return _kinModule.CorrectTilt(Angle.FromRadian(lengthIndex), Angle.FromRadian(crossIndex), RawTilt.Value);
        }
    }
}
