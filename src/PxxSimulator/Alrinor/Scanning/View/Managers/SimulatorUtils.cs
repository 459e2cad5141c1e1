using System;
using System.Diagnostics;
using System.IO;
using Alrinor.Scanning.View.Properties;

namespace Alrinor.Scanning.View.Managers
{
    /// <summary>
    /// Starts the programs that run beside the simulator: the simulated scanner, the storage server and
    /// the trace listener (TraceListener.exe, which prints and logs the traces sent to it).
    /// </summary>
    public static class SimulatorUtils
    {
        private static readonly TraceSource Tracer = new TraceSource("Simulator");

        private static readonly object TraceListenerLock = new object();

        private static Process _traceListener;

        /// <summary>
        /// Starts a program of this installation without a window.
        /// </summary>
        /// <param name="file">The program's file.</param>
        /// <param name="arguments">Its command line.</param>
        /// <returns>The process, or null when the program is not installed.</returns>
        public static Process StartSimulator(string file, string arguments)
        {
            return Start(file, arguments, false);
        }

        /// <summary>
        /// Writes out what the listeners of the given trace source still hold.
        /// </summary>
        public static void FlushTraceEntries(string traceSourceName)
        {
            new TraceSource(traceSourceName).Flush();
            Trace.Flush();
        }

        /// <summary>
        /// Stops the trace listener this program started and starts it again, logging into the given
        /// folder, with its console when the settings ask for it.
        /// </summary>
        public static void RestartTraceListener(string logFolder)
        {
            lock (TraceListenerLock)
            {
                StopTraceListener();
                Directory.CreateDirectory(logFolder);
                var showConsole = Settings.Default.ShowTraceListenerConsole;
                var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TraceListener.exe");
                var arguments = string.Format("{0}\"/path:{1}\"", showConsole ? string.Empty : "/noconsole ", Path.Combine(logFolder, "Simulator.log"));
                _traceListener = Start(file, arguments, showConsole);
            }
        }

        /// <summary>
        /// Ends the trace listener this program started.
        /// </summary>
        public static void StopTraceListener()
        {
            lock (TraceListenerLock)
            {
                if (_traceListener == null)
                {
                    return;
                }
                try
                {
                    if (!_traceListener.HasExited)
                    {
                        _traceListener.Kill();
                        _traceListener.WaitForExit();
                    }
                }
                catch (InvalidOperationException)
                {
                    // it ended meanwhile
                }
                _traceListener.Dispose();
                _traceListener = null;
            }
        }

        private static Process Start(string file, string arguments, bool showWindow)
        {
            if (!File.Exists(file))
            {
                Tracer.TraceEvent(TraceEventType.Error, 0, "{0} not found", file);
                return null;
            }
            Tracer.TraceInformation("Starting {0} {1}", file, arguments);
            return Process.Start(new ProcessStartInfo(file, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = !showWindow,
                WorkingDirectory = Path.GetDirectoryName(file)
            });
        }
    }
}
