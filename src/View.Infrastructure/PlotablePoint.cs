using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Infrastructure
{
    /// <summary>
    /// A plotable point class
    /// </summary>
    public class PlotablePoint
    {
        /// <summary>
        /// the point value - coordinates
        /// </summary>
        public readonly Vector Value;

        /// <summary>
        /// the is station point flag
        /// </summary>
        public readonly bool IsStationPoint;

        /// <summary>
        /// the is control point flag
        /// </summary>
        public readonly bool IsControlPoint;

        /// <summary>
        /// Initializes a new instance of the PlotablePoint class
        /// </summary>
        /// <param name="name">the name</param>
        /// <param name="vector">the vector</param>
        /// <param name="stationPoint">the station point flag</param>
        /// <param name="controlPoint">the control point flag</param>
        /// <param name="visible">the visible flag</param>
        public PlotablePoint(string name, Vector vector, bool stationPoint = false, bool controlPoint = false, bool visible = true) : this(name, vector, stationPoint, controlPoint, visible, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PlotablePoint class
        /// </summary>
        /// <param name="point">the point</param>
        /// <param name="visible">the visible flag</param>
        public PlotablePoint(Point point, bool visible = true) : this(point.Name, point.CurrentCoordinate, point.IsStationPoint, point.IsControlPoint, visible, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PlotablePoint class
        /// </summary>
        public PlotablePoint()
        {
            Value = Vector.FromXYZ(0, 0, 0);
        }

        /// <summary>
        /// Initializes a new instance of the PlotablePoint class
        /// </summary>
        /// <param name="name">the name</param>
        /// <param name="vector">the vector</param>
        /// <param name="isStationPoint">the station point flag</param>
        /// <param name="isControlPoint">the control point flag</param>
        /// <param name="isVisible">the visible flag</param>
        /// <param name="isPicked">the picked flag</param>
        private PlotablePoint(string name, Vector vector, bool isStationPoint, bool isControlPoint, bool isVisible, bool isPicked)
        {
            Name = name;
            Value = vector;
            IsStationPoint = isStationPoint;
            IsControlPoint = isControlPoint;
            IsVisible = isVisible;
            IsPicked = isPicked;
        }

        /// <summary>
        /// the name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// the visible flag
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Flag if this is valid object or just default constructed object
        /// </summary>
        public bool IsValid
        {
            get { return Name != null; }
        }

        /// <summary>
        /// Northing value
        /// </summary>
        /// <value>The Northing.</value>
        public double Northing
        {
            get { return Value.Northing; }
        }

        /// <summary>
        /// Easting value
        /// </summary>
        /// <value>The Easting.</value>
        public double Easting
        {
            get { return Value.Easting; }
        }

        /// <summary>
        /// Height value
        /// </summary>
        /// <value>The height</value>
        public double Height
        {
            get { return Value.Height; }
        }

        /// <summary>
        /// Value of X
        /// </summary>
        /// <value>The X value.</value>
        public double X
        {
            get { return Value.X; }
        }

        /// <summary>
        /// Value of Y
        /// </summary>
        /// <value>The Y value.</value>
        public double Y
        {
            get { return Value.Y; }
        }

        /// <summary>
        /// Value of Z
        /// </summary>
        /// <value>The Z value.</value>
        public double Z
        {
            get { return Value.Z; }
        }

        /// <summary>
        /// flag if picked
        /// </summary>
        /// <value>Flag if picked.</value>
        public bool IsPicked { get; set; }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((PlotablePoint)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = IsStationPoint.GetHashCode();
                hashCode = (hashCode * 397) ^ IsControlPoint.GetHashCode();
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Cloning method
        /// </summary>
        /// <returns>PlotablePoint.</returns>
        public PlotablePoint Clone()
        {
            return new PlotablePoint(Name, Value, IsStationPoint, IsControlPoint, IsVisible, IsPicked);
        }

        private bool Equals(PlotablePoint c)
        {
            return IsStationPoint.Equals(c.IsStationPoint) && IsControlPoint.Equals(c.IsControlPoint) && string.Equals(Name, c.Name);
        }
    }
}
