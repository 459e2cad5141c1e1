using System;

namespace Alrinor.Scanning
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// Converts an angle in radians to degrees.
        /// </summary>
        public static double Rad2Deg(this double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        /// <summary>
        /// Converts an angle in degrees to radians.
        /// </summary>
        public static double Deg2Rad(this double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
