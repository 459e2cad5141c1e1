using System;
using System.Linq;

namespace Alrinor.Scanning.Mathematics
{
    /// <summary>
    /// Matrix helpers on 0-based <c>double[,]</c> arrays (rows, columns), after the MATLAB functions of
    /// the same names. Vectors are n x 1 columns unless stated. No function changes its arguments.
    /// </summary>
    public static class MatrixFunctions
    {
        public static double[,] Zeros(int rows, int columns)
        {
            return new double[rows, columns];
        }

        /// <summary>
        /// The n x n identity.
        /// </summary>
        public static double[,] Eye(int size)
        {
            var result = new double[size, size];
            for (int i = 0; i < size; i++)
            {
                result[i, i] = 1.0;
            }

            return result;
        }

        public static double[,] Duplicate(double[,] matrix)
        {
            return matrix == null ? null : (double[,])matrix.Clone();
        }

        /// <summary>
        /// The number of rows (dimension 0) or columns (dimension 1).
        /// </summary>
        public static int Size(double[,] matrix, int dimension)
        {
            return matrix.GetLength(dimension);
        }

        /// <summary>
        /// The larger of the row and column counts, 0 for an empty matrix.
        /// </summary>
        public static int Length(double[,] matrix)
        {
            return matrix.Length == 0 ? 0 : Math.Max(matrix.GetLength(0), matrix.GetLength(1));
        }

        public static double[,] Transpose(double[,] matrix)
        {
            int rows = matrix.GetLength(0);
            int columns = matrix.GetLength(1);
            var result = new double[columns, rows];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    result[j, i] = matrix[i, j];
                }
            }

