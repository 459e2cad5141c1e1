/*
 * Drives the scan task panel through paired OnCanX checks and OnX actions that save the
 * configuration and then start a scan, open target definition, open the result viewers, create a
 * standard setup or run a backsight check through DoScanWork and the panel stack. A scan follows
 * this path: OnScan, then CheckStartScan (parameter validation plus scanner flags), then an
 * optional external camera orientation prompt, then DoExecuteScan, the compensator check,
 * DoScanWork.RunScan and finally OnRunScanFinished. The newest range scan and the newest imaging
 * result are cached from CurrentResults and refreshed by UpdateValues. The resolution tab choice
 * is mirrored between Configuration.SelectedResTab and LocalScanParameter.ActiveScanSetting, and
 * extended overview modes pin it to the standard tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Model.Scan.CamOri;
using System.Diagnostics;
using System.ComponentModel;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public class TaskParameterVM : TaskParameterBaseVM
    {
        #region attribute - fields

        /// <summary>
        /// Created on the first NowGpsToBlue call and never reset, so the two-second wait happens
        /// once per instance.
        /// </summary>
        Stopwatch _gpsToRedStopWatch;
        /// <summary>
        /// Newest range scan by End. UpdateValues sets it, and OnCanViewLastScan also fills it when
        /// it is null.
        /// </summary>
        RangeScanResult _lastRangeScan;
        Data.IImagingResult _lastImageSetup;
        /// <summary>
        /// Public code can only write this value. When it is set, OnCanScan holds back scans on
        /// Standard setups that carry a GPS position.
        /// </summary>
        private bool _isNewSetup = false;
        #endregion

        #region constructor


        public TaskParameterVM(IViewContext context, ScanParameter scanParameter)
            : base(context, scanParameter)
        {
            // SetTitle reads CurrentProject.Name and CurrentSetup.StationPoint.Name, so both must
            // already be available once the base constructor has run.
            SetTitle();
            LocalScanParameter.ActiveScanSetting = this.Configuration.SelectedResTab;
            // Listening to its own PropertyChanged lets a switch to an extended overview mode
            // force the standard resolution tab.
            this.PropertyChanged += OnThisPropertyChanged;
        }

        #endregion

        public bool IsNewSetup
        {
            private get
            {
                return _isNewSetup;
            }

            set
            {
                _isNewSetup = value;
            }
        }

        #region CommandHandling

        public bool ShowStdResolutionTab
        {
            get
            {
                return base.Configuration.SelectedResTab == ScanSettingType.Standard;
            }
            set
            {
                // True maps to Standard and false to Custom. The choice is copied into the scan
                // parameters so the scan uses the tab that is shown.
                base.Configuration.SelectedResTab = value ? ScanSettingType.Standard : ScanSettingType.Custom;
                this.LocalScanParameter.ActiveScanSetting = this.Configuration.SelectedResTab;
                OnPropertyChanged("ShowStdResolutionTab");
            }
        }

        public bool CanSwitchResTab
        {
            get
            {
                return OnCanSwitchResolutionTab();
            }
        }

        /// <summary>
        /// Custom resolution needs the feature table flag and a non-extended overview mode, because
        /// extended modes are pinned to the standard tab by OnThisPropertyChanged.
        /// </summary>
        public bool OnCanSwitchResolutionTab()
        {
            var features = Environment.FeatureTable;
            bool isModeSupported = !(this.LocalScanParameter.OverviewRangeScanMode.IsExtendedMode());
            return features.HasCustomResolution && isModeSupported;
        }

        public void OnSwitchResolutionTab()
        {
            if (!OnCanSwitchResolutionTab())
            {
                return;
            }

            // The tab name is derived from the new value after toggling, and the stored tab
            // position is then reloaded for that tab.
            this.ShowStdResolutionTab = !this.ShowStdResolutionTab;

            base.TabName = this.ShowStdResolutionTab ? "ResolutionStandard" : "ResolutionCustom";
            base.LoadStoredTabPos();
        }

        public void OnScan()
        {
            // The tab choice is copied again in case Configuration changed after construction.
            LocalScanParameter.ActiveScanSetting = this.Configuration.SelectedResTab;
            TaskType taskType = this.LocalScanParameter.TaskType;
            if (!this.CheckStartScan(taskType))
            {
                return;
            }

            // The setup is re-read before dispatching, so the title and the orientation wizard
            // both use the current station.
            this.CurrentSetup = this.ScanControl.GetCurrentSetup();
            SetTitle();

            switch (taskType)
            {
                case TaskType.Targets:
                    // Targets does not scan directly. It pushes a definition panel that works on
                    // the existing range scan results.
                    OnScanTarget();
                    break;
                case TaskType.AcquireImages:
                case TaskType.HDR:
                case TaskType.Video:
                    // For camera tasks with an external camera and the reminder set to Yes, the
                    // user is asked. Yes saves the configuration and runs the orientation wizard,
                    // which calls DoExecuteScan when it completes. No sets the reminder to Ignore,
                    // so the question is not repeated, and then scans.
                    if (this.LocalScanParameter.CameraType == CameraType.External &&
                        this.Environment.CamOriCalibReminder == CamOriCalibReminder.Yes)
                        this.MessageBoxYesNo("The external camera was removed since the last field orientation.", "Would you like to perform a new orientation?", () =>
                            {
                                Context.SaveConfiguration();

                                CamOriWizzard wizard = new CamOriWizzard(this, CurrentSetup);
                                wizard.Run(DoExecuteScan);
                            }, () =>
                            {
                                this.Environment.CamOriCalibReminder = CamOriCalibReminder.Ignore;
                                DoExecuteScan();
                            });
                    else
                        this.DoExecuteScan();
                    break;
                default:
                    // Only ScanResolution and Overview reach this branch, because
                    // CheckScannerState rejects every other remaining task type.
                    this.DoExecuteScan();
                    break;
            }
        }

        public bool OnCanScan()
        {
            // On a new Standard setup that has a stored GPS position, scanning stays disabled
            // until NowGpsToBlue reports that two seconds have passed since it was first polled.
            if (IsNewSetup &&
                CurrentSetup != null && CurrentSetup.Method == SetupMethod.Standard &&
                CurrentSetup.LastGpsPosition != null && !NowGpsToBlue())
            {
                return false;
            }

            return CheckStartScan(this.LocalScanParameter.TaskType);
        }

        public void OnScanTarget()
        {
            if (RetOnWriteProtect())
            {
                return;
            }

            this.SaveConfig(this.LocalScanParameter);

            var defPtsVM = new TargetDefinitionVM(this.Context, this.LocalScanParameter, this.CurrentSetup, this.CurrentResults.OfType<RangeScanResult>());
            this.PanelStack.Push(defPtsVM);
        }

        public void OnViewLastScan()
        {
            if (!this.OnCanViewLastScan())
            {
                return;
            }

            SaveConfig(LocalScanParameter);

            var workCtrl = new DoScanWork(this);
            // The callback refreshes the cached results and, if a fence was set, copies its
            // windows into the definition values.
            workCtrl.ShowScanWindows(this.CurrentResults.OfType<RangeScanResult>(), this._lastRangeScan, () =>
            {
                this.UpdateValues();
                if (workCtrl.FenceSet())
                {
                    SetDefWindowValues(workCtrl.LastDefWindows);
                }
            });
        }

        public bool OnCanViewLastScan()
        {
            if (this.CurrentResults == null)
            {
                return false;
            }

            if (!this.CurrentResults.OfType<RangeScanResult>().Any())
            {
                return false;
            }

            // After the Any() check, the newest range scan is never null here because OfType drops
            // null entries. An existing cached value is kept as it is.
            if (this._lastRangeScan == null)
            {
                this._lastRangeScan =
                    this.CurrentResults.OfType<RangeScanResult>().OrderByDescending(e => e.End).FirstOrDefault();
            }

            return !(this._lastRangeScan == null);
        }

        public void OnViewLastImages()
        {
            if (OnCanViewLastImages() == false)
            {
                return;
            }

            ImageViewerVM vm = new ImageViewerVM(this.Context, this._lastImageSetup, this.ScanStore);
            this.PanelStack.Push(vm);
        }

        public bool OnCanViewLastImages()
        {
            // A result with NoOfFiles of 0 keeps the viewer disabled.
            return _lastImageSetup != null && _lastImageSetup.NoOfFiles > 0;
        }

        public bool OnCanStandardSetup()
        {
            // A standard setup is offered only once the current setup has stored results.
            return ScanStore.GetResults(CurrentSetup).Any();
        }

        public void OnStandardSetup()
        {
            if (this.OnCanStandardSetup() == false)
            {
                return;
            }

            var workCtrl = new DoScanWork(this);
            // ReloadCurrentSetup runs as the completion callback and re-reads the setup, the title
            // and the cached results.
            workCtrl.CreateStdSetupBefore(ReloadCurrentSetup);
            base.Show2ndToolbarRow = false;
        }

        public void OnCheckBacksight()
        {
            if (OnCanCheckBacksight() == false)
            {
                return;
            }

            var wizard = new CheckBacksightDefinitionVM(this.Context);
            this.PanelStack.Push(wizard, () =>
            {
                // Nothing is reset if the wizard was closed without saving.
                if (wizard.SetupSaved)
                {
                    // Resets the current result display. Otherwise the 3D window shows the data
                    // from the last scan and erroneously enables the "scan target" button.
                    this.CurrentResults = new List<Result>();
                    this._lastRangeScan = null;
                    this._lastImageSetup = null;

                    // reload setup to get the new station pose which we stored in the checkup
                    // (event though this is no real "scan" result!)
                    this.CurrentSetup = this.ScanControl.GetCurrentSetup();
                    this.SetTitle();
                }
            });

        }

        public bool OnCanCheckBacksight()
        {
            if (this.CurrentProject == null)
            {
                return false;
            }

            if (this.CurrentSetup == null)
            {
                return false;
            }

            // A setup that belongs to another project cannot be checked.
            if (this.CurrentSetup.ProjectId != this.CurrentProject.Id)
            {
                return false;
            }

            // Resection, known backsight, check backsight and set azimuth setups qualify. Standard
            // setups never qualify. Traverse setups qualify only if the project has at least one
            // measured point. Any other method falls through to false.
            switch (this.CurrentSetup.Method)
            {
                case SetupMethod.Resection6Parameter:
                case SetupMethod.Resection:
                case SetupMethod.KnownBacksight:
                case SetupMethod.CheckBacksight:
                case SetupMethod.SetAzimuth:
                    {
                        return true;
                    }
                case SetupMethod.Standard:
                    {
                        return false;
                    }
                case SetupMethod.Traverse:
                    {
                        var points = ScanStore.GetPoints(this.CurrentSetup.ProjectId);
                        if (points != null)
                        {
                            return points.Any(e => e.IsMeasuredPoint);
                        }

                        return false;
                    }
            }

            return false;
        }

        #endregion

        public override void UpdateValues()
        {
            base.UpdateValues();

            // Each cache holds the newest entry by End, or null when CurrentResults contains no
            // result of that kind.
            this._lastRangeScan = this.CurrentResults.OfType<RangeScanResult>().OrderByDescending(e => e.End).FirstOrDefault();
            this._lastImageSetup = this.CurrentResults.OfType<Data.IImagingResult>().OrderByDescending(e => e.End).FirstOrDefault();
        }

        protected override void ReloadCurrentSetup()
        {
            base.ReloadCurrentSetup();
            SetTitle();
            this.UpdateValues();
        }

        private void SetTitle()
        {
            // Produces "ProjectName: StationName" and throws if the project, the setup or the
            // station point is null.
            Title = string.Format("{0}: {1}", this.CurrentProject.Name, this.CurrentSetup.StationPoint.Name);
        }

        #region private functions

        private bool CheckStartScan(TaskType targetDefinition)
        {
            // Validation runs before the project and lock checks so that StatusText always
            // reflects parameter problems. Its result only counts after the lock and scanner
            // checks pass.
            bool isScanParametersValid = ValidateExternalState(targetDefinition);

            if (this.CurrentProject == null || !this.LockOk)
            {
                return false;
            }

            if (!CheckScannerState(targetDefinition))
                return false;

            return isScanParametersValid;
        }


        private bool ValidateExternalState(TaskType targetDefinition)
        {
            // A top/bottom window with no positive elevation span cannot be scanned.
            if (this.RangeScanActivity.Window.DeltaEl <= 0)
            {
                this.StatusText = StringTable.Translate("No valid Top / Bottom entries@StatusBar");
                return false;
            }

            if (targetDefinition == TaskType.AcquireImages ||
                targetDefinition == TaskType.HDR ||
                targetDefinition == TaskType.Video)
            {
                if (this.ImageExposureType == Alrinor.Scanning.Control.ImageExposureType.Manual)
                {
                    // Manual exposure with a zero-tick exposure time is rejected only for camera
                    // tasks.
                    if (this.ActiveCameraSetting.ExposureTime.Ticks == 0)
                    {
                        this.StatusText = StringTable.Translate("Invalid Time for Manual Exposure@StatusBar");
                        return false;
                    }
                }
            }

            // Applies only when both limits are active. For example, min 5 and max 5 is rejected,
            // while min 5 with the max filter off passes.
            if (this.ApplyMinRange &&
                this.ApplyMaxRange &&
                this.MinRange >= this.MaxRange)
            {
                this.StatusText = StringTable.Translate("Checking range filter settings@StatusBar");
                return false;
            }
            if (this.IsCheckingHandle == true)
            {
                this.StatusText = StringTable.Translate("Checking Handle@StatusBar");
                return false;
            }

            // A stale error message is cleared once every check passes.
            this.StatusText = null;
            return true;
        }

        private bool CheckScannerState(TaskType targetDefinition)
        {
            // Write protection blocks every task type.
            if (this.ScannerState.CheckFlagAndNoError(ScanControlState.ScannerIsWriteProtected))
            {
                return false;
            }
            switch (targetDefinition)
            {
                case TaskType.ScanResolution:
                case TaskType.Overview:
                case TaskType.Targets:
                    // Range-based tasks must pass CheckFlagAndNoError for the running or inactive
                    // handle flags. Camera tasks also accept HandleOff but need camera support.
                    if (!this.ScannerState.CheckFlagAndNoError(ScanControlState.HandleRunning | ScanControlState.HandleInactive))
                    {
                        return false;
                    }
                    break;
                case TaskType.AcquireImages:
                case TaskType.HDR:
                case TaskType.Video:
                    if (!Features.IsCameraSupported)
                    {
                        return false;
                    }

                    if (!this.ScannerState.CheckFlagAndNoError(ScanControlState.HandleRunning | ScanControlState.HandleInactive | ScanControlState.HandleOff))
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }

            return true;
        }

        private bool NowGpsToBlue()
        {
            // The first poll shows the stored-GPS message and starts timing.
            if (_gpsToRedStopWatch == null)
            {
                this.SetStatusTextBriefly(StringTable.Translate("Gps Position stored@StatusBar"));
                _gpsToRedStopWatch = new Stopwatch();
                _gpsToRedStopWatch.Start();
            }

            // Once the stopwatch passes 2000 ms it is stopped, and every later call returns true.
            // For example, polls at 0 ms and 1500 ms return false, and a poll at 2100 ms returns
            // true.
            if (_gpsToRedStopWatch.ElapsedMilliseconds > 2000)
            {
                _gpsToRedStopWatch.Stop();

            }


            return !_gpsToRedStopWatch.IsRunning;
        }

        private void DoExecuteScan()
        {
            if (RetOnWriteProtect())
            {
                return;
            }

            ScanParameter saveParam = LocalScanParameter.CloneT();
            SaveConfig(saveParam);

            // The scan starts only from inside the compensator check callback, and
            // OnRunScanFinished runs when RunScan completes.
            CheckCompensatorAndDoAction(() =>
            {
                var workCtrl = new DoScanWork(this);
                workCtrl.RunScan(() => { OnRunScanFinished(workCtrl); });
            });
        }

        protected virtual void OnRunScanFinished(DoScanWork dcw)
        {
            if (dcw.FenceSet())
            {
                SetDefWindowValues(dcw.LastDefWindows);
            }

            // After a scan, the setup, the title and both caches are refreshed before the newest
            // image result is inspected.
            this.CurrentSetup = this.ScanControl.GetCurrentSetup();
            SetTitle();
            this.UpdateValues();

            // Check for corrupt pictures
            if (LocalScanParameter.CameraType == CameraType.External &&
                this._lastImageSetup is ImageScanExtCamResult)
            {
                ImageScanExtCamResult imageResult = this._lastImageSetup as ImageScanExtCamResult;

                // A picture with a zero-length blob triggers a warning. The result itself is kept.
                var anyEmptyImage = imageResult.Pictures.Any(e => e.Blob.Length == 0);
                if (anyEmptyImage)
                {
                    MessageBoxOk(
                        "Warning",
                        "At least one captured image is empty. Please check external camera and retry.",
                        MessageBoxImage.Warning);
                }
            }
        }

        #endregion

        private void OnThisPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // When the overview mode becomes extended, the standard tab is forced. If the custom
            // tab was showing, the tab name switches and the stored position is reloaded, as
            // OnSwitchResolutionTab does.
            if (args.PropertyName == "OverviewRangeScanMode" && this.OverviewRangeScanMode.IsExtendedMode())
            {
                this.ShowStdResolutionTab = true;

                if (this.TabName == "ResolutionCustom")
                {
                    this.TabName = "ResolutionStandard";
                    LoadStoredTabPos();
                }
            }

        }
    }
}
