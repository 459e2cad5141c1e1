/*
 * Plain stand-in for the driver of the Lancero link, the board link over which the scanner's sensor
 * board streams its scan data. It exists only on the scanner: creating it fails with a message. The
 * simulator replaces the whole sensor board (SimulateSensorBoard).
 */
using System;

namespace Alrinor.Scanning.P20.Lancero
{
    public class LanceroDriver
    {
        public LanceroDriver()
        {
            throw new NotSupportedException("No Lancero driver is installed: the sensor board link exists only on the scanner. Simulate the sensor board (SimulateSensorBoard).");
        }
    }
}
