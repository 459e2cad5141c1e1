/*
 * Immutable name-and-port pair; both readonly fields are set only by the constructor, so
 * default(ScanDataDestination) has a null Name and Port 0.
 */
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScannerAPI.Control
{
    public struct ScanDataDestination
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScanDataDestination(string name, int port)
        {
            Name = name;
            Port = port;
        }
        public readonly string Name;
        public readonly int Port;
    }
}
