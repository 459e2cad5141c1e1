/*
 * Tests SetupCalculator's station orientation on synthetic target scans: Scan turns a backsight's
 * known coordinates into the sensor-frame centre that the scanner would measure at a given
 * orientation. The tests then check that the set-azimuth, check-backsight and known-backsight
 * calculations recover that orientation, comparing angles modulo a full turn.
 */
using System;
using Alrinor.Scanning;
using Alrinor.Scanning.Algorithm.SetupModule;
using Alrinor.Scanning.Data;
using Xunit;

namespace Alrinor.Tests
{
    public class SetupCalculatorTests
    {
        private static readonly Point Station = new Point("S1", Guid.NewGuid(), CoordinateType.ControlPoint, 100, 200, 50);
        private static readonly Setup OldSetup = new Setup("Setup1", SetupMethod.Standard, Station, "123", "P20", "1.0", 1.5, 0.0, 0.0, 0.0, null);
        private static readonly Coordinate Backsight1 = Coordinate.FromEastingNorthingHeight(CoordinateType.ControlPoint, 130, 240, 52, null, null, null);
        private static readonly Coordinate Backsight2 = Coordinate.FromEastingNorthingHeight(CoordinateType.ControlPoint, 60, 180, 49, null, null, null);

        // The target centre the scanner measures on a backsight when its zero direction points to the given orientation.
        private static TargetScanResult Scan(Coordinate backsight, double orientation)
        {
            // The vector from the station to the backsight gives the true azimuth, elevation and
            // slope distance.
            var v = backsight - Station.CurrentCoordinate;
            var result = new TargetScanResult(Guid.NewGuid(), Guid.Empty, OldSetup.ProjectId, OldSetup.Id, Guid.Empty, DateTime.Now);
            // Subtracting the orientation from the true azimuth turns project azimuth into sensor
            // azimuth, so a correct calculator that adds its orientation gets the true azimuth
            // back; the distance is the vector's length.
            result.MeasuredCenterFaceI = SensorVector.FromAzElDist(v.Direction.Az - orientation, v.Direction.El, Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z));
            return result;
        }

        private static void AssertAngle(double expected, double actual)
        {
            // IEEERemainder wraps the difference into a range of plus or minus pi, so angles one
            // full turn apart compare equal; for example, an expected pi and an actual -pi differ
            // by 2π, which wraps to 0.
            Assert.Equal(0, Math.IEEERemainder(expected - actual, 2 * Math.PI), 9);
        }

        [Fact]
        public void SetAzimuthGivesTheBacksightTheUsersAzimuth()
        {
            var scan = Scan(Backsight1, 0.6);
            var setup = new SetupCalculator().CalculateSetAz(OldSetup, scan, 1.0);

            Assert.Equal(SetupMethod.SetAzimuth, setup.Method);
            Assert.Equal(1.0, setup.UserDefinedOrientation);
            // The calculated orientation plus the measured azimuth must give the user's azimuth of
            // 1.0, modulo a full turn.
            AssertAngle(1.0, setup.Orientation + scan.MeasuredCenter.Direction.Az);
        }

        [Fact]
        public void BacksightsOnControlPointsGiveTheStationOrientation()
        {
            var calculator = new SetupCalculator();
            var check = calculator.CalculateCheckBacksight(OldSetup, Scan(Backsight1, 0.6), Backsight1);
            Assert.Equal(SetupMethod.CheckBacksight, check.Method);
            // The scan was made with an orientation of 0.6, so the check must recover 0.6.
            AssertAngle(0.6, check.Orientation);

            // two backsights whose orientations lie either side of the half turn average to the half turn, not to zero
            var known = calculator.CalculateKnownBacksight(OldSetup, new[]
            {
                new KnownBacksightInput(Scan(Backsight1, Math.PI - 1e-6), Backsight1),
                new KnownBacksightInput(Scan(Backsight2, -Math.PI + 1e-6), Backsight2),
            });
            Assert.Equal(SetupMethod.KnownBacksight, known.Method);
            // Taken as plain numbers, π−1e-6 and −π+1e-6 average to exactly 0, which differs from
            // π by a half turn and would fail this assertion.
            AssertAngle(Math.PI, known.Orientation);
        }
    }
}
