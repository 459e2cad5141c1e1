using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// This class represents the logic of the tilt compensator calibration view and calculates the differences
    /// between the calibrated and the stored tilt parameters.<br/>
    /// Gives the user the option to use calculated indies values and set to the instrument config.
    /// </summary>
    public class CaATiltCompParametersVM : CaAViewModelBase
    {
        private ObservableCollection<Data.CaAKinematicParameterWithQuality> _calibratedTiltParameters;

        private ObservableCollection<Data.CaAKinematicParameterWithQuality> _deltaParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="CaATiltCompParametersVM"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaATiltCompParametersVM(IViewContext context)
            : base(context)
        {
            try
            {
                Title = StringTable.Translate("Setting Tilt Compensator Indices@TitleBar");

                Task runCalibrationTask = new Task(CaAWork);
                runCalibrationTask.ContinueWith(delegate(Task task)
                {
                    if (task.Exception != null)
                    {
                        ViewModelBase.Tracer.TraceInformation(
                            "Task aborded because of {0}",
                            task.Exception.InnerException);
                    }
                },
                TaskContinuationOptions.OnlyOnFaulted);

                runCalibrationTask.Start();
            }
            catch (Exception e)
            {
                ViewModelBase.TraceException(e);
            }
        }

        /// <summary>
        /// Gets or sets the delta parameters.
        /// </summary>
        /// <value>The delta parameters.</value>
        public ObservableCollection<Data.CaAKinematicParameterWithQuality> DeltaParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._deltaParameters; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._deltaParameters == value)
                {
                    return;
                }

                this._deltaParameters = value;
                OnPropertyChanged("DeltaParameters");
            }
        }

        /// <summary>
        /// Performs Check and Adjust Tilt Calibration 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CaAWork()
        {
            try
            {
                var worker = new DoScanWork(this);

                //Ensures that the current position before starting the task is safed
                worker.SetUserStartPosition();

                worker.CalibrateTiltCompensator(delegate(Data.ActivityGroup caGroup)
                {
                    //Move to user start position, because we dont need the target marks anyomore
                    worker.MoveToUserStartPosition();

                    //Calculate the differences from the results
                    SetMessagesAndWaitForResults(caGroup);
                });
            }
            catch (Exception e)
            {
                ViewModelBase.TraceException(e);
            }
        }

        /// <summary>
        /// Reads the calibration results and calculates the delta parameters.
        /// </summary>
        /// <param name="caGroup">The check and adjust activity group.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetMessagesAndWaitForResults(Data.ActivityGroup caGroup)
        {
            try
            {
                //Gets the tilt parameters that we stored before
                var caParameters = this.ScanControl.GetCheckAndAdjustParameters();
                var activity = caGroup.Activities.First();
                var results = this.ScanControl.GetLastResults();
                var res=(Data.CaATiltCalibrationResult) results[activity.Id];
                this._calibratedTiltParameters = new ObservableCollection<Data.CaAKinematicParameterWithQuality>(
                    res.CalibratedTiltParameters.Values);

                var deltaList = new ObservableCollection<Data.CaAKinematicParameterWithQuality>();
                // Calculates the differences between the calibrated and stored tilt parameters
                foreach (var tiltparameter in res.CalibratedTiltParameters.Values)
                {
                    var matchingParameter = caParameters.First(x => x.Type == tiltparameter.Type);

                    deltaList.Add(
                        new Data.CaAKinematicParameterWithQuality(
                            tiltparameter.Type,
                            tiltparameter.Value - matchingParameter.Value,
                            0));
                }

                DeltaParameters = deltaList;
            }
            catch (Exception e)
            {
                ViewModelBase.TraceException(e);
            }
        }

        /// <summary>
        /// Handles popping the panel.<br/>
        /// If not canceling, the user is asked whether the results shall be discarded and popping is refused.
        /// </summary>
        /// <param name="refusePopping">
        ///    true to refuse the popping, otherwise false.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            try
            {
                if (!IsCanceling)
                {
                    AskQuit();
                    refusePopping = true;
                    return;
                }

                base.OnPopPanel(ref refusePopping);
            }
            catch (Exception e)
            {
                ViewModelBase.TraceException(e);
            }
        }

        /// <summary>
        /// Checks whether it is possible to save the changes.
        /// </summary>
        /// <returns>True if it is possible, otherwise false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanSet()
        {
            // not valide if no results are available
            if (this._calibratedTiltParameters != null && this._calibratedTiltParameters.Any()
                && !this._calibratedTiltParameters.Any(e => double.IsNaN(e.Value)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Saves the changes and switches back to the parent view model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSet()
        {
            try
            {
                if (!OnCanSet())
                {
                    return;
                }

                AskSetResult();
            }
            catch (Exception e)
            {
                ViewModelBase.TraceException(e);
            }
        }

        /// <summary>
        /// Checks whether it is possible to quit.
        /// </summary>
        /// <returns>True if it is possible, otherwise false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool OnCanQuit()
        {
            return true;
        }

        /// <summary>
        /// Discards the changes and switches back to the parent view model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnQuit()
        {
            try
            {
                if (!OnCanQuit())
                {
                    return;
                }

                AskQuit();
            }
            catch (Exception e)
            {
                ViewModelBase.TraceException(e);
            }
        }

        /// <summary>
        /// Asks the user to confirm storing the parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AskSetResult()
        {
            try
            {
                this.MessageBoxYesNo(
                    "Confirmation",
                    "The tilt compensator parameters of your instrument will be changed according" 
                    + " to the check results.\n\n Do you really want to continue?",
                    YesResult,
                    AskQuit);
            }
            catch (Exception e)
            {
                ViewModelBase.TraceException(e);
            }
        }

        /// <summary>
        /// Asks the user to confirm discarding the results, if there are any.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AskQuit()
        {
            try
            {
                if (OnCanSet())
                {
                    MessageBoxYesNo(
                        "Confirmation",
                        "The Check & Adjust tilt results will be discarded and the tilt compensator parameters"
                        + " of your system will not be updated.\n\nDo you really want to continue?",
                        NoResult,
                        AskSetResult);
                }
                else
                {
                    NoResult();
                }
            }
            catch (Exception e)
            {
                ViewModelBase.TraceException(e);
            }
        }

        /// <summary>
        /// Sets the check and adjust parameters to tilt compensator config and go back to the parent view model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void YesResult()
        {
            try
            {
                var caParams = this._calibratedTiltParameters.Cast<Data.CaAKinematicParameter>().ToList();
                this.ScanControl.SetCheckAndAdjustParameters(caParams);

                ScannerConfiguration config = this.ScanControl.GetConfiguration();
                config.CompensatorCalibrationRequired = false;
                this.ScanControl.SetConfiguration(config);

                BackToMainMenu();
            }
            catch (Exception e)
            {
                ViewModelBase.TraceException(e);
            }
        }

        /// <summary>
        /// Goes back to the main menu.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NoResult()
        {
            BackToMainMenu();
        }
    }
}
