/*
 * Runs the external camera orientation wizard as a chain of steps, each handing a callback to the
 * next. Run may first confirm that existing orientation parameters will be overwritten.
 * DefineTargets then opens a target picker, OnTargetsDefined starts a target and image scan,
 * OnScanCompleted adds the measurements and starts a calculation, and OnViewCamOriResultsCompleted
 * shows a results panel. The return state of that panel, read in OnResultsClosed, decides whether
 * to save, exit, pick more targets or rescan the newest targets. Measurements collect in one list
 * across rounds, so each calculation sees every round kept so far, and Exit ends the wizard
 * through the onPopped callback given to Run.
 */
namespace Alrinor.Scanning.View.Model.Scan.CamOri
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher;
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;

    public class CamOriWizzard : IConfigEnvironmentProvider, ICamOriTempName
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTargetsDefined()
        {
            // The picker sets Return when the user leaves without defining targets, and the wizard
            // then ends instead of scanning.
            if (defineTargetsStep.Return)
            {
                this.Exit();
                return;
            }
            // Kept so that a ReDo from the results panel can scan the same targets again without
            // picking them anew.
            this.NewestDefinedTargetScans = defineTargetsStep.DefinedTargetScans.Select((TargetScanEx e) => e.Value).ToList();
            this.ScanTargetsAndImages();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ScanTargetsAndImages()
        {
            // Built from CurrentSetup and the newest targets only; targets from earlier rounds
            // survive only through their entries in measurements.
            scanTargetAndImage = new CamOriScanTargetAndImage(viewModel, CurrentSetup, NewestDefinedTargetScans);
            scanTargetAndImage.Run(OnScanCompleted);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Exit()
        {
            // The callback is cleared before it is invoked, so it runs at most once per Run even
            // when a later step reaches Exit again.
            Action action = onPopped;
            onPopped = null;
            if (action != null)
            {
                action();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnViewCamOriResultsCompleted()
        {
            // Read before calculation is cleared. After a failed scan calculation is already null,
            // so the results panel is pushed with a null result rather than the wizard exiting.
            ExtCamFieldOrientCalculationResult extCamFieldOrientCalculationResult = (calculation == null) ? null : calculation.ExtCamFieldOrientCalculation;
            bool @return = calculation != null && calculation.Return;
            calculation = null;
            if (!@return)
            {
                resultsVM = new CamOriResultsVM(viewModel.Context, extCamFieldOrientCalculationResult, measurements);
                viewModel.PanelStack.Push(resultsVM, OnResultsClosed);
            }
            else
            {
                Exit();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnResultsClosed()
        {
            // Add keeps the collected measurements and picks further targets. ReDo first removes
            // the last scan round's measurements from the list and then scans
            // NewestDefinedTargetScans again, so the next calculation does not count them twice.
            switch (resultsVM.ReturnState)
            {
                case CamOriResultsVM.RetVal.Cancel:
                    Exit();
                    break;
                case CamOriResultsVM.RetVal.Save:
                    try
                    {
                        // Uses the camera properties captured in the constructor. If this call
                        // throws, the exception propagates and neither the connection update nor
                        // Exit runs.
                        viewModel.ScanControl.AddExtCamCalibrationParameters(cameraProperties.UserName, cameraProperties.SerialNumber, resultsVM.ReturnOrientation, true);
                        Context.UpdateExternalCameraConnection();
                        Environment.CamOriCalibReminder = CamOriCalibReminder.No;
                        Exit();
                        break;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                case CamOriResultsVM.RetVal.Add:
                    DefineTargets();
                    break;
                case CamOriResultsVM.RetVal.ReDo:
                    if (scanTargetAndImage != null)
                    {
                        foreach (ExtCamOrientMeasurement item in scanTargetAndImage.ResultCollection)
                        {
                            measurements.Remove(item);
                        }
                    }
                    ScanTargetsAndImages();
                    break;
                case CamOriResultsVM.RetVal.NoDefined:
                    Exit();
                    break;
                case CamOriResultsVM.RetVal.ParamError:
                    // ParamError leaves the wizard where it is, without calling Exit.
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCurrentSetup()
        {
            // Callback for the standard-setup creation started in the constructor; it re-reads the
            // setup so that later result queries use the new one.
            CurrentSetup = Context.Environment.ScanControl.GetCurrentSetup();
        }

        /// <summary>
        /// Every calculation receives this whole list. It grows by one scan round per Add and
        /// shrinks only on ReDo.
        /// </summary>
        private readonly List<ExtCamOrientMeasurement> measurements = new List<ExtCamOrientMeasurement>();

        private List<TargetScan> newestDefinedTargetScans;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DefineTargets()
        {
            // The wizard passes itself, so the picker can reach the view model, the configuration
            // and the temporary names through ICamOriTempName.
            defineTargetsStep = new CamOriTargetPicker(this, CurrentSetup, null, null);
            defineTargetsStep.StartPicking(OnTargetsDefined);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Run(Action onPopped = null)
        {
            ExtCameraProperties connectedExtCameraParams;
            this.onPopped = onPopped;
            connectedExtCameraParams = viewModel.ScanControl.GetConnectedExtCameraParams();
            // Warns only when the connected camera already carries orientation calibration and the
            // setup holds prefixed target and image results. Yes continues to target picking; No
            // exits.
            if (connectedExtCameraParams.IsCamOriCalib && HasCamOriResults())
            {
                Action no = Exit;
                MessageBoxVM.ShowYesNo("Confirmation", "Orientation parameters of the external camera already available. The parameters will be overwritten.\n Do you want to continue?", Context, viewModel.PanelStack, null, MessageBoxImage.Warning, DefineTargets, no);
            }
            else
            {
                DefineTargets();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasMixedCamOriResults()
        {
            Result[] results;
            ImageScanExtCamResult[] array;
            results = Context.Environment.ScanStore.GetResults(CurrentSetup);
            if (!results.Any())
            {
                return false;
            }
            array = results.OfType<ImageScanExtCamResult>().ToArray();
            if (!array.Any())
            {
                return false;
            }
            if (!array.Any((ImageScanExtCamResult e) => e.HasCamOriNamePrefix))
            {
                return false;
            }
            if (!results.OfType<TargetScanResult>().Any((TargetScanResult e) => e.HasCamOriNamePrefix))
            {
                return false;
            }
            return array.Any((ImageScanExtCamResult e) => !e.HasCamOriNamePrefix);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnScanCompleted()
        {
            if (scanTargetAndImage.Failed)
            {
                // Clearing calculation makes OnViewCamOriResultsCompleted treat the round as not
                // returned, so it pushes the results panel.
                defineTargetsStep = null;
                scanTargetAndImage = null;
                calculation = null;
                OnViewCamOriResultsCompleted();
            }
            else
            {
                // Appended before Calculate so that the new round joins the measurements of
                // earlier rounds.
                measurements.AddRange(scanTargetAndImage.ResultCollection);
                Calculate();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Calculate()
        {
            calculation = new CamOriCalculation(viewModel, measurements);
            calculation.Run(OnViewCamOriResultsCompleted);
        }

        private readonly ICamOriVM viewModel;

        private ExtCameraProperties cameraProperties;

        private Action onPopped;

        private CamOriTargetPicker defineTargetsStep;

        private CamOriScanTargetAndImage scanTargetAndImage;

        private CamOriCalculation calculation;

        private CamOriResultsVM resultsVM;

        private Setup currentSetup;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CamOriWizzard(ICamOriVM vmb, Setup currentSetup)
        {
            viewModel = vmb;
            if (viewModel.CurrentProject == null)
            {
                throw new ArgumentNullException("project");
            }
            if (currentSetup == null)
            {
                throw new ArgumentNullException("currentSetup");
            }
            // Must be set before HasMixedCamOriResults, which queries the results by CurrentSetup.
            CurrentSetup = currentSetup;
            if (CurrentSetup.Method == SetupMethod.Standard && HasMixedCamOriResults())
            {
                // UpdateCurrentSetup is passed as the callback so that CurrentSetup is re-read
                // once the standard setup has been created.
                new DoScanWork(viewModel).CreateStdSetupBefore(UpdateCurrentSetup);
            }
            // Captured once here; its user name and serial number are used when the results are
            // saved.
            cameraProperties = viewModel.ScanControl.GetConnectedExtCameraParams();
        }

        public List<TargetScan> NewestDefinedTargetScans
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return newestDefinedTargetScans;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                newestDefinedTargetScans = value;
            }
        }

        public Setup CurrentSetup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return currentSetup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                currentSetup = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasCamOriResults()
        {
            // True when the setup holds at least one prefixed image scan result and at least one
            // prefixed target scan result; Run uses it to decide whether to warn about
            // overwriting.
            Result[] results = Context.Environment.ScanStore.GetResults(CurrentSetup);
            if (!results.OfType<ImageScanExtCamResult>().Any((ImageScanExtCamResult e) => e.HasCamOriNamePrefix))
            {
                return false;
            }
            return results.OfType<TargetScanResult>().Any((TargetScanResult e) => e.HasCamOriNamePrefix);
        }

        public IViewContext Context
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return viewModel.Context;
            }
        }

        public ICamOriVM GetICamOriVm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return viewModel;
            }
        }

        public INewTempName GetINewTempName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the current target picker, which supplies the temporary target names. It
                // is null before DefineTargets runs and after a failed scan.
                return defineTargetsStep;
            }
        }

        public ViewEnvironment Environment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return viewModel.Environment;
            }
        }

        public ViewConfiguration Configuration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return viewModel.Configuration;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                viewModel.Configuration = value;
            }
        }

        public Alrinor.Scanning.Measurement.ScanParameter DefaultScanParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return viewModel.DefaultScanParameters;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                viewModel.DefaultScanParameters = value;
            }
        }
    }
}