            return result;
        }

        public static double[,] Add(double[,] a, double[,] b)
        {
            CheckSameSize(a, b);
            return Combine(a, b, (x, y) => x + y);
        }

        public static double[,] Subtract(double[,] a, double[,] b)
        {
            CheckSameSize(a, b);
            return Combine(a, b, (x, y) => x - y);
        }

        public static double[,] MultiplyByElement(double[,] a, double[,] b)
        {
            CheckSameSize(a, b);
            return Combine(a, b, (x, y) => x * y);
        }

        public static double[,] DivideByElement(double[,] a, double[,] b)
        {
            CheckSameSize(a, b);
            return Combine(a, b, (x, y) => x / y);
        }

        /// <summary>
        /// Applies <paramref name="function"/> to every element.
        /// </summary>
        public static double[,] ByElement(double[,] matrix, Func<double, double> function)
        {
            int rows = matrix.GetLength(0);
            int columns = matrix.GetLength(1);
            var result = new double[rows, columns];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    result[i, j] = function(matrix[i, j]);
                }
            }

            return result;
        }

        /// <summary>
        /// The matrix product a·b.
        /// </summary>
        public static double[,] Multiply(double[,] a, double[,] b)
        {
            int rows = a.GetLength(0);
            int inner = a.GetLength(1);
            int columns = b.GetLength(1);
            if (b.GetLength(0) != inner)
            {
                throw new ArgumentException(string.Format("Inner matrix dimensions must agree: {0}x{1} * {2}x{3}.", rows, inner, b.GetLength(0), columns));
            }

            var result = new double[rows, columns];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < inner; k++)
                    {
                        sum += a[i, k] * b[k, j];
                    }

                    result[i, j] = sum;
                }
            }

            return result;
        }

        /// <summary>
        /// Every element times <paramref name="factor"/>.
        /// </summary>
        public static double[,] Multiply(double factor, double[,] matrix)
        {
            return ByElement(matrix, x => factor * x);
        }

        /// <summary>
        /// The sums along a dimension: dimension 0 sums each column into a 1 x n row, dimension 1 each
        /// row into an m x 1 column.
        /// </summary>
        public static double[,] Sum(double[,] matrix, int dimension)
        {
            int rows = matrix.GetLength(0);
            int columns = matrix.GetLength(1);
            var result = dimension == 0 ? new double[1, columns] : new double[rows, 1];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    if (dimension == 0)
                    {
                        result[0, j] += matrix[i, j];
                    }
                    else
                    {
                        result[i, 0] += matrix[i, j];
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The diagonal as a column.
        /// </summary>
        public static double[,] Diagonal(double[,] matrix)
        {
            int size = Math.Min(matrix.GetLength(0), matrix.GetLength(1));
            var result = new double[size, 1];
            for (int i = 0; i < size; i++)
            {
                result[i, 0] = matrix[i, i];
            }

            return result;
        }

        /// <summary>
        /// The Euclidean norm of all elements (the length of a vector).
        /// </summary>
        public static double Norm(double[,] matrix)
        {
            return Math.Sqrt(SumOfSquares(matrix));
        }

        /// <summary>
        /// The sum of the squares of all elements.
        /// </summary>
        internal static double SumOfSquares(double[,] matrix)
        {
            double sum = 0.0;
            foreach (double value in matrix)
            {
                sum += value * value;
            }

            return sum;
        }

        /// <summary>
        /// The matrix divided by its norm.
        /// </summary>
        public static double[,] Normalize(double[,] matrix)
        {
            double norm = Norm(matrix);
            return ByElement(matrix, x => x / norm);
        }

        /// <summary>
        /// The scalar product as a 1 x 1 matrix for two vectors; for matrices the products of the
        /// columns as a 1 x n row.
        /// </summary>
        public static double[,] DotProduct(double[,] a, double[,] b)
        {
            if (a.Length != b.Length)
            {
                throw new ArgumentException("Vectors must have the same length.");
            }

            if (IsVector(a) && IsVector(b))
            {
                double sum = 0.0;
                var first = a.Cast<double>().ToArray();
                var second = b.Cast<double>().ToArray();
                for (int i = 0; i < first.Length; i++)
                {
                    sum += first[i] * second[i];
                }

                return new[,] { { sum } };
            }

            CheckSameSize(a, b);
            return Sum(MultiplyByElement(a, b), 0);
        }

        /// <summary>
        /// The cross product a × b of two 3-vectors, shaped like <paramref name="a"/>.
        /// </summary>
        public static double[,] CrossProduct(double[,] a, double[,] b)
        {
            if (a.Length != 3 || b.Length != 3)
            {
                throw new ArgumentException("The cross product needs two vectors of length 3.");
            }

            var u = a.Cast<double>().ToArray();
            var v = b.Cast<double>().ToArray();
            var w = new[]
            {
                u[1] * v[2] - u[2] * v[1],
                u[2] * v[0] - u[0] * v[2],
                u[0] * v[1] - u[1] * v[0]
            };
            var result = new double[a.GetLength(0), a.GetLength(1)];
            for (int i = 0; i < 3; i++)
            {
                if (result.GetLength(0) == 1)
                {
                    result[0, i] = w[i];
                }
                else
                {
                    result[i, 0] = w[i];
                }
            }

            return result;
        }

        /// <summary>
        /// The block of rows <paramref name="firstRow"/>..<paramref name="lastRow"/> and columns
        /// <paramref name="firstColumn"/>..<paramref name="lastColumn"/>, all inclusive; bounds beyond
        /// the matrix (int.MinValue, int.MaxValue) stand for its first or last row or column.
        /// </summary>
        public static double[,] Select(double[,] matrix, int firstRow, int lastRow, int firstColumn, int lastColumn)
        {
            int rowStart = Math.Max(firstRow, 0);
            int rowEnd = Math.Min(lastRow, matrix.GetLength(0) - 1);
            int columnStart = Math.Max(firstColumn, 0);
            int columnEnd = Math.Min(lastColumn, matrix.GetLength(1) - 1);
            var result = new double[Math.Max(rowEnd - rowStart + 1, 0), Math.Max(columnEnd - columnStart + 1, 0)];
            for (int i = rowStart; i <= rowEnd; i++)
            {
                for (int j = columnStart; j <= columnEnd; j++)
                {
                    result[i - rowStart, j - columnStart] = matrix[i, j];
                }
            }

            return result;
        }

        /// <summary>
        /// The elements <paramref name="first"/>..<paramref name="last"/> (inclusive) in column-major
        /// order; a column stays a column, anything else gives a row.
        /// </summary>
        public static double[,] Select(double[,] matrix, int first, int last)
        {
            int rows = matrix.GetLength(0);
            int start = Math.Max(first, 0);
            int end = Math.Min(last, matrix.Length - 1);
            int count = Math.Max(end - start + 1, 0);
            bool column = matrix.GetLength(1) == 1 && rows > 1;
            var result = column ? new double[count, 1] : new double[1, count];
            for (int k = 0; k < count; k++)
            {
                int index = start + k;
                double value = matrix[index % rows, index / rows];
                if (column)
                {
                    result[k, 0] = value;
                }
                else
                {
                    result[0, k] = value;
                }
            }

            return result;
        }

        /// <summary>
        /// A copy of <paramref name="target"/> with <paramref name="source"/> written at
        /// (<paramref name="row"/>, <paramref name="column"/>); the copy grows, filled with zeros, where
        /// the source reaches beyond it. A null target counts as empty.
        /// </summary>
        public static double[,] Insert(double[,] target, int row, int column, double[,] source)
        {
            int targetRows = target == null ? 0 : target.GetLength(0);
            int targetColumns = target == null ? 0 : target.GetLength(1);
            int sourceRows = source.GetLength(0);
            int sourceColumns = source.GetLength(1);
            var result = new double[Math.Max(targetRows, row + sourceRows), Math.Max(targetColumns, column + sourceColumns)];
            for (int i = 0; i < targetRows; i++)
            {
                for (int j = 0; j < targetColumns; j++)
                {
                    result[i, j] = target[i, j];
                }
            }

            for (int i = 0; i < sourceRows; i++)
            {
                for (int j = 0; j < sourceColumns; j++)
                {
                    result[row + i, column + j] = source[i, j];
                }
            }

            return result;
        }

        /// <summary>
        /// Sorts ascending, keeping equal values in order: a row along the row, otherwise each column.
        /// </summary>
        /// <returns>The sorted values and the 0-based positions they came from, both shaped like the input.</returns>
        public static Tuple<double[,], double[,]> Sort(double[,] matrix)
        {
            int rows = matrix.GetLength(0);
            int columns = matrix.GetLength(1);
            var sorted = new double[rows, columns];
            var indices = new double[rows, columns];
            if (rows == 1)
            {
                int[] order = Enumerable.Range(0, columns).OrderBy(j => matrix[0, j]).ToArray();
                for (int j = 0; j < columns; j++)
                {
                    sorted[0, j] = matrix[0, order[j]];
                    indices[0, j] = order[j];
                }
            }
            else
            {
                for (int j = 0; j < columns; j++)
                {
                    int column = j;
                    int[] order = Enumerable.Range(0, rows).OrderBy(i => matrix[i, column]).ToArray();
                    for (int i = 0; i < rows; i++)
                    {
                        sorted[i, j] = matrix[order[i], j];
                        indices[i, j] = order[i];
                    }
                }
            }

            return Tuple.Create(sorted, indices);
        }

        private static bool IsVector(double[,] matrix)
        {
            return matrix.GetLength(0) == 1 || matrix.GetLength(1) == 1;
        }

        private static void CheckSameSize(double[,] a, double[,] b)
        {
            if (a.GetLength(0) != b.GetLength(0) || a.GetLength(1) != b.GetLength(1))
            {
                throw new ArgumentException(string.Format("Matrix dimensions must agree: {0}x{1} and {2}x{3}.", a.GetLength(0), a.GetLength(1), b.GetLength(0), b.GetLength(1)));
            }
        }

        private static double[,] Combine(double[,] a, double[,] b, Func<double, double, double> function)
        {
            int rows = a.GetLength(0);
            int columns = a.GetLength(1);
            var result = new double[rows, columns];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    result[i, j] = function(a[i, j], b[i, j]);
                }
            }

            return result;
        }
    }
}
