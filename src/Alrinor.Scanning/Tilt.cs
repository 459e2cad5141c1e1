using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Alrinor.Scanning
{
    /// <summary>
    /// A tilt reading: the inclination of the standing axis split into a length component (along the
    /// telescope at azimuth <see cref="Azimuth"/>) and a cross component (across it), in radians.
    /// </summary>
    [DataContract]
    public class Tilt : IEquatable<Tilt>
    {
        [DataMember]
        private readonly Statuses _status;
        [DataMember]
        private readonly long _timeStamp;
        [DataMember]
        private readonly double _length;
        [DataMember]
        private readonly double _cross;
        [DataMember]
        private readonly double _azimuth;

        public enum Statuses
        {
            Valid,
            Ok,
            OutOfRange,
            Invalid,
            QueryFailed
        }

        public Tilt(Statuses status, long timeStamp, double length, double cross, double azimuth)
        {
            _status = status;
            _timeStamp = timeStamp;
            _length = length;
            _cross = cross;
            _azimuth = azimuth;
        }

        public Tilt(Statuses status, long timeStamp, Angle length, Angle cross, Angle azimuth)
            : this(status, timeStamp, length.Radian, cross.Radian, azimuth.Radian)
        {
        }

        public Tilt(Tilt tilt)
            : this(tilt._status, tilt._timeStamp, tilt._length, tilt._cross, tilt._azimuth)
        {
        }

        /// <summary>
        /// A reading out of the sensor's measuring range.
        /// </summary>
        public static Tilt OutOfRange
        {
            get { return new Tilt(Statuses.OutOfRange, 0L, 0.0, 0.0, 0.0); }
        }

        /// <summary>
        /// A valid reading of an instrument standing exactly level.
        /// </summary>
        public static Tilt PerfectlyLevelled
        {
            get { return new Tilt(Statuses.Valid, 0L, 0.0, 0.0, 0.0); }
        }

        public long TimeStamp
        {
            get { return _timeStamp; }
        }

        public double Length
        {
            get { return _length; }
        }

        public double Cross
        {
            get { return _cross; }
        }

        public double Azimuth
        {
            get { return _azimuth; }
        }

        /// <summary>
        /// The size of the whole inclination in radians.
        /// </summary>
        public double Norm
        {
            get { return Math.Sqrt(_length * _length + _cross * _cross); }
        }

        public bool Valid
        {
            get { return _status == Statuses.Valid || _status == Statuses.Ok; }
        }

        public bool OutOfMeasRange
        {
            get { return _status == Statuses.OutOfRange; }
        }

        /// <summary>
        /// The same inclination as read by the sensor with the telescope turned to azimuth <paramref name="azimuth"/>
        /// (azimuth counted clockwise, the cross axis to the right of the length axis).
        /// </summary>
        public Tilt RotateToAz(Angle azimuth)
        {
            double delta = azimuth.Radian - _azimuth;
            double cos = Math.Cos(delta);
            double sin = Math.Sin(delta);
            double length = cos * _length + sin * _cross;
            double cross = cos * _cross - sin * _length;
            return new Tilt(_status, _timeStamp, length, cross, azimuth.Radian);
        }

        public bool Equals(Tilt other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return _status == other._status && _timeStamp == other._timeStamp && _length.Equals(other._length)
                && _cross.Equals(other._cross) && _azimuth.Equals(other._azimuth);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Tilt);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = (int)_status;
                hash = hash * 397 ^ _timeStamp.GetHashCode();
                hash = hash * 397 ^ _length.GetHashCode();
                hash = hash * 397 ^ _cross.GetHashCode();
                return hash * 397 ^ _azimuth.GetHashCode();
            }
        }

        public static bool operator ==(Tilt a, Tilt b)
        {
            return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        }

        public static bool operator !=(Tilt a, Tilt b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Status:{0} Length:{1:F7} Cross:{2:F7} Az:{3:F5} TS:{4}",
                _status, _length, _cross, _azimuth, _timeStamp);
        }
    }
}
