/*
 * Plain stand-in for the scanner's base board, a device reached over a serial port (COM1 on the
 * scanner). No such board exists off the scanner: creating it fails with a message saying so. The
 * simulator uses BaseBoardSimulator instead.
 */
using System;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.P20
{
    public class BaseBoard : IP20BaseBoard
    {
        public BaseBoard(int comPort)
        {
            throw new NotSupportedException(string.Format("No base board is attached on COM{0}: the base board exists only on the scanner. Simulate it (SimulateBaseBoard).", comPort));
        }

        public bool HardSystemShutDown { get { throw NoBoard(); } set { throw NoBoard(); } }
        public ScannerType ScannerType { get { throw NoBoard(); } }
        public string SerialNumber { get { throw NoBoard(); } }
        public string EquipmentNumber { get { throw NoBoard(); } set { throw NoBoard(); } }
        public ulong UniqueId { get { throw NoBoard(); } }
        public bool AutoRun { get { throw NoBoard(); } set { throw NoBoard(); } }
        public PowerSourceSelectedId ActivePowerSource { get { throw NoBoard(); } }
        public PowerSourceInfo GetPowerSourceInfo(PowerSourceId powerSourceId) { throw NoBoard(); }
        public double GetSystemCurrent() { throw NoBoard(); }
        public bool GetPowerSwitch(PowerableSystemParts part) { throw NoBoard(); }
        public void SetPowerSwitch(PowerableSystemParts part, bool on) { throw NoBoard(); }
        public void Beep(int durationInMilliseconds) { throw NoBoard(); }
        public double ReadVerticalAcceleration() { throw NoBoard(); }
        public void SetLaserPlummet(bool on, int intensity) { throw NoBoard(); }
        public int DisplayBrightness { get { throw NoBoard(); } set { throw NoBoard(); } }

        private static Exception NoBoard()
        {
            return new NotSupportedException("No base board is attached: the base board exists only on the scanner.");
        }
    }
}
