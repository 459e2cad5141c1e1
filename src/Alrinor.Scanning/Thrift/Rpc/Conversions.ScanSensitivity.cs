/*
 * Translates scan sensitivity between the RPC enum and the scanner API enum in both directions,
 * pairing Normal with Normal and High with High. The two switches mirror each other, so a
 * converted value comes back unchanged.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Alrinor.Scanning.ScannerAPI.Data.ScanSensitivity Convert(Thrift.Rpc.ScanSensitivity scanSensitivity)
        {
            switch (scanSensitivity)
            {
                case Thrift.Rpc.ScanSensitivity.Normal:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanSensitivity.Normal;
                case Thrift.Rpc.ScanSensitivity.High:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanSensitivity.High;
            }

            // Any other RPC value, such as an undefined integer cast to the enum, raises
            // ArgumentException instead of falling back to Normal.
            throw new ArgumentException("ScanSensitivity: enum value not defined");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Thrift.Rpc.ScanSensitivity Convert(
            Alrinor.Scanning.ScannerAPI.Data.ScanSensitivity scanSensitivity)
        {
            switch (scanSensitivity)
            {
                case Alrinor.Scanning.ScannerAPI.Data.ScanSensitivity.Normal:
                    return Thrift.Rpc.ScanSensitivity.Normal;
                case Alrinor.Scanning.ScannerAPI.Data.ScanSensitivity.High:
                    return Thrift.Rpc.ScanSensitivity.High;
            }

            // The same rule holds in the reverse direction, so a new member needs a case in both
            // methods.
            throw new ArgumentException("ScanSensitivity: enum value not defined");
        }
    }
}
