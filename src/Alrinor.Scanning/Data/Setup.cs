using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// One placement of the instrument: the station point, the height over it and the rotation
    /// between the sensor frame and the project frame (orientation about the vertical axis,
    /// omega about east, phi about north; phi is pi when the instrument stands upside down).
    /// </summary>
    [DataContract]
    public class Setup
    {
        /// <summary>
        /// Calculates a resection; set by whoever can reach the resection calculation (the scan control).
        /// </summary>
        public static CalculateResectionHandler ResectionCalculator;

        public Setup(string name, SetupMethod method, Point stationPoint, string instrumentSerialNr, string instrumentType, string instrumentFirmware,
            double heightOverPoint, double orientation, double omega, double phi, GpsPosition lastGpsPosition)
            : this(Guid.NewGuid(), DateTime.Now, stationPoint != null ? stationPoint.ProjectId : Guid.Empty, instrumentSerialNr, instrumentType, instrumentFirmware,
                name, method, stationPoint, orientation, omega, phi, heightOverPoint, 0.0, 0, 0.0, 0.0, 0.0, lastGpsPosition, 0, Guid.Empty)
        {
        }

        public Setup(Guid id, DateTime timeStamp, Guid projectId, string instrumentSerialNr, string instrumentType, string instrumentFirmware,
            string name, SetupMethod method, Point stationPoint, double orientation, double omega, double phi, double heightOverPoint,
            double userDefinedOrientation, int checkBackSightIndex, double thresholdPosition, double thresholdHeight, double thresholdOrientation,
            GpsPosition lastGpsPosition, uint modificationIndex, Guid thumbnailId)
        {
            this.Id = id;
            this.TimeStamp = timeStamp;
            this.ProjectId = projectId;
            this.InstrumentSerialNr = instrumentSerialNr;
            this.InstrumentType = instrumentType;
            this.InstrumentFirmware = instrumentFirmware;
            this.Name = name;
            this.Method = method;
            this.StationPoint = stationPoint;
            this.Orientation = orientation;
            this.Omega = omega;
            this.Phi = phi;
            this.HeightOverPoint = heightOverPoint;
            this.UserDefinedOrientation = userDefinedOrientation;
            this.CheckBackSightIndex = checkBackSightIndex;
            this.ThresholdPosition = thresholdPosition;
            this.ThresholdHeight = thresholdHeight;
            this.ThresholdOrientation = thresholdOrientation;
            this.LastGpsPosition = lastGpsPosition;
            this.ModificationIndex = modificationIndex;
            this.ThumbnailId = thumbnailId;
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public DateTime TimeStamp { get; private set; }

        [DataMember]
        public Guid ProjectId { get; private set; }

        [DataMember]
        public string InstrumentSerialNr { get; private set; }

        [DataMember]
        public string InstrumentType { get; private set; }

        [DataMember]
        public string InstrumentFirmware { get; private set; }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public SetupMethod Method { get; private set; }

        [DataMember]
        public Point StationPoint { get; private set; }

        /// <summary>
        /// Gets the azimuth of the sensor's zero direction in the project frame, in radians.
        /// </summary>
        [DataMember]
        public double Orientation { get; private set; }

        [DataMember]
        public double Omega { get; private set; }

        [DataMember]
        public double Phi { get; private set; }

        /// <summary>
        /// Gets the rotation about the vertical axis, which is the orientation.
        /// </summary>
        public double Kappa
        {
            get { return this.Orientation; }
        }

        /// <summary>
        /// Gets the height of the instrument over the station point in meters.
        /// </summary>
        [DataMember]
        public double HeightOverPoint { get; set; }

        [DataMember]
        public double UserDefinedOrientation { get; private set; }

        [DataMember]
        public int CheckBackSightIndex { get; private set; }

        [DataMember]
        public double ThresholdPosition { get; set; }

        [DataMember]
        public double ThresholdHeight { get; set; }

        [DataMember]
        public double ThresholdOrientation { get; set; }

        [DataMember]
        public GpsPosition LastGpsPosition { get; private set; }

        [DataMember]
        public uint ModificationIndex { get; set; }

        [DataMember]
        public Guid ThumbnailId { get; set; }

        /// <summary>
        /// Calculates station and orientation by resection from the backsight scans and their known coordinates.
        /// </summary>
        public void CalculateResection(TargetScanResult[] backsightScanResults, Coordinate[] backsightCoordinates, bool[] useForCalculation, bool use6ParameterMethod)
        {
            if (ResectionCalculator == null)
            {
                throw new InvalidOperationException("No resection calculator available");
            }

            var measured = new List<SensorVector>();
            var known = new List<Coordinate>();
            for (int i = 0; i < backsightScanResults.Length; ++i)
            {
                var scan = backsightScanResults[i];
                if (useForCalculation[i] && scan != null && scan.MeasuredCenter != null && backsightCoordinates[i] != null)
                {
                    measured.Add(SensorVector.FromXYZ(scan.MeasuredCenter.X, scan.MeasuredCenter.Y, scan.MeasuredCenter.Z));
                    known.Add(backsightCoordinates[i]);
                }
            }

            bool upsideDown = backsightScanResults.Any(e => e != null && e.UpsideDown);
            CalcResectionResult result = ResectionCalculator(measured.ToArray(), known.ToArray(), use6ParameterMethod, upsideDown);
            if (result == null || result.Coordinate == null)
            {
                throw new InvalidOperationException("Not enough targets used to calculate the resection");
            }

            // the resection gives the instrument centre; the station point lies the instrument height below it
            this.StationPoint.AddCoordinate(Coordinate.FromEastingNorthingHeight(CoordinateType.SetupCalculated, result.Coordinate.Easting,
                result.Coordinate.Northing, result.Coordinate.Height - this.HeightOverPoint, result.Coordinate.Sigma, this.StationPoint.Name, string.Empty));
            this.Orientation = result.Kappa;
            this.Omega = result.Omega;
            this.Phi = result.Phi;
            this.Method = use6ParameterMethod ? SetupMethod.Resection6Parameter : SetupMethod.Resection;
            this.TimeStamp = DateTime.Now;
        }

        /// <summary>
        /// Gets the rotation from the sensor frame into the project frame.
        /// </summary>
        public Matrix GetRotationMatrix()
        {
            double[] ex = this.ToProject(1, 0, 0);
            double[] ey = this.ToProject(0, 1, 0);
            double[] ez = this.ToProject(0, 0, 1);
            return new Matrix(new double[,]
            {
                { ex[0], ey[0], ez[0] },
                { ex[1], ey[1], ez[1] },
                { ex[2], ey[2], ez[2] }
            });
        }

        /// <summary>
        /// Turns a sensor direction into a project direction.
        /// </summary>
        public Direction Transform(SensorDirection direction)
        {
            var unit = AngleFunctions.Polar2Cartesian(direction.Az, direction.El, 1.0);
            double[] v = this.ToProject(unit.Item1, unit.Item2, unit.Item3);
            var polar = AngleFunctions.Cartesian2Polar(v[0], v[1], v[2]);
            return new Direction(polar.Item1, polar.Item2);
        }

        /// <summary>
        /// Turns a project direction into a sensor direction.
        /// </summary>
        public SensorDirection Transform(Direction direction)
        {
            var unit = AngleFunctions.Polar2Cartesian(direction.Az, direction.El, 1.0);
            double[] v = this.ToSensor(unit.Item1, unit.Item2, unit.Item3);
            var polar = AngleFunctions.Cartesian2Polar(v[0], v[1], v[2]);
            return new SensorDirection(polar.Item1, polar.Item2);
        }

        /// <summary>
        /// Turns a project vector into a sensor vector. A <see cref="Coordinate"/> is a position and is
        /// taken relative to the station point first.
        /// </summary>
        public SensorVector Transform(Vector vector)
        {
            var coordinate = vector as Coordinate;
            if (coordinate != null && this.StationPoint != null && this.StationPoint.CurrentCoordinate != null)
            {
                vector = coordinate - this.StationPoint.CurrentCoordinate;
            }

            double[] v = this.ToSensor(vector.X, vector.Y, vector.Z);
            return SensorVector.FromXYZ(v[0], v[1], v[2]);
        }

        /// <summary>
        /// Turns a project window into a sensor window of the same size.
        /// </summary>
        public SensorWindow Transform(HxWindow window)
        {
            return new SensorWindow(this.Transform(window.Center), window.DeltaAz, window.DeltaEl);
        }

        /// <summary>
        /// Turns a sensor window into a project window of the same size.
        /// </summary>
        public HxWindow Transform(SensorWindow window)
        {
            return new HxWindow(this.Transform(window.Center), window.DeltaAz, window.DeltaEl);
        }

        public override string ToString()
        {
            return this.Name;
        }

        // sensor -> project: omega about east (x), then phi about north (y), then the orientation
        // clockwise about the vertical (z), as azimuths count clockwise from north
        private double[] ToProject(double x, double y, double z)
        {
            double y1 = y * Math.Cos(this.Omega) - z * Math.Sin(this.Omega);
            double z1 = y * Math.Sin(this.Omega) + z * Math.Cos(this.Omega);
            double x2 = x * Math.Cos(this.Phi) + z1 * Math.Sin(this.Phi);
            double z2 = -x * Math.Sin(this.Phi) + z1 * Math.Cos(this.Phi);
            double x3 = x2 * Math.Cos(this.Orientation) + y1 * Math.Sin(this.Orientation);
            double y3 = -x2 * Math.Sin(this.Orientation) + y1 * Math.Cos(this.Orientation);
            return new[] { x3, y3, z2 };
        }

        private double[] ToSensor(double x, double y, double z)
        {
            double x1 = x * Math.Cos(this.Orientation) - y * Math.Sin(this.Orientation);
            double y1 = x * Math.Sin(this.Orientation) + y * Math.Cos(this.Orientation);
            double x2 = x1 * Math.Cos(this.Phi) - z * Math.Sin(this.Phi);
            double z2 = x1 * Math.Sin(this.Phi) + z * Math.Cos(this.Phi);
            double y3 = y1 * Math.Cos(this.Omega) + z2 * Math.Sin(this.Omega);
            double z3 = -y1 * Math.Sin(this.Omega) + z2 * Math.Cos(this.Omega);
            return new[] { x2, y3, z3 };
        }
    }
}
