using System;

namespace Alrinor.Scanning.Mathematics
{
    /// <summary>
    /// Angle units and the conversion between polar (azimuth, elevation, distance) and Cartesian
    /// coordinates. Azimuth counts clockwise from +y towards +x, elevation from the horizontal plane:
    /// x = d·cos(el)·sin(az), y = d·cos(el)·cos(az), z = d·sin(el).
    /// In face II the same direction is written with azimuth + π and elevation π - el.
    /// </summary>
    public static class AngleFunctions
    {
        public static double Deg2Rad(double degree)
        {
            return degree * Math.PI / 180.0;
        }

        public static double Rad2Deg(double radian)
        {
            return radian * 180.0 / Math.PI;
        }

        public static double ArcSec2Rad(double arcSec)
        {
            return arcSec * Math.PI / (180.0 * 3600.0);
        }

        public static double Rad2ArcSec(double radian)
        {
            return AngleHelper.Rad2ArcSec(radian);
        }

        /// <summary>
        /// The same direction in the range [-π, π).
        /// </summary>
        public static double ConvertToSignedRadian(double radian)
        {
            return AngleHelper.ConvertToSignedRadian(radian);
        }

        /// <summary>
        /// The same direction in the range [0, 2π).
        /// </summary>
        public static double ConvertToUnsignedRadian(double radian)
        {
            return AngleHelper.ConvertToUnsignedRadian(radian);
        }

        /// <summary>
        /// Splits a direction into its face I angles and the face it lies in: an elevation beyond
        /// ±π/2 is face II, whose face I form is (az + π, π - el). Both angles are returned signed.
        /// </summary>
        /// <returns>(azimuth, elevation, face 1 or 2)</returns>
        public static Tuple<double, double, int> SeparateFaceFromDirection(double azimuth, double elevation)
        {
            double el = ConvertToSignedRadian(elevation);
            if (el > Math.PI / 2.0 || el < -Math.PI / 2.0)
            {
                return Tuple.Create(ConvertToSignedRadian(azimuth + Math.PI), ConvertToSignedRadian(Math.PI - el), 2);
            }

            return Tuple.Create(ConvertToSignedRadian(azimuth), el, 1);
        }

        /// <returns>(x, y, z)</returns>
        public static Tuple<double, double, double> Polar2Cartesian(double azimuth, double elevation, double distance)
        {
            double horizontal = distance * Math.Cos(elevation);
            return Tuple.Create(horizontal * Math.Sin(azimuth), horizontal * Math.Cos(azimuth), distance * Math.Sin(elevation));
        }

        /// <param name="polar">{ azimuth, elevation, distance }</param>
        /// <returns>{ x, y, z }</returns>
        public static double[] Polar2Cartesian(double[] polar)
        {
            var cartesian = Polar2Cartesian(polar[0], polar[1], polar[2]);
            return new[] { cartesian.Item1, cartesian.Item2, cartesian.Item3 };
        }

        /// <param name="polar">3 x n: azimuth, elevation and distance of each column.</param>
        /// <returns>3 x n: x, y and z of each column.</returns>
        public static double[,] Polar2Cartesian(double[,] polar)
        {
            int columns = polar.GetLength(1);
            var result = new double[3, columns];
            for (int j = 0; j < columns; j++)
            {
                var cartesian = Polar2Cartesian(polar[0, j], polar[1, j], polar[2, j]);
                result[0, j] = cartesian.Item1;
                result[1, j] = cartesian.Item2;
                result[2, j] = cartesian.Item3;
            }

            return result;
        }

        /// <summary>
        /// Face I polar coordinates: azimuth in [0, 2π), elevation in [-π/2, π/2].
        /// </summary>
        /// <returns>(azimuth, elevation, distance)</returns>
        public static Tuple<double, double, double> Cartesian2Polar(double x, double y, double z)
        {
            double horizontal = Math.Sqrt(x * x + y * y);
            return Tuple.Create(ConvertToUnsignedRadian(Math.Atan2(x, y)), Math.Atan2(z, horizontal), Math.Sqrt(horizontal * horizontal + z * z));
        }

        /// <param name="cartesian">{ x, y, z }</param>
        /// <param name="face">1: azimuth in [0, 2π), elevation in [-π/2, π/2]; 2: azimuth + π in [0, 2π), elevation π - el in [π/2, 3π/2].</param>
        /// <returns>{ azimuth, elevation, distance }</returns>
        public static double[] Cartesian2Polar(double[] cartesian, int face)
        {
            var polar = Cartesian2Polar(cartesian[0], cartesian[1], cartesian[2]);
            if (face == 2)
            {
                return new[] { ConvertToUnsignedRadian(polar.Item1 + Math.PI), Math.PI - polar.Item2, polar.Item3 };
            }

            return new[] { polar.Item1, polar.Item2, polar.Item3 };
        }

        /// <param name="cartesian">3 x n: x, y and z of each column.</param>
        /// <param name="face">the face the angles are written in, as for the array form.</param>
        /// <returns>3 x n: azimuth, elevation and distance of each column.</returns>
        public static double[,] Cartesian2Polar(double[,] cartesian, int face)
        {
            int columns = cartesian.GetLength(1);
            var result = new double[3, columns];
            for (int j = 0; j < columns; j++)
            {
                double[] polar = Cartesian2Polar(new[] { cartesian[0, j], cartesian[1, j], cartesian[2, j] }, face);
                result[0, j] = polar[0];
                result[1, j] = polar[1];
                result[2, j] = polar[2];
            }

            return result;
        }
    }
}
