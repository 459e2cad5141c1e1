/*
 * Converts integration time between a TimeSpan and a double count of milliseconds, in both
 * directions.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Convert(TimeSpan integrationTime)
        {
            // Fractions are kept, so 2.5 seconds gives 2500.0.
            return integrationTime.TotalMilliseconds;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TimeSpan Convert(double integrationTimeMilliseconds)
        {
            // FromMilliseconds throws for values outside the range of TimeSpan.
            return TimeSpan.FromMilliseconds(integrationTimeMilliseconds);
        }
    }
}
