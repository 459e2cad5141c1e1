/*
 * Backs the project overview page: it loads a project from the scan store, preselects a setup, and
 * holds the plot state that the view binds to (visibility flags, station items, zoom and pan).
 * Both constructors run the same sequence: load the project, pick the setup, then call
 * InitializePlot, which seeds the flags from Configuration and builds the station list. Navigation
 * methods push other pages onto PanelStack, each guarded by a matching OnCan method. The zoom
 * methods keep ZoomFactor between 1 and 16 by doubling or halving it, and raise the change
 * notification themselves because that property has no notifying setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Infrastructure;
using Point = System.Windows.Point;

namespace Alrinor.Scanning.View.Model
{
    public class ProjectDataVM : TraverseManagementBaseVM, IStationsPlotVM
    {
        public ProjectDataVM(IViewContext context, ProjectInfo projectInfo)
            : base(context, projectInfo)
        {
            Guid id = projectInfo.Id;

            Project = ScanStore.GetProject(id);
            var currentSetup = ScanControl.GetCurrentSetup();
            // Prefers the setup whose Id matches the scanner's current setup; if none matches, it
            // falls back to the project's first setup, and to null when the project has no setups,
            // which disables the scan world buttons.
            SelectedSetup = Project.Setups.FirstOrDefault(p => p.Id == currentSetup.Id) ?? Project.Setups.FirstOrDefault();

            InitializePlot();
        }

        public ProjectDataVM(IViewContext context, Guid projectId)
            : base(context, projectId)
        {
            Project = ScanStore.GetProject(projectId);
            var currentSetup = ScanControl.GetCurrentSetup();
            SelectedSetup = Project.Setups.FirstOrDefault(p => p.Id == currentSetup.Id) ?? Project.Setups.FirstOrDefault();

            InitializePlot();
        }

        #region Project

        public Project Project { get; private set; }

        public Setup SelectedSetup
        {
            get { return selectedSetup; }

            set
            {
                // Skipping equal values avoids raising a change notification when the setup has
                // not changed.
                if (selectedSetup == value)
                    return;

                selectedSetup = value;
                OnPropertyChanged("SelectedSetup");
            }
        }

        public bool ShowTraversesTab
        {
            get
            {
                // Read from the feature table on each get and never announced through
                // OnPropertyChanged, so the view only sees the value it read when binding.
                return Environment.FeatureTable.IsTraverseSupported;
            }
        }


        private void InitializePlot()
        {
            // Set through the non-notifying private setter, which is enough here because this runs
            // inside the constructor before any binding exists.
            ZoomFactor = 1;

            ShowStations = Configuration.ProjectPlotShowStations;
            ShowTargets = Configuration.ProjectPlotShowTargets;
            ShowStationIds = Configuration.ProjectPlotShowStationIds;
            ShowTargetIds = Configuration.ProjectPlotShowTargetIds;

            // Built last so GetStationItems sees the ShowStdSetupTargets value, which is still
            // false at this point.
            ProjectStations = GetStationItems();
        }

        public IEnumerable<StationItem> ProjectStations
        {
            get
            {
                return projectStations;
            }

            set
            {
                projectStations = value;
                OnPropertyChanged("ProjectStations");
            }
        }

        public CanvasProjectPlotter ProjectPlotter
        {
            get { return projectPlotter; }
        }

        public bool ShowStdSetupTargets
        {
            get { return showStdSetupTargets; }

            set
            {
                if (showStdSetupTargets == value)
                    return;

                // The station items depend on this flag through ToStationItem, so the list is
                // rebuilt before the flag's own change is announced.
                showStdSetupTargets = value;

                // update station items
                ProjectStations = GetStationItems();

                OnPropertyChanged("ShowStdSetupTargets");
            }
        }

        public bool ShowTargets
        {
            get
            {
                return showTargets;
            }

            set
            {
                if (showTargets == value)
                    return;

                showTargets = value;
                OnPropertyChanged("ShowTargets");
            }
        }

        public bool ShowStations
        {
            get
            {
                return showStations;
            }

            set
            {
                if (showStations == value)
                    return;

                showStations = value;
                OnPropertyChanged("ShowStations");
            }
        }

        public bool ShowTargetIds
        {
            get
            {
                return showTargetIds;
            }

            set
            {
                if (showTargetIds == value)
                    return;

                showTargetIds = value;
                OnPropertyChanged("ShowTargetIds");
            }
        }

        public bool ShowStationIds
        {
            get
            {
                return showStationIds;
            }

            set
            {
                if (showStationIds == value)
                    return;

                showStationIds = value;
                OnPropertyChanged("ShowStationIds");
            }
        }

        /// <summary>
        /// Switch to the select scan world (setup) page
        /// </summary>
        public void OnSelectScanWorld()
        {
            // Commands can be invoked without their OnCan check, so the guard is repeated here to
            // avoid pushing a page with a null setup.
            if (!OnCanSelectScanWorld())
                return;

            // predecessor is this page
            PanelStack
                .Push(new ViewScanWorldVM(Context, SelectedSetup));
        }

        /// <summary>
        /// Is it possible to switch to the select scan world page
        /// </summary>
        public bool OnCanSelectScanWorld()
        {
            return SelectedSetup != null;
        }

        /// <summary>
        /// Switch to the scan world info page
        /// </summary>
        public void OnScanWorldInfo()
        {
            if (!OnCanScanWorldInfo())
                return;

            // predecessor is this page
            PanelStack
                .Push(new ScanWorldInfoVM(Context, SelectedSetup));
        }

        /// <summary>
        /// Is it possible to switch to the scan world info page
        /// </summary>
        public bool OnCanScanWorldInfo()
        {
            return SelectedSetup != null;
        }

        /// <summary>
        /// config button clicked
        /// </summary>
        public void OnConfig()
        {
            // The config page writes its choices to Configuration; the callback below copies them
            // back into the local flags once that page finishes, and each setter notifies only the
            // flags that actually changed.
            var projectPlotConfigVM = new ProjectPlotConfigVM(Context);

            // when the viewmodel stops, update the internal
            // visibility flags
            PanelStack.Push(projectPlotConfigVM, () =>
                {
                    ShowTargets = Configuration.ProjectPlotShowTargets;
                    ShowStations = Configuration.ProjectPlotShowStations;
                    ShowStationIds = Configuration.ProjectPlotShowStationIds;
                    ShowTargetIds = Configuration.ProjectPlotShowTargetIds;
                });
        }

        /// <summary>
        /// cont button is clicked
        /// </summary>
        public void OnCont()
        {
            // remove this page from the stack
            PanelStack.Pop();
        }


        #endregion



        #region pan and zoom

        /// <summary>
        /// Indicates if pan mode is enabled
        /// </summary>
        public bool PanMode
        {
            get { return panMode; }

            set
            {
                if (panMode == value)
                    return;

                panMode = value;
                OnPropertyChanged("PanMode");
            }
        }

        /// <summary>
        /// Zoom level  of the project plot
        /// </summary>
        public double ZoomFactor { get; private set; }

        /// <summary>
        /// Plotter pan
        /// </summary>
        public Point Pan
        {
            get { return pan; }

            set
            {
                if (pan == value)
                    return;

                pan = value;
                OnPropertyChanged("Pan");
            }
        }

        /// <summary>
        /// Is it possible to zoom all
        /// </summary>
        public bool OnCanZoomAll()
        {
            // Zoom all is only meaningful after zooming in, so it is disabled at the base factor
            // of 1.
            return ZoomFactor > 1.0;
        }

        /// <summary>
        /// zoom all of the plotter canvas
        /// </summary>
        public void OnZoomAll()
        {
            // Resets both pan and zoom, because a leftover pan offset at factor 1 would shift the
            // whole plot.
            Pan = new Point(0, 0);
            ZoomFactor = 1;
            OnPropertyChanged("ZoomFactor");
        }

        /// <summary>
        /// Is it possible to zoom in
        /// </summary>
        public bool OnCanZoomIn()
        {
            // The check runs before doubling, so the factor steps 1, 2, 4, 8, 16; at 16 the check
            // fails, which makes 16 the largest reachable zoom.
            return ZoomFactor <= 8.0;
        }

        /// <summary>
        /// zoom in button is clicked
        /// </summary>
        public void OnZoomIn()
        {
            // ZoomFactor has a private auto setter with no notification, so the change is raised
            // explicitly.
            ZoomFactor *= 2;
            OnPropertyChanged("ZoomFactor");
        }

        /// <summary>
        /// Is it possible to zoom out
        /// </summary>
        public bool OnCanZoomOut()
        {
            // Halving is allowed only above 1, so repeated zoom-out steps from 16 stop at 1 and
            // never go below it.
            return ZoomFactor > 1.0;
        }

        /// <summary>
        /// zoom out button is clicked
        /// </summary>
        public void OnZoomOut()
        {
            ZoomFactor /= 2;
            OnPropertyChanged("ZoomFactor");
        }

        #endregion

        private IEnumerable<StationItem> GetStationItems()
        {
            // ToList materializes the items once, so the plot keeps a fixed snapshot until this
            // method is called again.
            return Project.Stations.Select(w => w.ToStationItem(Environment.ScanStore, ShowStdSetupTargets)).ToList();
        }

        private Setup selectedSetup;
        private IEnumerable<StationItem> projectStations;
        private bool showStdSetupTargets;
        private bool showTargets;
        private bool showStations;
        private bool showTargetIds;
        private bool showStationIds;
        private bool panMode;
        private Point pan;

        /// <summary>
        /// Created once with the view model and never replaced, so the view can bind to it
        /// directly.
        /// </summary>
        private readonly CanvasProjectPlotter projectPlotter = new CanvasProjectPlotter();
    }
}
