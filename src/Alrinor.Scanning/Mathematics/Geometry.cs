using System;

namespace Alrinor.Scanning.Mathematics
{
    /// <summary>
    /// Rotations and error projections on 0-based <c>double[,]</c> arrays. Rotations are right-handed:
    /// a positive angle turns counter-clockwise when seen from the tip of the axis.
    /// </summary>
    public static class Geometry
    {
        /// <summary>
        /// The 3 x 3 rotation by <paramref name="angle"/> about z.
        /// </summary>
        public static double[,] RotationMatrixAroundZ(double angle)
        {
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            return new[,]
            {
                { cos, -sin, 0.0 },
                { sin, cos, 0.0 },
                { 0.0, 0.0, 1.0 }
            };
        }

        /// <summary>
        /// The 3 x 3 rotation by <paramref name="angle"/> about <paramref name="axis"/> (a 3-vector of
        /// any length), after Rodrigues.
        /// </summary>
        public static double[,] RotationMatrix(double[,] axis, double angle)
        {
            double[,] unit = MatrixFunctions.Normalize(axis);
            double x = unit[0, 0];
            double y = unit.GetLength(0) == 1 ? unit[0, 1] : unit[1, 0];
            double z = unit.GetLength(0) == 1 ? unit[0, 2] : unit[2, 0];
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            double t = 1.0 - cos;
            return new[,]
            {
                { t * x * x + cos, t * x * y - sin * z, t * x * z + sin * y },
                { t * x * y + sin * z, t * y * y + cos, t * y * z - sin * x },
                { t * x * z - sin * y, t * y * z + sin * x, t * z * z + cos }
            };
        }

        /// <summary>
        /// The angles (omega, phi, kappa) of a rotation R = Rx(omega)·Ry(phi)·Rz(kappa).
        /// </summary>
        /// <returns>3 x 1: omega, phi, kappa in radians.</returns>
        public static double[,] DecomposeRotationMatrix(double[,] rotation)
        {
            double phi = Math.Asin(Math.Max(-1.0, Math.Min(1.0, rotation[0, 2])));
            double omega;
            double kappa;
            if (Math.Abs(Math.Cos(phi)) > 1e-12)
            {
                omega = Math.Atan2(-rotation[1, 2], rotation[2, 2]);
                kappa = Math.Atan2(-rotation[0, 1], rotation[0, 0]);
            }
            else
            {
                // phi = ±π/2: only omega ± kappa is defined; kappa is taken as zero
                omega = Math.Atan2(rotation[2, 1], rotation[1, 1]);
                kappa = 0.0;
            }

            return new[,] { { omega }, { phi }, { kappa } };
        }

        /// <summary>
        /// Projects the differences between nominal and measured points (3 x n, one point a column)
        /// onto the local frame of each nominal point: horizontal (along increasing azimuth), vertical
        /// (nominal direction × horizontal, i.e. towards decreasing elevation) and radial, and turns the horizontal and vertical parts into
        /// angles seen from the origin at the measured distance along the nominal direction.
        /// </summary>
        /// <returns>((azimuth errors, elevation errors), (horizontal, vertical, radial components)), each 1 x n.</returns>
        public static Tuple<Tuple<double[,], double[,]>, Tuple<double[,], double[,], double[,]>> ErrorProjection3DToPolar(double[,] nominal, double[,] measured)
        {
            int count = nominal.GetLength(1);
            var azimuth = new double[1, count];
            var elevation = new double[1, count];
            var horizontal = new double[1, count];
            var vertical = new double[1, count];
            var radial = new double[1, count];
            for (int j = 0; j < count; j++)
            {
                double[] diff = { measured[0, j] - nominal[0, j], measured[1, j] - nominal[1, j], measured[2, j] - nominal[2, j] };
                double nominalLength = Math.Sqrt(nominal[0, j] * nominal[0, j] + nominal[1, j] * nominal[1, j] + nominal[2, j] * nominal[2, j]);
                double[] direction = { nominal[0, j] / nominalLength, nominal[1, j] / nominalLength, nominal[2, j] / nominalLength };

                double[] unit1 = { direction[1], -direction[0], 0.0 };
                double length1 = VectorFunctions.Norm(unit1);
                unit1[0] /= length1;
                unit1[1] /= length1;

                double[] unit2 =
                {
                    direction[1] * unit1[2] - direction[2] * unit1[1],
                    direction[2] * unit1[0] - direction[0] * unit1[2],
                    direction[0] * unit1[1] - direction[1] * unit1[0]
                };
                double length2 = VectorFunctions.Norm(unit2);
                unit2[0] /= length2;
                unit2[1] /= length2;
                unit2[2] /= length2;

                horizontal[0, j] = unit1[0] * diff[0] + unit1[1] * diff[1] + unit1[2] * diff[2];
                vertical[0, j] = unit2[0] * diff[0] + unit2[1] * diff[1] + unit2[2] * diff[2];
                radial[0, j] = direction[0] * diff[0] + direction[1] * diff[1] + direction[2] * diff[2];

                double distance = nominalLength + radial[0, j];
                azimuth[0, j] = Math.Atan2(horizontal[0, j], distance);
                elevation[0, j] = Math.Atan2(vertical[0, j], distance);
            }

            return Tuple.Create(Tuple.Create(azimuth, elevation), Tuple.Create(horizontal, vertical, radial));
        }
    }
}
