/*
 * Bundles a backsight target scan result with its known coordinate, in the form
 * ISetupCalculator.CalculateKnownBacksight takes as a sequence.
 */
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Algorithm.SetupModule
{
    public class KnownBacksightInput
    {
        public TargetScanResult ScanResult { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public Coordinate Coordinate { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        /// <summary>
        /// Stores both arguments as given, with no null checks, and only this constructor uses the
        /// private setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KnownBacksightInput(TargetScanResult scanResult, Coordinate coordinate)
        {
            ScanResult = scanResult;
            Coordinate = coordinate;
        }
    }
}
