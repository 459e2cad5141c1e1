/*
 * Drives the simple-mode main menu: it builds the status tooltip, starts scans and opens the
 * sub-panels. A scan starts in OnScan, may detour through a yes/no prompt and the camera
 * orientation wizard, and ends in StartScan, which hands the work to DoScanWork. The cached setup
 * and the scan-arming flag are set in the constructor and refreshed in OnPanelTurnedVisible, so
 * the orientation wizard and the write-protect check see the setup that was current when the panel
 * was last shown.
 */
namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    using global::Measurement;
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Measurement;
    using Alrinor.Scanning.View.Model.Scan;
    using Alrinor.Scanning.View.Model.Scan.CamOri;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    public class MainMenuSimpleModeVM : MainMenuBaseVM, ICamOriVM
    {
        /// <summary>
        /// Setup captured at construction and on each panel show; it is the setup passed to the
        /// orientation wizard and checked for write protection.
        /// </summary>
        private Setup currentSetup = null;
        /// <summary>
        /// Arms OnScan: true lets the next OnScan proceed and OnScan clears it at once, so a
        /// further OnScan does nothing until the panel is shown again.
        /// </summary>
        private bool isWarningOccurred = false;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MainMenuSimpleModeVM(IViewContext context) : base(context)
        {
            this.currentSetup = base.ScanControl.GetCurrentSetup();
            base.PropertyChanged += new PropertyChangedEventHandler(this.MainMenuSimpleModeVM_PropertyChanged);
            this.isWarningOccurred = true;
        }

        /// <summary>
        /// Iterator, so no value is computed on assignment: quality, project and station name are
        /// all read each time the sequence is enumerated. Pairs are yielded in a fixed order of
        /// project, station, scan area, scan mode, resolution and an optional quality or
        /// sensitivity entry.
        /// </summary>
        private IEnumerable<KeyValuePair<object, object>> ToolTip
        {
            get
            {
                ViewEnvironment environment = base.Environment;
                ScanParameter scanParameters = base.DefaultScanParameters;
                ScanSetting currentScanSetting = scanParameters.CurrentScanSetting;
                IFeatureTable table = FeatureTableHelper.Get(base.Environment.ScannerType);
                if (environment != null)
                {
                    int qualityIndex;
                    // Standard resolution derives the quality index from the whole setting; other
                    // resolutions derive it from the quality type, resolution type and range scan
                    // mode alone.
                    if (currentScanSetting.ResolutionType == ResolutionType.Standard)
                    {
                        qualityIndex = QualityCalulationsFactory.Create(base.Environment.ScannerType).GetQualityIndex(currentScanSetting);
                    }
                    else
                    {
                        qualityIndex = QualityCalulationsFactory.Create(base.Environment.ScannerType).GetQualityIndex(currentScanSetting.QualityType, currentScanSetting.ResolutionType, currentScanSetting.RangeScanMode);
                    }
                    Setup currentSetup = environment.ScanControl.GetCurrentSetup();
                    if (currentSetup != null)
                    {
                        Project currentProject = environment.CurrentProject;
                        // An empty station ID template falls back to the configured prefix; the
                        // store turns the result into a point name unique within the project.
                        string str = currentProject.StationIdTemplate.Length > 0 ? currentProject.StationIdTemplate : base.Configuration.StationIdPrefix;
                        yield return new KeyValuePair<object, object>(StringTable.Translate("Project@ToolTip"), currentProject.Name);
                        yield return new KeyValuePair<object, object>(StringTable.Translate("Station@ToolTip"), base.ScanStore.CreateUniquePointName(currentProject.Id, str));
                        // While the combined setting is active, the scan area shows as the
                        // combined scan and image view rather than the stored field of view.
                        FieldOfViewType type = (scanParameters.ActiveScanSetting == ScanSettingType.Combined) ? FieldOfViewType.CombineScanImage : scanParameters.FieldOfViewType;
                        yield return new KeyValuePair<object, object>(StringTable.Translate("Scan Area@ToolTip"), type);
                        yield return new KeyValuePair<object, object>(StringTable.Translate("Scan Mode@ToolTip"), GetTaskTypeText(scanParameters.CurrentScanSetting.TaskType));
                        yield return new KeyValuePair<object, object>(StringTable.Translate("Resolution@ToolTip"), ScanSettingsTransformation.ResolutionInfoString(base.Configuration.DistanceUnit, currentScanSetting));
                        if (table.HasQualityOrSensitivitySlider)
                        {
                            if (table.HasSensitivity)
                            {
                                // Index 0 or 1 is shown as the Normal or High sensitivity label
                                // and ends the sequence. Any other index falls through to a
                                // 1-based quality number, so index 2 shows as quality 3.
                                switch (qualityIndex)
                                {
                                    case 0:
                                    case 1:
                                        yield return new KeyValuePair<object, object>(StringTable.Translate("Sensitivity"), StringTable.Translate(SensitivityKeys[qualityIndex]));
                                        yield break;
                                }
                                yield return new KeyValuePair<object, object>(StringTable.Translate("Quality@ToolTip"), qualityIndex + 1);
                            }
                            else
                            {
                                // Scanners with a quality slider but no sensitivity show the
                                // quality index as a 1-based number.
                                yield return new KeyValuePair<object, object>(StringTable.Translate("Quality@ToolTip"), qualityIndex + 1);
                            }
                        }
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetTaskTypeText(TaskType taskType)
        {
            string key;
            switch (taskType)
            {
                case TaskType.RangeScan:
                    key = StringTable.Translate("Scan only@FieldOfViewType");
                    break;
                case TaskType.AcquireImages:
                    key = StringTable.Translate("Images only@FieldOfViewType");
                    break;
                case TaskType.RangeScanAndAcquireImages:
                    key = StringTable.Translate("Scan + Image@FieldOfViewType");
                    break;
                case TaskType.DoubleRangeScan:
                    key = StringTable.Translate("Double Scan@FieldOfViewType");
                    break;
                case TaskType.DoubleRangeScanAndAcquireImages:
                    key = StringTable.Translate("Double Scan + Image@FieldOfViewType");
                    break;
                default:
                    key = null;
                    break;
            }
            return key;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void OnPanelTurnedVisible()
        {
            base.OnPanelTurnedVisible();
            this.Environment.ToolTipList = this.ToolTip;
            base.CurrentProject = this.ScanStore.GetProject(base.CurrentProject.Id);
            this.currentSetup = base.ScanControl.GetCurrentSetup();
            this.isWarningOccurred = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnScan()
        {
            if (this.isWarningOccurred)
            {
                this.isWarningOccurred = false;
                if ((this.DefaultScanParameters.CameraType == CameraType.External) && (this.Environment.CamOriCalibReminder == CamOriCalibReminder.Yes))
                {
                    base.MessageBoxYesNo("The external camera was removed since the last field orientation.", "Would you like to perform a new orientation?", new Action(this.RunCamOriThenScan), new Action(this.IgnoreCamOriReminderAndScan));
                }
                else
                {
                    this.StartScan();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartScan()
        {
            if (base.Context.DefaultScanParameters.ActiveScanSetting == ScanSettingType.Combined)
            {
                base.Context.DefaultScanParameters.ActiveScanSetting = ScanSettingType.Normal;
                base.Context.SaveDefaultScanParameters();
            }
            new DoScanWork(this).RunScan(null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void IgnoreCamOriReminderAndScan()
        {
            // Setting the reminder to Ignore keeps the prompt from appearing again until the
            // reminder is set back to Yes.
            this.Environment.CamOriCalibReminder = CamOriCalibReminder.Ignore;
            this.StartScan();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RunCamOriThenScan()
        {
            // StartScan is passed as the continuation so that the scan runs after the wizard.
            new CamOriWizzard(this, this.currentSetup).Run(new Action(this.StartScan));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnScanParams()
        {
            base.PanelStack.Push(new TaskParameterSimpleModeVM(this.Context, this.DefaultScanParameters.CloneT()), null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnManage()
        {
            base.PanelStack.Push(new ManageVM(this.Context), null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnStatus()
        {
            base.PanelStack.Push(new StatusMenuVM(this.Context), null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnConfig()
        {
            base.PanelStack.Push(new ConfigMenuSimpleModeVM(this.Context), null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnTools()
        {
            base.PanelStack.Push(new ToolsMenuSimpleModeVM(this.Context), null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnStationIdConfig()
        {
            base.PanelStack.Push(new StationIdConfigVM(this.Context, true), null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool OnCanCamOri()
        {
            return this.IsExternalCameraAvailable();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void OnCamOri()
        {
            if (this.OnCanCamOri())
            {
                new DoScanWork(this).SetProjectAndSetup(TaskType.CamOri, new Action(this.RunCamOri));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RunCamOri()
        {
            if (!this.RetOnWriteProtect())
            {
                this.Context.SaveConfiguration();
                new CamOriWizzard(this, this.currentSetup).Run(null);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsExternalCameraAvailable()
        {
            return (base.Environment.Features.IsExtCameraSupported && (base.Environment.ConnectedExternalCamera != null));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool RetOnWriteProtect()
        {
            ProjectInfo projectInfo = base.ScanStore.GetProjectInfo(this.currentSetup.ProjectId);
            if (projectInfo != null)
            {
                DiskInfo diskInfo = base.ScanStore.GetDiskInfo(projectInfo.Location);
                if ((projectInfo.Location == StorageLocation.ExternalUsb) && !diskInfo.CanWrite)
                {
                    base.MessageBoxOk("Unable to store data!", "Please check the connection of the storage device and check if the write-protection is disabled!", MessageBoxImage.Warning, null, new object[0]);
                    return true;
                }
            }
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool OnCanDefineScaleFactor()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnDefineScaleFactor()
        {
            ScaleFactorVM panel = new ScaleFactorVM(base.Context);
            base.PanelStack.Push(panel, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MainMenuSimpleModeVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsCheckingHandle")
            {
                if (base.IsCheckingHandle)
                {
                    base.StatusText = StringTable.Translate("Checking Handle@StatusBar");
                }
                else
                {
                    base.StatusText = null;
                }
            }
        }


        /// <summary>
        /// The camera and white-balance properties read the current default scan parameters on each
        /// access, so they follow any later replacement of those parameters.
        /// </summary>
        public CameraSetting CameraSettingInt
        {
            get
            {
                return this.DefaultScanParameters.CameraSettingInternal;
            }
        }

        public CameraSetting CameraSettingExt
        {
            get
            {
                return this.DefaultScanParameters.CameraSettingExternal;
            }
        }

        public ImageWhiteBalance ImageWhiteBalance
        {
            get
            {
                return this.DefaultScanParameters.ImageWhiteBalance;
            }
        }

        /// <summary>
        /// Indexed by quality index 0 and 1 in the tooltip.
        /// </summary>
        private static readonly string[] SensitivityKeys = new string[] { "Normal@Sensitivity", "High@Sensitivity" };
    }

}
