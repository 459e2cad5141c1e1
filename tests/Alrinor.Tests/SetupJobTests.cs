using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher;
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
    public class SetupJobTests : IDisposable
    {
        private readonly SimulatedScannerFixture _scanner;
        private ISimulatorControl _simulator;
        private bool _blend;
        private readonly Setup _setup;
        private int _pushed;

        public SetupJobTests(SimulatedScannerFixture scanner)
        {
            _scanner = scanner;
            _scanner.ScanControl.InitProject("SetupJobTests", "test");
            _setup = _scanner.ScanControl.GetCurrentSetup();
        }

        /// <summary>
        /// A scan where only the 10 m background stands ends without a centre; on a pushed target, a guess 3 cm beside
        /// its centre and 2 cm below it still finds the centre.
        /// </summary>
        [Fact]
        public void ATargetScanFitsTheCentreWhereTheTargetWasPushed()
        {
            TargetScan bare = NewTargetScan("T0", new SensorDirection(0.9, -0.05), 6);
            Run(bare);
            TargetScanResult missing = _scanner.ScanControl.GetResult<TargetScanResult>(bare);
            Assert.Equal(TargetScanResultState.MeasuredCenterMissing, missing.TargetScanResultState);

            var direction = new SensorDirection(0.2, 0.05);
            SensorVector pushed = PushTarget(direction, 5);

            TargetScan scan = NewTargetScan("T1", new SensorDirection(0.206, 0.046), 5);
            Run(scan);
            TargetScanResult result = _scanner.ScanControl.GetResult<TargetScanResult>(scan);

            Assert.Equal(ResultState.Success, result.State);
            Assert.Equal(pushed.X, result.MeasuredCenterFaceI.X, 0.005);
            Assert.Equal(pushed.Y, result.MeasuredCenterFaceI.Y, 0.005);
            Assert.Equal(pushed.Z, result.MeasuredCenterFaceI.Z, 0.005);
            var stored = (TargetScanResult)ScanStoreFactory.Create(_scanner.DataPath).GetResults(result.ProjectId, result.SetupId).Single(r => r.Id == result.Id);
            Assert.Equal(result.MeasuredCenterFaceI.X, stored.MeasuredCenterFaceI.X, 6);
        }

        /// <summary>
        /// Known backsight: on a station of known coordinates, a target scanned on a point of known coordinates orients
        /// the setup, so that the target's centre lies on that point; the setup is stored.
        /// </summary>
        [Fact]
        public void AKnownBacksightOrientsTheSetupOnTheKnownPoint()
        {
            var direction = new SensorDirection(0.2, 0.05);
            PushTarget(direction, 5);
            Setup setup = NewSetup(SetupMethod.KnownBacksight, 0);
            Coordinate known = KnownPoint(setup, 0.7, 0.05, 5);

            TargetScan scan = NewTargetScan("B1", direction, 5);
            CalculateSetupResult result = RunSetup(SetupMethod.KnownBacksight, scan, known);

            Assert.Equal(ResultState.Success, result.State);
            Assert.Equal(0.5, result.Setup.Orientation, 0.001);
            Coordinate center = result.Backsights.Single().Scan.Center;
            Assert.Equal(known.Easting, center.Easting, 0.005);
            Assert.Equal(known.Northing, center.Northing, 0.005);
            AssertStored(result);
        }

        /// <summary>Check backsight: a target on a known point, scanned from an oriented station, shows no orientation difference; the setup is stored.</summary>
        [Fact]
        public void ACheckBacksightOnAKnownPointShowsNoOrientationDifference()
        {
            var direction = new SensorDirection(-0.3, 0.02);
            PushTarget(direction, 6);
            Setup setup = NewSetup(SetupMethod.CheckBacksight, 1.2);
            Coordinate known = KnownPoint(setup, 0.9, 0.02, 6);

            TargetScan scan = NewTargetScan("B2", direction, 6);
            CalculateSetupResult result = RunSetup(SetupMethod.CheckBacksight, scan, known);

            Assert.Equal(ResultState.Success, result.State);
            Assert.Equal(0.0, result.Backsights.Single().OrientationDifference, 0.001);
            Assert.Equal(1.2, result.Setup.Orientation, 0.001);
            AssertStored(result);
        }

        /// <summary>Check backsight where no target stands: no setup is calculated, so the check ends in error and its backsight is not used.</summary>
        [Fact]
        public void ACheckBacksightWithoutItsTargetEndsInError()
        {
            Setup setup = NewSetup(SetupMethod.CheckBacksight, 1.2);
            CalculateSetupResult result = RunSetup(SetupMethod.CheckBacksight, NewTargetScan("B3", new SensorDirection(0.9, -0.05), 6), KnownPoint(setup, 2.1, -0.05, 6));

            Assert.Null(result.Setup);
            Assert.Equal(ResultState.Error, result.State);
            Assert.False(result.Backsights.Single().UsedForCalculation);
        }

        /// <summary>Set azimuth is a licensed setup method: with the feature off the scan control refuses it and the setup stays as it was.</summary>
        [Fact]
        public void SetAzimuthIsRefusedWithoutItsFeature()
        {
            var direction = new SensorDirection(0.2, 0.05);
            PushTarget(direction, 5);
            Setup setup = NewSetup(SetupMethod.SetAzimuth, 0);
            Assert.False(_scanner.ScanControl.GetFeatures().SetAzimuthSetMethodSupported);

            CalculateSetupResult result = RunSetup(SetupMethod.SetAzimuth, NewTargetScan("A1", direction, 5), null, 0.8);

            Assert.Equal(ResultState.Error, result.State);
            Assert.Equal(0.0, _scanner.ScanControl.GetCurrentSetup().Orientation, 9);
        }

        /// <summary>Resection is a licensed setup method: with the feature off the scan control refuses it after the target scans.</summary>
        [Fact]
        public void AResectionOnPushedTargetsIsRefusedWithoutItsFeature()
        {
            var first = new SensorDirection(0.2, 0.05);
            var second = new SensorDirection(-0.4, 0.0);
            PushTarget(first, 5);
            PushTarget(second, 7);
            Setup setup = NewSetup(SetupMethod.Resection, 0);
            Assert.False(_scanner.ScanControl.GetFeatures().ResectionSetupMethodSupported);

            TargetScan scan1 = NewTargetScan("R1", first, 5), scan2 = NewTargetScan("R2", second, 7);
            var calculate = new CalculateSetup(SetupMethod.Resection, new[]
            {
                Definition(scan1, KnownPoint(setup, 0.2, 0.05, 5)), Definition(scan2, KnownPoint(setup, -0.4, 0.0, 7))
            });
            Run(scan1, scan2, calculate);

            Assert.Equal(ResultState.Success, _scanner.ScanControl.GetResult<TargetScanResult>(scan2).State);
            CalculateSetupResult result = _scanner.ScanControl.GetResult<CalculateSetupResult>(calculate);
            Assert.Equal(ResultState.Error, result.State);
            Assert.Equal(SetupMethod.Resection, _scanner.ScanControl.GetCurrentSetup().Method);
        }

        /// <summary>
        /// Auto setup: targets scanned under temporary names find their control points in a control project (matched
        /// as 024's AutoResectionVM does, through 002's TargetSearcher on the store); the resection on them is then
        /// refused, as the feature is off.
        /// </summary>
        [Fact]
        public void AutoSetupMatchesScannedTargetsToControlPointsAndIsRefusedAtTheResection()
        {
            var directions = new[] { new SensorDirection(0.2, 0.05), new SensorDirection(-0.5, 0.0), new SensorDirection(1.1, -0.04) };
            double[] ranges = { 5, 7, 6 };
            Setup setup = NewSetup(SetupMethod.Resection, 0);
            TargetScan[] scans = directions.Select((d, i) =>
            {
                PushTarget(d, ranges[i]);
                return NewTargetScan("Resection_" + i, d, ranges[i]);
            }).ToArray();
            Run(scans);
            TargetScanResult[] results = scans.Select(scan => _scanner.ScanControl.GetResult<TargetScanResult>(scan)).ToArray();

            // the control project: the three targets as seen from station (100, 200, 10) turned by 0.5 rad, and two points elsewhere
            IScanStore store = ScanStoreFactory.Create("localhost");
            Guid control = store.InitProject("SetupJobTests control", "test", null, _scanner.ScanControl.GetSystemInfo(), null).ProjectId;
            var points = directions.Select((d, i) => new Point("C" + i, control, KnownPoint(setup, d.Az + 0.5, d.El, ranges[i])))
                .Concat(new[] { new Point("C3", control, CoordinateType.RawData, 120, 230, 11), new Point("C4", control, CoordinateType.RawData, 90, 170, 9) }).ToArray();
            store.Update(points);
            var toFind = results.Select(r => (IPointToFind)new PointToFind
            {
                CoordsVector = new Vector3D(r.MeasuredCenter.X, r.MeasuredCenter.Y, r.MeasuredCenter.Z - r.Target.TotalHeight),
                ControlProjectId = control,
                TmpName = r.Target.Id,
                ResultId = r.Id
            }).ToList();
            ITargetSearchResult found = new TargetSearcher(store, true).FindCorrespondingTargets(toFind);

            Assert.Equal(3, found.Matches.Count);
            Assert.All(found.Matches, m => Assert.Equal("C" + m.TemporaryPoint.TmpName.Substring("Resection_".Length), m.ControlPoints.First().Point.Name));
            var calculate = new CalculateSetup(SetupMethod.Resection, found.Matches.Select(m => new BacksightDefinition
            {
                BacksightPoint = m.ControlPoints.First().Point,
                OrgCoordinate = m.ControlPoints.First().Point.CurrentCoordinate,
                TargetScanActivityId = results.Single(r => r.Id == m.TemporaryPoint.ResultId).ActivityId,
                UseForCalculation = true
            })) { PreTargetScan = results };
            Run(calculate);
            CalculateSetupResult result = _scanner.ScanControl.GetResult<CalculateSetupResult>(calculate);
            Assert.Equal(ResultState.Error, result.State);
            Assert.Equal(0.0, _scanner.ScanControl.GetCurrentSetup().Orientation, 9);
        }

        /// <summary>
        /// Check and adjust, station one: targets near the horizon and high up, each scanned in both faces with the raw
        /// tilt (the scans stored), then the calculation on them, as 024's C&amp;A view runs them. The C&amp;A licence is
        /// off; the view lets the check of the tilt compensator through by the scanner's feature table.
        /// </summary>
        [Fact]
        public void CheckAndAdjustScansTargetsInBothFacesAndCalculatesOnThem()
        {
            Assert.False(_scanner.ScanControl.GetFeatures().IsCheckAndAdjustSupported);
            var directions = new[] { new SensorDirection(0.3, 0.01), new SensorDirection(2.1, -0.02), new SensorDirection(1.2, 0.45), new SensorDirection(3.3, 0.5) };
            var results = new List<CaATargetScanResult>();
            foreach (var direction in directions)
            {
                // one target on the scene at a time, scanned in a group of its own
                PushTarget(direction, 6);
                Setup setup = _scanner.ScanControl.GetCurrentSetup();
                var target = new Target("CaA" + results.Count, TargetType.BlackWhite.Name, TargetType.BlackWhite.FitType, TargetType.BlackWhite.Diameter);
                var scan = new CaATargetScan(target, Vector.FromDirDist(setup.Transform(direction), 6));
                Run(scan);
                results.Add(_scanner.ScanControl.GetResult<CaATargetScanResult>(scan));
                _simulator.PopOneSimPointCloud();
                _pushed--;
            }

            Assert.All(results, r => Assert.NotNull(r.RawTiltAtTargetCenterFaceI));
            Assert.All(results, r => Assert.NotNull(r.TwoFaceDeviationInAzimuth));
            Result[] stored = ScanStoreFactory.Create(_scanner.DataPath).GetResults(results[0].ProjectId, results[0].SetupId);
            Assert.All(results, r => Assert.Contains(stored, s => s.Id == r.Id));

            var calculation = new CaACalculation { Targets = new List<IList<CaATargetScanResult>> { results } };
            Run(calculation);
            CaACalculationResult calculated = _scanner.ScanControl.GetResult<CaACalculationResult>(calculation);

            Assert.Equal(ResultState.Success, calculated.State);
            Assert.NotEmpty(calculated.CalculatedAngularParameters);
            Assert.False(calculated.SignificantParameterChangeDetected);
        }

        /// <summary>The tilt calibration of check and adjust gives the tilt sensor's fine indices.</summary>
        [Fact]
        public void TiltCalibrationGivesTheTiltSensorsFineIndices()
        {
            var calibration = new CaATiltCalibration();
            Run(calibration);
            CaATiltCalibrationResult result = _scanner.ScanControl.GetResult<CaATiltCalibrationResult>(calibration);

            Assert.Equal(ResultState.Success, result.State);
            Assert.Equal(2, result.CalibratedTiltParameters.Count);
            Assert.True(result.CalibratedTiltParameters.ContainsKey(CaAKinematicParameter.ParameterType.TiltLongitudinalIndex));
            Assert.True(result.CalibratedTiltParameters.ContainsKey(CaAKinematicParameter.ParameterType.TiltTransversalIndex));
        }

        /// <summary>Pushes a black-and-white 6-inch target on a level scanner, popped after the test (from the second on, the scene blends the clouds, so that every target is seen), facing the scanner where the laser looks at in face I; returns its centre in the sensor frame.</summary>
        private SensorVector PushTarget(SensorDirection direction, double range)
        {
            IPointKinModule kin = _scanner.Simulator.SystemModuleContainer.Resolve<IPointKinModule>();
            OriVector center = OriVector.FromDirectionAndRange(kin.LaserAndTiltBackward(direction, Face.Face1), Distance.FromMeters(range));
            // made when first needed: under Mono a proxy on port 10000 that is open and has sent nothing holds up the next one's opening
            if (_simulator == null)
            {
                _simulator = SimulatorControlFactory.CreateTcp("localhost");
                _blend = _simulator.BlendSimPointClouds;
            }
            else
            {
                _simulator.BlendSimPointClouds = true;
            }
            Assert.True(_simulator.PushBlackAndWhite6InchTarget(center, null, new Tilt(Tilt.Statuses.Valid, 0, 0.0, 0.0, 0.0)));
            _pushed++;
            return kin.LaserAndTiltForward(center).Item1;
        }

        /// <summary>A scan of a B&amp;W 6-inch target in face I, its centre guessed in the given sensor direction and range.</summary>
        private TargetScan NewTargetScan(string name, SensorDirection direction, double range)
        {
            Setup setup = _scanner.ScanControl.GetCurrentSetup();
            var target = new Target(name, TargetType.BlackWhite.Name, TargetType.BlackWhite.FitType, TargetType.BlackWhite.Diameter);
            return new TargetScan(target, Face.Face1, Vector.FromDirDist(setup.Transform(direction), range));
        }

        /// <summary>A new setup of the test project on station S (E 100, N 200, H 10, no instrument height), made the current one, as 024's setup views do.</summary>
        private Setup NewSetup(SetupMethod method, double orientation)
        {
            IScanStore store = ScanStoreFactory.Create("localhost");
            Project project = store.GetProject(_scanner.ScanControl.GetCurrentSetup().ProjectId);
            var station = new Point("S", project.Id, CoordinateType.RawData, 100, 200, 10);
            SystemInfo info = _scanner.ScanControl.GetSystemInfo();
            Setup setup = project.AddSetup(method, station, info.SerialNr, info.InstrumentType, info.FirmwareNr, null, 0, orientation, 0, 0);
            _scanner.ScanControl.SetCurrentSetup(setup);
            return setup;
        }

        /// <summary>The point at the given project direction (azimuth from north, elevation) and slope distance from the setup's station.</summary>
        private static Coordinate KnownPoint(Setup setup, double az, double el, double range)
        {
            Coordinate station = setup.StationPoint.CurrentCoordinate;
            return Coordinate.FromEastingNorthingHeight(CoordinateType.RawData, station.Easting + range * Math.Cos(el) * Math.Sin(az),
                station.Northing + range * Math.Cos(el) * Math.Cos(az), station.Height + range * Math.Sin(el), null, "P", string.Empty);
        }

        private static BacksightDefinition Definition(TargetScan scan, Coordinate known)
        {
            return new BacksightDefinition { OrgCoordinate = known, TargetScanActivityId = scan.Id, UseForCalculation = true };
        }

        /// <summary>Runs the target scan and the setup calculation on it as one group; returns the setup result.</summary>
        private CalculateSetupResult RunSetup(SetupMethod method, TargetScan scan, Coordinate known, double userOrientation = 0)
        {
            var calculate = new CalculateSetup(method, new[] { Definition(scan, known) }, userOrientation);
            Run(scan, calculate);
            return _scanner.ScanControl.GetResult<CalculateSetupResult>(calculate);
        }

        /// <summary>Saves the setup with its backsights as 024's setup views do, and reads it back from the store.</summary>
        private void AssertStored(CalculateSetupResult result)
        {
            IScanStore store = ScanStoreFactory.Create("localhost");
            store.SaveSetup(result, result.Backsights.Select(b => Tuple.Create(b.Scan, new Point(b.Target.Id, result.ProjectId, b.Scan.Center))).ToArray());
            Setup stored = store.GetSetup(result.ProjectId, result.Setup.Id);
            Assert.Equal(result.Setup.Method, stored.Method);
            Assert.Equal(result.Setup.Orientation, stored.Orientation, 9);
        }

        private void Run(params Activity[] activities)
        {
            var group = new ActivityGroup("setup job", activities);
            Assert.True(_scanner.ScanControl.Run(group, new ScanStoreConnection("localhost")));
            SimulatedScannerFixture.WaitUntil(() => !SimulatedScannerFixture.State().CheckFlag(ScanControlState.ExecutingActivityGroup), 60);
        }

        public void Dispose()
        {
            for (; _pushed > 0; _pushed--)
            {
                _simulator.PopOneSimPointCloud();
            }
            if (_simulator != null)
            {
                _simulator.BlendSimPointClouds = _blend;
            }
            _scanner.ScanControl.SetCurrentSetup(_setup);
        }
    }
}
