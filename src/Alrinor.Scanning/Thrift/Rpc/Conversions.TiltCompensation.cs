/*
 * Maps tilt compensation both ways between the scanner's control enum and the Thrift RPC enum.
 * Dynamic pairs with On, Off with Off, and Unsupported with AlwaysOff. The two converters are
 * exact inverses, and each throws ArgumentOutOfRangeException for any value outside its three
 * listed members.
 */
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TiltCompensation Convert(Alrinor.Scanning.Control.TiltCompensation tiltCompensation)
        {
            switch (tiltCompensation)
            {
                case Alrinor.Scanning.Control.TiltCompensation.Dynamic:
                    return TiltCompensation.On;
                case Alrinor.Scanning.Control.TiltCompensation.Off:
                    return TiltCompensation.Off;
                // Unsupported leaves the control side as AlwaysOff, a value kept apart from a
                // plain Off so the other end can tell the two cases apart.
                case Alrinor.Scanning.Control.TiltCompensation.Unsupported:
                    return TiltCompensation.AlwaysOff;
                default:
                    throw new System.ArgumentOutOfRangeException("tiltCompensation", tiltCompensation, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Alrinor.Scanning.Control.TiltCompensation Convert(TiltCompensation tiltCompensation)
        {
            switch (tiltCompensation)
            {
                case TiltCompensation.On:
                    return Alrinor.Scanning.Control.TiltCompensation.Dynamic;
                case TiltCompensation.Off:
                    return Alrinor.Scanning.Control.TiltCompensation.Off;
                case TiltCompensation.AlwaysOff:
                    return Alrinor.Scanning.Control.TiltCompensation.Unsupported;
                default:
                    throw new System.ArgumentOutOfRangeException("tiltCompensation", tiltCompensation, null);
            }
        }
    }
}
