/*
 * Stores a matrix as its row count, its column count and a flat row-major element array, the three
 * fields the data contract serializes. The indexer reads elements counted from 1, while the
 * transpose and the products index the flat array from 0 and build new arrays. ToString writes
 * round-trip numbers that Parse reads back into the same dimensions and values.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Mathematics
{
    /// <summary>
    /// A matrix; rows and columns are numbered from 1. Its text form, "[a11, a12; a21, a22]" with
    /// invariant round-trip numbers, is read back by <see cref="Parse"/>.
    /// </summary>
    [DataContract]
    public class Matrix
    {
        /// <summary>
        /// Every constructor path keeps elements.Length equal to rows × columns, and all index
        /// arithmetic relies on this.
        /// </summary>
        [DataMember]
        private int rows;

        [DataMember]
        private int columns;

        /// <summary>
        /// The elements row by row.
        /// </summary>
        [DataMember]
        private double[] elements;

        /// <summary>
        /// Casting a two-dimensional array enumerates it row by row, so the result matches the
        /// row-major layout.
        /// </summary>
        public Matrix(double[,] values)
        {
            this.rows = values.GetLength(0);
            this.columns = values.GetLength(1);
            this.elements = values.Cast<double>().ToArray();
        }

        /// <summary>
        /// Keeps the given array as it is and does not check its length; callers pass an array they
        /// have just built.
        /// </summary>
        private Matrix(int rows, int columns, double[] elements)
        {
            this.rows = rows;
            this.columns = columns;
            this.elements = elements;
        }

        /// <summary>
        /// The element in <paramref name="row"/> and <paramref name="column"/>, both counted from 1.
        /// </summary>
        public double this[int row, int column]
        {
            get
            {
                if (row < 1 || row > this.rows || column < 1 || column > this.columns)
                {
                    throw new IndexOutOfRangeException(string.Format("Element ({0}, {1}) is outside a {2}x{3} matrix.", row, column, this.rows, this.columns));
                }

                // Row-major offset: in a 2 x 3 matrix, element (2, 1) is at (2 − 1)·3 + 0 = 3.
                return this.elements[(row - 1) * this.columns + column - 1];
            }
        }

        public Matrix Transpose()
        {
            var result = new double[this.elements.Length];
            for (int i = 0; i < this.rows; i++)
            {
                for (int j = 0; j < this.columns; j++)
                {
                    // Element (i, j) moves to row j, column i of a matrix with rows columns: in a
                    // 2 x 3 matrix, (0, 2) goes to 2·2 + 0 = 4.
                    result[j * this.rows + i] = this.elements[i * this.columns + j];
                }
            }

            return new Matrix(this.columns, this.rows, result);
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            if (a.columns != b.rows)
            {
                throw new ArgumentException(string.Format("Inner matrix dimensions must agree: {0}x{1} * {2}x{3}.", a.rows, a.columns, b.rows, b.columns));
            }

            var result = new double[a.rows * b.columns];
            for (int i = 0; i < a.rows; i++)
            {
                for (int j = 0; j < b.columns; j++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < a.columns; k++)
                    {
                        // Dot product of row i of a with column j of b; b's column elements lie
                        // b.columns apart.
                        sum += a.elements[i * a.columns + k] * b.elements[k * b.columns + j];
                    }

                    result[i * b.columns + j] = sum;
                }
            }

            return new Matrix(a.rows, b.columns, result);
        }

        public static Vector operator *(Matrix matrix, Vector vector)
        {
            if (matrix.columns != vector.Length)
            {
                throw new ArgumentException(string.Format("Inner dimensions must agree: {0}x{1} * {2}.", matrix.rows, matrix.columns, vector.Length));
            }

            var result = new double[matrix.rows];
            for (int i = 0; i < matrix.rows; i++)
            {
                double sum = 0.0;
                for (int k = 0; k < matrix.columns; k++)
                {
                    // The loop reads vector elements 1 through columns, because the Vector is
                    // indexed with k + 1.
                    sum += matrix.elements[i * matrix.columns + k] * vector[k + 1];
                }

                result[i] = sum;
            }

            return Vector.FromOwnedValues(result);
        }

        /// <summary>
        /// Reads the text form of <see cref="ToString"/>: rows separated by ';', elements by ',' or
        /// white space, optionally in square brackets.
        /// </summary>
        /// <exception cref="FormatException">The text is no matrix or its rows differ in length.</exception>
        public static Matrix Parse(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            // Removes one pair of brackets only when both are present, so an unbracketed body is
            // read as it is.
            string body = text.Trim();
            if (body.StartsWith("[", StringComparison.Ordinal) && body.EndsWith("]", StringComparison.Ordinal))
            {
                body = body.Substring(1, body.Length - 2);
            }

            // Splits rows at ';' and elements at commas or white space, dropping empty pieces, so
            // "1, 2" and "1 2" both give two elements; a number that cannot be read makes
            // double.Parse throw a FormatException.
            double[][] values = body.Split(';')
                .Select(row => row.Split(new[] { ',', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(element => double.Parse(element, NumberStyles.Float, CultureInfo.InvariantCulture))
                    .ToArray())
                .ToArray();
            int columns = values[0].Length;
            // An empty body yields one empty row, and a trailing ';' yields an empty last row;
            // both are rejected here along with ragged rows.
            if (columns == 0 || values.Any(row => row.Length != columns))
            {
                throw new FormatException("The rows of a matrix must hold the same number of elements: " + text);
            }

            return new Matrix(values.Length, columns, values.SelectMany(row => row).ToArray());
        }

        public override string ToString()
        {
            var rowTexts = new string[this.rows];
            for (int i = 0; i < this.rows; i++)
            {
                // The "R" format with the invariant culture writes each double so that it parses
                // back to the same value; a 2 x 2 identity becomes "[1, 0; 0, 1]".
                rowTexts[i] = string.Join(", ", this.elements.Skip(i * this.columns).Take(this.columns).Select(value => value.ToString("R", CultureInfo.InvariantCulture)));
            }

            return "[" + string.Join("; ", rowTexts) + "]";
        }
    }
}
