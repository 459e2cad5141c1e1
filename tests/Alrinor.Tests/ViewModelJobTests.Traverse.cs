using System;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Model;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>The traverse and check and adjust jobs of the touch UI.</summary>
    public sealed partial class ViewModelJobTests
    {
        /// <summary>
        /// The simulated scanner's type gives the simple mode (ContextBase.GetMmiMode), whose main menu has no traverse: the full mode's main menu is pushed above it, as the control-point test pushes ManageMenuVM.
        /// </summary>
        private static void InFullMode(Action job)
        {
            Assert.Equal(MmiMode.Simple, context.Environment.CurrentMmiMode);
            panels.Push(new MainMenuVM(context));
            try
            {
                job();
            }
            finally
            {
                BackToMainMenu();
            }
        }

        [Fact]
        public void ATraverseIsBegunAndOpenedAtItsFirstStation()
        {
            InFullMode(() =>
            {
                Top<MainMenuVM>().OnTraverse();
                var begin = Top<TraverseBeginVM>();
                Guid projectId = context.Environment.CurrentProject.Id;
                Assert.NotEmpty(context.Environment.ScanStore.GetProject(projectId).Traverses);

                // the traverse management screen (TraverseManagementBaseVM.OnPanelTurnedVisible) waits on a WPF dispatcher: followed through the code only
                Traverse traverse = context.Environment.ScanStore.GetProject(projectId).Traverses.Last();
                Assert.Equal(TraverseState.Open, traverse.State);
                Assert.True(begin.OnCanOpen());
                // an empty traverse begins with the setup of its first station
                begin.OnOpen();
                Top<StationSetupVM>();
            });
        }

        [Fact]
        public void CheckAndAdjustOpensTheTargetDefinitionOnANewCnAProject()
        {
            // the licence keeps check and adjust off; the scanner's feature table opens the menu for the tilt compensator check
            Assert.False(context.Environment.Features.IsCheckAndAdjustSupported);
            ((MainMenuSimpleModeVM)MainMenu).OnTools();
            Top<ToolsMenuBaseVM>().OnCheckAndAdjustMenu();
            var menu = Top<CheckAndAdjustMenuVM>();
            menu.OnCheckAngParameters();
            Top<MessageBoxVM>().OnOk();
            var definition = Top<CaATargetDefinitionVM>();
            Project project = context.Environment.ScanStore.GetProject(context.Environment.CurrentProject.Id);
            Assert.StartsWith("CnA_", project.Name);
            Assert.Equal(2, project.Setups.Count());
        }

        [Fact]
        public void ASecondCheckAndAdjustReplacesTheFormerCnAProject()
        {
            Guid former = Guid.Empty;
            for (int run = 0; run < 2; run++)
            {
                BackToMainMenu();
                former = context.Environment.CurrentProject.Id;
                ((MainMenuSimpleModeVM)MainMenu).OnTools();
                Top<ToolsMenuBaseVM>().OnCheckAndAdjustMenu();
                Top<CheckAndAdjustMenuVM>().OnCheckAngParameters();
                Top<MessageBoxVM>().OnOk();
                Top<CaATargetDefinitionVM>();
            }
            Assert.DoesNotContain(context.Environment.ScanStore.GetProjects(), p => p.Id == former);
            Assert.StartsWith("CnA_", context.Environment.CurrentProject.Name);
        }

        [Fact]
        public void TheOverallCheckOfTwoStationsMarksEachRuleAsItPassesOrFails()
        {
            ((MainMenuSimpleModeVM)MainMenu).OnTools();
            Top<ToolsMenuBaseVM>().OnCheckAndAdjustMenu();
            Top<CheckAndAdjustMenuVM>().OnCheckAngParameters();
            Top<MessageBoxVM>().OnOk();
            var definition = Top<CaATargetDefinitionVM>();
            // station 2 resected 25 m north of station 1, not turned
            Setup station1 = CaAHelper.Setups[CaAHelper.CaAStation.Station1];
            Setup station2 = new Setup("S2", SetupMethod.Resection, new Point("S2", station1.ProjectId, CoordinateType.Determined, 0, 25, 0), null, null, null, 0, 0, 0, 0, null);
            CaAHelper.Setups[CaAHelper.CaAStation.Station2] = station2;
            Func<Setup, string, double, double, double, CaATargetScanResult> target = (setup, name, e, n, h) =>
            {
                var center = Coordinate.FromEastingNorthingHeight(CoordinateType.Determined, e, n, h, null, name, null);
                return new CaATargetScanResult(Guid.NewGuid(), Guid.Empty, setup.ProjectId, setup.Id, Guid.NewGuid(), DateTime.Now, name)
                { State = ResultState.Success, MeasuredCenterFaceI = SensorVector.FromAzElDist(0, 0, 1), Center = center, CenterFaceI = center };
            };
            // close behind station 1, distant from both, close behind station 2 (measured there)
            definition.ScanBatches[CaAState.S1RescanningHeTargets].TargetScanResult.Add(target(station1, "T1", 0, -5, 0));
            definition.ScanBatches[CaAState.S1RescanningHeTargets].TargetScanResult.Add(target(station1, "T2", 40, 60, 0));
            definition.SetCaAState(CaAState.S2ScanningRemainingTargets);
            definition.CurrentScanBatch.TargetScanResult.Add(target(station2, "T4", 0, 30, 0));
            var rules = CaaStatistics.Rules[CaaStatistics.CaaRuleType.Overall];

            // no high elevation target: rule 4 fails
            Assert.False(definition.OverallDataCheck());
            Assert.Equal(new[] { 1, 2, 3, 5 }, rules.Where(r => r.Value == CaaStatistics.CaaRuleState.Ok).Select(r => r.Key));
            Assert.Equal(CaaStatistics.CaaRuleState.Failed, rules[4]);

            var high = target(station1, "T3", 5, 5, 8);
            high.IsHighElevationTarget = true;
            definition.ScanBatches[CaAState.S1RescanningHeTargets].TargetScanResult.Add(high);
            Assert.True(definition.OverallDataCheck());
            Assert.All(rules.Values, r => Assert.Equal(CaaStatistics.CaaRuleState.Ok, r));
        }
    }
}
