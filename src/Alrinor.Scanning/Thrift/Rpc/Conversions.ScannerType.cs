/*
 * Parses an instrument type name into the ScannerType enum.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Alrinor.Scanning.ScannerType Convert(System.String instrumentType)
        {
            Alrinor.Scanning.ScannerType iSeries;
            // The false argument makes the match case-sensitive, and Enum.TryParse also accepts
            // numeric text; null or unknown text fails and leads to the ArgumentException below.
            if (Enum.TryParse(instrumentType, false, out iSeries))
            {
                return iSeries;
            }
            else
            {
                throw new ArgumentException("Invalid Instrument Type");
            }
        }
    }
}
