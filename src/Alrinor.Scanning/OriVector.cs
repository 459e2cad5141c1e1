/*
 * Holds a vector either as Cartesian components or as a direction plus range, whichever its
 * factory was given. The other form is filled on first read. Getters call ConvertCoordinateSystem
 * only when their own form is missing and cache the result in the fields, so later reads return
 * the same objects. The stored Face picks the solution when polar form is rebuilt from components.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning
{
    [DataContract]
    public class OriVector
    {
        /// <summary>
        /// Each factory sets only one of these two fields. ConvertCoordinateSystem fills the other,
        /// and from then on both stay set.
        /// </summary>
        [DataMember]
        private Tuple<Distance, Distance, Distance> _cartersian;
        [DataMember]
        private Tuple<OriDirection, Distance> _polar;
        /// <summary>
        /// Comes from direction.Face or from the caller. It is read only when converting Cartesian
        /// to polar and by unary minus.
        /// </summary>
        [DataMember]
        private Face _face;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private OriVector()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OriVector FromDirectionAndRange(OriDirection direction, Distance range)
        {
            return new OriVector { _polar = new Tuple<OriDirection, Distance>(direction, range), _face = direction.Face };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OriVector FromRangeComponents(Distance x, Distance y, Distance z, Face face = Face.Face1)
        {
            return new OriVector { _cartersian = new Tuple<Distance, Distance, Distance>(x, y, z), _face = face };
        }

        /// <summary>
        /// Needs at least one form set, which each factory ensures. Whichever form is missing is
        /// computed from the other, and a form already present is never recomputed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertCoordinateSystem()
        {
            // Always calculate Cartesian from Polar if cartesian is null.
            if (_cartersian == null)
            {
                // Compute the unsigned circle and use Cartesian coordinate system does not care or use signed circle concepts

                Angle unsignedAz = _polar.Item1.Az.UnsignedCircle;
                // Polar2Cartesian takes azimuth and elevation in radians and the range in meters,
                // and returns the three components in meters.
                var cartesian = AngleFunctions.Polar2Cartesian(
                    unsignedAz.Radian,
                    _polar.Item1.El.UnsignedCircle.Radian,
                    _polar.Item2.Meters);
                _cartersian = new Tuple<Distance, Distance, Distance>(
                    Distance.FromMeters(cartesian.Item1),
                    Distance.FromMeters(cartesian.Item2),
                    Distance.FromMeters(cartesian.Item3));
            }

            // Always calculate polar from Cartesian if Polar isnull.
            if (_polar == null)
            {
                var cart = new[] { _cartersian.Item1.Meters, _cartersian.Item2.Meters, _cartersian.Item3.Meters };
                // Face1 selects branch 1 and any other face selects branch 2. The returned array
                // holds azimuth and elevation in radians, then the range in meters.
                double[] polar = AngleFunctions.Cartesian2Polar(cart, Face.Face1 == _face ? 1 : 2);
                _polar = new Tuple<OriDirection, Distance>(
                    new OriDirection(Angle.FromRadian(polar[0]), Angle.FromRadian(polar[1])),
                    Distance.FromMeters(polar[2]));
            }
        }

        /// <summary>
        /// Cached after the first conversion, so a Cartesian-built vector runs Cartesian2Polar only
        /// once; Range shares the same cache.
        /// </summary>
        public OriDirection Direction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_polar == null)
                {
                    ConvertCoordinateSystem();
                }

                return _polar.Item1;
            }
        }

        public Distance Range
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_polar == null)
                {
                    ConvertCoordinateSystem();
                }

                return _polar.Item2;
            }
        }

        /// <summary>
        /// X, Y and Z likewise convert from polar once and then read the cached components.
        /// </summary>
        public Distance X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_cartersian == null)
                {
                    ConvertCoordinateSystem();
                }

                return _cartersian.Item1;
            }
        }

        public Distance Y
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_cartersian == null)
                {
                    ConvertCoordinateSystem();
                }

                return _cartersian.Item2;
            }
        }

        public Distance Z
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_cartersian == null)
                {
                    ConvertCoordinateSystem();
                }

                return _cartersian.Item3;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OriVector operator -(OriVector vector)
        {
            // A vector with no Cartesian form stays polar: it takes the opposite direction with
            // the same range instead of converting. Otherwise the components are negated, so (1,
            // 2, 3) m becomes (-1, -2, -3) m with the same face.
            if (vector._cartersian == null)
            {
                return FromDirectionAndRange(vector.Direction.OppositeDirection(), vector.Range);
            }

            return FromRangeComponents(-vector.X, -vector.Y, -vector.Z, vector._face);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Reads Direction and Range, so for a Cartesian-built vector this also fills the polar
            // cache.
            return string.Format("{0} Range={1}", Direction, Range);
        }
    }
}
