using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

using Alrinor.Scanning.Data;
using Point = Alrinor.Scanning.Data.Point;

namespace Alrinor.Scanning.View.Model
{
    public class ScanBaseVM : ViewModelBase
    {
        private bool externalDiskAvailable;
        private Setup actualSetup;
        protected bool IsSetupNew;
        private List<ProjectInfo> projectInfos = null;
        private ProjectInfo currentProjectInfo;

        public ScanBaseVM(IViewContext context)
            : base(context)
        {
            UpdateProjectList(CurrentProject == null ? Guid.Empty : CurrentProject.Id);

            actualSetup = ScanControl.GetCurrentSetup();
        }


        /// <summary>
        /// Updates available projects for project list. Called on view initialization and 
        /// when returning from the manager view.
        /// </summary>
        /// <param name="selectedProject">The selected project.</param>
        protected void UpdateProjectList(Guid selectedProject)
        {
            // Store current ExternalDisk state. See UdpateView().
            externalDiskAvailable = (Environment.ExternalDisk != null) && Environment.ExternalDisk.Available;

            // Ensure that project folders for the manageable storage locations exist.
            Context.LoadOrCreateCurrentProject();

            // Load all existing projects.
            ProjectInfos = ScanStore.GetProjects().ToList();
            OnPropertyChanged("ProjectInfos");
            
            // Select requested project.
            CurrentProjectInfo = ProjectInfos.FirstOrDefault(e=>e.Id == selectedProject);
            if ( CurrentProjectInfo == null ) {
                CurrentProjectInfo = ProjectInfos.FirstOrDefault();
            }
        }
        
        /// <summary>
        /// Update the available project lists.
        /// </summary>
        public override void UpdateView()
        {
            // The ExternalDisk state toggles when canceling out of the manager. This is a neat approach
            // that works as a criterion to detect whether the view needs to be updated.
            if (externalDiskAvailable == ((Environment.ExternalDisk != null) && Environment.ExternalDisk.Available)) {
                return;
            }
            UpdateProjectList(CurrentProjectInfo == null ? Guid.Empty : CurrentProjectInfo.Id);
        }

        public List<ProjectInfo> ProjectInfos
        {
            get { return projectInfos; }
            private set
            {
                projectInfos = value;
                OnPropertyChanged("ProjectInfos");
                OnPropertyChanged("CurrentProjectInfo");
            }
        }
        
        private void OpenActualSetup()
        {
            // Failsafe check.
            if (actualSetup == null) {
                throw new ArgumentNullException("ActualSetup");
            }
            if (actualSetup.ProjectId != CurrentProject.Id) {
                throw new ArgumentException("ActualSetup does not belong to the current project.");
            }

            ScanControl.SetCurrentSetup(actualSetup);
            Configuration.CurrentProjectId = CurrentProject.Id;
            Context.SaveConfiguration();

            // Navigate to task parameters panel.
            PushTaskParameterPanel();
        }
        
        /// <summary>
        /// Navigates to task parameters panel.
        /// </summary>
        protected virtual void PushTaskParameterPanel()
        {
            TaskParameterVM vm;
            vm = new TaskParameterVM(Context, DefaultScanParameters.CloneT());
            vm.IsNewSetup = IsSetupNew;
            PanelStack.Push(vm, () => OnOpenProjectFinished(vm));
        }

        /// <summary>
        /// Complete opening the project. 
        /// </summary>
        /// <param name="vm"></param>
        protected virtual void OnOpenProjectFinished(TaskParameterVM vm)
        {
            // This instance's actual setup must be the one that actually was used for
            // working.
            actualSetup = ScanControl.GetCurrentSetup();
        }


