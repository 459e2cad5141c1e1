using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.View.Model.Manage.Projects;
using System.Collections.ObjectModel;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Displays a list of Projects, as well as the discrete items located within the selected Project.
    /// </summary>
    public class ProjectSelectionForPointsVM : ManageVM
    {
        #region Constructors
        /// <summary>
        /// ViewModel contstructor
        /// </summary>
        /// <param name="context">ViewContext to use for the ScanStore, ProjectStore, ExceptionHandler, and ScanningEnvironment</param>
        public ProjectSelectionForPointsVM(IViewContext context) :
            base (context)
        {
        }
        #endregion

        #region Properties and Property state variables

        private Manage.Projects.ProjectInfoListItem m_selectedProjectItem;

        /// <summary>
        /// ObservableCollection of ProjectInfoListItems
        /// </summary>
        public ObservableCollection<Alrinor.Scanning.View.Model.Manage.Projects.ProjectInfoListItem> ProjectItems { get; private set; }

        /// <summary>
        /// The current project selection
        /// </summary>
        public Manage.Projects.ProjectInfoListItem SelectedProjectItem
        {
            get
            {
                return m_selectedProjectItem;
            }
            set
            {
                if (m_selectedProjectItem == value)
                    return;

                m_selectedProjectItem = value;
                SelectedProject = m_selectedProjectItem == null ? null : (ProjectInfo)m_selectedProjectItem.Value;
                OnPropertyChanged("SelectedProjectItem");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Method to display the Import Control Points panel
        /// </summary>
        public void OnImportControlPoint()
        {
            if (!OnCanImportControlPoint())
                return;
            ImportControlPointVM importCtrlPoints = new ImportControlPointVM(Context, this.SelectedProjectItem.Id);

            PanelStack.Push(importCtrlPoints, this.UpdateProjectList);
        }



        /// <summary>
        /// Control points can only be imported when a project is selected.
        /// </summary>
        /// <returns></returns>
        public bool OnCanImportControlPoint()
        {
            return (this.SelectedProjectItem != null);
        }

        /// <summary>
        /// Method to display the ControlPointListVM panel
        /// </summary>
        public void OnShowControlPoints()
        {
            ControlPointListVM pointsList = new ControlPointListVM(Context, this.SelectedProject);
            PanelStack.Push(pointsList, this.UpdateProjectList);
        }

        /// <summary>
        /// Control points can only be shown when a project is selected.
        /// </summary>
        /// <returns></returns>
        public bool OnCanExecuteShowControlPoints()
        {
            return (this.SelectedProjectItem != null);
        }

        /// <summary>
        /// Method to cancel and return to the main menu
        /// </summary>
        public void OnCancel()
        {
            BackToMainMenu();
        }


        /// <summary>
        /// Method to export the control points
        /// </summary>
        public void OnExportControlPoints()
        {
            if (!OnCanExportControlPoints())
                return;

            PointsExporter exporter = new PointsExporter(this.Context);

            var defaultPoints = ScanStore.GetPoints(SelectedProjectItem.Id).Where(e => !e.IsDeleted);
            var pointPoints = defaultPoints.OrderBy(e => e.Name);
            IEnumerable<Point> points = Configuration.IncludeTargetsInCtrlPointExport ?
                        pointPoints :
                        pointPoints.Where( e => e.IsControlPoint);
            
            exporter.Export(SelectedProjectItem.Name,
                                points.Select(e => new PlotablePoint(e, true)));
        }

        /// <summary>
        /// Determines whether this instance can configure extport control points.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can configure extport control points; otherwise, <c>false</c>.
        /// </returns>
        public bool OnCanConfigureExtportControlPoints()
        {
            return true;
        }

        /// <summary>
        /// Method to configure the export of control points.
        /// </summary>
        public void OnConfigureExtportControlPoints()
        {
            if (!OnCanConfigureExtportControlPoints())
                return;
            PanelStack.Push(new ControlPointsExportConfigVM(Context), null);
        }

        /// <summary>
        /// Determines whether this instance can export control points.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can export control points; otherwise, <c>false</c>.
        /// </returns>
        public bool OnCanExportControlPoints()
        {
            if (SelectedProjectItem == null)
                return false;

            int ctrPtCount = Configuration.IncludeTargetsInCtrlPointExport ?
                                SelectedProjectItem.NumberOfControlPoints + SelectedProjectItem.NumberOfTargets : 
                                SelectedProjectItem.NumberOfControlPoints;

            if (ctrPtCount == 0)
                return false;

            if (!Environment.RunsOnScanner)
                return true;

            var diskInfo = ScanStore.GetDiskInfo(StorageLocation.InternalMemory);
            return (diskInfo.Available && diskInfo.CanWrite);
        }

        private int CountUsbPoints(Guid projectId)
        {
            var points = ScanStore.GetPoints(projectId);
            return points.Count(p => !p.IsDeleted && !p.IsControlPoint);
        }

        /// <summary>
        /// Loads the Project list from the scanStore and populates the ProjectItems list
        /// </summary>
        protected override void UpdateProjectList()
        {
            base.UpdateProjectList();

            // linkage to bind the project items to the combobox:
            ProjectItems = new ObservableCollection<Manage.Projects.ProjectInfoListItem>(
                        Projects.Select(e => new Manage.Projects.ProjectInfoListItem(e, CountUsbPoints(e.Id))));

            if (SelectedProject != null)
            {
                this.m_selectedProjectItem = ProjectItems.FirstOrDefault(e => e.Id == SelectedProject.Id);
            }            
        }
        #endregion
    }
}
