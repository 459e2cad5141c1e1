/*
 * Stores an azimuth and elevation pair as a serializable direction. From it the class derives
 * which Face the direction lies on and two turned-around directions. Each of these is a new
 * instance, and this one is left unchanged.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Alrinor.Scanning
{
    [DataContract]
    public class OriDirection
    {
        [DataMember]
        private Angle _az;
        [DataMember]
        private Angle _el;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private OriDirection()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OriDirection(Angle az, Angle el)
        {
            _az = az;
            _el = el;
        }

        public Angle Az
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _az; }
        }

        public Angle El
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _el; }
        }

        public Face Face
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // El is first mapped by SignedCircle. Values from -90° to 90°, both bounds
                // inclusive, give Face1, and anything else gives Face2; for example 100° gives
                // Face2.
                Angle el = El.SignedCircle;
                return (el.Degree <= 90.0 && el.Degree >= -90.0) ? Face.Face1 : Face.Face2;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OriDirection OppositeDirection()
        {
            // Turns azimuth by pi and negates elevation, so El 20° becomes -20° and the Face stays
            // Face1.
            return new OriDirection(Az + Angle.Pi, -El);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OriDirection OppositeFace()
        {
            // Turns azimuth by pi and mirrors elevation about pi, so El 30° becomes 150° and the
            // Face flips from Face1 to Face2.
            return new OriDirection(Az + Angle.Pi, Angle.Pi - El);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return string.Format("AzOri:{0} ElOri:{1} Face:{2}", Az.UnsignedCircle, El.UnsignedCircle, Face);
        }
    }
}
