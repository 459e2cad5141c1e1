/*
 * Converts between the RPC Vector3D and the library Vector in both directions through their X, Y
 * and Z components.
 */
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Alrinor.Scanning.Vector Convert(Vector3D vector)
        {
            // FromXYZ builds the library vector from the three components.
            return Alrinor.Scanning.Vector.FromXYZ(vector.X, vector.Y, vector.Z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3D Convert(Alrinor.Scanning.Vector vector)
        {
            // The setters fill a new Vector3D one component at a time.
            Vector3D newVector = new Vector3D();
            newVector.X = vector.X;
            newVector.Y = vector.Y;
            newVector.Z = vector.Z;
            return newVector;
        }
    }
}
