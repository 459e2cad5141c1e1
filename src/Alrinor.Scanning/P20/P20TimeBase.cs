using System;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// The system's time stamps: UTC ticks (100 ns).
    /// </summary>
    public class P20TimeBase : ITimeBase
    {
        public long GetTimeStamp()
        {
            return DateTime.UtcNow.Ticks;
        }

        public void Dispose()
        {
        }
    }
}
