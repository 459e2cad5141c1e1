/*
 * Checks that the check-and-adjust calculation recovers planted user kinematic parameters from
 * two-face target observations at two stations. A truth module holding the planted user values
 * turns each target into raw readings. A module with default parameters turns those readings back
 * into vectors, so the calculator sees what an uncorrected instrument would report. AddTwoFaces
 * feeds both faces of a target for one station. The test then gives the calculator the second
 * station's offset and turn and sets both check flags. Finally it calls CalculateCaA and compares
 * each returned parameter with the planted one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Algorithm.CheckAndAdjust;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.P20.Kinematic;
using Xunit;

namespace Alrinor.Tests
{
    public class CheckAndAdjustTests
    {
        /// <summary>
        /// One arc second in radians, π / 648000 ≈ 4.848e-6. The planted values and the assertions
        /// are written in arc seconds through it, so 10 * ArcSec ≈ 4.848e-5 rad.
        /// </summary>
        private const double ArcSec = Math.PI / 180 / 3600;

        /// <summary>
        /// A valid tilt with zero length and cross components. It is used for the truth module's
        /// CorrectTilt and is passed with every target given to the calculator.
        /// </summary>
        private static readonly Tilt Level = new Tilt(Tilt.Statuses.Valid, 0, 0.0, 0.0, 0.0);

        // The target seen through a scanner whose user parameters are "truth", then kin-corrected by the system module as the scan control does.
        private static void AddTwoFaces(CheckAndAdjustCalculator calculator, IPointKinModule truth, IPointKinModule system, int station, string name, SensorVector target)
        {
            // Each target is added once per face, so every station contributes a Face1 and a Face2
            // observation of the same point.
            foreach (var face in new[] { Face.Face1, Face.Face2 })
            {
                // The truth module is reset on every pass, so both faces use 20 °C and the level
                // tilt, matching the 20.0 handed to AddTarget.
                truth.ChangeTemperature(Temperature.FromCelsius(20));
                truth.ChangeTilt(truth.CorrectTilt(Angle.FromRadian(0), Angle.FromRadian(0), Level));
                // The target runs backwards through tilt, laser kinematics and orientation for
                // this face. Item1 to Item3 of raw are horizontal angle, vertical angle and
                // distance, fed to OriForward below as radians and meters.
                var raw = truth.OriBackward(truth.KinLaserBackward(truth.TiltBackward(target), face), face);
                system.ChangeTemperature(Temperature.FromCelsius(20));
                // The system side is given Tilt.OutOfRange rather than the level tilt used on the
                // truth side, while the tilt handed to the calculator is Level.
                system.ChangeTilt(Tilt.OutOfRange);
                var ori = system.OriForward(Angle.FromRadian(raw.Item1), Angle.FromRadian(raw.Item2), Distance.FromMeters(raw.Item3));
                // Only the vector part (Item1) of KinLaserForward's result goes on through
                // TiltForward to the calculator.
                calculator.AddTarget(station, name, face, system.TiltForward(system.KinLaserForward(ori).Item1), Level, 20.0);
            }
        }

        [Fact]
        public void TwoStationCheckRecoversTheUserParameters()
        {
            var system = new P20KinModule();
            var truth = new P20KinModule();
            // CorrectionParameters is read, changed and assigned back whole. Only the five user
            // values are set; the other parameters keep their defaults.
            var parameters = truth.CorrectionParameters;
            parameters.lam1UserAtBaseTemperature = 10 * ArcSec;
            parameters.lam2UserAtBaseTemperature = 5 * ArcSec;
            parameters.muUserAtBaseTemperature = 8 * ArcSec;
            parameters.epsUserAtBaseTemperature = -6 * ArcSec;
            parameters.delElUserAtBaseTemperature = 12 * ArcSec;
            truth.CorrectionParameters = parameters;

            // targets near the horizon and above 15 degrees, seen from station 1 and from station 2 (moved by e, n, h and turned by o)
            var targets = new Dictionary<string, SensorVector>
            {
                { "H1", SensorVector.FromAzElDist(0.3, 0.01, 25) }, { "H2", SensorVector.FromAzElDist(2.1, -0.02, 30) },
                { "H3", SensorVector.FromAzElDist(4.0, 0.03, 20) }, { "U1", SensorVector.FromAzElDist(1.2, 0.6, 15) },
                { "U2", SensorVector.FromAzElDist(3.3, 0.8, 12) }, { "U3", SensorVector.FromAzElDist(5.2, 0.5, 18) },
            };
            // Station 2 stands at e, n, h from station 1 and is turned by o radians. The same four
            // values go to SetSecondStationSetup below.
            double e = 3.0, n = -2.0, h = 0.1, o = 0.7;
            var calculator = new CheckAndAdjustCalculator(system);
            foreach (var target in targets)
            {
                AddTwoFaces(calculator, truth, system, 1, target.Key, target.Value);
                // Station 2 coordinates come from shifting by the offset and then rotating by o.
                // For H1 (X ≈ 7.387, Y ≈ 23.882) that gives x ≈ 4.387 and y ≈ 25.882. With cos 0.7
                // ≈ 0.7648 and sin 0.7 ≈ 0.6442 the point becomes about (-13.32, 22.62), and Z
                // drops by 0.1.
                double x = target.Value.X - e, y = target.Value.Y - n;
                var seenFrom2 = SensorVector.FromXYZ(Math.Cos(o) * x - Math.Sin(o) * y, Math.Sin(o) * x + Math.Cos(o) * y, target.Value.Z - h);
                AddTwoFaces(calculator, truth, system, 2, target.Key, seenFrom2);
            }
            calculator.SetSecondStationSetup(Coordinate.FromEastingNorthingHeight(CoordinateType.SetupCalculated, e, n, h, null, "S2", null), o);
            calculator.IntermediateCheckSucceeded = true;
            calculator.OverallCheckSucceeded = true;

            bool qualityFailed, significant;
            double sigma0;
            double[] setup, residuals;
            List<CaARecalcTargetCenter> centers;
            // Only the returned parameter list is checked, keyed by parameter type, so a type
            // missing from it makes the lookups below throw. Of the out values, only qualityFailed
            // is asserted.
            var result = calculator.CalculateCaA(out qualityFailed, out significant, out sigma0, out setup, out residuals, out centers)
                .ToDictionary(p => p.Type, p => p.Value);

            Assert.False(qualityFailed);
            // Each recovered value, converted back to arc seconds, must lie within 0.5 arc seconds
            // of the planted one.
            Assert.Equal(10, result[CaAKinematicParameter.ParameterType.Lam1UserAtBaseTemperature] / ArcSec, 0.5);
            Assert.Equal(5, result[CaAKinematicParameter.ParameterType.Lam2UserAtBaseTemperature] / ArcSec, 0.5);
            Assert.Equal(8, result[CaAKinematicParameter.ParameterType.MuUserAtBaseTemperature] / ArcSec, 0.5);
            Assert.Equal(-6, result[CaAKinematicParameter.ParameterType.EpsUserAtBaseTemperature] / ArcSec, 0.5);
            Assert.Equal(12, result[CaAKinematicParameter.ParameterType.DelElUserAtBaseTemperature] / ArcSec, 0.5);
        }
    }
}
