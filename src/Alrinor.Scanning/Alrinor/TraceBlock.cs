using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace Alrinor
{
    /// <summary>
    /// Traces the begin and the end (with its duration) of a block and indents the traces in between.
    /// Used either as <c>using (new TraceBlock(...))</c> or with the static <see cref="Start"/> and <see cref="End"/>.
    /// </summary>
    public sealed class TraceBlock : IDisposable
    {
        private static readonly Stack<TraceBlock> OpenBlocks = new Stack<TraceBlock>();

        private readonly string _name;
        private readonly Stopwatch _stopwatch;
        private bool _disposed;

        public TraceBlock(string format, params object[] args)
        {
            _name = args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            Trace.TraceInformation("Begin {0}", _name);
            Trace.Indent();
            _stopwatch = Stopwatch.StartNew();
        }

        /// <summary>
        /// Opens a block that the next <see cref="End"/> closes.
        /// </summary>
        public static void Start(string format, params object[] args)
        {
            var block = new TraceBlock(format, args);
            lock (OpenBlocks)
            {
                OpenBlocks.Push(block);
            }
        }

        /// <summary>
        /// Closes the block opened last by <see cref="Start"/>.
        /// </summary>
        public static void End()
        {
            TraceBlock block;
            lock (OpenBlocks)
            {
                if (OpenBlocks.Count == 0)
                {
                    return;
                }
                block = OpenBlocks.Pop();
            }
            block.Dispose();
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            _stopwatch.Stop();
            Trace.Unindent();
            Trace.TraceInformation("End {0} ({1:F0} ms)", _name, _stopwatch.Elapsed.TotalMilliseconds);
        }
    }
}
