using System;

namespace Alrinor.Scanning.Mathematics
{
    /// <summary>
    /// Helpers on vectors held as <c>double[]</c>.
    /// </summary>
    public static class VectorFunctions
    {
        /// <summary>
        /// The Euclidean length.
        /// </summary>
        public static double Norm(double[] vector)
        {
            double sum = 0.0;
            foreach (double value in vector)
            {
                sum += value * value;
            }

            return Math.Sqrt(sum);
        }
    }
}
