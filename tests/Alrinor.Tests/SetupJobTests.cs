using System;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.P20.Simulation;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>
    /// The target scan, station setup and check and adjust jobs of the scan control, driven as a client drives them
    /// (activity groups through <see cref="IScanControl"/>) on the simulated scanner, with targets pushed into its scene.
    /// </summary>
    [Collection("Simulated scanner")]
    public class SetupJobTests
    {
        private readonly SimulatedScannerFixture _scanner;

        public SetupJobTests(SimulatedScannerFixture scanner)
        {
            _scanner = scanner;
            _scanner.ScanControl.InitProject("SetupJobTests", "test");
        }

        [Fact]
        public void ATargetScanFitsTheCentreWhereTheTargetWasPushed()
        {
            var direction = new SensorDirection(0.2, 0.05);
            ISimulatorControl simulator = SimulatorControlFactory.CreateTcp("localhost");
            SensorVector pushed = PushTarget(simulator, direction, 5);
            try
            {
                TargetScanResult result = ScanTargets(new Target("T1", TargetType.BlackWhite.Name, TargetFitType.HDS6100, TargetType.BlackWhite.Diameter), Face.Face1, direction, 5).Single();

                Assert.Equal(ResultState.Success, result.State);
                Assert.NotNull(result.MeasuredCenterFaceI);
                Assert.Equal(pushed.X, result.MeasuredCenterFaceI.X, 0.005);
                Assert.Equal(pushed.Y, result.MeasuredCenterFaceI.Y, 0.005);
                Assert.Equal(pushed.Z, result.MeasuredCenterFaceI.Z, 0.005);
                Result stored = ScanStoreFactory.Create(_scanner.DataPath).GetResults(result.ProjectId, result.SetupId).Single(r => r.Id == result.Id);
                Assert.Equal(result.MeasuredCenterFaceI.X, ((TargetScanResult)stored).MeasuredCenterFaceI.X, 6);
            }
            finally
            {
                simulator.PopOneSimPointCloud();
            }
        }

        /// <summary>Pushes a black-and-white 6-inch target facing the scanner where the laser looks at in face I; returns its centre in the sensor frame.</summary>
        private SensorVector PushTarget(ISimulatorControl simulator, SensorDirection direction, double range)
        {
            IPointKinModule kin = _scanner.Simulator.SystemModuleContainer.Resolve<IPointKinModule>();
            OriVector center = OriVector.FromDirectionAndRange(kin.LaserAndTiltBackward(direction, Face.Face1), Distance.FromMeters(range));
            Assert.True(simulator.PushBlackAndWhite6InchTarget(center));
            return kin.LaserAndTiltForward(center).Item1;
        }

        /// <summary>Runs one target scan a direction, the guess at the given range, and returns their results.</summary>
        private TargetScanResult[] ScanTargets(Target target, Face face, SensorDirection direction, double range)
        {
            Setup setup = _scanner.ScanControl.GetCurrentSetup();
            var scan = new TargetScan(target, face, Vector.FromDirDist(setup.Transform(direction), range));
            var group = new ActivityGroup("targets", scan);
            Assert.True(_scanner.ScanControl.Run(group, new ScanStoreConnection("localhost")));
            SimulatedScannerFixture.WaitUntil(() => !SimulatedScannerFixture.State().CheckFlag(ScanControlState.ExecutingActivityGroup), 60);
            return new[] { _scanner.ScanControl.GetResult<TargetScanResult>(scan) };
        }
    }
}
