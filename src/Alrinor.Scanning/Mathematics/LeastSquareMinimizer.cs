using System;
using System.Linq;

namespace Alrinor.Scanning.Mathematics
{
    /// <summary>
    /// Non-linear least squares (Levenberg-Marquardt with a forward-difference Jacobian).
    /// </summary>
    public static class LeastSquareMinimizer
    {
        private static readonly double DifferenceStep = Math.Sqrt(2.220446049250313e-16);

        /// <summary>
        /// Finds the parameters x (n x 1) that minimise the sum of squares of
        /// <paramref name="function"/>(x), starting at <paramref name="start"/>. The function gets a
        /// copy of the parameters each call. It stops when the step or the relative decrease of the
        /// sum of squares falls below <paramref name="tolerance"/>, or after
        /// <paramref name="maxIterations"/> iterations.
        /// </summary>
        /// <returns>(parameters n x 1, iterations done, residuals at the parameters as the function returns
        /// them, Jacobian m x n of the m residuals at the parameters)</returns>
        public static Tuple<double[,], int, double[,], double[,]> LeastSquareNonLinear(Func<double[,], double[,]> function, double[,] start, double tolerance, int maxIterations)
        {
            int n = start.Length;
            double[,] x = ToColumn(start);
            double[,] residual = function(MatrixFunctions.Duplicate(x));
            double sumOfSquares = MatrixFunctions.SumOfSquares(residual);
            double[,] jacobian = Jacobian(function, x, residual);
            double lambda = 1e-3;
            int iteration = 0;

            while (iteration < maxIterations)
            {
                iteration++;
                double[,] jt = MatrixFunctions.Transpose(jacobian);
                double[,] normal = MatrixFunctions.Multiply(jt, jacobian);
                double[,] gradient = MatrixFunctions.Multiply(jt, ToColumn(residual));

                bool improved = false;
                bool converged = false;
                while (!improved)
                {
                    double[,] damped = MatrixFunctions.Duplicate(normal);
                    for (int i = 0; i < n; i++)
                    {
                        damped[i, i] += lambda * (normal[i, i] > 0.0 ? normal[i, i] : 1.0);
                    }

                    double[,] step = MatrixFunctions.Multiply(-1.0, MatrixFunctions.Multiply(LinearEquation.InvertmatrixByLUDecomposition(damped), gradient));
                    if (step.Cast<double>().Any(value => double.IsNaN(value) || double.IsInfinity(value)))
                    {
                        return Tuple.Create(x, iteration, residual, jacobian);
                    }

                    double[,] candidate = MatrixFunctions.Add(x, step);
                    double[,] candidateResidual = function(MatrixFunctions.Duplicate(candidate));
                    double candidateSumOfSquares = MatrixFunctions.SumOfSquares(candidateResidual);

                    double stepNorm = MatrixFunctions.Norm(step);
                    if (candidateSumOfSquares < sumOfSquares)
                    {
                        converged = stepNorm <= tolerance * (MatrixFunctions.Norm(x) + tolerance)
                            || sumOfSquares - candidateSumOfSquares <= tolerance * sumOfSquares;
                        x = candidate;
                        residual = candidateResidual;
                        sumOfSquares = candidateSumOfSquares;
                        lambda = Math.Max(lambda / 10.0, 1e-12);
                        improved = true;
                    }
                    else
                    {
                        lambda *= 10.0;
                        if (stepNorm <= tolerance * (MatrixFunctions.Norm(x) + tolerance) || lambda > 1e12)
                        {
                            // no step downhill is left: x is the minimum
                            return Tuple.Create(x, iteration, residual, jacobian);
                        }
                    }
                }

                jacobian = Jacobian(function, x, residual);
                if (converged)
                {
                    break;
                }
            }

            return Tuple.Create(x, iteration, residual, jacobian);
        }

        private static double[,] Jacobian(Func<double[,], double[,]> function, double[,] x, double[,] residual)
        {
            int n = x.GetLength(0);
            double[] r0 = residual.Cast<double>().ToArray();
            var jacobian = new double[r0.Length, n];
            for (int j = 0; j < n; j++)
            {
                double h = DifferenceStep * Math.Max(Math.Abs(x[j, 0]), 1.0);
                double[,] shifted = MatrixFunctions.Duplicate(x);
                shifted[j, 0] += h;
                double[] r = function(shifted).Cast<double>().ToArray();
                for (int i = 0; i < r0.Length; i++)
                {
                    jacobian[i, j] = (r[i] - r0[i]) / h;
                }
            }

            return jacobian;
        }

        private static double[,] ToColumn(double[,] matrix)
        {
            double[] values = matrix.Cast<double>().ToArray();
            var column = new double[values.Length, 1];
            for (int i = 0; i < values.Length; i++)
            {
                column[i, 0] = values[i];
            }

            return column;
        }
    }
}
