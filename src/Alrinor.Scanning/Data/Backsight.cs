using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A backsight of a calculated setup: the target scan, the measured centre and, where known,
    /// the known coordinates of the backsight point.
    /// </summary>
    [DataContract]
    public class Backsight
    {
        public Backsight(Coordinate stationCoordinate, TargetScanResult scan, Coordinate measuredCenter, bool usedForCalculation)
            : this(stationCoordinate, scan, measuredCenter, usedForCalculation, null, 0.0)
        {
        }

        public Backsight(Coordinate stationCoordinate, TargetScanResult scan, Coordinate measuredCenter, bool usedForCalculation, Coordinate orgCoordinates, double orientationDifference)
        {
            this.StationCoordinate = stationCoordinate;
            this.Scan = scan;
            this.MeasuredCenter = measuredCenter;
            this.UsedForCalculation = usedForCalculation;
            this.OrgCoordinates = orgCoordinates;
            this.OrientationDifference = orientationDifference;
        }

        [DataMember]
        public Coordinate StationCoordinate { get; private set; }

        [DataMember]
        public TargetScanResult Scan { get; private set; }

        /// <summary>
        /// Gets the measured target centre in the project frame (the target scan's centre).
        /// </summary>
        [DataMember]
        public Coordinate MeasuredCenter { get; private set; }

        [DataMember]
        public bool UsedForCalculation { get; set; }

        /// <summary>
        /// Gets the known coordinates of the backsight point; null when none are known.
        /// </summary>
        [DataMember]
        public Coordinate OrgCoordinates { get; private set; }

        /// <summary>
        /// Gets the change of the orientation in radians found by a backsight check.
        /// </summary>
        [DataMember]
        public double OrientationDifference { get; private set; }

        public Target Target
        {
            get { return this.Scan != null ? this.Scan.Target : null; }
        }

        /// <summary>
        /// Gets the vector from the station to the measured centre.
        /// </summary>
        public Vector MeasuredDistance
        {
            get { return this.MeasuredCenter == null || this.StationCoordinate == null ? null : this.MeasuredCenter - this.StationCoordinate; }
        }

        /// <summary>
        /// Gets the measured position of the backsight point minus its known coordinates; null
        /// when either is missing.
        /// </summary>
        public Vector Delta
        {
            get
            {
                if (this.OrgCoordinates == null || this.MeasuredCenter == null || this.StationCoordinate == null)
                {
                    return null;
                }

                return this.MeasuredCenter - this.OrgCoordinates;
            }
        }

        /// <summary>
        /// Gets the measured horizontal distance minus the horizontal distance between the station
        /// and the known coordinates.
        /// </summary>
        public double DeltaHorizontalDistance
        {
            get
            {
                if (this.OrgCoordinates == null || this.MeasuredCenter == null || this.StationCoordinate == null)
                {
                    return double.NaN;
                }

                return this.MeasuredDistance.HorizontalDistance - (this.OrgCoordinates - this.StationCoordinate).HorizontalDistance;
            }
        }
    }
}
