/*
 * Checks that ResectionCalculator.CalculateResection recovers a known station. Measure builds
 * synthetic sensor vectors: each target's offset from Station is turned by a Setup with a chosen
 * orientation and tilts. The tests then compare the returned coordinate and angles with the values
 * that went in. The third argument is false for the four-target free-station case and true for the
 * three-target case with tilts. Inputs that cannot fix a station return null, and mismatched array
 * lengths throw.
 */
using System;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.ScanControl;
using Xunit;

namespace Alrinor.Tests
{
    public class ResectionTests
    {
        /// <summary>
        /// Every target is measured from this point (E 1000, N 2000, H 100), so a correct resection
        /// must return exactly these values.
        /// </summary>
        private static readonly Coordinate Station = Coordinate.FromEastingNorthingHeight(CoordinateType.ControlPoint, 1000, 2000, 100, null, null, null);

        /// <summary>
        /// The targets lie on all sides of the station at slightly different heights; T1, for
        /// example, sits at offset (50, 30, 1).
        /// </summary>
        private static readonly Coordinate[] Targets =
        {
            Coordinate.FromEastingNorthingHeight(CoordinateType.ControlPoint, 1050, 2030, 101, null, "T1", null),
            Coordinate.FromEastingNorthingHeight(CoordinateType.ControlPoint, 980, 2060, 99, null, "T2", null),
            Coordinate.FromEastingNorthingHeight(CoordinateType.ControlPoint, 960, 1970, 102.5, null, "T3", null),
            Coordinate.FromEastingNorthingHeight(CoordinateType.ControlPoint, 1020, 1950, 100.2, null, "T4", null),
        };

        // The target centres a scanner standing on the station measures, turned as the setup says.
        private static SensorVector[] Measure(double orientation, double omega, double phi, Coordinate[] targets)
        {
            var setup = new Setup("S1", SetupMethod.Standard, null, "123", "P20", "1.0", 0.0, orientation, omega, phi, null);
            // Subtracting Station makes each vector the station-to-target offset (T1 gives (50,
            // 30, 1)) before the setup applies its angles.
            return targets.Select(t => setup.Transform(Vector.FromXYZ(t.X - Station.X, t.Y - Station.Y, t.Z - Station.Z))).ToArray();
        }

        private static void AssertAngle(double expected, double actual)
        {
            // IEEERemainder by 2π folds the difference into [-π, π], so an angle off by a whole
            // turn still passes; 0.7 against 0.7 − 2π leaves 0.
            Assert.Equal(0, Math.IEEERemainder(expected - actual, 2 * Math.PI), 9);
        }

        [Fact]
        public void FreeStationFromFourTargetsGivesThePositionHeightAndOrientation()
        {
            var result = ResectionCalculator.CalculateResection(Measure(0.7, 0, 0, Targets), Targets, false, false);

            Assert.Equal(1000, result.Coordinate.Easting, 6);
            Assert.Equal(2000, result.Coordinate.Northing, 6);
            Assert.Equal(100, result.Coordinate.Height, 6);
            AssertAngle(0.7, result.Kappa);
            // With the third argument false, only kappa is solved, and omega and phi must come
            // back as exactly 0.
            Assert.Equal(0, result.Omega);
            Assert.Equal(0, result.Phi);
        }

        [Fact]
        public void HelmertFromThreeTargetsGivesTheStationAndAllThreeAngles()
        {
            var targets = Targets.Take(3).ToArray();
            // Three targets with tilts of 0.01 and -0.02 must give all three angles back to nine
            // decimals.
            var result = ResectionCalculator.CalculateResection(Measure(1.2, 0.01, -0.02, targets), targets, true, false);

            Assert.Equal(1000, result.Coordinate.Easting, 6);
            Assert.Equal(2000, result.Coordinate.Northing, 6);
            Assert.Equal(100, result.Coordinate.Height, 6);
            AssertAngle(1.2, result.Kappa);
            Assert.Equal(0.01, result.Omega, 9);
            Assert.Equal(-0.02, result.Phi, 9);
        }

        [Fact]
        public void TooFewOrUnpairedTargetsGiveNoResection()
        {
            var measured = Measure(0.7, 0, 0, Targets);

            // Two targets with the flag true and one with it false are too few, so the result is
            // null rather than a guess.
            Assert.Null(ResectionCalculator.CalculateResection(measured.Take(2).ToArray(), Targets.Take(2).ToArray(), true, false));
            Assert.Null(ResectionCalculator.CalculateResection(measured.Take(1).ToArray(), Targets.Take(1).ToArray(), false, false));
            // Four measurements against three known targets cannot be paired, which is an argument
            // error rather than a null result.
            Assert.Throws<ArgumentException>(() => ResectionCalculator.CalculateResection(measured, Targets.Take(3).ToArray(), false, false));
        }

        /// <summary>The same target twice, or three targets on one line, leave the station open: no resection, not a made-up one.</summary>
        [Fact]
        public void TargetsThatCannotFixTheStationGiveNoResection()
        {
            var twice = new[] { Targets[0], Targets[0] };
            // T5 (1005, 2000, 101.75) is the midpoint of T1 and T3, so all three lie on one line.
            var inLine = new[] { Targets[0], Coordinate.FromEastingNorthingHeight(CoordinateType.ControlPoint, 1005, 2000, 101.75, null, "T5", null), Targets[2] };

            Assert.Null(ResectionCalculator.CalculateResection(Measure(0.7, 0, 0, twice), twice, false, false));
            Assert.Null(ResectionCalculator.CalculateResection(Measure(0.7, 0, 0, inLine), inLine, true, false));
        }
    }
}
