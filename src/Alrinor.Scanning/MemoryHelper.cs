using System;
using System.Diagnostics;
using System.Runtime;

namespace Alrinor.Scanning
{
    /// <summary>
    /// Frees and checks memory between large data jobs.
    /// </summary>
    public static class MemoryHelper
    {
        /// <summary>
        /// With <paramref name="collect"/> frees memory (large object heap compacted), then traces the memory use.
        /// With <paramref name="requiredMegabytes"/> above 0 throws an <see cref="InsufficientMemoryException"/>
        /// when that much memory cannot be had.
        /// </summary>
        public static void CheckMemory(bool collect, int requiredMegabytes = 0)
        {
            if (collect)
            {
                GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            Trace.TraceInformation(DebugHelper.GetMemUsageInfo());
            if (requiredMegabytes > 0)
            {
                using (new MemoryFailPoint(requiredMegabytes))
                {
                }
            }
        }
    }
}
