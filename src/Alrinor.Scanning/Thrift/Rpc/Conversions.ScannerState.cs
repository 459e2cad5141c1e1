/*
 * Maps the scanner API control state to the RPC ScannerState in one direction only, covering ten
 * states from Initializing and Ready through Scanning, Paused and Failure. Each case keeps the
 * member name, so the RPC side sees the same state the scanner API reports.
 */
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ScannerState Convert(Alrinor.Scanning.ScannerAPI.Control.ScannerState scanState)
        {
            // The order of the cases has no effect; each case returns its own member.
            switch (scanState)
            {
                case Alrinor.Scanning.ScannerAPI.Control.ScannerState.Failure:
                    return ScannerState.Failure;
                case Alrinor.Scanning.ScannerAPI.Control.ScannerState.Calculating:
                    return ScannerState.Calculating;
                case Alrinor.Scanning.ScannerAPI.Control.ScannerState.Imaging:
                    return ScannerState.Imaging;
                case Alrinor.Scanning.ScannerAPI.Control.ScannerState.Paused:
                    return ScannerState.Paused;
                case Alrinor.Scanning.ScannerAPI.Control.ScannerState.CalibratingTiltSensor:
                    return ScannerState.CalibratingTiltSensor;
                case Alrinor.Scanning.ScannerAPI.Control.ScannerState.PreparingScan:
                    return ScannerState.PreparingScan;
                case Alrinor.Scanning.ScannerAPI.Control.ScannerState.Scanning:
                    return ScannerState.Scanning;
                case Alrinor.Scanning.ScannerAPI.Control.ScannerState.Ready:
                    return ScannerState.Ready;
                case Alrinor.Scanning.ScannerAPI.Control.ScannerState.Initializing:
                    return ScannerState.Initializing;
                case Alrinor.Scanning.ScannerAPI.Control.ScannerState.Running:
                    return ScannerState.Running;
            }

            // ArgumentException is written with System. because this file imports only
            // System.Runtime.CompilerServices; any state without a case above, such as a new
            // member of the scanner API enum, ends here.
            throw new System.ArgumentException("ScannerState: enum value not defined");
        }
    }
}
