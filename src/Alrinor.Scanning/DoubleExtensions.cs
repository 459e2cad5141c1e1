using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// Converts an angle in radians to degrees.
        /// </summary>
        public static double Rad2Deg(this double radians)
        {
            return AngleFunctions.Rad2Deg(radians);
        }

        /// <summary>
        /// Converts an angle in degrees to radians.
        /// </summary>
        public static double Deg2Rad(this double degrees)
        {
            return AngleFunctions.Deg2Rad(degrees);
        }

        /// <summary>
        /// Converts an angle in radians to arc seconds.
        /// </summary>
        public static double Rad2ArcSec(this double radians)
        {
            return AngleFunctions.Rad2ArcSec(radians);
        }
    }
}
