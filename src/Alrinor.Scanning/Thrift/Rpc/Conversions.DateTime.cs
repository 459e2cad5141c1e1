using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime Convert(System.DateTime time)
        {
            var timestamp = new DateTime()
            {
                Year = time.Year,
                Month = time.Month,
                Day = time.Day,
                Hour = time.Hour,
                Minutes = time.Minute,
                // The DateTime uses a double to represent the seconds. For now we keep the same precision as the backend data
                Seconds = time.Second + (time.Millisecond / 1000.0)
            };

            return timestamp;
        }
    }
}