        public virtual ProjectInfo CurrentProjectInfo
        {
            get { return currentProjectInfo; }
            set
            {
                // (Avoid redundant updates.)
                if (currentProjectInfo == value &&
                    (currentProjectInfo == null || 
                    currentProjectInfo.Name == value.Name)) {
                    return;
                }

                currentProjectInfo = value;
                CurrentProject = currentProjectInfo == null ? null : ScanStore.GetProject(CurrentProjectInfo.Id);
                if (CurrentProject != null) {
                    // The current setup does no longer belong to the project.
                    Configuration.CurrentProjectId = CurrentProject.Id;
                    Context.SaveConfiguration();

                    // Select most recent setup.
                    Setup selectedSetup = CurrentProject.Setups.OrderByDescending(e => e.TimeStamp).FirstOrDefault();
                    if (selectedSetup != null) {
                        ScanControl.SetCurrentSetup(selectedSetup);
                        actualSetup = selectedSetup;
                    }             
                }

                OnPropertyChanged("CurrentProjectInfo");
                OnPropertyChanged("ProjectInfos");    
            } 
        }
        
        public bool OnCanStandardSetup()
        {
            if (CurrentProject == null) {
                return false;
            }
            if (CurrentProject.Setups == null) {
                return false;
            }
            Setup setup = CurrentProject.Setups.OrderByDescending(e => e.TimeStamp).FirstOrDefault();
            return setup != null && setup.Method != SetupMethod.Standard;
        }

        public void OnStandardSetup()
        {
            if (OnCanStandardSetup() != true) {
                return;
            }
            
            StartStandardSetup();
        }

        /// <summary>
        /// Starts a standard setup as required when a setup using global registration is 
        /// not possible.
        /// </summary>
        private void StartStandardSetup()
        {
            if (CurrentProject == null) {
                return;
            }

            IsSetupNew = false;

            // If there is no active setup the last used setup of the
            // current project is used as current setup.
            Result[] results = null;
            if (actualSetup == null || 
                actualSetup.ProjectId != CurrentProject.Id) {
                actualSetup = CurrentProject.Setups.OrderByDescending(e => e.TimeStamp).FirstOrDefault();
            }
            if (actualSetup != null) {
                results = ScanStore.GetResults(actualSetup);
            }
            bool pointCloudExist = (results != null) ? results.OfType<RangeScanResult>().Any() : false;

            // Create a new standard setup unless the active setup is an empty
            // global registration.
            if (actualSetup == null || 
                actualSetup.Method != SetupMethod.Standard || 
                pointCloudExist) {
                // A new standard setup is created first.
                var work = new DoScanWork(this);
                work.CreateStdSetupBefore(() => {
                    // Set current setup in client system.
                    actualSetup = ScanControl.GetCurrentSetup();
                    OpenActualSetup();
                });
            }
            else {
                if (Configuration.StdSetupConfig == StdSetupConfigType.Custom ) {
                    // The last global registration has been properly setup, but no data has
                    // been scanned. A new standard setup with adjustable parameters should
                    // now be executed.
                    var vm = new StandardStationSetupVM(Context);
                    PanelStack.Push(vm, () => OnSetupCompleted(vm.SetupSaved));
                } else {
                    // ... or just repeated.
                    OpenActualSetup();
                }
            }
        }
        
        public void OnSetup()
        {
            if (OnCanSetup() != true) {
                return;
            }

            Alrinor.TraceBlock.Start("Setup");

            var vm = new StationSetupVM(Context, false);
            PanelStack.Push(vm, () => OnSetupCompleted(vm.SetupSaved));
        }

        public bool OnCanSetup()
        {
            return CurrentProjectInfo != null;
        }

        public void OnCheckBacksight()
        {
            if (OnCanCheckBacksight() != true) {
                return;
            }

            var vm = new CheckBacksightDefinitionVM(Context);
            PanelStack.Push(vm, () => OnSetupCompleted(vm.SetupExecuted));
        }

