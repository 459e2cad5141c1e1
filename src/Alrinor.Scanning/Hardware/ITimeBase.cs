using System;

namespace Alrinor.Scanning.Hardware
{
    public interface ITimeBase : IDisposable
    {
        /// <summary>
        /// Returns the localtime in units defined by TimeBase.Resolution
        /// </summary>
        long GetTimeStamp();
    }
}
