/*
 * Exposes the board's PPS port through ISensor and maps only the 4800-baud rate to
 * Baudrate.Default, in both directions. The getter throws when the board reports any other rate.
 * The setter rejects every other Baudrate value before it touches the board. The two UTC date
 * strings are read from the board on each access and passed through unchanged.
 */
using System;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20.Sensor
{
    /// <summary>
    /// The PPS/NMEA synchronisation port of the sensor board: its baud rate (Default is the NMEA 0183
    /// rate, 4800 baud) and the UTC dates it received.
    /// </summary>
    public class PpsControl : IPpsControl
    {
        private const int DefaultBitsPerSecond = 4800;
        private readonly ISensor _sensor;

        public PpsControl(ISensor sensor)
        {
            _sensor = sensor;
        }

        public Baudrate PpsBaudrate
        {
            get
            {
                int bitsPerSecond = _sensor.GetPpsBaudrate();
                // For example, a board running at 9600 baud makes this getter throw instead of
                // returning a value, because no other rate has a Baudrate value.
                if (bitsPerSecond != DefaultBitsPerSecond)
                {
                    throw new InvalidOperationException(string.Format("The PPS port runs at {0} baud, which has no Baudrate value.", bitsPerSecond));
                }
                return Baudrate.Default;
            }
            set
            {
                if (value != Baudrate.Default)
                {
                    throw new ArgumentOutOfRangeException("value", value, "Unknown PPS baud rate.");
                }
                // Only reached for Baudrate.Default, so the board is always set to 4800 here.
                _sensor.SetPpsBaudrate(DefaultBitsPerSecond);
            }
        }

        public string PpsUtcStartDate
        {
            get { return _sensor.GetPpsUtcStartDate(); }
        }

        public string PpsUtcDate
        {
            get { return _sensor.GetPpsUtcDate(); }
        }
    }
}
