/*
 * Translates scan quality between the RPC enum and the scanner API enum in both directions,
 * matching Quality1 to Quality4 to the member of the same name on the other side. Matching is done
 * by name in a switch, not by casting the numeric values, so the two enums may number their
 * members differently.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Alrinor.Scanning.ScannerAPI.Data.ScanQuality Convert(Thrift.Rpc.ScanQuality scanQuality)
        {
            switch (scanQuality)
            {
                case Thrift.Rpc.ScanQuality.Quality1:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanQuality.Quality1;
                case Thrift.Rpc.ScanQuality.Quality2:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanQuality.Quality2;
                case Thrift.Rpc.ScanQuality.Quality3:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanQuality.Quality3;
                case Thrift.Rpc.ScanQuality.Quality4:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanQuality.Quality4;
            }

            // An RPC value with no case, for example an undefined integer cast to the enum, raises
            // ArgumentException.
            throw new ArgumentException("ScanQuality: enum value not defined");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Thrift.Rpc.ScanQuality Convert(Alrinor.Scanning.ScannerAPI.Data.ScanQuality scanQuality)
        {
            switch (scanQuality)
            {
                case Alrinor.Scanning.ScannerAPI.Data.ScanQuality.Quality1:
                    return Thrift.Rpc.ScanQuality.Quality1;
                case Alrinor.Scanning.ScannerAPI.Data.ScanQuality.Quality2:
                    return Thrift.Rpc.ScanQuality.Quality2;
                case Alrinor.Scanning.ScannerAPI.Data.ScanQuality.Quality3:
                    return Thrift.Rpc.ScanQuality.Quality3;
                case Alrinor.Scanning.ScannerAPI.Data.ScanQuality.Quality4:
                    return Thrift.Rpc.ScanQuality.Quality4;
            }

            // Unlisted scanner API values throw here too, so both switches must list the same four
            // members to keep the round trip exact.
            throw new ArgumentException("ScanQuality: enum value not defined");
        }
    }
}
