using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;

namespace Alrinor.Scanning
{
    public static class TraceSourceExtensions
    {
        /// <summary>
        /// Traces an exception with its stack trace as an error.
        /// </summary>
        public static void TraceException(this TraceSource traceSource, Exception exception)
        {
            traceSource.TraceEvent(TraceEventType.Error, 0, "{0}", exception);
        }

        /// <summary>
        /// Traces an exception as an error after a message. A message holding "{0}" takes the exception there.
        /// </summary>
        public static void TraceException(this TraceSource traceSource, string message, Exception exception)
        {
            if (message != null && message.Contains("{0}"))
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, string.Format(CultureInfo.InvariantCulture, message, exception));
            }
            else
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}", message, exception);
            }
        }

        /// <summary>
        /// Traces the exception of a faulted task.
        /// </summary>
        public static void TraceFaultedTask(this TraceSource traceSource, Task task, string message)
        {
            traceSource.TraceException(message, task.Exception);
        }
    }
}
