/*
 * Stands in for the base board in the simulator: a scanner of type SCAN_OFFICE_MK1_EDM with serial
 * number "1" (simulated scanners have one-character serial numbers), powered by the external supply
 * with no batteries, standing upright. Switches, auto-run, equipment number, plummet and display
 * brightness keep the values set; the buzzer and the hard shutdown are only traced.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.P20.Simulation
{
    /// <summary>
    /// Every state this class keeps lives in memory only, so a new instance starts with all
    /// switches off, auto-run off and no equipment number.
    /// </summary>
    public class BaseBoardSimulator : IP20BaseBoard
    {
        /// <summary>
        /// Whether the traced actions appear anywhere depends on how the BASEBOARD trace source is
        /// configured.
        /// </summary>
        private static readonly TraceSource Tracer = new TraceSource("BASEBOARD");
        /// <summary>
        /// Holds the switch states set so far, and a part never set reads as off. Both accessors
        /// lock on the dictionary itself.
        /// </summary>
        private readonly Dictionary<PowerableSystemParts, bool> _powerSwitches = new Dictionary<PowerableSystemParts, bool>();
        private bool _hardSystemShutDown;

        public BaseBoardSimulator()
        {
            // Starts empty and at full brightness (100); both then keep whatever value is set.
            EquipmentNumber = string.Empty;
            DisplayBrightness = 100;
        }

        public bool HardSystemShutDown
        {
            get { return _hardSystemShutDown; }
            set
            {
                // Only stores and traces the flag; nothing else reacts to it here.
                _hardSystemShutDown = value;
                Tracer.TraceInformation("Hard system shut down: {0}", value);
            }
        }

        public ScannerType ScannerType
        {
            get { return ScannerType.SCAN_OFFICE_MK1_EDM; }
        }

        public string SerialNumber
        {
            get { return "1"; }
        }

        public string EquipmentNumber { get; set; }

        public ulong UniqueId
        {
            get { return 1; }
        }

        public bool AutoRun { get; set; }

        public PowerSourceSelectedId ActivePowerSource
        {
            get { return PowerSourceSelectedId.ExternalPowerMain; }
        }

        public PowerSourceInfo GetPowerSourceInfo(PowerSourceId powerSourceId)
        {
            // Only PowerSourceId.ExternalPower reports as available, ready, active and full at
            // 100; every other id reports as an empty, unavailable battery.
            bool external = powerSourceId == PowerSourceId.ExternalPower;
            return new PowerSourceInfo
            {
                Type = external ? PowerSourceType.External : PowerSourceType.Battery,
                Available = external,
                ReadyToUse = external,
                Active = external,
                RemainingCapacity = external ? 100 : 0
            };
        }

        public double GetSystemCurrent()
        {
            return 0.0;
        }

        public bool GetPowerSwitch(PowerableSystemParts part)
        {
            lock (_powerSwitches)
            {
                bool on;
                // TryGetValue fails for a part never set, and the && then makes it read as false.
                return _powerSwitches.TryGetValue(part, out on) && on;
            }
        }

        public void SetPowerSwitch(PowerableSystemParts part, bool on)
        {
            lock (_powerSwitches)
            {
                // The indexer adds or overwrites, so repeated calls keep only the last state for a
                // part.
                _powerSwitches[part] = on;
            }
        }

        public void Beep(int durationInMilliseconds)
        {
            Tracer.TraceInformation("Beep {0} ms", durationInMilliseconds);
        }

        public double ReadVerticalAcceleration()
        {
            return 1.0;
        }

        public void SetLaserPlummet(bool on, int intensity)
        {
            // Neither the on state nor the intensity is stored; the call only traces them.
            Tracer.TraceInformation("Laser plummet {0}, intensity {1}", on ? "on" : "off", intensity);
        }

        /// <summary>
        /// A plain auto-property with no clamping to 0..100, unlike DisplayControlSimulation.
        /// </summary>
        public int DisplayBrightness { get; set; }
    }
}
