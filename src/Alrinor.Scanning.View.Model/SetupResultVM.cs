/*
 * Shows the outcome of a setup calculation and lets the user end the panel by storing, discarding
 * or re-picking a target. Init takes the result and the previous setup, marks backsights without a
 * measured center as unused and sets a failure status text. Each exit route sets State before the
 * panel is popped, so the code that pushed the panel can read State to decide what to do next.
 * OnPopPanel refuses a pop while State is still Unknown and sends the user to discard or to a save
 * prompt. Storing checks the accuracy limits for the setup method and asks for confirmation when
 * any limit is exceeded.
 */
using System;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public abstract class SetupResultVM : ViewModelBase
    {
        /// <summary>
        /// Previous setup handed in by Init; protected so derived classes can reach it.
        /// </summary>
        protected Setup OldSetup;

        private Backsight selectedBacksight;
        /// <summary>
        /// Direction picked in the live image, transformed through the current setup; stays null
        /// until OnTargetPickedCompleted receives a selected vector.
        /// </summary>
        private SensorDirection pickedSensorDirection;


        public SetupResultVMState State { get; protected set; }

        public CalculateSetupResult Result { get; protected set; }

        /// <summary>
        /// Will be initialized from the derived class
        /// </summary>
        protected SetupResultVM(IViewContext context)
            : base(context)
        {
            PickedSensorDirection = null;
        }

        /// <summary>
        /// Must run before the panel is used, since SelectedBacksight and the can-methods
        /// dereference Result; resetting State to Unknown makes OnPopPanel ask again.
        /// </summary>
        public virtual void Init(CalculateSetupResult result, Setup oldSetup)
        {
            Result = result;
            State = SetupResultVMState.Unknown;
            OldSetup = oldSetup;

            // Changes the backsight objects of the result itself, so a backsight without a
            // measured center is no longer counted as used for calculation.
            foreach (Backsight backsight in result.Backsights)
                if (backsight.MeasuredCenter == null)
                    backsight.UsedForCalculation = false;

            if (result.Setup == null)
                StatusText = StringTable.Translate("Setup could not be calculated@StatusBar");

            // Runs after the Setup check, so when both conditions hold this message replaces the
            // previous one.
            if (result.Backsights.All(e => e.MeasuredCenter == null))
                StatusText = StringTable.Translate("No valid Target Scan@StatusBar");
        }

        public override void OnPopPanel(ref bool refusePopping)
        {
            // Quitting skips the prompt: State becomes DiscardSetup and refusePopping is left
            // unchanged, so the pop goes ahead.
            if (QuitButton)
            {
                // Quit application selected.
                State = SetupResultVMState.DiscardSetup;
                return;
            }

            if (State == SetupResultVMState.Unknown)
            {
                // The discard and store handlers pop the panel themselves after setting State, so
                // this pop is refused to avoid leaving with State still Unknown.
                refusePopping = true;

                // && binds tighter than ||: discard without asking if the return button was used,
                // or if a result exists whose calculation was not successful; a null Result
                // without the return button reaches the prompt.
                if (ReturnButton || Result != null && Result.CalculateSetupResultState != CalculateSetupResultState.Successful)
                    OnDiscardSetup();
                else
                    MessageBoxYesNo("Do you want to save the results?", null, OnStoreSetup, OnDiscardSetup);
            }
        }

        public Backsight SelectedBacksight
        {
            get
            {
                // Falls back to the first backsight and caches it; this stays null when there are
                // no backsights.
                return selectedBacksight
                    ?? (selectedBacksight = Result.Backsights.FirstOrDefault());
            }
            set
            {
                // Same value raises no change notification.
                if (selectedBacksight == value)
                    return;

                selectedBacksight = value;
                OnPropertyChanged(nameof(SelectedBacksight));
            }
        }

        public SensorDirection PickedSensorDirection
        {
            get { return pickedSensorDirection; }
            private set { pickedSensorDirection = value; }
        }



        #region Quit

        public bool OnCanQuit()
        {
            return true;
        }

        public virtual void OnQuit()
        {
            // Set before navigating so OnPopPanel and OnDiscardSetup follow the quit path.
            QuitButton = true;
            BackToMainMenu();
        }

        #endregion


        #region ViewBackSight

        public void OnViewBackSight()
        {
            if (!OnCanViewBackSight())
                return;

            // The viewer receives every backsight's scan and starts on the selected one.
            var panel = new TargetViewerVM(Context, Result.Backsights.Select(e => e.Scan), SelectedBacksight.Scan);

            PanelStack.Push(panel, null);
        }

        public bool OnCanViewBackSight()
        {
            return Result != null
                && SelectedBacksight != null
                && SelectedBacksight.Scan != null
                && SelectedBacksight.Scan.NumScannedLines > 0;
        }

        #endregion


        #region ShowInfoTargetResult

        public void OnShowInfoTargetResult()
        {
            if (!OnCanShowInfoTargetResult())
                return;

            ScanStore.GetPoints(CurrentProject.Id);

            var items = Result.Backsights
                .Select(e => new TargetScanResultListItem(Configuration, e.Scan))
                .ToArray();

            // Items are matched to the selection by target Id; Single throws if no item, or more
            // than one, has that Id.
            TargetInfoViewerVM panel = new TargetInfoViewerVM(Context, Result.Setup, items, items.Single(e => e.Target.Id == SelectedBacksight.Target.Id));

            PanelStack.Push(panel, null);
        }

        public bool OnCanShowInfoTargetResult()
        {
            return Result.Setup != null && Result.Backsights.Length > 0;
        }

        #endregion


        #region StoreSetup

        /// <summary>
        /// Requires a result, a setup that belongs to the current project, an overall success and
        /// no calculation error; other CalculateSetupResultState values pass.
        /// </summary>
        public virtual bool OnCanStoreSetup()
        {
            if (Result == null)
                return false;

            if (Result.Setup == null || Result.Setup.ProjectId != CurrentProject.Id)
                return false;

            if (Result.State != ResultState.Success)
                return false;

            if (Result.CalculateSetupResultState == CalculateSetupResultState.ErrorDuringCalculation)
                return false;

            return true;
        }

        public virtual void OnStoreSetup()
        {
            if (!OnCanStoreSetup())
                return;

            var thresholdReached = false;

            // Known-backsight limits are checked against the first backsight only.
            if (Result.Setup.Method == SetupMethod.KnownBacksight)
            {
                thresholdReached = this.TestKnownvalidation();
            }

            // The resection limits are stored on the setup. A used backsight exceeds them if the
            // absolute value of its height or horizontal delta is above the limit: a height delta
            // of -0.015 against a Z limit of 0.01 gives 0.015 > 0.01. Other methods run no check.
            if (Result.Setup.Method == SetupMethod.Resection || Result.Setup.Method == SetupMethod.Resection6Parameter)
            {
                Result.Setup.ThresholdPosition = this.Configuration.ResectionXYLimit;
                Result.Setup.ThresholdHeight = this.Configuration.ResectionZLimit;
                Result.Setup.ThresholdOrientation = this.Configuration.ResectionAzLimit;


                thresholdReached |= Result.Backsights.Where(e => e.UsedForCalculation).Any(e => Math.Abs(e.Delta.Height) > this.Configuration.ResectionZLimit);
                thresholdReached |= Result.Backsights.Where(e => e.UsedForCalculation).Any(e => Math.Abs(e.Delta.HorizontalDistance) > this.Configuration.ResectionXYLimit);
                // The azimuth limit is compared with the sigma Kappa of the result rather than
                // with a per-backsight delta.
                thresholdReached |= Result.Sigma.Kappa > this.Configuration.ResectionAzLimit;
            }

            // State is set before Pop so the code that pushed the panel sees SaveSetup.
            Action storeSetup = () =>
            {
                State = SetupResultVMState.SaveSetup;
                PanelStack.Pop();
            };

            if (!thresholdReached)
            {
                storeSetup();
                return;
            }

            // Answering no passes null, so State stays Unknown and the panel stays open.
            MessageBoxYesNo("Confirmation", "Configured setup accuracy not achieved!\nDo you want to store the setup anyway?",
                storeSetup, null);
        }
        /// <summary>
        /// Uses the traverse limits when in a traverse and the known-backsight limits otherwise; a
        /// threshold is written to the setup only for checks that are enabled. Indexing
        /// Backsights[0] throws if there are no backsights.
        /// </summary>
        private bool TestKnownvalidation()
        {
            var isThresholdReached = false;

            double valXYLimit, valZLimit;
            bool xyCheckAct, zCheckAct;

            if (this.IsInTraverse)
            {
                xyCheckAct = this.Configuration.TraversePosCheck;
                valXYLimit = this.Configuration.TraversePosLimit;
                zCheckAct = this.Configuration.TraverseHtCheck;
                valZLimit = this.Configuration.TraverseHtLimit;
            }
            else
            {
                xyCheckAct = this.Configuration.KnonwBSXYCheck;
                valXYLimit = this.Configuration.KnownBSXYLimit;
                zCheckAct = this.Configuration.KnownBSZCheck;
                valZLimit = this.Configuration.KnownBSZLimit;
            }

            if (xyCheckAct)
            {
                var xyCheck = Math.Abs(this.Result.Backsights[0].Delta.HorizontalDistance) > valXYLimit;
                isThresholdReached |= xyCheck;
                Result.Setup.ThresholdPosition = valXYLimit;
            }
            if (zCheckAct)
            {
                isThresholdReached |= Math.Abs(this.Result.Backsights[0].Delta.Height) > valZLimit;
                Result.Setup.ThresholdHeight = valZLimit;
            }
            return isThresholdReached;
        }
        #endregion

        #region DiscardSetup

        /// <summary>
        /// When quitting, returns to the main menu instead of popping one panel.
        /// </summary>
        public virtual void OnDiscardSetup()
        {
            State = SetupResultVMState.DiscardSetup;

            if (QuitButton)
                BackToMainMenu();
            else
                PanelStack.Pop();
        }

        #endregion


        #region PickTarget

        public bool OnCanPickTarget()
        {
            return SelectedBacksight != null;
        }

        public virtual void OnPickTarget()
        {
            if (!OnCanPickTarget())
                return;

            // Navigate to the VM for selecting the target. Get his direction as a result.

            var activityId = SelectedBacksight.Scan.ActivityId;
            // The as cast yields null when the stored activity is not a TargetScan; the viewer
            // then opens without an initial direction.
            var currTargetScan = ScanStore.GetActivity(CurrentProject.Id, activityId) as TargetScan;

            Direction adjustedDir = null;
            if (currTargetScan != null)
            {
                var activeDir = currTargetScan.GuessCenter.Direction;
                var activeSensDir = new SensorDirection(activeDir.Az, activeDir.El);
                var currSetup = ScanControl.GetCurrentSetup();
                // The guessed target center is turned into a direction through the current setup,
                // so the live image opens pointed at the target.
                adjustedDir = currSetup.Transform(activeSensDir);
            }


            var imgViewerSettings = new ImageViewerSettings
            {
                AllowMultipleSelection = false,
                AllowStartScan = false,
                InitialDirection = adjustedDir
            };

            var panel = new PickVectorFromLiveImageViewModel(Context, Context.DefaultScanParameters, imgViewerSettings);

            // The completion callback receives the same panel instance, read through its
            // ISelVector interface.
            PanelStack.Push(panel, () => OnTargetPickedCompleted(panel));
        }

        protected void OnTargetPickedCompleted(ISelVector selVector)
        {
            // With no vector selected, State and the panel stay unchanged, so the user is still on
            // the result panel.
            if (selVector.SelectedVector == null)
                return;

            var currSetup = this.ScanControl.GetCurrentSetup();
            PickedSensorDirection = currSetup.Transform(selVector.SelectedVector.Direction);

            // Pops only after PickedSensorDirection is stored, so RedoActivity can use it.
            State = SetupResultVMState.RedoActivityGroup;
            PanelStack.Pop();
        }

        #endregion

        protected internal abstract void RedoActivity(SetupDefinitonVM setupDefinitonVm, SetupResultVM resultViewModel);
    }
}