        public bool OnCanCheckBacksight()
        {
            if (CurrentProjectInfo == null) {
                return false;
            }
            if (CurrentProjectInfo == null) {
                return false;
            }
            if (actualSetup == null) {
                return false;
            }
            if (actualSetup.ProjectId != CurrentProjectInfo.Id) {
                return false;
            }
            switch (actualSetup.Method) {
                case SetupMethod.Standard:
                    return false;
                case SetupMethod.KnownBacksight:
                case SetupMethod.SetAzimuth:
                case SetupMethod.Resection:
                case SetupMethod.CheckBacksight:
                case SetupMethod.Resection6Parameter:
                    return true;
                case SetupMethod.Traverse:
                    Point[] points = ScanStore.GetPoints(actualSetup.ProjectId);
                    if (points != null) {
                        if (points.Length == 0) {
                            return false;
                        }
                        foreach (Point point in points) {
                            if (point.IsMeasuredPoint == true) {
                                return true;
                            }
                        }
                    }
                    return false;
            }

            return false;
        }

        protected void OnSetupCompleted(bool navigateToScanPanel)
        {
            Alrinor.TraceBlock.End();

            // The current setup of the scan client may have been changed.
            actualSetup = ScanControl.GetCurrentSetup();
            CurrentProject = CurrentProjectInfo == null ? null : ScanStore.GetProject(CurrentProjectInfo.Id);
            if (CurrentProject != null) {
                CurrentTraverse = CurrentProject.Traverses.FirstOrDefault(e => e.Id == Configuration.CurrentTraverseId);
            }
            
            if (navigateToScanPanel != true) {
                return;
            }
            
            OpenActualSetup();
        }

        /// <summary>
        /// Open a project to scan.
        /// </summary>
        public virtual void OnOpen()
        {
            if( OnCanOpen() != true ) {
                return;
            }

            if (CurrentProject.Location == StorageLocation.ExternalUsb) {
                Project ExternalTestProject = ScanStore.GetProject(CurrentProject.Id);
                if (ExternalTestProject == null) {   // Yes, external project. test project existence
                    UpdateProjectList(Guid.Empty);   // project not there, so no valid project id 
                    return;
                }
            }

            // If there is no active setup the last used setup of the
            // current project is used as current setup.
            if (actualSetup == null ||
                actualSetup.ProjectId != CurrentProject.Id) {
                actualSetup = CurrentProject.Setups.OrderByDescending(e => e.TimeStamp).FirstOrDefault();
            }

            if (actualSetup == null ||
                CurrentProject.StationIdTemplate.Length > 0) {
                StartStandardSetup();
                return;
            }

            // Show setup reminder.
            Project ManagerProject = ScanStore.GetProject(actualSetup.ProjectId);
            bool newProject = (ManagerProject == null) || !ManagerProject.Setups.Any(); 
            if (Configuration.SetupReminder &&
                newProject != true && 
                actualSetup.Method != SetupMethod.Standard) {
                // Create a message box with custom content.
                var info = new SetupInfo();
                info.Setup = actualSetup;
                info.Backsights = ScanStore.GetBacksights(actualSetup.ProjectId, actualSetup.Id);
                MessageBoxYesNo("Do you want to proceed using this current setup?",
                                info,
                                () => OpenActualSetup(),
                                null);
                
                return;
            }

            OpenActualSetup();
        }

        /// <summary>
        /// Check to see if a project is ready to be opened
        /// </summary>
        /// <returns>true if a project is ready to be opened</returns>
        public virtual bool OnCanOpen()
        {
            return CurrentProject != null;
        }

        public virtual void OnManage(string parameter)
        {
            OnManageProjects();
        }
        public void OnManageProjects()
        {
            var vm = new ManageVM(Context);
            vm.SelectedProject = CurrentProjectInfo;
            PanelStack.Push(vm, () => OnManageProjectsFinished(vm));
        }
        private void OnManageProjectsFinished(ManageVM e)
        {
            UpdateProjectList(e.SelectedProject == null ? Guid.Empty : e.SelectedProject.Id);
        }

        /// <summary>
        /// Define scale factor which scales the measured edm distances.
        /// </summary>
        public bool OnCanDefineScaleFactor()
        {
            return true;
        }
        public void OnDefineScaleFactor()
        {
            var vm = new ScaleFactorVM(Context);
            PanelStack.Push(vm, null);
        }

    }
}
