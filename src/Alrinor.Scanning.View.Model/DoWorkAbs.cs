/*
 * Makes sure a project is loaded and that a station setup suited to the requested task is current
 * before work starts, creating a standard setup when none fits. The current setup is kept only if
 * it belongs to the current project and ThisSetupIsInvalid does not reject it for the task and MMI
 * mode. Otherwise CreateStdSetupBefore either pushes a custom setup panel or builds a default
 * setup at once. The callback runs only when a setup has been kept, created or saved. Environment,
 * Configuration and scan defaults are all read through the view model interface given to the
 * constructor.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;


namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public abstract class DoWorkAbs : IConfigEnvironmentProvider, IDisposable
    {
        protected DoWorkAbs(IViewModelBaseAll viewModelBase)
        {
            ViewModelInterface = viewModelBase;
        }

        protected IViewModelBaseAll ViewModelInterface;

        public IViewContext Context
        {
            // Context goes through the ViewModelBase cast, so it throws when the interface is not
            // a ViewModelBase.
            get { return ViewModel.Context; }
        }

        protected ViewModelBase ViewModel
        {
            get { return ViewModelInterface as ViewModelBase; }
        }

        /// <summary>
        /// Load actual project from the file,
        /// Look for valid setups in memory, if no valid setup, create a standard one
        /// </summary>
        public void SetProjectAndSetup(TaskType taskType, Action onSetupStored = null)
        {
            Context.LoadOrCreateCurrentProject();

            // Look for setup in memory
            Setup setup = Environment.ScanControl.GetCurrentSetup();
            // A missing setup, or one left over from another project, is replaced by a new
            // standard setup.
            if (setup == null || setup.ProjectId != Environment.CurrentProject.Id)
            {
                CreateStdSetupBefore(onSetupStored);
                return;
            }

            if (ThisSetupIsInvalid(taskType, setup))
            {
                CreateStdSetupBefore(onSetupStored);
                return;
            }

            DoWorkTrace.TraceEvent(TraceEventType.Information, 1, "GetSetup: {0} ({1} - Station {2})", setup.Name, setup.Method, setup.StationPoint.Name);
            // On this path the callback runs synchronously because an existing setup is reused.
            onSetupStored?.Invoke();
        }


        /// <summary>
        /// Determines whether this setup is invalid.
        /// </summary>
        private bool ThisSetupIsInvalid(TaskType taskType, Setup setup)
        {
            IScanStore store = Environment.ScanStore;
            Result[] results = store.GetResults(setup);
            // A setup counts as used once it has range results; camera results count unless they
            // are external-camera results whose HasCamOriNamePrefix is set.
            bool anyGeoResults = results.OfType<RangeScanResult>().Any();
            var anyCamResults = results.OfType<ImageScanResult>().Any() ||
                       results.OfType<ImageScanExtCamResult>().Any(e => !e.HasCamOriNamePrefix);
            switch (Environment.CurrentMmiMode)
            {
                // In Full mode non-standard setups are always kept; a standard one is rejected for
                // measuring, preparation or registration tasks once it holds range results, and
                // kept otherwise.
                case MmiMode.Full:
                    // Only a standard setup can be invalid
                    if (setup.Method != SetupMethod.Standard)
                    {
                        return false;
                    }
                    switch (taskType)
                    {
                        case TaskType.DirectMeasurement:
                        case TaskType.ManualPrepare:
                        case TaskType.MeasurementProgram:
                        case TaskType.Registration:
                            return anyGeoResults;
                        default: // Compute heights does not allow a valid standard setup
                            return false;
                    }
                // Simple modes check setups of any method: range results block direct measurement
                // and registration, range or camera results block preparation and measurement
                // programs, and camera results alone block height computation.
                case MmiMode.Simple:
                case MmiMode.SimpleOnP20:
                    {
                        switch (taskType)
                        {
                            case TaskType.DirectMeasurement:
                            case TaskType.Registration:
                                return anyGeoResults;
                            case TaskType.ManualPrepare:
                            case TaskType.MeasurementProgram:
                                return anyGeoResults || anyCamResults;
                            case TaskType.ComputeHeights:
                                return anyCamResults;
                            default:
                                return false;
                        }
                    }
                // Any other mode never invalidates a setup.
                default:
                    return false;
            }
        }

        /// <summary>
        /// With custom configuration the callback waits until the pushed panel closes and fires
        /// only if the user saved a setup; otherwise the default setup is created and the callback
        /// invoked immediately.
        /// </summary>
        public void CreateStdSetupBefore(Action onSetupStored)
        {
            if (Configuration.StdSetupConfig == StdSetupConfigType.Custom)
            {
                // The new panel takes its context from whichever panel is currently on top of the
                // stack.
                var vm = new StandardStationSetupVM(((IContextProvider)Environment.PanelStack.CurrentPanel).Context);
                Environment.PanelStack.Push(vm, () =>
                { if (vm.SetupSaved && onSetupStored != null) { onSetupStored(); } });
            }
            else
            {
                createStdSetup();
                if (onSetupStored != null)
                {
                    onSetupStored();
                }
            }
        }

        /// <summary>
        /// Creates the standard setup.
        /// </summary>
        private void createStdSetup()
        {
            Project project = Environment.CurrentProject;
            SystemInfo systemInfo = Environment.SystemInfo;
            IScanStore scanStore = Environment.ScanStore;

            // create a unique name for the station point 
            string newPointName = scanStore.CreateUniquePointName(project.Id, project.StationIdTemplate.Length > 0 ? project.StationIdTemplate : Configuration.StationIdPrefix);

            // set up station at a new position or use existing position ?
            Point[] points = scanStore.GetPoints(project.Id);
            // Reuses a stored point with the generated name if one exists, otherwise creates a
            // point at 0,0,0.
            Point stationPoint = points.FirstOrDefault(p => p.Name == newPointName)
                ?? new Point(newPointName, project.Id, CoordinateType.ControlPoint, 0, 0, 0, "", "");

            // The point is turned into a control point and written back to the store before the
            // setup references it.
            stationPoint.ChangeToControlPoint();
            scanStore.Update(stationPoint);

            // compute new setup
            Setup setup = project.AddStdSetup(stationPoint,
                                        systemInfo.SerialNr,
                                        systemInfo.InstrumentType,
                                        systemInfo.FirmwareNr,
                                        Environment.ScanControl.GetLastGpsPositionEx(),
                                        0, 0, 0, 0);
            // store setup and specify it as current 
            DoWorkTrace.TraceEvent(TraceEventType.Information, 1, "new StdSetup is {0} ({1} - Station {2})", setup.Name, setup.Method, setup.StationPoint.Name);
            // Making the setup current is what lets a later SetProjectAndSetup call find and reuse
            // it.
            Environment.ScanControl.SetCurrentSetup(setup);
        }

        #region IConfigEnvironmentProvider Member

        public ViewEnvironment Environment
        {
            get { return ViewModelInterface.Environment; }
        }

        public ViewConfiguration Configuration
        {
            get { return ViewModelInterface.Configuration; }
            set { ViewModelInterface.Configuration = value; }
        }

        public ScanParameter DefaultScanParameters
        {
            get
            {
                return ViewModelInterface.DefaultScanParameters;
            }
            set
            {
                ViewModelInterface.DefaultScanParameters = value;
            }
        }

        static readonly TraceSource DoWorkTrace = new TraceSource("DOWORK");
        #endregion

        /// <summary>
        /// After disposal every member that reads through ViewModelInterface throws.
        /// </summary>
        public virtual void Dispose()
        {
            ViewModelInterface = null;
        }
    }
}
