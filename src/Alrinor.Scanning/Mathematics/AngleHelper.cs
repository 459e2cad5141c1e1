using System;

namespace Alrinor.Scanning.Mathematics
{
    /// <summary>
    /// Normalisation and differences of angles in radians.
    /// </summary>
    public static class AngleHelper
    {
        private const double TwoPi = 2.0 * Math.PI;

        /// <summary>
        /// The same direction in the range [0, 2π).
        /// </summary>
        public static double ConvertToUnsignedRadian(double radian)
        {
            double result = radian % TwoPi;
            if (result < 0.0)
            {
                result += TwoPi;
            }

            return result >= TwoPi ? 0.0 : result;
        }

        /// <summary>
        /// The same direction in the range [0, 2π).
        /// </summary>
        public static float ConvertToUnsignedRadian(float radian)
        {
            float result = (float)ConvertToUnsignedRadian((double)radian);
            return result >= (float)TwoPi ? 0.0f : result;
        }

        /// <summary>
        /// The same direction in the range [-π, π).
        /// </summary>
        public static double ConvertToSignedRadian(double radian)
        {
            double result = ConvertToUnsignedRadian(radian);
            return result >= Math.PI ? result - TwoPi : result;
        }

        /// <summary>
        /// The turn from <paramref name="from"/> to <paramref name="to"/>, positive in the positive
        /// direction of rotation, in the range [-π, π).
        /// </summary>
        public static double RadianDiffInPosRotDir(double from, double to)
        {
            return ConvertToSignedRadian(to - from);
        }

        public static double Rad2ArcSec(double radian)
        {
            return radian * (180.0 * 3600.0 / Math.PI);
        }
    }
}
