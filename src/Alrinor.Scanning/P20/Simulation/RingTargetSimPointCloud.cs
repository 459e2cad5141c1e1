/*
 * Simulates a flat ring target seen from the instrument. A beam counts as a hit when it lies
 * inside the cone around the line to the target center. Its intensity depends on which of three
 * nested cones contains it: outer ring, inner ring or eye. The cone limits are worked out once as
 * cosines, so Measure needs only one dot product per point.
 */
using System;

namespace Alrinor.Scanning.P20.Simulation
{
    public class RingTargetSimPointCloud : ISimulatedPointCloud
    {
        #region Constructor and fields
        private readonly OriVector center;
        private readonly float outerInsensity;
        private readonly float innerInsensity;
        private readonly float eyeIntensity;
        private readonly OriVector normalVector;

        private readonly double outerCosPhiMax;
        private readonly double innerCosPhiMax;
        private readonly double eyeCosPhiMax;

        public RingTargetSimPointCloud(OriVector center, Distance outerDiameter, Distance innerDiameter, Distance eyeDiameter, double outerRingIntensity, double innerRingIntensity, double eyeIntensity)
        {
            this.center = center;
            this.outerInsensity = (float)outerRingIntensity;
            this.innerInsensity = (float)innerRingIntensity;
            this.eyeIntensity = (float)eyeIntensity;

            // Dividing each component by the range gives a unit vector that points at the target
            // center, so the range must not be zero.
            this.normalVector = OriVector.FromRangeComponents(
                Distance.FromMeters(center.X.Meters / center.Range.Meters),
                Distance.FromMeters(center.Y.Meters / center.Range.Meters),
                Distance.FromMeters(center.Z.Meters / center.Range.Meters),
                Face.Face1);

            // Approximate the ring (looking down) by calculating the opening and the tangent ... a very simple straight line => cosinus = angle
            this.outerCosPhiMax = Math.Cos(Math.Asin(outerDiameter.Meters / 2 / center.Range.Meters));
            // Each cone limit is cos(asin(radius / range)), and a diameter larger than twice the
            // range leaves Asin undefined. Example: a 6 in outer diameter (0.1524 m) at 10 m gives
            // asin(0.00762), whose cosine is about 0.99997.
            this.innerCosPhiMax = Math.Cos(Math.Asin(innerDiameter.Meters / 2 / center.Range.Meters));
            this.eyeCosPhiMax = Math.Cos(Math.Asin(eyeDiameter.Meters / 2 / center.Range.Meters));
        }

        public static RingTargetSimPointCloud Hds6InchTarget(OriVector center)
        {
            var outerDiameter = Distance.FromInches(6);
            var innerDiameter = Distance.FromInches(2);
            var eyeDiameter = Distance.FromMeters(0.002);
            return new RingTargetSimPointCloud(center, outerDiameter, innerDiameter, eyeDiameter, 0.15, 0.06, 0.3) { Name = "HDS6Inch" };
        }
        #endregion Constructor and fields

        #region Interface implementation
        public string Name { get; set; } = "RingTarget";

        public System.Diagnostics.TraceSource Tracer { get; set; }

        public bool Measure(double facelessAz, double facelessEl, int face, out float measuredRange, 
                            out float measuredIntensity, out MeasurePointStatus status, 
                            out double? measuredTiltLengthAtAz0, out double? measuredTiltCrossAtAz0, out double? measuredTemperature)
        {
            status = new MeasurePointStatus { AzValid = true, ElValid = true };

            var az = Angle.FromRadian(facelessAz);
            var el = Angle.FromRadian(facelessEl);

            // Face two turns az by π and mirrors el about π, which points the beam in the same
            // direction as on face one.
            if (face == 2)
            {
                az = Angle.FromRadian(facelessAz) + Angle.Pi;
                el = Angle.Pi - Angle.FromRadian(facelessEl);
            }

            var phi = az.UnsignedCircle.Radian;
            var theta = el.UnsignedCircle.Radian;
            var cosA = Math.Cos(phi);
            var sinA = Math.Sin(phi);
            var cosW = Math.Cos(theta);
            var sinW = Math.Sin(theta);

            // Unit beam vector, with azimuth measured from the Y axis toward X and elevation
            // measured from the XY plane.
            var x = cosW * sinA;
            var y = cosW * cosA;
            var z = sinW;

            // For two unit vectors the dot product is the cosine of the angle between the beam and
            // the center direction, so a larger value means the beam is closer to the center.
            var cosPar = x * normalVector.X.Meters + y * normalVector.Y.Meters + z * normalVector.Z.Meters;

            measuredTiltLengthAtAz0 = null;
            measuredTiltCrossAtAz0 = null;
            measuredTemperature = null;

            // A miss leaves RgValid and IntensityValid unset and returns range 0 with intensity
            // -1.
            if (cosPar < this.outerCosPhiMax)
            {
                measuredRange = 0;
                measuredIntensity = -1;
                return false;
            }

            // simply do not consider the slope - which otherwise would only affect the range by a cosPar factor 
            measuredRange = (float)(center.Range.Meters / cosPar);
            status.RgValid = true;
            status.IntensityValid = true;

            // The eye is tested first because its cone is the narrowest, so it has the largest
            // cosine limit.
            if (cosPar > this.eyeCosPhiMax)
                measuredIntensity = this.eyeIntensity;
            else if (cosPar > this.innerCosPhiMax)
                measuredIntensity = this.innerInsensity;
            else
                measuredIntensity = this.outerInsensity;
            return true;
        }

        public void Dispose()
        {
        }
        #endregion Interface implementation
    }
}
