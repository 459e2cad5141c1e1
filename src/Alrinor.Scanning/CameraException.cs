/*
 * Exception carrying a message plus an optional numeric error code, which defaults to zero.
 */
using System;

namespace Alrinor.Scanning
{
    public class CameraException: Exception
    {
        public int ErrorNr { get; private set;}

        public CameraException(string message, int errorNr=0)
           : base(message)
        {
            ErrorNr = errorNr;
        }
    }
}
