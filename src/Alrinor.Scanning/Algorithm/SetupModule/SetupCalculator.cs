/*
 * Builds new station setups whose orientation (azimuth) and kappa are derived from backsight
 * scans, copying every other field from the previous setup. The set-azimuth path subtracts one
 * measured direction from a user-given orientation. The check-backsight and known-backsight paths
 * both go through the private CalculateSetup, which computes one orientation per known backsight
 * coordinate and averages them. Each result is a fresh Setup stamped with the local current time,
 * with zero and Guid.Empty in its last two arguments.
 */
namespace Alrinor.Scanning.Algorithm.SetupModule
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using Alrinor.Scanning.Data;
  using Alrinor.Scanning.Mathematics;

  /// <remarks>External code may rely on this type not changing its internal implementation and logic.</remarks>
  public class SetupCalculator : ISetupCalculator
  {
    public static CalculateResectionHandler ResectionCalculator;

    #region [ CalculateSetAz ]

    /// <remarks>External code may rely on this type not changing its internal implementation and logic.</remarks>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Setup CalculateSetAz(Setup oldSetup, TargetScanResult backsightScanResult, double userDefinedOrientation)
    {
      if (backsightScanResult == null)
      {
        throw new ArgumentNullException("backsightScanResult");
      }

      // The scan is tied to its setup by Id and must match the setup being recalculated.
      if (backsightScanResult.SetupId != oldSetup.Id)
      {
        throw new ArgumentException("backSightScanResult does not belond to this setup");
      }

      // Orientation is the wanted azimuth minus the instrument's measured horizontal direction,
      // e.g. 1.0 − 0.3 = 0.7 rad; unlike CalculateSetup, the result is not passed through
      // AngleHelper.ConvertToSignedRadian.
      var azimuth = userDefinedOrientation - backsightScanResult.MeasuredCenter.Direction.Az;
      // An upside-down scan gives kappa π (a half turn), otherwise 0.
      var kappa = backsightScanResult.UpsideDown ? Math.PI : 0;

      // The user-defined orientation is stored on the new setup, while CalculateSetup keeps the
      // old one.
      return new Setup(
        oldSetup.Id,
        DateTime.Now,
        oldSetup.ProjectId,
        oldSetup.InstrumentSerialNr,
        oldSetup.InstrumentType,
        oldSetup.InstrumentFirmware,
        oldSetup.Name,
        SetupMethod.SetAzimuth,
        oldSetup.StationPoint,
        azimuth,
        oldSetup.Omega,
        kappa,
        oldSetup.HeightOverPoint,
        userDefinedOrientation,
        oldSetup.CheckBackSightIndex,
        oldSetup.ThresholdPosition,
        oldSetup.ThresholdHeight,
        oldSetup.ThresholdOrientation,
        oldSetup.LastGpsPosition,
        0,
        Guid.Empty
        );
    }

    #endregion

    #region [ CalculateCheckBacksight ]

    /// <remarks>External code may rely on this type not changing its internal implementation and logic.</remarks>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Setup CalculateCheckBacksight(Setup oldSetup, TargetScanResult backsightScanResult, Coordinate backsightCoordinates)
    {
      // A single backsight is wrapped in an array so it goes through the same averaging path as
      // several backsights.
      var knownBacksightInputs = new[]
      {
        new KnownBacksightInput(backsightScanResult, backsightCoordinates)
      };

      return CalculateSetup(oldSetup, SetupMethod.CheckBacksight, knownBacksightInputs);
    }

    #endregion

    #region [ CalculateKnownBacksight ]

    /// <remarks>External code may rely on this type not changing its internal implementation and logic.</remarks>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Setup CalculateKnownBacksight(Setup setup, IEnumerable<KnownBacksightInput> knownBacksightInputs)
    {
      return CalculateSetup(setup, SetupMethod.KnownBacksight, knownBacksightInputs);
    }

    #endregion

    #region [ CalculateSetup ]

    /// <remarks>External code may rely on this type not changing its internal implementation and logic.</remarks>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Setup CalculateSetup(Setup oldSetup, SetupMethod method, IEnumerable<KnownBacksightInput> inputs)
    {
      // Only the two backsight methods are accepted, since the method value is written into the
      // returned setup.
      if ((method != SetupMethod.KnownBacksight) && (method != SetupMethod.CheckBacksight))
      {
        throw new ArgumentException("method");
      }

      // An array input is reused and any other sequence is materialised once, so the inputs are
      // enumerated a single time; an empty input then fails at the [0] index below.
      var knownBacksightInputs = inputs as KnownBacksightInput[] ?? inputs.ToArray();
      // The first input alone decides kappa and the direction sign for every backsight.
      var kappa = knownBacksightInputs[0].ScanResult.UpsideDown ? Math.PI : 0;
      var sign = knownBacksightInputs[0].ScanResult.UpsideDown ? -1.0 : 1.0;

      var azimuthList = new List<double>();

      foreach (var knownBacksightInput in knownBacksightInputs)
      {
        var backSightScanResult = knownBacksightInput.ScanResult;
        var backSightCoordinate = knownBacksightInput.Coordinate;
        
        // The station-to-backsight vector uses the station point's current coordinate.
        var vBack = backSightCoordinate - oldSetup.StationPoint.CurrentCoordinate;

        // A horizontal distance under 0.001 leaves the direction to the backsight undefined.
        if (Math.Abs(vBack.HorizontalDistance) < .001)
        {
          throw new ArgumentException("BackSight Coordinate has the same x/y values like station point");
        }

        var azimuthToBackSightPoint = sign * vBack.Direction.Az;

        // Per-target orientation is the known grid direction minus the measured direction.
        var azimuth = azimuthToBackSightPoint - backSightScanResult.MeasuredCenter.Direction.Az;
        azimuthList.Add(AngleHelper.ConvertToSignedRadian(azimuth));
      }

      // The azimuth is averaged as wrapped offsets from the first value, so values near the wrap
      // point are not cancelled. If ConvertToSignedRadian maps into (−π, π], then 3.1 and −3.1
      // give offsets 0 and 0.083, a mean offset of 0.042, and an azimuth of about π; a plain mean
      // would give 0.
      return new Setup(
        oldSetup.Id,
        DateTime.Now,
        oldSetup.ProjectId,
        oldSetup.InstrumentSerialNr,
        oldSetup.InstrumentType,
        oldSetup.InstrumentFirmware,
        oldSetup.Name,
        method,
        oldSetup.StationPoint,
        AngleHelper.ConvertToSignedRadian(azimuthList[0] + azimuthList.Average(a => AngleHelper.ConvertToSignedRadian(a - azimuthList[0]))),
        oldSetup.Omega,
        kappa,
        oldSetup.HeightOverPoint,
        oldSetup.UserDefinedOrientation,
        oldSetup.CheckBackSightIndex,
        oldSetup.ThresholdPosition,
        oldSetup.ThresholdHeight,
        oldSetup.ThresholdOrientation,
        oldSetup.LastGpsPosition,
        0,
        Guid.Empty
        );
    }

    #endregion

    #region [ CalculateResection ]

    /// <remarks>External code may rely on this type not changing its internal implementation and logic.</remarks>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Setup CalculateResection(Setup oldSetup, TargetScanResult[] backsightScanResults, Coordinate[] backsightCoordinates, bool[] useForCalculation, bool use6ParameterMethod)
    {
      return null;
    }

    #endregion
  }
}
