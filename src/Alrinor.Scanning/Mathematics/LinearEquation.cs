/*
 * Inverts a square matrix in two phases: it factors a copy into L and U in place, recording row
 * swaps in a permutation array, then solves L·U·x = P·e once for each unit vector e to fill the
 * inverse column by column. An exactly zero pivot ends the factoring early with the all-infinity
 * matrix.
 */
using System;

namespace Alrinor.Scanning.Mathematics
{
    /// <summary>
    /// Linear systems on 0-based <c>double[,]</c> arrays.
    /// </summary>
    public static class LinearEquation
    {
        /// <summary>
        /// The inverse of a square matrix by LU decomposition with partial pivoting. As MATLAB's inv,
        /// a singular matrix gives a matrix of infinities.
        /// </summary>
        public static double[,] InvertmatrixByLUDecomposition(double[,] matrix)
        {
            int n = matrix.GetLength(0);
            if (matrix.GetLength(1) != n)
            {
                throw new ArgumentException("Matrix must be square.");
            }

            // Cloning leaves the caller's matrix unchanged; after factoring, L (unit diagonal, not
            // stored) sits below the diagonal and U on and above it.
            var lu = (double[,])matrix.Clone();
            var permutation = new int[n];
            for (int i = 0; i < n; i++)
            {
                permutation[i] = i;
            }

            for (int k = 0; k < n; k++)
            {
                // Picks the row at or below k with the largest magnitude in column k, which keeps
                // the multipliers at most 1 in size.
                int pivot = k;
                for (int i = k + 1; i < n; i++)
                {
                    if (Math.Abs(lu[i, k]) > Math.Abs(lu[pivot, k]))
                    {
                        pivot = i;
                    }
                }

                // The chosen pivot has the largest magnitude in the column, so zero here means the
                // rest of column k is all zero and the matrix is singular.
                if (lu[pivot, k] == 0.0)
                {
                    var infinite = new double[n, n];
                    for (int i = 0; i < n; i++)
                    {
                        for (int j = 0; j < n; j++)
                        {
                            infinite[i, j] = double.PositiveInfinity;
                        }
                    }

                    return infinite;
                }

                if (pivot != k)
                {
                    for (int j = 0; j < n; j++)
                    {
                        double swap = lu[k, j];
                        lu[k, j] = lu[pivot, j];
                        lu[pivot, j] = swap;
                    }

                    // The permutation follows the swapped rows: permutation[k] is the original row
                    // that now sits at row k.
                    int swapIndex = permutation[k];
                    permutation[k] = permutation[pivot];
                    permutation[pivot] = swapIndex;
                }

                for (int i = k + 1; i < n; i++)
                {
                    // The multiplier is stored in the eliminated position and becomes L's entry.
                    lu[i, k] /= lu[k, k];
                    for (int j = k + 1; j < n; j++)
                    {
                        lu[i, j] -= lu[i, k] * lu[k, j];
                    }
                }
            }

            // Solve L·U·x = P·e for each unit vector e.
            var inverse = new double[n, n];
            var column = new double[n];
            for (int c = 0; c < n; c++)
            {
                for (int i = 0; i < n; i++)
                {
                    // Row i of P·e is 1 only when row i came from original row c; forward
                    // substitution needs no division because L's diagonal is 1.
                    double sum = permutation[i] == c ? 1.0 : 0.0;
                    for (int j = 0; j < i; j++)
                    {
                        sum -= lu[i, j] * column[j];
                    }

                    column[i] = sum;
                }

                // Back substitution through U, from the last row up, overwrites the same column
                // buffer.
                for (int i = n - 1; i >= 0; i--)
                {
                    double sum = column[i];
                    for (int j = i + 1; j < n; j++)
                    {
                        sum -= lu[i, j] * column[j];
                    }

                    column[i] = sum / lu[i, i];
                }

                for (int i = 0; i < n; i++)
                {
                    inverse[i, c] = column[i];
                }
            }

            return inverse;
        }
    }
}
