/*
 * Translates white balance between the RPC enum and the scanner API enum in both directions over
 * six members: Sunny, Cloudy, ColdLight, WarmLight, Custom and None. Each case pairs a member with
 * the one of the same name, and both switches list the same members, so a value converted there
 * and back is unchanged.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Alrinor.Scanning.ScannerAPI.Data.WhiteBalance Convert(Thrift.Rpc.WhiteBalance whiteBalance)
        {
            // None is an ordinary member that maps to None; it is not used as a fallback for
            // unknown values.
            switch (whiteBalance)
            {
                case Thrift.Rpc.WhiteBalance.Sunny:
                    return Alrinor.Scanning.ScannerAPI.Data.WhiteBalance.Sunny;
                case Thrift.Rpc.WhiteBalance.Cloudy:
                    return Alrinor.Scanning.ScannerAPI.Data.WhiteBalance.Cloudy;
                case Thrift.Rpc.WhiteBalance.ColdLight:
                    return Alrinor.Scanning.ScannerAPI.Data.WhiteBalance.ColdLight;
                case Thrift.Rpc.WhiteBalance.WarmLight:
                    return Alrinor.Scanning.ScannerAPI.Data.WhiteBalance.WarmLight;
                case Thrift.Rpc.WhiteBalance.Custom:
                    return Alrinor.Scanning.ScannerAPI.Data.WhiteBalance.Custom;
                case Thrift.Rpc.WhiteBalance.None:
                    return Alrinor.Scanning.ScannerAPI.Data.WhiteBalance.None;
            }

            // An RPC value without a case, such as an undefined integer cast to the enum, raises
            // ArgumentException.
            throw new ArgumentException("WhiteBalance: enum value not defined");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Thrift.Rpc.WhiteBalance Convert(Alrinor.Scanning.ScannerAPI.Data.WhiteBalance whiteBalance)
        {
            switch (whiteBalance)
            {
                case Alrinor.Scanning.ScannerAPI.Data.WhiteBalance.Sunny:
                    return Thrift.Rpc.WhiteBalance.Sunny;
                case Alrinor.Scanning.ScannerAPI.Data.WhiteBalance.Cloudy:
                    return Thrift.Rpc.WhiteBalance.Cloudy;
                case Alrinor.Scanning.ScannerAPI.Data.WhiteBalance.ColdLight:
                    return Thrift.Rpc.WhiteBalance.ColdLight;
                case Alrinor.Scanning.ScannerAPI.Data.WhiteBalance.WarmLight:
                    return Thrift.Rpc.WhiteBalance.WarmLight;
                case Alrinor.Scanning.ScannerAPI.Data.WhiteBalance.Custom:
                    return Thrift.Rpc.WhiteBalance.Custom;
                case Alrinor.Scanning.ScannerAPI.Data.WhiteBalance.None:
                    return Thrift.Rpc.WhiteBalance.None;
            }

            // Unlisted scanner API values also throw here; a member added to either enum needs a
            // case in both switches.
            throw new ArgumentException("WhiteBalance: enum value not defined");
        }
    }
}
