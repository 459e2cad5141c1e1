/*
 * Plain stand-in for the sensor board's scan data stream, read over the Lancero link on the scanner.
 * It exists only there: creating it fails with a message. The simulator's P20SensorSimulator streams
 * the scan lines instead (SimulateSensorBoard).
 */
using System;

namespace Alrinor.Scanning.P20.Sensor
{
    public class P20SensorStream
    {
        public P20SensorStream()
        {
            throw new NotSupportedException("No sensor board streams scan data here: the sensor board exists only on the scanner. Simulate it (SimulateSensorBoard).");
        }
    }
}
