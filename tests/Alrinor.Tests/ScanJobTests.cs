using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.GeoAssembly;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.P20.Simulation;
using Alrinor.Scanning.ScannerAPI.Control;
using Xunit;
using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;

namespace Alrinor.Tests
{
    /// <summary>
    /// Scan-control jobs run by a client through <see cref="IScanControl"/> on the simulated scanner, their results read
    /// back from the scanner's store as the scanner API and the view models read them.
    /// </summary>
    [Collection("Simulated scanner")]
    public class ScanJobTests
    {
        private readonly SimulatedScannerFixture _scanner;

        public ScanJobTests(SimulatedScannerFixture scanner)
        {
            _scanner = scanner;
            _scanner.ScanControl.InitProject("ScanJobTests", "test");
        }

        private IScanStore Store
        {
            get { return ScanStoreFactory.Create(_scanner.DataPath); }
        }

        private T RunOne<T>(Activity activity, int seconds = 60) where T : Result
        {
            var group = new ActivityGroup(activity.GetType().Name, activity);
            Assert.True(_scanner.ScanControl.Run(group, new ScanStoreConnection("localhost")));
            SimulatedScannerFixture.WaitUntil(() => !SimulatedScannerFixture.State().CheckFlag(ScanControlState.ExecutingActivityGroup), seconds);
            return _scanner.ScanControl.GetResult<T>(activity);
        }

        /// <summary>
        /// The scanner's own scan parameters, set and read back through the scan control, give the range scan (as the
        /// view models build it); it passes validation, its live preview is drawn while it runs, and the store gives a
        /// preview of the stored scan.
        /// </summary>
        [Fact]
        public void ARangeScanFromTheScanParametersHasALiveAndAStoredPreview()
        {
            ScanParameter original = _scanner.ScanControl.GetScanParameters();
            try
            {
                ScanParameter parameters = original.CloneT();
                parameters.ActiveScanSetting = ScanSettingType.Custom;
                parameters.CustomScanSetting.Change(10, 0.02, 0.02, ResolutionType.Res12mm5At10m, QualityType.Normal,
                    ResolutionReferenceDistance.Distance, RangeScanMode.Standard, false);
                parameters.SetCustomFieldOfView(-0.005, 0.005, 0.005, -0.005);
                _scanner.ScanControl.SetScanParameters(parameters);

                RangeScan rangeScan = _scanner.ScanControl.GetScanParameters()
                    .CreateActivities(0, null, false, false, null).OfType<RangeScan>().Single();
                Assert.True(_scanner.ScanControl.ValidateScanParameters(rangeScan).HasFlag(ValidationStatus.Valid));
                RangeScanResult result = RunOne<RangeScanResult>(rangeScan);

                Assert.Equal(ResultState.Success, result.State);
                LivePreview live = _scanner.ScanControl.GetLivePreview();
                Assert.True(live.Data != null && live.Data.Any(b => b != 0));
                Preview stored = Store.GetPreview(new PreviewRequest(result, null, 64, 64));
                Assert.Equal(result.NumAz, stored.Width);
                Assert.True(stored.Data.Any(b => b != 0));
            }
            finally
            {
                _scanner.ScanControl.SetScanParameters(original);
            }
        }

        /// <summary>
        /// A double scan of a window, built as the scanner API builds it and as the scan parameters of a double range scan
        /// setting build it, scans the window once on each face: the result counts the lines of both scans, and the store
        /// gives the lines of both, the second face's looking in face II.
        /// </summary>
        [Fact]
        public void ADoubleScanScansTheWindowOnBothFaces()
        {
            var parameters = new ScanParameter { ActiveScanSetting = ScanSettingType.Custom };
            parameters.CustomScanSetting.Change(10, 0.02, 0.02, ResolutionType.Res12mm5At10m, QualityType.Normal,
                ResolutionReferenceDistance.Distance, RangeScanMode.Standard, false);
            parameters.CustomScanSetting.TaskType = TaskType.DoubleRangeScan;
            parameters.SetCustomFieldOfView(-0.005, 0.005, 0.005, -0.005);

            foreach (RangeScan rangeScan in new[] { new ScannerApi().DoubleScan(new HxWindow(new Direction(0, 0), 0.01, 0.01)),
                parameters.CreateActivities(0, null, false, false, null).OfType<RangeScan>().Single() })
            {
                RangeScanResult result = RunOne<RangeScanResult>(rangeScan);

                Assert.Equal(ResultState.Success, result.State);
                Assert.True(result.DoubleScan);
                Assert.Equal(2 * result.NumAz, result.NumScannedLines);
                var lines = Store.GetLines(result, null, null, false, false).ToList();
                Assert.Equal(result.NumScannedLines, lines.Count);
                Assert.Equal(result.NumAz, lines.Count(line => AngleFunctions.SeparateFaceFromDirection(line.Az[0], line.El[0]).Item3 == 2));
            }
        }

