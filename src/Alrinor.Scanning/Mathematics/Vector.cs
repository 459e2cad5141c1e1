/*
 * Holds a fixed-length vector of doubles and builds every arithmetic result as a new Vector, so
 * the class never writes to an element after construction. Public callers enter through
 * FromValues, which copies the input, while internal code may hand over an array through
 * FromOwnedValues. The elementwise operators and the scalar product first check that both lengths
 * agree, and throw ArgumentException otherwise.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Alrinor.Scanning.Mathematics
{
    /// <summary>
    /// A column vector of any length; elements are numbered from 1.
    /// </summary>
    public class Vector
    {
        /// <summary>
        /// Shared with the caller when built by FromOwnedValues, so that array must not be changed
        /// afterwards; FromValues and every operator give the vector its own array.
        /// </summary>
        private readonly double[] values;

        private Vector(double[] values)
        {
            this.values = values;
        }

        public static Vector FromValues(double[] values)
        {
            return new Vector((double[])values.Clone());
        }

        internal int Length
        {
            get { return this.values.Length; }
        }

        /// <summary>
        /// The element at <paramref name="index"/>, counted from 1.
        /// </summary>
        public double this[int index]
        {
            // Shifts to the 0-based array, so index 1 reads values[0]; index 0 or Length + 1
            // throws IndexOutOfRangeException.
            get { return this.values[index - 1]; }
        }

        public double NormSquare()
        {
            return this.values.Sum(value => value * value);
        }

        public double Norm()
        {
            return Math.Sqrt(this.NormSquare());
        }

        /// <summary>
        /// The cross product this × other of two 3-vectors.
        /// </summary>
        public Vector Cross(Vector other)
        {
            if (this.Length != 3 || other.Length != 3)
            {
                throw new ArgumentException("The cross product needs two vectors of length 3.");
            }

            // Uses the 1-based indexer: (1,0,0) × (0,1,0) gives 0·0−0·1, 0·0−1·0 and 1·1−0·0, that
            // is (0,0,1).
            return new Vector(new[]
            {
                this[2] * other[3] - this[3] * other[2],
                this[3] * other[1] - this[1] * other[3],
                this[1] * other[2] - this[2] * other[1]
            });
        }

        public static Vector operator +(Vector a, Vector b)
        {
            CheckSameLength(a, b);
            return new Vector(a.values.Select((value, i) => value + b.values[i]).ToArray());
        }

        public static Vector operator -(Vector a, Vector b)
        {
            CheckSameLength(a, b);
            return new Vector(a.values.Select((value, i) => value - b.values[i]).ToArray());
        }

        /// <summary>
        /// The scalar product.
        /// </summary>
        public static double operator *(Vector a, Vector b)
        {
            CheckSameLength(a, b);
            // Two empty vectors give 0, the sum of no products.
            return a.values.Select((value, i) => value * b.values[i]).Sum();
        }

        public static Vector operator *(double factor, Vector vector)
        {
            // Needs no length check, since only one vector takes part.
            return new Vector(vector.values.Select(value => factor * value).ToArray());
        }

        public static Vector operator *(Vector vector, double factor)
        {
            return factor * vector;
        }

        public static Vector operator /(Vector vector, double divisor)
        {
            return new Vector(vector.values.Select(value => value / divisor).ToArray());
        }

        internal static Vector FromOwnedValues(double[] values)
        {
            return new Vector(values);
        }

        public override string ToString()
        {
            // The round-trip format with the invariant culture lets each element parse back to the
            // same double in any culture, for example [1; 0.5].
            return "[" + string.Join("; ", this.values.Select(value => value.ToString("R", CultureInfo.InvariantCulture))) + "]";
        }

        private static void CheckSameLength(Vector a, Vector b)
        {
            if (a.Length != b.Length)
            {
                throw new ArgumentException("Vectors must have the same length.");
            }
        }
    }
}
