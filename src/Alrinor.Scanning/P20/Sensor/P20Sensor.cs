/*
 * Plain stand-in for the scanner's sensor board (angles, distance meter, motors, tilt, temperatures,
 * scan data), reached through the Lancero link and GeoCom on the scanner. It exists only there:
 * creating it fails with a message. The simulator's P20SensorSimulator replaces it
 * (SimulateSensorBoard).
 */
using System;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20.Sensor
{
    public class P20Sensor
    {
        public P20Sensor()
        {
            throw NoSensorBoard();
        }

        public event AngleRingBoardTypesAvailableEventHandler AngleRingBoardTypesAvailable
        {
            add { throw NoSensorBoard(); }
            remove { throw NoSensorBoard(); }
        }

        public void Open()
        {
            throw NoSensorBoard();
        }

        public void OverrideDumpUSB(bool dump)
        {
            throw NoSensorBoard();
        }

        public void OverrideDumpImage(bool dump)
        {
            throw NoSensorBoard();
        }

        private static Exception NoSensorBoard()
        {
            return new NotSupportedException("No sensor board is attached: the sensor board exists only on the scanner. Simulate it (SimulateSensorBoard).");
        }
    }
}
