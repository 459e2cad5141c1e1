using System;
using System.Diagnostics;
using System.Globalization;

namespace Alrinor.Scanning
{
    /// <summary>
    /// Memory diagnostics and garbage collection helpers.
    /// </summary>
    public static class DebugHelper
    {
        private static readonly TimeSpan RepeatInterval = TimeSpan.FromSeconds(10);
        private static readonly object SyncRoot = new object();
        private static DateTime _lastRepeat = DateTime.MinValue;
        private static DateTime _lastCollect = DateTime.MinValue;

        /// <summary>
        /// Returns true at most once every 10 seconds, for actions repeated in polling loops.
        /// </summary>
        public static bool RepeatAction()
        {
            lock (SyncRoot)
            {
                DateTime now = DateTime.UtcNow;
                if (now - _lastRepeat < RepeatInterval)
                {
                    return false;
                }
                _lastRepeat = now;
                return true;
            }
        }

        /// <summary>
        /// Collects all generations and runs the pending finalizers; skipped when the last
        /// collection was less than <paramref name="minIntervalMs"/> milliseconds ago.
        /// </summary>
        public static void GcAll(int minIntervalMs = 0)
        {
            lock (SyncRoot)
            {
                DateTime now = DateTime.UtcNow;
                if ((now - _lastCollect).TotalMilliseconds < minIntervalMs)
                {
                    return;
                }
                _lastCollect = now;
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Describes the memory use of the process.
        /// </summary>
        public static string GetMemUsageInfo()
        {
            return GetMemUsageInfo(false);
        }

        /// <summary>
        /// Traces the memory use of the process; with <paramref name="forceFullCollection"/> after a full collection.
        /// </summary>
        public static void PrintMemInfo(bool forceFullCollection)
        {
            Trace.TraceInformation(GetMemUsageInfo(forceFullCollection));
        }

        private static string GetMemUsageInfo(bool forceFullCollection)
        {
            const double MegaByte = 1024.0 * 1024.0;
            long managed = GC.GetTotalMemory(forceFullCollection);
            using (Process process = Process.GetCurrentProcess())
            {
                return string.Format(CultureInfo.InvariantCulture,
                    "Memory: managed {0:F1} MB, working set {1:F1} MB, private {2:F1} MB, virtual {3:F1} MB",
                    managed / MegaByte, process.WorkingSet64 / MegaByte, process.PrivateMemorySize64 / MegaByte,
                    process.VirtualMemorySize64 / MegaByte);
            }
        }
    }
}
