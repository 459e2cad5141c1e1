using System;
using System.Linq;
using Alrinor.Scanning.Data;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
    using Traverse = Alrinor.Scanning.Data.Traverse;
    /// <summary> Control for starting or continuing an traverse survey. </summary>
    public class TraverseBeginVM : ScanBaseVM
    {
        #region construction
        /// <summary> Constructor </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TraverseBeginVM(IViewContext context)
            : base(context)
        {
            InitializeSurvey();
        }

        #endregion
        #region bindings

        /// <summary> Binding to the current project </summary>
        public override ProjectInfo CurrentProjectInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.CurrentProjectInfo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.CurrentProjectInfo = value;

                this.InitializeSurvey();
            }
        }

        #endregion

        #region OnConfig

        /// <summary> Binding for a command Configure </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanConfig()
        {
            return true;
        }

        /// <summary> Starts configuration </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnConfig()
        {
            try
            {
                if (!this.OnCanConfig())
                {
                    return;
                }

                PanelStack.Push(new TraverseConfigurationVM(this.Context));
            }
            catch (Exception e)
            {
                TraceException(e);
                throw;
            }
        }

        #endregion

        #region OnContinue

        /// <summary> Checks if the operator data is sufficient to start or continue a traverse </summary>
        /// <remarks> Called from XAML </remarks>
        /// <returns>True, if the operator data is sufficient</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool OnCanOpen()
        {
            return base.OnCanOpen() && this.CurrentTraverse != null;
        }

        /// <summary>
        /// Opens a task parameter control to continue a traverse or opens a traverse management control if none exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnOpen()
        {
            if (!OnCanOpen())
            {
                return;
            }

            if (this.CurrentProject.Location == StorageLocation.ExternalUsb)
            {
                Project project = ScanStore.GetProject(this.CurrentProject.Id);
                if (project == null)
                {
                    UpdateProjectList(Guid.Empty);
                }
            }

            this.Configuration.CurrentTraverseId = this.CurrentTraverse.Id;
            this.Context.SaveConfiguration();

            switch (this.CurrentTraverse.State)
            {
                default:
                    break;
                case TraverseState.Open:
                    StartTraverseMeasurement();
                    break;
                case TraverseState.Aborted:
                case TraverseState.Closed:
                    {
                        TraverseResultsVM target = new TraverseResultsVM(this.Context, CurrentTraverse.Id);
                        PanelStack.Push(target, () => this.OnTraverseResultsPopped(target));
                    }
                    break;
                case TraverseState.Adjusted:
                    {
                        AdjustmentResultsVM target = new AdjustmentResultsVM(this.Context, CurrentTraverse.Id);
                        PanelStack.Push(target, () => this.OnTraverseResultsPopped(target));
                    }
                    break;
            }
        }

        #endregion

        #region management

        /// <summary> Opens a project management control </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnManage(string parameter)
        {
            if (parameter == "Traverse")
            {
                ManageTraverses();
                return;
            }

            this.OnManageProjects();
        }

        #endregion

        #region close traverse

        /// <summary> Checks if the traverse can be closed </summary>
        /// <returns>True, if the code can be closed.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanCloseTraverse()
        {
            if (this.CurrentTraverse == null)
            {
                return false;
            }

            return this.CurrentTraverse.CanClose();
        }

        /// <summary> Finishes data acquistion for this traverse </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCloseTraverse()
        {
            if (!this.OnCanCloseTraverse())
            {
                return;
            }

            FrontendTraverseCalculator calculator = FrontendTraverseCalculator.GetInstance(Environment.ScanStore, this.CurrentTraverse);
            calculator.CalculateTraverseResults();

            CurrentTraverse.Close();
            ScanStore.Update(CurrentTraverse);

            var target = new TraverseResultsVM(Context, CurrentTraverse.Id);
            PanelStack.Push(target, () => this.OnTraverseResultsPopped(target));
        }
        #endregion

        #region setup completed

        /// <summary> Event handler setup has been completed </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSetupCompleted(ISetupDefinitonVM e)
        {
            if (e.SetupSaved && IsInTraverse)
            {
                if (this.Configuration.TraverseMeasSequence == TraverseMeasSequence.BsDataFs)
                {
                    Setup setup = this.ScanControl.GetCurrentSetup();
                    Coordinate stationCoordinate = setup.StationPoint.LastMeasuredCoordinates ?? setup.StationPoint.CurrentCoordinate;

                    this.CurrentTraverse.AddTraverseSetupWithoutForesight(setup.Id, stationCoordinate);
                    this.ScanStore.Update(this.CurrentTraverse);

                    this.OnSetupCompleted(e.SetupSaved);
                    return;
                }

                var projects = Environment.ScanStore.GetProjects().OrderBy(p => p.Name).ToList();
                var target = new ForesightDefinitionVM(this.Context, projects);
                this.PanelStack.Push(target, () => this.OnSetupCompleted(e.SetupSaved));
                return;
            }

            this.OnSetupCompleted(e.SetupSaved);
        }

        #endregion

        #region manage traverses

        /// <summary> Opens the traverse management control </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ManageTraverses()
        {
            var target = new TraverseManagementVM(this.Context, this.CurrentProjectInfo);
            PanelStack.Push(target, () => this.ManageTraverses_Completed(target));
        }

        /// <summary> Event handler if management of traverses is completed </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ManageTraverses_Completed(TraverseManagementVM e)
        {
            var traverse = e.SelectedTraverse;

            this.Configuration.CurrentTraverseId = traverse != null ? traverse.Id : Guid.Empty;
            this.Context.SaveConfiguration();

            this.InitializeSurvey();
        }

        /// <summary> Loads/Creates a survey </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeSurvey()
        {
            // Create a new traverse for the project if project has no traverse
            if (!this.CurrentProject.Traverses.Any())
            {
                Traverse traverse = new Traverse(this.CurrentProject.Id, this.CurrentProject.CreateUniqueTraverseName(Configuration.TraverseIdPrefix), "", "");
                ScanStore.Update(traverse);

                CurrentProject = ScanStore.GetProject(traverse.ProjectId);
                CurrentTraverse = CurrentProject.Traverses.FirstOrDefault();
                return;
            }

            Traverse current = null;

            if (this.CurrentProject.Id == this.Configuration.CurrentProjectId)
            {
                current = this.CurrentProject.Traverses.FirstOrDefault(e => e.Id == this.Configuration.CurrentTraverseId);
            }

            if (current == null)
            {
                current = this.CurrentProject.Traverses.LastOrDefault();
            }

            this.CurrentTraverse = current;
        }
        #endregion

        #region begin traverse

        /// <summary> Starts or continues traverse </summary>
        /// <seealso cref="PushTaskParameterPanel"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartTraverseMeasurement()
        {
            // start new traverse => do bs foresight measurement first
            if (CurrentTraverse.IsEmpty)
            {
                var setupVM = new StationSetupVM(this.Context, true);
                PanelStack.Push(setupVM, () => this.OnSetupCompleted(setupVM));
                return;
            }

            this.ContinueTraverseMeasurement();
        }

        /// <summary> Continues traverse </summary>
        /// <seealso cref="PushTaskParameterPanel"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ContinueTraverseMeasurement()
        {
            // continue traverse => do bs foresight measurement according to last fs point
            var traverseSetup = this.CurrentTraverse.GetPreviousSetup();
            if (traverseSetup == null) // not started, so move to first measurement
            {
                this.CurrentTraverse.Move();
                traverseSetup = this.CurrentTraverse.GetPreviousSetup();
            }

            var lastSetup = ScanStore.GetSetup(this.CurrentTraverse.ProjectId, traverseSetup.SetupId);
            var lastForesight = ScanStore.GetResults(this.CurrentTraverse.ProjectId, traverseSetup.SetupId).OfType<TargetScanResult>().Where(e => e.Id == traverseSetup.ForesightResultId).FirstOrDefault();
            if (lastForesight == null)
            {
                this.MessageBoxOk("Warning", "Last Station Foresight is invalid. Perform a Foresight measurement before moving to next station", MessageBoxImage.Warning, () => this.OnSetupCompleted(lastSetup));
                return;
            }

            var lastMeasuredPointId = lastForesight.Target.Id;
            var lastMeasuredPoint = this.ScanStore.GetPoints(this.CurrentTraverse.ProjectId).Where(e => e.Name == lastMeasuredPointId).FirstOrDefault();
            if (lastMeasuredPoint == null)
            {
                throw new Exception("Station point from Foresight not found");
            }

            var lastStationPoint = ScanStore.GetPoint(CurrentProject.Id, lastSetup.StationPoint.Id);
            var knownBacksight = new KnownBacksightDefinitionVM(this, lastMeasuredPoint, lastStationPoint);

            PanelStack.Push(knownBacksight, () => this.OnSetupCompleted(knownBacksight));
        }

        /// <summary> Event handler if foresight has been defined </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void PushTaskParameterPanel()
        {
            var vm = new TaskParameterTraverseModeViewModel(this.Context, this.DefaultScanParameters.CloneT())
            {
                IsNewSetup = this.IsSetupNew,
            };
            PanelStack.Push(vm, () => OnOpenProjectFinished(vm));
        }

        #endregion

        #region traverse task parameter

        /// <summary> Event handler if traverse is complete </summary>
        /// <remarks> When the fs point has been measured, we have two options: </remarks>
        /// <remarks> (1) do fs planning or (2) start a new setup </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnOpenProjectFinished(TaskParameterVM vm)
        {
            InitializeSurvey();

            base.OnOpenProjectFinished(vm);

            var parameterVM = vm as TaskParameterTraverseModeViewModel;
            if (parameterVM == null)
            {
                return;
            }

            switch (parameterVM.LastAction)
            {
                default:
                    break;
                case TraverseAction.Close:
                case TraverseAction.Abort:
                    {
                        TraverseResultsVM target = new TraverseResultsVM(this.Context, this.CurrentTraverse.Id);
                        this.PanelStack.Push(target, () => this.OnTraverseResultsPopped(target));
                        return;
                    }
                case TraverseAction.Move:
                    {
                        this.ContinueTraverseMeasurement();
                        return;
                    }
            }
        }

        #endregion

        #region traverse results

        /// <summary> Event handler if traverse results panel has been closed by the user </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnTraverseResultsPopped(TraverseResultsBaseVM vm)
        {
            if (vm.NextAction == TraverseResultAction.OpenTraverse)
            {
                Environment.SetCurrentTraverse(vm.Traverse);
                ContinueTraverseMeasurement(); // move to next station
                return;
            }

            base.OnTraverseResultsPopped(vm);
        }
        #endregion

        #region


        /// <summary> Event handler if setup has been completed </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSetupCompleted(Setup setup)
        {
            this.CurrentTraverse.MoveBack();
            this.ScanStore.Update(CurrentTraverse);
            this.ScanControl.SetCurrentSetup(setup);

            this.OnSetupCompleted(true);
        }
        #endregion
    }
}