        /// <summary>Builds range scans as 015's <see cref="ScannerControl"/> builds them for its StartScan.</summary>
        private class ScannerApi : ScannerControl
        {
            public RangeScan DoubleScan(HxWindow window)
            {
                return CreateRangeScanActivity(RangeScanMode.Standard, 10, 0.02, 0.02, QualityType.Normal, true, window);
            }
        }

        /// <summary>
        /// A window smaller than two points fails validation, and run anyway it ends in error without a line scanned (a
        /// window in the setup's frame: the scan widens a plain window by a margin of points).
        /// </summary>
        [Fact]
        public void ScanParametersThatFailValidationAreRefusedBeforeTheScanStarts()
        {
            var rangeScan = new RangeScan(new HxWindow(new Direction(0, 0), 0.001, 0.001), FieldOfViewType.IntersectedWithSetup, default(ResolutionType),
                RangeScanMode.Standard, 10, 0.02, 0.02);

            Assert.False(_scanner.ScanControl.ValidateScanParameters(rangeScan).HasFlag(ValidationStatus.Valid));
            RangeScanResult result = RunOne<RangeScanResult>(rangeScan);

            Assert.Equal(ResultState.Error, result.State);
            Assert.Equal(0, result.NumScannedLines);
        }

        /// <summary>
        /// An image scan with the simulated internal camera stores its pictures, each a JPEG of the asked width (4:3).
        /// </summary>
        [Fact]
        public void AnImageScanStoresThePicturesOfTheInternalCamera()
        {
            Assert.True(_scanner.ScanControl.GetFeatures().IsCameraSupported);
            ISimulatorControl simulator = SimulatorControlFactory.CreateTcp("localhost");
            simulator.RealImage = true;
            try
            {
                var imageScan = new ImageScan(new HxWindow(new Direction(0, 0), 0.01, 0.01), FieldOfViewType.Window, 320, 320, true, true,
                    TimeSpan.Zero, ImageWhiteBalance.Sunny);
                ImageScanResult result = RunOne<ImageScanResult>(imageScan);

                Assert.Equal(ResultState.Success, result.State);
                var stored = Store.GetResults(result.ProjectId, result.SetupId).OfType<ImageScanResult>().Single(r => r.Id == result.Id);
                Assert.NotEmpty(stored.Pictures);
                foreach (Picture picture in stored.Pictures)
                {
                    using (Stream stream = Store.GetBlobSliceStream(result.ProjectId, picture.Blob.BlobSliceId))
                    using (var image = new Bitmap(stream))
                    {
                        Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
                        Assert.Equal(320, image.Width);
                        Assert.Equal(240, image.Height);
                    }
                }
            }
            finally
            {
                simulator.RealImage = false;
            }
        }

        /// <summary>006's GeoScannerData gives every pixel of a stored picture, its last column and row too.</summary>
        [Fact]
        public void GeoScannerDataGivesEveryPixelOfAStoredPicture()
        {
            ISimulatorControl simulator = SimulatorControlFactory.CreateTcp("localhost");
            simulator.RealImage = true;
            try
            {
                ImageScanResult result = RunOne<ImageScanResult>(new ImageScan(new HxWindow(new Direction(0, 0), 0.01, 0.01),
                    FieldOfViewType.Window, 320, 320, true, true, TimeSpan.Zero, ImageWhiteBalance.Sunny));
                var stored = Store.GetResults(result.ProjectId, result.SetupId).OfType<ImageScanResult>().Single(r => r.Id == result.Id);
                var data = new GeoScannerData();
                data.SetScanStore(_scanner.DataPath);
                data.GetImageBitmapArray(stored, 0, out byte[,,] pixels);
                using (Stream stream = Store.GetBlobSliceStream(result.ProjectId, stored.Pictures[0].Blob.BlobSliceId))
                using (var image = new Bitmap(stream))
                {
                    var expected = new byte[image.Height, image.Width, 3];
                    for (int x = 0; x < image.Width; x++)
                    {
                        for (int y = 0; y < image.Height; y++)
                        {
                            Color c = image.GetPixel(x, y);
                            expected[y, x, 0] = c.R;
                            expected[y, x, 1] = c.G;
                            expected[y, x, 2] = c.B;
                        }
                    }
                    Assert.Equal(expected, pixels);
                }
            }
            finally
            {
                simulator.RealImage = false;
            }
        }

