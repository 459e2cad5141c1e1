/*
 * Describes a scan window as a centre direction plus its full azimuth and elevation widths in
 * radians, serialized through private fields. Bottom derives the lower elevation edge from the
 * centre and the height.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning
{
    /// <summary>
    /// A window in the sensor frame around a centre direction, its extents in radians.
    /// </summary>
    [DataContract]
    public class SensorWindow
    {
        [DataMember]
        private readonly SensorDirection _center;
        [DataMember]
        private readonly double _deltaAz;
        [DataMember]
        private readonly double _deltaEl;

        public SensorWindow(SensorDirection center, double deltaAz, double deltaEl)
        {
            _center = center;
            _deltaAz = deltaAz;
            _deltaEl = deltaEl;
        }

        public SensorWindow(double centerAz, double centerEl, double deltaAz, double deltaEl)
            : this(new SensorDirection(centerAz, centerEl), deltaAz, deltaEl)
        {
        }

        public SensorDirection Center
        {
            get { return _center; }
        }

        public double DeltaAz
        {
            get { return _deltaAz; }
        }

        public double DeltaEl
        {
            get { return _deltaEl; }
        }

        public double Bottom
        {
            // DeltaEl is the full height, so a centre at 0.5 with a height of 0.4 gives a bottom
            // of 0.3. No wrap into an angle range is applied.
            get { return _center.El - _deltaEl / 2; }
        }

        public override string ToString()
        {
            // Unlike the other ToString methods here, this call passes no culture, so the angle
            // values follow the current culture.
            return string.Format("Center:{0} ΔAz={1} ΔEl={2}", _center, Angle.FromRadian(_deltaAz), Angle.FromRadian(_deltaEl));
        }
    }
}
