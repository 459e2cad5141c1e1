using System;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.P20.Kinematic
{
    /// <summary>
    /// Laser ray kinematics between the ori frame (azimuth, elevation, range) and the base frame B (before tilt).
    /// In the alidade frame S the laser (direction from lam1, lam2, offset LS2, LS3) runs along the secondary axis x
    /// onto the mirror (normal angle mu, centre Mox, Soy) turning with the elevation; S turns with the azimuth about
    /// the primary axis (cos eps, 0, sin eps) into B.
    /// </summary>
    public class RayPointKinematics
    {
        private const int MaxIterations = 50;

        private readonly KinematicsCorrectionParameters correctionParams;

        public RayPointKinematics(KinematicsCorrectionParameters correctionParams)
        {
            this.correctionParams = correctionParams;
        }

        /// <summary>
        /// Computes the point (or direction, for a nominal range) in the base frame for a ray given in the ori frame.
        /// </summary>
        public Tuple<SensorVector, Face> KinematicFowardRay(OriVector oriVector)
        {
            OriDirection direction = oriVector.Direction;
            MirrorRay(direction.El.Radian, out double[] hit, out double[] ray, out _, out _);
            double[] pointS = Add(hit, Scale(ray, oriVector.Range.Meters));
            double[] pointB = Multiply(GenerateESBMatrix(direction.Az.Radian, this.correctionParams.Eps), pointS);
            return Tuple.Create(SensorVector.FromXYZ(pointB[0], pointB[1], pointB[2]), direction.Face);
        }

        /// <summary>
        /// Computes the ori azimuth, elevation and range measuring the given base frame point in the given face.
        /// </summary>
        public OriVector KinematicBackwardRay(SensorVector sensorVectorBFrame, Face face)
        {
            double eps = this.correctionParams.Eps;
            double[] axis = { Math.Cos(eps), 0.0, Math.Sin(eps) };
            double[] pointB = { sensorVectorBFrame.X, sensorVectorBFrame.Y, sensorVectorBFrame.Z };

            // The azimuth turn keeps the height along the primary axis and the distance: solve these for the
            // elevation and range, starting from the plain polar angle in the face asked for.
            double height = Dot(axis, pointB);
            double distanceSquare = Dot(pointB, pointB);
            double el = Math.Atan2(height, Math.Sqrt(Math.Max(0.0, distanceSquare - height * height)));
            double minEl = -0.5 * Math.PI;
            if (face == Face.Face2)
            {
                el = Math.PI - el;
                minEl = 0.5 * Math.PI;
            }

            double range = Math.Sqrt(distanceSquare);
            for (int iteration = 0; iteration < MaxIterations; iteration++)
            {
                MirrorRay(el, out double[] hit, out double[] ray, out double[] hitByEl, out double[] rayByEl);
                double[] pointS = Add(hit, Scale(ray, range));
                double[] pointSByEl = Add(hitByEl, Scale(rayByEl, range));
                double f1 = Dot(axis, pointS) - height;
                double f2 = Dot(pointS, pointS) - distanceSquare;
                double j11 = Dot(axis, pointSByEl);
                double j12 = Dot(axis, ray);
                double j21 = 2.0 * Dot(pointS, pointSByEl);
                double j22 = 2.0 * Dot(pointS, ray);
                double determinant = j11 * j22 - j12 * j21;
                if (Math.Abs(f1) + Math.Abs(f2) == 0.0 || determinant == 0.0 || double.IsNaN(determinant))
                {
                    break;
                }

                double deltaEl = (j22 * f1 - j12 * f2) / determinant;
                double deltaRange = (j11 * f2 - j21 * f1) / determinant;
                el = Math.Max(minEl, Math.Min(minEl + Math.PI, el - deltaEl));
                range -= deltaRange;
                if (Math.Abs(deltaEl) < 1e-13 && Math.Abs(deltaRange) < 1e-12 * Math.Max(1.0, Math.Abs(range)))
                {
                    break;
                }
            }

            MirrorRay(el, out double[] finalHit, out double[] finalRay, out _, out _);
            double[] finalPointS = Add(finalHit, Scale(finalRay, range));

            // the azimuth is the turn about the primary axis from the point in S to the point in B
            double[] aroundS = Subtract(finalPointS, Scale(axis, Dot(axis, finalPointS)));
            double[] aroundB = Subtract(pointB, Scale(axis, height));
            double turn = Math.Atan2(Dot(axis, Cross(aroundS, aroundB)), Dot(aroundS, aroundB));

            return OriVector.FromDirectionAndRange(
                new OriDirection(Angle.FromRadian(-turn).UnsignedCircle, Angle.FromRadian(el).UnsignedCircle),
                Distance.FromMeters(range));
        }

        /// <summary>
        /// The rotation from the alidade frame S to the base frame B at the given ori azimuth.
        /// </summary>
        public Matrix GenerateS2BMatrix(Angle azimuth)
        {
            return new Matrix(GenerateESBMatrix(azimuth.Radian, this.correctionParams.Eps));
        }

        /// <summary>
        /// The rotation from the alidade frame S to the base frame B: the turn by the ori azimuth (clockwise) about
        /// the primary axis (cos eps, 0, sin eps).
        /// </summary>
        public static double[,] GenerateESBMatrix(double azimuth, double eps)
        {
            double cosEps = Math.Cos(eps);
            double sinEps = Math.Sin(eps);
            double cosAz = Math.Cos(azimuth);
            double sinAz = Math.Sin(azimuth);
            return new double[,]
            {
                { cosEps * cosEps + cosAz * sinEps * sinEps, sinAz * sinEps, (1 - cosAz) * cosEps * sinEps },
                { -sinAz * sinEps, cosAz, sinAz * cosEps },
                { (1 - cosAz) * cosEps * sinEps, -sinAz * cosEps, sinEps * sinEps + cosAz * cosEps * cosEps }
            };
        }

        /// <summary>
        /// The ray leaving the mirror at the given ori elevation in the alidade frame S: the point where the laser
        /// hits the mirror, the reflected direction and their derivatives by the elevation.
        /// </summary>
        private void MirrorRay(double elevation, out double[] hit, out double[] ray, out double[] hitByEl, out double[] rayByEl)
        {
            KinematicsCorrectionParameters p = this.correctionParams;
            double[] laser = { Math.Cos(p.Lam1) * Math.Cos(p.Lam2), Math.Sin(p.Lam1), -Math.Cos(p.Lam1) * Math.Sin(p.Lam2) };
            double[] laserPoint = { 0.0, p.Soy + p.LS2, p.LS3 };
            double[] mirrorCenter = { p.Mox, p.Soy, 0.0 };
            double[] normal = { Math.Cos(p.Mu), Math.Sin(p.Mu) * Math.Cos(elevation), Math.Sin(p.Mu) * Math.Sin(elevation) };
            double[] normalByEl = { 0.0, -Math.Sin(p.Mu) * Math.Sin(elevation), Math.Sin(p.Mu) * Math.Cos(elevation) };

            double[] toCenter = Subtract(mirrorCenter, laserPoint);
            double g = Dot(normal, laser);
            double gByEl = Dot(normalByEl, laser);
            double q = Dot(normal, toCenter);
            double qByEl = Dot(normalByEl, toCenter);
            hit = Add(laserPoint, Scale(laser, q / g));
            hitByEl = Scale(laser, (qByEl * g - q * gByEl) / (g * g));
            ray = Subtract(laser, Scale(normal, 2.0 * g));
            rayByEl = Scale(Add(Scale(normal, gByEl), Scale(normalByEl, g)), -2.0);
        }

        private static double[] Multiply(double[,] matrix, double[] vector)
        {
            return new[]
            {
                matrix[0, 0] * vector[0] + matrix[0, 1] * vector[1] + matrix[0, 2] * vector[2],
                matrix[1, 0] * vector[0] + matrix[1, 1] * vector[1] + matrix[1, 2] * vector[2],
                matrix[2, 0] * vector[0] + matrix[2, 1] * vector[1] + matrix[2, 2] * vector[2]
            };
        }

        private static double Dot(double[] a, double[] b)
        {
            return a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
        }

        private static double[] Cross(double[] a, double[] b)
        {
            return new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
        }

        private static double[] Add(double[] a, double[] b)
        {
            return new[] { a[0] + b[0], a[1] + b[1], a[2] + b[2] };
        }

        private static double[] Subtract(double[] a, double[] b)
        {
            return new[] { a[0] - b[0], a[1] - b[1], a[2] - b[2] };
        }

        private static double[] Scale(double[] a, double factor)
        {
            return new[] { a[0] * factor, a[1] * factor, a[2] * factor };
        }
    }
}
