/*
 * Declares three ways to derive a new Setup from an existing one: from a user orientation, from
 * one known backsight coordinate, or from several known backsight inputs.
 */
using Alrinor.Scanning.Data;
using System.Collections.Generic;

namespace Alrinor.Scanning.Algorithm.SetupModule
{
    public interface ISetupCalculator
    {
        Setup CalculateSetAz(Setup oldSetup, TargetScanResult backsightScanResult, double userDefinedOrientation);

        Setup CalculateCheckBacksight(Setup oldSetup, TargetScanResult backsightScanResult, Coordinate backsightCoordinates);

        Setup CalculateKnownBacksight(Setup setup, IEnumerable<KnownBacksightInput> knownBacksightInputs);
    }
}
