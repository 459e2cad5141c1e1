/*
 * Runs one instance per session of the simulator host: a named mutex blocks a second copy,
 * command-line switches set static options, and RunSystem builds a P20SystemSimulator from the
 * user-scoped ServiceHostSimulator settings, then creates and runs it. Main repeats RunSystem
 * while the simulator's RestartRequested event has set a flag, so each restart gets a fresh
 * simulator with the settings read again but the same command-line options. Errors are traced to
 * the HOST source and shown in a message box, and the loop stops after one unless a restart was
 * already flagged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using Alrinor.Scanning.P20.Simulation;

namespace SimulatorHost
{
    internal class HostProgram
    {
        /// <summary>
        /// All host messages, including crash details, are written through this source.
        /// </summary>
        public static TraceSource HostTrace = new TraceSource("HOST");
        /// <summary>
        /// These three defaults are changed only by ParseArguments, once, before the first run, and
        /// then stay the same across restarts.
        /// </summary>
        private static bool showWindow = true;
        /// <summary>
        /// Kept in a static field so the owned mutex stays referenced for as long as the process
        /// runs.
        /// </summary>
        private static Mutex instanceMutex;
        private static string dataPath = string.Empty;
        private static bool useUsb = true;
        /// <summary>
        /// Set by the simulator's event and read by the loop in Main.
        /// </summary>
        private static bool restartRequested = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Main()
        {
            if (IsAnotherInstanceRunning())
            {
                ShowAlreadyRunning();
                return;
            }
            ParseArguments();
            do
            {
                // Cleared before each run so that only a request made during this run causes
                // another pass.
                restartRequested = false;
                RunSystem();
            } while (restartRequested);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunSystem()
        {
            try
            {
                // Command-line values go to the constructor, and the settings below are applied
                // after it but before Create.
                P20SystemSimulator simulator = new P20SystemSimulator(showWindow, useUsb, dataPath);
                simulator.SimulateBaseBoard = Alrinor.Scanning.P20.Simulation.ServiceHostSimulator.Default.SimulateBaseBoard;
                simulator.SimulateSensorBoard = Alrinor.Scanning.P20.Simulation.ServiceHostSimulator.Default.SimulateSensorBoard;
                simulator.SimulateInternalCamera = Alrinor.Scanning.P20.Simulation.ServiceHostSimulator.Default.SimulateInternalCamera;
                simulator.SimulateExternalCamera = Alrinor.Scanning.P20.Simulation.ServiceHostSimulator.Default.SimulateExternalCamera;
                simulator.SimulateWifi = Alrinor.Scanning.P20.Simulation.ServiceHostSimulator.Default.SimulateWifi;
                simulator.SimulateBluetooth = Alrinor.Scanning.P20.Simulation.ServiceHostSimulator.Default.SimulateBluetooth;
                simulator.SimulateUpsideDownDetector = Alrinor.Scanning.P20.Simulation.ServiceHostSimulator.Default.SimulateUpsideDownDetector;
                simulator.SimulateAssemblySensorControl = Alrinor.Scanning.P20.Simulation.ServiceHostSimulator.Default.SimulateAssemblySensorControl;
                simulator.SensorStreamReplayFilesXML = Alrinor.Scanning.P20.Simulation.ServiceHostSimulator.Default.SensorStreamReplayFiles;
                simulator.KinematicParamsFile = Alrinor.Scanning.P20.Simulation.ServiceHostSimulator.Default.KinematicParametersFile;
                simulator.SimulateWarmupModules = Alrinor.Scanning.P20.Simulation.ServiceHostSimulator.Default.SimulateWarmUpModules;
                simulator.RemoteApi = Alrinor.Scanning.P20.Simulation.ServiceHostSimulator.Default.RemoteApi;
                HostTrace.TraceEvent(TraceEventType.Information, 0, "Creating System");
                simulator.Create();
                HostTrace.TraceEvent(TraceEventType.Information, 0, "System started");
                // Subscribed after Create, so only requests raised from Run onward set the flag.
                simulator.RestartRequested += OnRestartRequested;
                // The trace after Run is reached only if Run returns without throwing.
                simulator.Run();
                HostTrace.TraceEvent(TraceEventType.Information, 0, "System gracefully stopped");
            }
            catch (TargetInvocationException ex)
            {
                // Only a wrapped AddressAlreadyInUseException gets the port message. Every other
                // wrapped error goes to the crash report.
                if (ex.InnerException is AddressAlreadyInUseException)
                {
                    ReportPortInUse(ex);
                }
                else
                {
                    ReportCrash(ex);
                }
            }
            catch (Exception ex2)
            {
                ReportCrash(ex2);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsAnotherInstanceRunning()
        {
            bool result;
            // The mutex is requested as initially owned, and result is false when the name already
            // exists. A name without a Global prefix is scoped to the session.
            instanceMutex = new Mutex(true, "Alrinor Pxx ServiceHostSimulator", out result);
            if (!result)
            {
                return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowAlreadyRunning()
        {
            HostTrace.TraceEvent(TraceEventType.Error, 0, "Another instance of the Pxx ServiceHostSimulator is already running.");
            MessageBox.Show("Another instance of the Pxx ServiceHostSimulator is already running.", "Pxx Simulated Scanner Error");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReportPortInUse(TargetInvocationException ex)
        {
            // InnerException is non-null here because the caller has already matched its type.
            HostTrace.TraceEvent(TraceEventType.Error, 0, "Port already in use. {0}", ex.InnerException.Message);
            MessageBox.Show(string.Format("Port already in use. {0}", ex.InnerException.Message), "Pxx Simulated Scanner Error");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReportCrash(Exception ex)
        {
            HostTrace.TraceEvent(TraceEventType.Critical, 0, "Unhandled Exception in Service Host");
            HostTrace.TraceEvent(TraceEventType.Critical, 0, ex.Message);
            HostTrace.TraceEvent(TraceEventType.Critical, 0, ex.StackTrace);
            // Only one level of inner exception is logged.
            if (ex.InnerException != null)
            {
                HostTrace.TraceEvent(TraceEventType.Critical, 0, ex.InnerException.Message);
                HostTrace.TraceEvent(TraceEventType.Critical, 0, ex.InnerException.StackTrace);
            }
            HostTrace.TraceEvent(TraceEventType.Critical, 0, "System crashed");
            MessageBox.Show("The Pxx ServiceHostSimulator crashed. Detailed information about the error can be found in the logfile at 'C:\\ProgramData\\Alrinor.Scanning\\Log\\'.", "Pxx Simulated Scanner Error");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ParseArguments()
        {
            Dictionary<string, string> dictionary = GetCommandLineArguments();
            // Only the presence of the key is checked, so "-hidewindow=false" still hides the
            // window.
            if (dictionary.ContainsKey("hidewindow"))
            {
                showWindow = false;
            }

            if (dictionary.ContainsKey("datapath"))
            {
                // For example, "-datapath=D:\sim" gives dataPath "D:\sim".
                dataPath = dictionary["datapath"];
            }

            if (dictionary.ContainsKey("nousb"))
            {
                useUsb = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, string> GetCommandLineArguments()
        {
            // Element 0 is the program path. It is processed like the others and adds a junk key.
            string[] commandLineArgs = Environment.GetCommandLineArgs();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            string[] array = commandLineArgs;
            foreach (string text in array)
            {
                // Only the text after the first '=' is kept, so "-datapath=a=b" yields "a". Keys
                // are case-sensitive, and a later duplicate overwrites an earlier one.
                string[] keyAndValue = text.Split('=');
                if (keyAndValue.Length > 1)
                {
                    // The first character of the key is dropped whatever it is ('-' or '/'). An
                    // empty argument would make Remove throw.
                    dictionary[keyAndValue[0].Remove(0, 1)] = keyAndValue[1];
                }
                else
                {
                    dictionary[keyAndValue[0].Remove(0, 1)] = "true";
                }
            }

            return dictionary;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnRestartRequested()
        {
            // Only sets the flag. Main starts another run once the current RunSystem call returns.
            restartRequested = true;
        }
    }
}
