using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public class ManageVM : ViewModelBase, IManageViewModel
    {
        private bool _isExternalDiskAvailable;
        private ProjectInfo _selectedProject;
        private ObservableCollection<ProjectInfo> _projects;

        /// <summary>
        /// Creates an instance of ManageVM.
        /// </summary>
        /// <param name="context">The view context.</param>
        public ManageVM(IViewContext context)
            : base(context)
        {
            UpdateProjectList();
        }

        /// <summary>
        /// Gets all available projects.
        /// </summary>
        public ObservableCollection<ProjectInfo> Projects
        {
            get { return _projects; }
            private set { _projects = value; }
        }

        /// <summary>
        /// Gets or sets the selected project.
        /// </summary>
        public ProjectInfo SelectedProject
        {
            get { return _selectedProject; }
            set
            {
                if (_selectedProject == value)
                    return;

                _selectedProject = value;
                if (_selectedProject != null)
                {
                    CurrentProject = ScanStore.GetProject(_selectedProject.Id);
                    Configuration.CurrentProjectId = CurrentProject.Id;
                    Context.SaveConfiguration();
                    OnPropertyChanged("ApplyScaleFactor");
                }
                OnPropertyChanged("SelectedProject");
            }
        }

        /// <summary>
        /// Returns to the previous panel.
        /// </summary>
        public void OnCont()
        {
            PanelStack.Pop();
        }

        /// <summary>
        /// Pushes a new project edit panel and updates the project list afterwards.
        /// </summary>
        public void OnNew()
        {
            var vm = new EditProjectVM(Context, Guid.Empty, Projects.ToArray());
            PanelStack.Push(vm, () => HandleEditPanelClose(vm));
        }

        /// <summary>
        /// Determines if the project can be deleted.
        /// </summary>
        /// <returns>True if the delete operation can be executed, otherwise false.</returns>
        public bool OnCanDelete()
        {
            return SelectedProject != null;
        }

        /// <summary>
        /// Deletes the currently selected project and updates the list of available projects.
        /// </summary>
        public void OnDelete()
        {
            if (!OnCanDelete())
                return;

            MessageBoxYesNo("Confirmation",
                "Do you really want to delete the project {0}?",
                () =>
                {
                    ScanStore.DeleteProject(SelectedProject.Id);
                    var selectedIndex = Projects.IndexOf(SelectedProject);
                    Projects.RemoveAt(selectedIndex);
                    if (Projects.Count <= selectedIndex)
                        selectedIndex = Projects.Count - 1;
                    if (selectedIndex == -1)
                    {
                        CurrentProject = null;
                        UpdateProjectList();
                    }
                    else
                    {
                        SelectedProject = Projects[selectedIndex];
                        CurrentProject = ScanStore.GetProject(SelectedProject.Id);
                    }
                },
                null,
                SelectedProject.Name);
        }

        /// <summary>
        /// Determines if the project can be edited.
        /// </summary>
        /// <returns>True if the edit project operation can be executed, otherwise false.</returns>
        public bool OnCanEdit()
        {
            return SelectedProject != null;
        }

        /// <summary>
        /// Pushes the the edit project panel and updates the project list afterwards.
        /// </summary>
        public void OnEdit()
        {
            if (!OnCanEdit())
                return;

            var vm = new EditProjectVM(Context, SelectedProject.Id, Projects.ToArray());
            PanelStack.Push(vm, () => HandleEditPanelClose(vm));
        }

        /// <summary>
        /// Determines if the project can be viewed.
        /// </summary>
        /// <returns>True if the view project operation can be executed, otherwise false.</returns>
        public bool OnCanView()
        {
            return SelectedProject != null;
        }

        /// <summary>
        /// Pushes the project data panel onto the stack.
        /// </summary>
        public void OnView()
        {
            if (!OnCanView())
                return;

            PanelStack.Push(new ProjectDataVM(Context, SelectedProject));
        }

        /// <summary>
        /// Determines if the project can be transferred.
        /// </summary>
        /// <returns>True if the transfer project operation can be executed, otherwise false.</returns>
        public bool OnCanTransferProject()
        {
            return _selectedProject != null;
        }

        /// <summary>
        /// Starts the project transfer operation.
        /// </summary>
        public void OnTransferProject()
        {
            if (!OnCanTransferProject())
                return;

            var vm = new TransferProjectVM(Context, SelectedProject);
            PanelStack.Push(vm, UpdateProjectList);
        }

        /// <summary>
        /// Determines if the Define Scale Factor command can be executed.
        /// </summary>
        /// <returns>True if the operation is allowed, false otherwise.</returns>
        public bool OnCanDefineScaleFactor()
        {
            return SelectedProject != null;
        }

        /// <summary>
        /// Runs the Define Scale Factor operation.
        /// </summary>
        public void OnDefineScaleFactor()
        {
            var scaleFactorVM = new ScaleFactorVM(Context);
            PanelStack.Push(scaleFactorVM);
        }

        public override void OnPopPanel(ref bool refusePopping)
        {
            if (SelectedProject != null)
                CurrentProject = ScanStore.GetProject(SelectedProject.Id);

            base.OnPopPanel(ref refusePopping);
        }

        private void HandleEditPanelClose(EditProjectVM e)
        {
            if (!e.ProjectSaved) return;

            UpdateProjectList();
            SelectedProject = ScanStore.GetProjectInfo(e.ProjectId);
            ScanControl.RemoveCamOriCalibrationParametersEx();
            Context.UpdateExternalCameraConnection();
        }

        protected virtual void UpdateProjectList()
        {
            var isExternalDiskAvailable = Environment.ExternalDisk != null && Environment.ExternalDisk.Available;
            _isExternalDiskAvailable = isExternalDiskAvailable;
            Context.LoadOrCreateCurrentProject();

            var sortedProjects =
                ScanStore.GetProjects().OrderBy(x => x.Name).ThenBy(x => x.Location).ToArray();

            Projects = new ObservableCollection<ProjectInfo>(sortedProjects);
            OnPropertyChanged("Projects");
            _selectedProject = Projects.FirstOrDefault(e => e.Id == CurrentProject.Id);
            OnPropertyChanged("SelectedProject");
            if (SelectedProject == null)
                SelectedProject = Projects.FirstOrDefault();
        }

        public override void UpdateView()
        {
            if (_isExternalDiskAvailable ==
                (Environment.ExternalDisk != null && Environment.ExternalDisk.Available)) return;

            UpdateProjectList();
        }
    }
}
