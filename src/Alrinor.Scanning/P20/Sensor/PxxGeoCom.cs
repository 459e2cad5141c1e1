/*
 * Plain stand-in for the GeoCom link to the sensor board, a serial port (COM2 on the scanner). It
 * exists only on the scanner: creating it fails with a message. The simulator replaces the whole
 * sensor board (SimulateSensorBoard).
 */
using System;

namespace Alrinor.Scanning.P20.Sensor
{
    public class PxxGeoCom
    {
        public PxxGeoCom(int comPort)
        {
            throw new NotSupportedException(string.Format("No sensor board answers on COM{0}: the sensor board exists only on the scanner. Simulate it (SimulateSensorBoard).", comPort));
        }
    }
}
