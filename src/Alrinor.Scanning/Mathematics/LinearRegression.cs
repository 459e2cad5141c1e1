/*
 * Fits a least-squares line by first taking the means, then the centred sums sxy and sxx; the
 * slope is sxy / sxx and the line passes through (meanX, meanY). For x {0, 1, 2} and y {1, 3, 5}:
 * means 1 and 3, sxy 4, sxx 2, slope 2, intercept 1. Empty input, or all x equal, gives sxx = 0
 * and a NaN slope.
 */
using System;

namespace Alrinor.Scanning.Mathematics
{
    /// <summary>
    /// Straight-line least-squares fit.
    /// </summary>
    public static class LinearRegression
    {
        /// <summary>
        /// Fits y = slope·x + intercept to the pairs (x[i], y[i]).
        /// </summary>
        /// <returns>(slope, intercept)</returns>
        public static Tuple<double, double> CalculateLinearRegression(double[] x, double[] y)
        {
            if (x.Length != y.Length)
            {
                throw new ArgumentException("x and y must have the same length.");
            }

            int n = x.Length;
            double meanX = 0.0;
            double meanY = 0.0;
            for (int i = 0; i < n; i++)
            {
                meanX += x[i];
                meanY += y[i];
            }

            meanX /= n;
            meanY /= n;

            double sxy = 0.0;
            double sxx = 0.0;
            for (int i = 0; i < n; i++)
            {
                sxy += (x[i] - meanX) * (y[i] - meanY);
                sxx += (x[i] - meanX) * (x[i] - meanX);
            }

            double slope = sxy / sxx;
            return Tuple.Create(slope, meanY - slope * meanX);
        }
    }
}
