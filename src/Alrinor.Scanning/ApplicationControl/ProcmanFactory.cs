/*
 * Plain stand-in for the connection to ProcMan, the process manager service of the scanner's system
 * image. It runs only on the scanner: connecting fails with a message. The simulator uses
 * P20ProcManSimulator instead.
 */
using System;

namespace Alrinor.Scanning.ApplicationControl
{
    public static class ProcmanFactory
    {
        public static IProcMan Create()
        {
            throw new NotSupportedException("ProcMan, the scanner's process manager, runs only on the scanner.");
        }
    }
}
