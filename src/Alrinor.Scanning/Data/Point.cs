using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A named point of a project: a known (control) coordinate and the coordinates measured to it.
    /// </summary>
    [DataContract]
    public class Point
    {
        [DataMember]
        private Coordinate knownCoordinate;

        [DataMember]
        private List<Coordinate> measuredCoordinates = new List<Coordinate>();

        /// <summary>
        /// The coordinate a traverse adjustment gave the point; null while it is not adjusted.
        /// </summary>
        [DataMember]
        private Coordinate adjustedCoordinate;

        /// <summary>
        /// Creates a point from a measured coordinate.
        /// </summary>
        public Point(string name, Guid projectId, Coordinate measuredCoordinate)
            : this(name, projectId)
        {
            if (measuredCoordinate != null)
            {
                this.measuredCoordinates.Add(measuredCoordinate);
            }
        }

        public Point(string name, Guid projectId, CoordinateType type, double easting, double northing, double height)
            : this(name, projectId, type, easting, northing, height, string.Empty, string.Empty)
        {
        }

        public Point(string name, Guid projectId, CoordinateType type, Vector position, string coordinateName, string code)
            : this(name, projectId, type, position.Easting, position.Northing, position.Height, coordinateName, code)
        {
        }

        /// <summary>
        /// Creates a point with a known coordinate.
        /// </summary>
        public Point(string name, Guid projectId, CoordinateType type, double easting, double northing, double height, string coordinateName, string code)
            : this(name, projectId)
        {
            this.knownCoordinate = Coordinate.FromEastingNorthingHeight(type, easting, northing, height, null, coordinateName, code);
        }

        private Point(string name, Guid projectId)
        {
            this.Id = Guid.NewGuid();
            this.Name = name;
            this.ProjectId = projectId;
            this.TimeStamp = DateTime.Now;
        }

        /// <summary>
        /// Gets a control point at the origin that belongs to no project.
        /// </summary>
        public static Point EmptyControlPoint
        {
            get
            {
                var point = new Point(string.Empty, Guid.Empty, CoordinateType.ControlPoint, 0, 0, 0);
                point.ChangeToControlPoint();
                return point;
            }
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Guid ProjectId { get; private set; }

        [DataMember]
        public DateTime TimeStamp { get; private set; }

        [DataMember]
        public bool IsControlPoint { get; private set; }

        /// <summary>
        /// Gets whether a setup of the project stands on this point.
        /// </summary>
        [DataMember]
        public bool IsStationPoint { get; internal set; }

        [DataMember]
        public bool IsDeleted { get; private set; }

        /// <summary>
        /// Gets or sets the target last measured on this point.
        /// </summary>
        [DataMember]
        public Target LastTarget { get; set; }

        /// <summary>
        /// Gets the coordinate in use: the known coordinate of a control point, else the adjusted one of a traverse
        /// point, else the last measured one.
        /// </summary>
        public Coordinate CurrentCoordinate
        {
            get
            {
                if (this.IsControlPoint && this.knownCoordinate != null)
                {
                    return this.knownCoordinate;
                }

                if (this.adjustedCoordinate != null)
                {
                    return this.adjustedCoordinate;
                }

                return this.LastMeasuredCoordinates ?? this.knownCoordinate;
            }
        }

        public Coordinate LastMeasuredCoordinates
        {
            get { return this.measuredCoordinates.LastOrDefault(); }
        }

        /// <summary>
        /// Gets the working coordinate of a traverse station before the adjustment.
        /// </summary>
        public Coordinate UnadjustedCoordinate
        {
            get { return this.LastMeasuredCoordinates ?? this.CurrentCoordinate; }
        }

        /// <summary>
        /// Gets whether the coordinate in use comes from a traverse.
        /// </summary>
        public bool IsTraverseAdjustedPoint
        {
            get { return this.CurrentCoordinate != null && this.CurrentCoordinate.Type == CoordinateType.Traverse; }
        }

        public bool IsMeasuredPoint
        {
            get { return this.measuredCoordinates.Count > 0; }
        }

        public bool IsUsedForSetupCalculation
        {
            get { return this.CurrentCoordinate != null && this.CurrentCoordinate.IsUsedForSetupCalculation; }
        }

        public bool CanDelete
        {
            get { return !this.IsDeleted && !this.IsStationPoint && !this.IsUsedForSetupCalculation; }
        }

        public double Easting
        {
            get { return this.CurrentCoordinate != null ? this.CurrentCoordinate.Easting : 0.0; }
        }

        public double Northing
        {
            get { return this.CurrentCoordinate != null ? this.CurrentCoordinate.Northing : 0.0; }
        }

        public double Height
        {
            get { return this.CurrentCoordinate != null ? this.CurrentCoordinate.Height : 0.0; }
        }

        /// <summary>
        /// Adds a measured coordinate.
        /// </summary>
        public void AddCoordinate(Coordinate coordinate)
        {
            if (coordinate == null)
            {
                throw new ArgumentNullException("coordinate");
            }

            this.measuredCoordinates.Add(coordinate);
            this.TimeStamp = DateTime.Now;
        }

        /// <summary>
        /// Sets the coordinate that a traverse adjustment gives the point; null undoes the adjustment.
        /// </summary>
        public void SetAdjustedCoordinate(Coordinate coordinate)
        {
            this.adjustedCoordinate = coordinate;
        }

        /// <summary>
        /// Makes the point a control point; a point without a known coordinate keeps its current one as known.
        /// </summary>
        public void ChangeToControlPoint()
        {
            if (this.knownCoordinate == null)
            {
                this.knownCoordinate = this.LastMeasuredCoordinates;
            }

            this.IsControlPoint = true;
        }

        /// <summary>
        /// Marks the point as deleted; the scan store removes it on the next update.
        /// </summary>
        public void Delete()
        {
            this.IsDeleted = true;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (this.measuredCoordinates == null)
            {
                this.measuredCoordinates = new List<Coordinate>();
            }
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