        /// <summary>A live image asked for while no group runs comes from the camera, with the direction it looks in.</summary>
        [Fact]
        public void ALiveImageShowsWhereTheCameraLooks()
        {
            LiveImage live = null;
            SimulatedScannerFixture.WaitUntil(() => (live = _scanner.ScanControl.GetLiveImage(0, 0, 1, ImageWhiteBalance.Sunny)) != null, 20);

            Tuple<Direction, Face> camera = _scanner.ScanControl.GetCurrentCameraDirection();
            Assert.Equal(camera.Item1.Az, live.Center.Az, 3);
            Assert.Equal(camera.Item1.El, live.Center.El, 3);
            Assert.Equal(camera.Item2, live.Face);
            Assert.Equal(320 * 240 * 3, live.Data.Length - BitmapImage.CalculateImageHeaderSize());
        }

        /// <summary>
        /// The white balance measured on the grey image of the simulated camera gives equal gains, set in the kinematic
        /// parameters and kept in the user's kinParams.bin (which this test puts back as it was).
        /// </summary>
        [Fact]
        public void AWhiteBalanceAdjustmentStoresItsGains()
        {
            string file = Path.Combine(ScannerEnvironment.Instance.UserMachineConfigFolder, "kinParams.bin");
            byte[] before = File.Exists(file) ? File.ReadAllBytes(file) : null;
            IPointKinModule kin = _scanner.Simulator.SystemModuleContainer.Resolve<IPointKinModule>();
            KinParams original = kin.CorrectionParameters;
            KinParams unbalanced = original;
            unbalanced.WBCustomRed = 2;
            kin.CorrectionParameters = unbalanced;
            ISimulatorControl simulator = SimulatorControlFactory.CreateTcp("localhost");
            simulator.RealImage = true;
            try
            {
                AdjustWhiteBalanceResult result = RunOne<AdjustWhiteBalanceResult>(new AdjustWhiteBalance(), 180);

                Assert.Equal(ResultState.Success, result.State);
                KinParams balanced = kin.CorrectionParameters;
                Assert.Equal(new[] { 1.0, 1.0, 1.0 }, new[] { balanced.WBCustomRed, balanced.WBCustomGreen, balanced.WBCustomBlue });
                KinParams stored = KinParams.ReadParamsFromFile(file);
                Assert.Equal(new[] { 1.0, 1.0, 1.0 }, new[] { stored.WBCustomRed, stored.WBCustomGreen, stored.WBCustomBlue });
            }
            finally
            {
                simulator.RealImage = false;
                kin.CorrectionParameters = original;
                if (before == null)
                {
                    File.Delete(file);
                }
                else
                {
                    File.WriteAllBytes(file, before);
                }
            }
        }

        /// <summary>A distance measured straight ahead finds the pushed wall.</summary>
        [Fact]
        public void AMeasuredDistanceFindsThePushedWall()
        {
            ISimulatorControl simulator = SimulatorControlFactory.CreateTcp("localhost");
            IPointKinModule kin = _scanner.Simulator.SystemModuleContainer.Resolve<IPointKinModule>();
            var ahead = kin.LaserAndTiltBackward(new SensorDirection(0, 0), Face.Face1);
            Assert.True(simulator.PushWall(OriVector.FromDirectionAndRange(ahead, Distance.FromMeters(4)), Distance.FromMeters(4), Distance.FromMeters(4)));
            try
            {
                MeasureDistanceResult result = RunOne<MeasureDistanceResult>(
                    new MeasureDistance(new Direction(0, 0), Face.Face1, null, RangeScanMode.Standard, 10));

                Assert.Equal(ResultState.Success, result.State);
                Assert.InRange(result.Distance, 3.9, 4.1);
                Assert.InRange(result.Direction.Az, -0.01, 0.01);
            }
            finally
            {
                simulator.PopOneSimPointCloud();
            }
        }

        /// <summary>A warm-up ramps the elevation motor up to its full speed and ends successfully.</summary>
        [Fact]
        public void AWarmUpRampsTheElevationMotorUp()
        {
            WarmUpResult result = RunOne<WarmUpResult>(new WarmUpActivity(), 180);

            Assert.Equal(ResultState.Success, result.State);
            Assert.Equal(100, result.MaxElSpeed, 3);
        }
    }
}
