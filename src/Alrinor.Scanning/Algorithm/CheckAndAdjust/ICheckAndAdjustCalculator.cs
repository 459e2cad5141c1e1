/*
 * Declares a calculator that collects target observations for each station and face, then derives
 * kinematic parameters with quality data. Targets come in through AddTarget. The fast calculations
 * report success as a bool, and CalculateCaA reports quality failure, parameter change, sigma0,
 * station setup, residuals and recalculated target centers through out parameters.
 */
using System;
using System.Collections.Generic;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Mathematics;

using CaAKinematicParameterType = Alrinor.Scanning.Data.CaAKinematicParameter.ParameterType;

namespace Alrinor.Scanning.Algorithm.CheckAndAdjust
{
    public interface ICheckAndAdjustCalculator
    {
        string LogFile { get; set; }

        void AddTarget(int stationIndex, string targetName, Face face, SensorVector kinCorrectedCenter, Tilt rawTilt, double temperature);
        bool CalculateFastMuAndDeltaEl();
        bool CalculateFastLambda1();
        List<CaAKinematicParameterWithQuality> CalculateCaA(out bool checkEvaluationQualityFailed, out bool significantParameterChangeDetected, out double sigma0, out double[] stationSetup, out double[] res, out List<CaARecalcTargetCenter> recalculatedTargetCenters);
        /// <summary>
        /// Returns the parameter list, a double and two double arrays in one tuple, while the
        /// caller names the parameter types to hold fixed.
        /// </summary>
        Tuple<List<CaAKinematicParameterWithQuality>, double, double[], double[]> LeastSquareAdjustment(List<CaAKinematicParameterType> frozenParameters);
        void SetSecondStationSetup(Coordinate stationPoint, double orientation);
        void Reset();
        bool IntermediateCheckSucceeded { get; set; }
        bool OverallCheckSucceeded { get; set; }
    }
}
