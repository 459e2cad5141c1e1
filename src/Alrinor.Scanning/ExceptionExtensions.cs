using System;
using System.Diagnostics;

namespace Alrinor.Scanning
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Traces the exception on <paramref name="traceSource"/>.
        /// </summary>
        public static void TraceException(this Exception exception, TraceSource traceSource)
        {
            traceSource.TraceException(exception);
        }
    }
}
