using System;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.P20.Simulation;
using Point = Alrinor.Scanning.Data.Point;
using Alrinor.Scanning.View.Model;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>
    /// The station setup jobs of the touch UI. The simulated scanner's type runs the simple main menu, which has no
    /// station setup; the tests push the scan menu as the full main menu's Scan button does (MainMenuVM.OnScan).
    /// </summary>
    public sealed partial class ViewModelJobTests
    {
        /// <summary>The station ID screen of the main menu: the standard setup asks for its station, or creates it.</summary>
        private static void SetStandardSetupConfig(StdSetupConfigType config)
        {
            ((MainMenuSimpleModeVM)MainMenu).OnStationIdConfig();
            var stationId = Top<StationIdConfigVM>();
            stationId.StdSetupConfig = config;
            stationId.OnCont();
            Top<MainMenuBaseVM>();
        }

        /// <summary>
        /// A new project opened in the scan menu has no setup yet: with the custom standard setup the station ID is
        /// asked for, the setup is made on that station and the task parameters follow.
        /// </summary>
        [Fact]
        public void OpeningANewProjectAsksForTheStandardSetupsStation()
        {
            SetStandardSetupConfig(StdSetupConfigType.Custom);
            try
            {
                var scanMenu = new ScanMenuVM(context);
                panels.Push(scanMenu);
                ProjectInfo former = scanMenu.CurrentProjectInfo;
                scanMenu.OnManageProjects();
                Top<ManageVM>().OnNew();
                var edit = Top<EditProjectVM>();
                edit.Name = "JobStd";
                edit.OnSave();
                Top<ManageVM>().OnCont();
                Assert.Same(scanMenu, Top<ScanMenuVM>());
                scanMenu.CurrentProjectInfo = scanMenu.ProjectInfos.Single(p => p.Name == "JobStd");

                scanMenu.OnOpen();
                var standard = Top<StandardStationSetupVM>();
                standard.NewStationName = "Std14";
                Until(standard.OnCanSet);
                standard.OnSet();

                Top<TaskParameterVM>();
                Setup setup = context.Environment.ScanControl.GetCurrentSetup();
                Assert.Equal(SetupMethod.Standard, setup.Method);
                Assert.Equal("Std14", setup.StationPoint.Name);
                Assert.Contains(context.Environment.ScanStore.GetProject(setup.ProjectId).Setups, s => s.Id == setup.Id);
                panels.Pop();
                scanMenu.CurrentProjectInfo = former;
            }
            finally
            {
                BackToMainMenu();
                SetStandardSetupConfig(StdSetupConfigType.Automatic);
            }
        }

        /// <summary>
        /// A fault screen's OK (pushed as MainWindowVM pushes it) pops back to the main menu; the station ID screen below
        /// holds a standard setup type changed but not taken, so it asks before the change is discarded, and the pops stop there.
        /// </summary>
        [Fact]
        public void AFaultScreensOkAsksBeforeAnUntakenStandardSetupTypeIsDiscarded()
        {
            ((MainMenuSimpleModeVM)MainMenu).OnStationIdConfig();
            var stationId = Top<StationIdConfigVM>();
            stationId.StdSetupConfig = stationId.StdSetupConfig == StdSetupConfigType.Custom ? StdSetupConfigType.Automatic : StdSetupConfigType.Custom;
            var fault = new ExtCamConnectionLostVM(context);
            panels.Push(fault);
            Assert.True(System.Threading.Tasks.Task.Run(() => fault.OnOk()).Wait(10000));
            Top<MessageBoxVM>().OnYes();
            Assert.IsAssignableFrom<MainMenuBaseVM>(panels.Panels.Single());
        }

        /// <summary>
        /// Set azimuth, resection and auto resection are licensed: with their features off (the simulator's licence)
        /// the station setup screen offers only the known backsight and the traverse.
        /// </summary>
        [Fact]
        public void StationSetupOffersNoSetAzimuthOrResectionWithoutTheirFeatures()
        {
            Assert.False(context.Environment.Features.SetAzimuthSetMethodSupported);
            Assert.False(context.Environment.Features.ResectionSetupMethodSupported);
            var scanMenu = new ScanMenuVM(context);
            panels.Push(scanMenu);
            scanMenu.OnSetup();
            var station = Top<StationSetupVM>();
            Assert.Equal(new[] { PreSelectedSetup.Traverse, PreSelectedSetup.KnownBacksightsDefinition }, station.SetupMethods.ToArray());
            BackToMainMenu();
        }

        /// <summary>Answers a message box on top (the compensator's warning) with No: go on as the instrument stands; the frame's UpdateView meanwhile.</summary>
        private static void GoOnUnlevelled<T>() where T : class
        {
            Until(() =>
            {
                mainWindow.UpdateView();
                var box = panels.CurrentPanel as MessageBoxVM;
                if (box != null)
                    box.OnNo();
                return panels.CurrentPanel is T;
            }, 60);
        }

        /// <summary>
        /// Known and check backsight: on a station of known coordinates, the red laser aimed at a target pushed on a
        /// point of known coordinates; the target scan and the setup calculation orient the station, the setup is
        /// stored. The check backsight on that point from the stored setup then shows no orientation difference.
        /// </summary>
        [Fact]
        public void AKnownBacksightOrientsTheStationAndACheckBacksightConfirmsIt()
        {
            var environment = context.Environment;
            string id = Guid.NewGuid().ToString("N").Substring(0, 4);
            var sensor = new SensorDirection(0.2, 0.05);
            ISimulatorControl simulator = SimulatorControlFactory.CreateTcp("localhost");
            IPointKinModule kin = scanner.Simulator.SystemModuleContainer.Resolve<IPointKinModule>();
            Assert.True(simulator.PushBlackAndWhite6InchTarget(OriVector.FromDirectionAndRange(kin.LaserAndTiltBackward(sensor, Face.Face1), Distance.FromMeters(5)),
                null, new Tilt(Tilt.Statuses.Valid, 0, 0.0, 0.0, 0.0)));
            try
            {
                // the station and the backsight point as imported into the project: the target seen 0.5 rad turned
                Guid project = environment.CurrentProject.Id;
                environment.ScanStore.Update(new[]
                {
                    new Point("S" + id, project, CoordinateType.External, 100, 200, 10),
                    new Point("B" + id, project, CoordinateType.External, 100 + 5 * Math.Cos(0.05) * Math.Sin(0.7), 200 + 5 * Math.Cos(0.05) * Math.Cos(0.7), 10 + 5 * Math.Sin(0.05))
                });
                var scanMenu = new ScanMenuVM(context);
                panels.Push(scanMenu);
                scanMenu.OnSetup();
                var station = Top<StationSetupVM>();
                station.SelectedMethod = PreSelectedSetup.KnownBacksightsDefinition;
                station.StationPoint = station.SelectableStationPoints.Single(p => p.Name == "S" + id);
                station.InstrumentHeight = 0;
                station.OnCont();
                GoOnUnlevelled<KnownBacksightDefinitionVM>();
                var known = Top<KnownBacksightDefinitionVM>();
                known.SelectedPoint = known.BacksightPoints.Single(p => p.Name == "B" + id);
                known.TargetTypeH = known.TargetTypeList.Single(t => t.Name == TargetType.BlackWhite.Name);
                known.TargetHeight = 0;
                known.TargetPickSource = TargetPickSource.RedLaser;
                // the red laser aimed at the target
                Direction aim = environment.ScanControl.GetCurrentSetup().Transform(sensor);
                environment.ScanControl.MoveLaser(aim, Face.Face1);
                Until(() =>
                {
                    var laser = environment.ScanControl.GetCurrentLaserDirection();
                    return laser != null && Math.Abs(laser.Item1.Az - aim.Az) < 1e-3 && Math.Abs(laser.Item1.El - aim.El) < 1e-3;
                });
                Until(known.OnCanPickTarget);
                known.OnPickTarget();
                Until(known.OnCanExecuteSetup);
                known.OnExecuteSetup();
                GoOnUnlevelled<KnownBacksightResultVM>();
                var knownResult = Top<KnownBacksightResultVM>(90);
                Assert.Equal(ResultState.Success, knownResult.Result.State);
                Assert.Equal(0.5, knownResult.Result.Setup.Orientation, 0.002);
                known.TargetPickSource = TargetPickSource.VideoImage;
                knownResult.OnStoreSetup();
                Top<TaskParameterVM>();
                Setup setup = environment.ScanControl.GetCurrentSetup();
                Assert.Equal(SetupMethod.KnownBacksight, setup.Method);
                Assert.Equal(0.5, environment.ScanStore.GetSetup(project, setup.Id).Orientation, 0.002);
                panels.Pop();

                Assert.Same(scanMenu, Top<ScanMenuVM>());
                Assert.True(scanMenu.OnCanCheckBacksight());
                scanMenu.OnCheckBacksight();
                var check = Top<CheckBacksightDefinitionVM>();
                check.SelectedPoint = check.BacksightPoints.Single(p => p.Name == "B" + id);
                check.TargetTypeH = check.TargetTypeList.Single(t => t.Name == TargetType.BlackWhite.Name);
                check.TargetHeight = 0;
                Until(check.OnCanExecuteSetup);
                check.OnExecuteSetup();
                GoOnUnlevelled<CheckBacksightResultVM>();
                var checkResult = Top<CheckBacksightResultVM>(90);
                Assert.Equal(ResultState.Success, checkResult.Result.State);
                Assert.Equal(0.0, checkResult.Result.Backsights.Single().OrientationDifference, 0.002);
                Assert.Equal(0.0, checkResult.DeltaAzimuth, 0.002);
                Assert.Equal(0.0, checkResult.DeltaTargetHorizontalDistance, 0.01);
                checkResult.OnDiscardSetup();
                BackToMainMenu();
            }
            finally
            {
                simulator.PopOneSimPointCloud();
            }
        }

        /// <summary>
        /// A known backsight on a point of another project, its target picked with the red laser: the point is taken into
        /// the current project and the target refers to that copy, as with a target picked in the video image.
        /// </summary>
        [Fact]
        public void ABacksightPointOfAnotherProjectPickedWithTheRedLaserIsTakenIntoTheCurrentProject()
        {
            var environment = context.Environment;
            string id = Guid.NewGuid().ToString("N").Substring(0, 4);
            var other = new Project { Name = "JobPts" + id };
            environment.ScanStore.Update(other);
            environment.ScanStore.Update(new[]
            {
                new Point("S" + id, environment.CurrentProject.Id, CoordinateType.External, 100, 200, 10),
                new Point("B" + id, other.Id, CoordinateType.External, 105, 200, 10)
            });
            var scanMenu = new ScanMenuVM(context);
            panels.Push(scanMenu);
            scanMenu.OnSetup();
            var station = Top<StationSetupVM>();
            station.SelectedMethod = PreSelectedSetup.KnownBacksightsDefinition;
            station.StationPoint = station.SelectableStationPoints.Single(p => p.Name == "S" + id);
            station.InstrumentHeight = 0;
            station.OnCont();
            GoOnUnlevelled<KnownBacksightDefinitionVM>();
            var known = Top<KnownBacksightDefinitionVM>();
            known.BackSightProject = known.Projects.Single(p => p.Id == other.Id);
            known.SelectedPoint = known.BacksightPoints.Single(p => p.Name == "B" + id);
            known.TargetPickSource = TargetPickSource.RedLaser;
            Until(known.OnCanPickTarget);
            known.OnPickTarget();
            known.TargetPickSource = TargetPickSource.VideoImage;
            Assert.Equal(environment.CurrentProject.Id, known.SelectedTarget.ControlPoint.ProjectId);
            BackToMainMenu();
        }
    }
}
