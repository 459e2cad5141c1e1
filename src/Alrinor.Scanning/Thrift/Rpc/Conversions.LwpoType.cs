/*
 * Maps the stored LWPO type to its RPC counterpart; Image is renamed Intensity, while Range and
 * Validity keep their names.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LwpoType Convert(Alrinor.Scanning.Data.LwpoType lwpoType)
        {
            switch (lwpoType)
            {
                case Alrinor.Scanning.Data.LwpoType.Image:
                    return LwpoType.Intensity;
                case Alrinor.Scanning.Data.LwpoType.Range:
                    return LwpoType.Range;
                case Alrinor.Scanning.Data.LwpoType.Validity:
                    return LwpoType.Validity;
            }

            // Any other value, such as an integer cast to the enum, reaches this line and raises
            // ArgumentException.
            throw new ArgumentException("LwpoType: enum value not defined");
        }
    }
}
