/*
 * Translates scan mode between the RPC enum and the scanner API enum in both directions, matching
 * the four members Speed, Range, MediumRange and LongRange by name. Because the two switches
 * mirror each other, a mode converted there and back returns as the same member.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Alrinor.Scanning.ScannerAPI.Data.ScanMode Convert(Thrift.Rpc.ScanMode scanMode)
        {
            switch (scanMode)
            {
                case Thrift.Rpc.ScanMode.Speed:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanMode.Speed;
                case Thrift.Rpc.ScanMode.Range:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanMode.Range;
                case Thrift.Rpc.ScanMode.MediumRange:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanMode.MediumRange;
                case Thrift.Rpc.ScanMode.LongRange:
                    return Alrinor.Scanning.ScannerAPI.Data.ScanMode.LongRange;
            }

            // An RPC value that matches no case, such as an undefined integer cast to the enum,
            // raises ArgumentException instead of getting a default mode.
            throw new ArgumentException("ScanMode: enum value not defined");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Thrift.Rpc.ScanMode Convert(Alrinor.Scanning.ScannerAPI.Data.ScanMode scanMode)
        {
            switch (scanMode)
            {
                case Alrinor.Scanning.ScannerAPI.Data.ScanMode.Speed:
                    return Thrift.Rpc.ScanMode.Speed;
                case Alrinor.Scanning.ScannerAPI.Data.ScanMode.Range:
                    return Thrift.Rpc.ScanMode.Range;
                case Alrinor.Scanning.ScannerAPI.Data.ScanMode.MediumRange:
                    return Thrift.Rpc.ScanMode.MediumRange;
                case Alrinor.Scanning.ScannerAPI.Data.ScanMode.LongRange:
                    return Thrift.Rpc.ScanMode.LongRange;
            }

            // The reverse switch keeps the same rule, so a new member needs a case here and in the
            // method above.
            throw new ArgumentException("ScanMode: enum value not defined");
        }
    }
}
