using System;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Data;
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
                edit.Name = "Job14Std";
                edit.OnSave();
                Top<ManageVM>().OnCont();
                Assert.Same(scanMenu, Top<ScanMenuVM>());
                scanMenu.CurrentProjectInfo = scanMenu.ProjectInfos.Single(p => p.Name == "Job14Std");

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
    }
}
