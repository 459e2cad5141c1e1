/*
 * Describes an angular window by its center direction and its full azimuth and elevation widths.
 * The four edges are derived by moving half a width to either side of the center.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Alrinor.Scanning
{
    [DataContract]
    public class OriWindow
    {
        /// <summary>
        /// All three fields are readonly, are set only in the constructor and are serialized
        /// through DataMember.
        /// </summary>
        [DataMember]
        private readonly OriDirection _centerDirection;
        [DataMember]
        private readonly Angle _deltaEl;
        [DataMember]
        private readonly Angle _deltaAz;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OriWindow(OriDirection centerDirection, Angle deltaAz, Angle deltaEl)
        {
            _centerDirection = centerDirection;
            _deltaAz = deltaAz;
            _deltaEl = deltaEl;
        }

        public Angle DeltaAz
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _deltaAz; }
        }

        public Angle DeltaEl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _deltaEl; }
        }

        public OriDirection Center
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _centerDirection; }
        }

        public Angle Left
        {
            // With a center azimuth of 40° and deltaAz of 20°, Left is 30° and Right is 50°.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _centerDirection.Az - _deltaAz / 2; }
        }

        public Angle Right
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _centerDirection.Az + _deltaAz / 2; }
        }

        public Angle Top
        {
            // With a center elevation of 10° and deltaEl of 6°, Top is 13° and Bottom is 7°.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _centerDirection.El + _deltaEl / 2; }
        }

        public Angle Bottom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _centerDirection.El - _deltaEl / 2; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return string.Format("CenterOri:{0} ΔAz={1} ΔEl={2}", _centerDirection, _deltaAz, _deltaEl);
        }
    }
}
