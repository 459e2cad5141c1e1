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
    }
}
