/*
 * Simulates range and intensity measurements of a flat target plane hit by scanner beams. A
 * factory or the constructor stores the plane's center and unit normal, and builds two in-plane
 * axes. It also takes a pattern function mapping a position on the plane to an intensity, or NaN
 * for a miss. Measure intersects each beam direction with the plane, expresses the hit relative to
 * the center along those axes, and asks the pattern function for the intensity. Tilt and
 * temperature given at construction are echoed with every measurement.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.P20.Simulation
{
    /// <summary>
    /// Simulated point cloud which measures points on an infinite plane
    /// target with a pattern which is a function of the x/y position on
    /// the plane.
    /// </summary>
    public class PatternTargetSimPointCloud: ISimulatedPointCloud, IDisposable
    {
        /// <summary>
        /// Creates a black and white 6 inch target with alternating quadrants
        /// of higher and lower reflectivity.
        /// </summary>
        /// <param name="center">Center of target</param>
        /// <param name="normal">
        /// Normal vector to plane of target. It is permissible to reverse the polarity
        /// so that the normal vector points away from the scanner.
        /// Defaults to the negated center.
        /// </param>
        /// <returns>Black and white target</returns>
        public static PatternTargetSimPointCloud BlackAndWhite6InchTarget(
            OriVector center,
            OriVector normal = null,
            Tilt tilt = null,
            Temperature? temperature = null)
        {
            Distance targetWidth = Distance.FromInches(6);
            // The 6 inch width is squared and compared with the squared distance from the center,
            // so the target is a disc of 6 inch radius.
            double distanceSquared = targetWidth.Meters*targetWidth.Meters;
            Func<Distance, Distance, double> generator =
                (Distance x, Distance y) =>
                    {
                        double xs = x.Meters;
                        double ys = y.Meters;
                        double rs = xs*xs + ys*ys;
                        if (rs > distanceSquared)
                        {
                            return double.NaN;
                        }
                        // Points with x and y of the same sign return 0.05. Opposite signs, or a
                        // point on either axis, return 0.01; for example (0.01, -0.02) gives 0.01.
                        if (((xs > 0.0) && (ys > 0.0)) || ((xs < 0.0) && (ys < 0.0)))
                        {
                            return (0.05);
                        }
                        return (0.01);
                    };
            PatternTargetSimPointCloud pc =
                new PatternTargetSimPointCloud(center, normal ?? -center, tilt, temperature, generator) { Name = "B&W6Inch" };
            return pc;
        }

        /// <summary>
        /// Creates an HDS 6 inch target with concentric circular zones of
        /// different reflectivity and a small bright center.
        /// </summary>
        /// <param name="center">Center of target</param>
        /// <param name="normal">
        /// Normal vector to plane of target. It is permissible to reverse the polarity
        /// so that the normal vector points away from the scanner.
        /// Defaults to the negated center.
        /// </param>
        /// <returns>HDS target</returns>
        public static PatternTargetSimPointCloud Hds6InchTarget(
            OriVector center,
            OriVector normal = null,
            Tilt tilt = null,
            Temperature? temperature = null)
        {
            Distance outerTargetWidth = Distance.FromInches(6);
            Distance innerTargetWidth = Distance.FromInches(2);
            Distance fineTargetWidth = Distance.FromMeters(0.002);
            // Squared limits let each zone be tested against x²+y² without a square root.
            double outerTargetDistanceSquared = outerTargetWidth.Meters * outerTargetWidth.Meters;
            double innerTargetDistanceSquared = innerTargetWidth.Meters * innerTargetWidth.Meters;
            double fineTargetDistanceSquared = fineTargetWidth.Meters * fineTargetWidth.Meters;
            Func<Distance, Distance, double> generator =
                (Distance x, Distance y) =>
                {
                    double xs = x.Meters;
                    double ys = y.Meters;
                    double rs = xs * xs + ys * ys;
                    // Zones are tested from the outside in. A point 0.03 m from the center is
                    // inside 2 inches and beyond 2 mm, so it returns 0.06; only within 2 mm does
                    // it return 0.30.
                    if (rs > outerTargetDistanceSquared)
                    {
                        return double.NaN;
                    }
                    if (rs > innerTargetDistanceSquared)
                    {
                        return (0.15);
                    }
                    if (rs > fineTargetDistanceSquared)
                    {
                        return (0.06);
                    }
                    return 0.30;
                };
            PatternTargetSimPointCloud pc =
                new PatternTargetSimPointCloud(center, normal ?? -center, tilt, temperature, generator) { Name = "HDS6Inch" };
            return pc;
        }

        /// <summary>
        /// Create a brick wall pattern.
        /// </summary>
        /// <param name="center">
        /// Center of the wall.
        /// </param>
        /// <param name="width">
        /// Width of the wall.
        /// </param>
        /// <param name="height">
        /// Height of the wall.
        /// </param>
        /// <param name="normal">
        /// Normal direction of the wall (null means negative center,
        /// which will cause the generated cloud to align with the coordinate
        /// system).
        /// </param>
        /// <param name="tilt">
        /// Apparent tilt of the wall when measured.
        /// </param>
        /// <returns>Brick Wall</returns>
        public static PatternTargetSimPointCloud Wall(
            OriVector center, Distance width, Distance height, OriVector normal,
            Tilt tilt, Temperature? temperature)
        {
            Func<Distance, Distance, double> generator =
                (Distance x, Distance y) =>
                    {
                        double halfWidth = Math.Abs(width.Meters)/2;
                        double halfHeight = Math.Abs(height.Meters)/2;
                        // The offset is the mean of the two half extents. With width 2 m and
                        // height 1 m it is 0.75 m, which becomes 750 in millimetres.
                        double radius = (halfWidth + halfHeight)/2;
                        double xs = x.Meters;
                        double ys = y.Meters;
                        if ((Math.Abs(xs) > halfWidth) ||
                            (Math.Abs(ys) > halfHeight))
                        {
                            return (Double.NaN);
                        }
                        // Coordinates are converted to millimetres, so the row height is 60 and
                        // the horizontal period is 210.
                        double yshift = ys*1000;
                        double xshift = xs*1000;
                        double graffitti = radius*1000;
                        // The cast applies to the sum before the division. Worked example for the
                        // 2 m by 1 m wall at (0, 0): the sum is 750, giving row 12 and yfrac 30.
                        // xfrac is 750 % 210 = 120, so the point returns 0.05.
                        int row = (int) (yshift + graffitti)/60;
                        double yfrac =
                            ((yshift + graffitti)%60);
                        // Every other row is shifted by half a brick.
                        double xfrac = (xshift + graffitti +
                                        ((row%2)*105))%210;
                        // Only the first 205 mm of each period and the first 55 mm of each row
                        // return 0.05; the narrow remaining bands return 0.07.
                        if ((xfrac < 205) && (yfrac < 55))
                        {
                            return 0.05;
                        }
                        return 0.07;
                    };
            PatternTargetSimPointCloud pc =
                new PatternTargetSimPointCloud(center, normal ?? -center, tilt, temperature, generator) { Name = "Bricked Wall" };
            return pc;
        }

        /// <summary>
        /// Initialized Sim Point Cloud.
        /// </summary>
        /// <param name="center">
        /// Center of the target plane (must not be null).
        /// </param>
        /// <param name="normal">
        /// Direction which applies to the whole plane.
        /// can't be null, the wall must have a direction.
        /// </param>
        /// <param name="tilt">
        /// Override of the current tilt to cause something
        /// else to measure.  Can be null which will inhibit
        /// tilt measurement during the simulation.
        /// </param>
        /// <param name="temperature">
        /// Temperature measured for simulation.
        /// Can be null which will cause no temperature
        /// to be reported during the simulation.
        /// </param>
        /// <param name="patternGenerator">
        /// Function returning the intensity at a position on the plane,
        /// or NaN where nothing is hit.
        /// </param>
        public PatternTargetSimPointCloud(
            OriVector center, OriVector normal,
            Tilt tilt, Temperature? temperature, Func<Distance, Distance, double> patternGenerator)
        {
            patternGenerator_ = patternGenerator;
            double[,] cm = new double[3, 1] {
                { center.X.Meters },
                { center.Y.Meters },
                { center.Z.Meters }};
            center_ = cm;
            double[,] norm = new double[3, 1] {
                { normal.X.Meters },
                { normal.Y.Meters },
                { normal.Z.Meters }};
            // The normal is normalized so the later dot products give true projected lengths
            // whatever the length passed in.
            norm_ = MatrixFunctions.Normalize(norm);
            if (tilt != null)
            {
                // The tilt is stored already rotated to azimuth zero, because Measure reports it
                // as length and cross at azimuth zero.
                tiltAtAz0_ = tilt.RotateToAz(Angle.Zero);
            }
            temperature_ = temperature;
            // Panel Geometry.
            double[,] cross = null;
            // For a non-vertical normal (nx, ny, nz), (ny, -nx, 0) is horizontal and perpendicular
            // to it, so it serves as the plane's cross axis. Cross × normal then gives the second
            // in-plane axis, perpendicular to both. When nx and ny are both zero that vector would
            // be zero, so fixed x and y axes are used instead.
            if ((Math.Abs(norm_[0, 0]) > 0.0) || (Math.Abs(norm_[1, 0]) > 0.0))
            {
                double[,] c1 = new double[3, 1]
                {
                    { norm_[1, 0] },
                    { -norm_[0, 0] },
                    {         0.0 }
                };
                cross = MatrixFunctions.Normalize(c1);
                double[,] c2 = MatrixFunctions.Normalize(MatrixFunctions.CrossProduct(cross, norm_));
                cross_ = cross;
                view_ = c2;
            }
            else
            {
                double[,] c1 =
                    new double[3, 1]
                        {
                            {1.0},
                            {0.0},
                            {0.0},
                        };
                cross_ = c1;
                double[,] c2 =
                    new double[3, 1]
                        {
                            {0.0},
                            {1.0},
                            {0.0},
                        };
                view_ = c2;
            }

            // The plane is the set of points p with norm·p equal to this value. Reversing the
            // normal negates both this value and the beam dot product in Measure, so the computed
            // range is unchanged.
            DotProductModelRgLength_ =
                MatrixFunctions.DotProduct(norm_, center_)[0, 0];
        }

        /// <summary>
        /// Returns true with a positive range and the pattern intensity when the beam hits the
        /// pattern. Otherwise it returns false with range 0, intensity -1 and range and intensity
        /// marked invalid. Azimuth and elevation are always marked valid, and tilt and temperature
        /// are filled whether or not there is a hit.
        /// </summary>
        public bool Measure(
            double facelessAz, double facelessEl, int face,
            out float measuredRange, out float measuredIntensity,
            out MeasurePointStatus status,
            out double? measuredTiltLengthAtAz0,
            out double? measuredTiltCrossAtAz0,
            out double? measuredTemperature)
        {
            status = new MeasurePointStatus
                {
                    AzValid = true,
                    ElValid = true,
                };
            if (tiltAtAz0_ != null)
            {
                measuredTiltLengthAtAz0 = tiltAtAz0_.Length;
                measuredTiltCrossAtAz0 = tiltAtAz0_.Cross;
            }
            else
            {
                measuredTiltLengthAtAz0 = null;
                measuredTiltCrossAtAz0 = null;
            }
            measuredTemperature = null;
            if (temperature_ != null)
            {
                measuredTemperature = temperature_.Value.Celsius;
            }

            Angle az = Angle.FromRadian(facelessAz);
            Angle el = Angle.FromRadian(facelessEl);

            // Face 2 adds π to the azimuth and mirrors the elevation about π/2. This flips the
            // signs of the horizontal components twice and leaves sinEl unchanged, so both faces
            // yield the same beam direction.
            if (2 == face)
            {
                az = Angle.FromRadian(facelessAz) + Angle.Pi;
                el = Angle.Pi - Angle.FromRadian(facelessEl);
            }
            double unsignedRadianAz =
                az.UnsignedCircle.Radian;
            double unsignedRadianEl =
                el.UnsignedCircle.Radian;
            double cosAz = Math.Cos(unsignedRadianAz);
            double sinAz = Math.Sin(unsignedRadianAz);
            double cosEl = Math.Cos(unsignedRadianEl);
            double sinEl = Math.Sin(unsignedRadianEl);
            // The unit beam vector has x = cosEl·sinAz and y = cosEl·cosAz, so azimuth zero points
            // along +y and elevation π/2 points along +z.
            RBeam_[0, 0] = cosEl * sinAz;
            RBeam_[1, 0] = cosEl * cosAz;
            RBeam_[2, 0] = sinEl;
            // The beam direction is a unit
            // vector.
            double dotproduct = MatrixFunctions.DotProduct(norm_, RBeam_)[0, 0];
            float norm;
            // A zero dot product means the beam runs parallel to the plane and never meets it, so
            // it is reported as a miss.
            if (Math.Abs(dotproduct) > 0.0)
            {
                // Solving norm·(t·beam) = norm·center gives t. A negative t means the plane lies
                // behind the scanner, so only positive values count as hits.
                double distance = DotProductModelRgLength_ / dotproduct;
                if (distance > 0.0)
                {
                    // Multiply by unit vector of the current
                    // direction to produce the target position
                    double[,] currentPosition = MatrixFunctions.Multiply(distance, RBeam_);
                    // Subtracting the center and projecting on the cross and view axes gives the
                    // in-plane coordinates that the pattern functions measure from the target
                    // center.
                    double[,] currentModel = MatrixFunctions.Subtract(currentPosition, center_);
                    // Measure the modeled length for the current
                    // position with respect to the plane of the target.
                    double view = MatrixFunctions.DotProduct(currentModel, view_)[0, 0];
                    double cross = MatrixFunctions.DotProduct(currentModel, cross_)[0, 0];
                    double intensity =
                        patternGenerator_(Distance.FromMeters(cross),
                                          Distance.FromMeters(view));
                    if (!Double.IsNaN(intensity))
                    {
                        // The beam vector has unit length, so this norm equals the intersection
                        // distance in metres.
                        norm = (float)MatrixFunctions.Norm(currentPosition);
                        measuredRange = norm;
                        measuredIntensity = (float)intensity;
                        status.RgValid = true;
                        status.IntensityValid = true;
                        return true;
                    }
                }
            }
            measuredRange = 0.0f;
            measuredIntensity = -1.0f;
            status.RgValid = false;
            status.IntensityValid = false;
            return false;
        }

        public void Dispose()
        {
            
        }

        public TraceSource Tracer
        {
            get;
            set;
        }

        private readonly double[,] center_;
        private readonly double[,] norm_;
        private readonly double[,] cross_;
        private readonly double[,] view_;

        /// <summary>
        /// The normal-to-center dot product, fixed per instance because the plane never moves.
        /// </summary>
        private readonly double DotProductModelRgLength_;
        private readonly Func<Distance, Distance, double> patternGenerator_;

        // Changing per beam measure.
        private readonly double[,] RBeam_ = new double[3, 1];

        /// <summary>
        /// Each factory replaces this default with its own name.
        /// </summary>
        private string name = "PatternTarget";
        private readonly Tilt tiltAtAz0_;
        private readonly Temperature? temperature_;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
