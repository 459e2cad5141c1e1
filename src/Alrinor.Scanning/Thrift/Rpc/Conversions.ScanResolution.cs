/*
 * Translates scan resolution between the RPC enum and the scanner API enum in both directions,
 * pairing each of the seven levels, from Res50mmAt10m down to Res0mm8At10m, with the member of the
 * same name. Matching is done by name in a switch, not by casting the numeric values, so the two
 * enums may number their members differently without breaking the mapping.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Alrinor.Scanning.ScannerAPI.Data.ScanResolution Convert(Thrift.Rpc.ScanResolution scanResolution)
        {
            // Each case returns at once; the switch has no default, so an unmatched value falls
            // through to the throw below.
            switch (scanResolution)
            {
                case Thrift.Rpc.ScanResolution.Res50mmAt10m:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res50mmAt10m;
                case Thrift.Rpc.ScanResolution.Res25mmAt10m:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res25mmAt10m;
                case Thrift.Rpc.ScanResolution.Res12mm5At10m:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res12mm5At10m;
                case Thrift.Rpc.ScanResolution.Res6mm3At10m:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res6mm3At10m;
                case Thrift.Rpc.ScanResolution.Res3mm1At10m:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res3mm1At10m;
                case Thrift.Rpc.ScanResolution.Res1mm6At10m:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res1mm6At10m;
                case Thrift.Rpc.ScanResolution.Res0mm8At10m:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res0mm8At10m;
            }

            // For example, (Thrift.Rpc.ScanResolution)99, if no member has that value, reaches
            // this line and raises ArgumentException.
            throw new ArgumentException("ScanResolution: enum value not defined");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Thrift.Rpc.ScanResolution Convert(Alrinor.Scanning.ScannerAPI.Data.ScanResolution scanResolution)
        {
            // The reverse direction lists the same seven members, which keeps a value converted
            // there and back unchanged.
            switch (scanResolution)
            {
                case Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res50mmAt10m:
                    return Thrift.Rpc.ScanResolution.Res50mmAt10m;
                case Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res25mmAt10m:
                    return Thrift.Rpc.ScanResolution.Res25mmAt10m;
                case Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res12mm5At10m:
                    return Thrift.Rpc.ScanResolution.Res12mm5At10m;
                case Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res6mm3At10m:
                    return Thrift.Rpc.ScanResolution.Res6mm3At10m;
                case Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res3mm1At10m:
                    return Thrift.Rpc.ScanResolution.Res3mm1At10m;
                case Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res1mm6At10m:
                    return Thrift.Rpc.ScanResolution.Res1mm6At10m;
                case Alrinor.Scanning.ScannerAPI.Data.ScanResolution.Res0mm8At10m:
                    return Thrift.Rpc.ScanResolution.Res0mm8At10m;
            }

            // Unlisted scanner API values throw here; a new level needs a case in both methods.
            throw new ArgumentException("ScanResolution: enum value not defined");
        }
    }
}
