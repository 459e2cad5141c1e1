/*
 * A view model for a settings panel. It keeps local copies of the scanner configuration, the
 * power-option configuration and several application settings, and the bound property setters edit
 * those copies. Most edits are held back until OnContinue calls SaveAndRestart. That method sends
 * device-side changes to ScanControl on a background task when isChanged is set, and writes
 * application settings through Context when configurationChanged is set. The two scan-mode flags
 * decide which scan settings get recalculated. Brightness is the exception: the Illumination
 * setter applies it to the device at once. The PIN code actions push further panels and copy the
 * resulting PIN configuration back when those panels close.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    public sealed class SettingsVM : ViewModelBase
    {
        /// <summary>
        /// Set by setters whose values reach the device in SaveAndRestart, through power options,
        /// the laser pointer call or the scanner configuration.
        /// </summary>
        private bool isChanged;
        /// <summary>
        /// Set by setters whose values belong to the application Configuration, which
        /// SaveAndRestart writes and saves through Context.
        /// </summary>
        private bool configurationChanged;
        /// <summary>
        /// Only when this is true does SaveAndRestart recalculate both overview scan settings for
        /// the new overview mode.
        /// </summary>
        private bool overviewScanModeChanged;
        private bool detailScanModeChanged;
        /// <summary>
        /// Obtained once in the constructor. Setters write pending edits into it, and
        /// SaveAndRestart passes it back to ScanControl.
        /// </summary>
        private readonly ScannerConfiguration scannerConfiguration;
        private readonly PowerOptionConfiguration powerOptionConfiguration;
        private readonly IntensityMapManager intensityMapManager;
        private bool checkHandleBeforeScan;
        private bool calibrateValue;
        private bool invertDisplayValue;
        private bool activateViewerAfterScan;
        private bool baseboardAutoRunChecked;
        /// <summary>
        /// Belongs to no configuration object; SaveAndRestart applies it through a separate
        /// LaserPointer call.
        /// </summary>
        private bool isRoutineLaserPointerActive;
        private bool roomVentilationFanChecked;
        private RangeScanMode overviewScanMode;
        private RangeScanMode detailScanMode;
        /// <summary>
        /// Percent value; falls back to 100 when the scanner configuration holds no brightness.
        /// </summary>
        private int illuminationLevel;
        private string currentIntensityMap;

        #region --Misc Methods (Internal)--

        #region Constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SettingsVM(IViewContext context)
            : base(context)
        {
            // Both configurations are read before any field that depends on them is initialised.
            powerOptionConfiguration = ScanControl.GetPowerOptionConfiguration();
            scannerConfiguration = ScanControl.GetConfiguration();
            baseboardAutoRunChecked = powerOptionConfiguration.BaseBoardAutoRun;
            isRoutineLaserPointerActive = ScanControl.IsLaserPointerActive();
            // The checkbox means the fan is on, so it is the inverse of CoolingFanOff.
            roomVentilationFanChecked = !scannerConfiguration.CoolingFanOff;
            // A missing nullable value counts as true, so calibration is on unless the
            // configuration explicitly says false.
            calibrateValue = !scannerConfiguration.CalibrateConpensatorBeforeFirstScan.HasValue 
                || scannerConfiguration.CalibrateConpensatorBeforeFirstScan.Value;
            invertDisplayValue = !scannerConfiguration.InvertWindowWhenUpsideDown.HasValue || scannerConfiguration.InvertWindowWhenUpsideDown.Value;
            checkHandleBeforeScan = Configuration.CheckHandleBeforeScan;
            activateViewerAfterScan = Configuration.ActivateViewerAfterScan;
            overviewScanMode = DefaultScanParameters.OverviewRangeScanMode;
            detailScanMode = DefaultScanParameters.DetailRangeScanMode;
            // This assigns through the property, not the field. Because the field starts as null,
            // any non-null configured name raises PropertyChanged and sets configurationChanged
            // already during construction.
            CurrentIntensityMap = Configuration.CurrentIntensityMap;
            intensityMapManager = Context.IntensityMapManager;

            // For example, a stored value of 40 gives 40, and no stored value gives 100.
            illuminationLevel = scannerConfiguration.DisplayBrightnessInPercent.HasValue ? scannerConfiguration.DisplayBrightnessInPercent.Value : 100;
        }

        
        #endregion

        public bool CheckHandleBeforeScan
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return checkHandleBeforeScan;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning the current value returns early, so no notification is raised and no
                // dirty flag is set.
                if(checkHandleBeforeScan == value)
                {
                    return;
                }
                checkHandleBeforeScan = value;
                OnPropertyChanged("CheckHandleBeforeScan");
                
                // This is an application setting, so it marks configurationChanged rather than
                // isChanged.
                this.configurationChanged = true;
            }
        }
        public bool CalibrateCompensatorBeforeFirstScan
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return calibrateValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (calibrateValue == value)
                {
                    return;
                }
                calibrateValue = value;
                // Don't write it directly into configuration because otherwise you could not revert the changes.
                // Instead make a local copy and write it back when the app is closed
                scannerConfiguration.CalibrateConpensatorBeforeFirstScan = calibrateValue;
                OnPropertyChanged("CalibrateCompensatorBeforeFirstScan");
                this.isChanged = true;
            }
        }
        public bool InvertWindowWhenUpsideDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return invertDisplayValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(invertDisplayValue == value)
                {
                    return;
                }
                invertDisplayValue = value;
                // Don't write it directly into configuration because otherwise you could not revert the changes.
                // Instead make a local copy and write it back when the app is closed
                scannerConfiguration.InvertWindowWhenUpsideDown = invertDisplayValue;
                OnPropertyChanged("InvertWindowWhenUpsideDown");
                this.isChanged = true;
            }
        }
        
        public bool ActivateViewerAfterScan
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return activateViewerAfterScan;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(activateViewerAfterScan == value)
                {
                    return;
                }
                activateViewerAfterScan = value;
                OnPropertyChanged("ActivateViewerAfterScan");
                
                this.configurationChanged = true;
            }
        }
        public bool AutoRunEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return baseboardAutoRunChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(baseboardAutoRunChecked == value)
                {
                    return;
                }
                baseboardAutoRunChecked = value;
                // Written into the local power-option copy right away; the device only receives it
                // when SaveAndRestart runs.
                powerOptionConfiguration.BaseBoardAutoRun = baseboardAutoRunChecked;
                OnPropertyChanged("AutoRunEnabled");
                this.isChanged = true;
            }
        }
        public bool GuidingBeamActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isRoutineLaserPointerActive;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(isRoutineLaserPointerActive == value)
                {
                    return;
                }
                isRoutineLaserPointerActive = value;
                OnPropertyChanged("GuidingBeamActive");
                
                // The laser pointer state counts as a device change, so SaveAndRestart sends it
                // even though it lives only in the field.
                this.isChanged = true;
            }
        }

        public bool FanCooling
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return roomVentilationFanChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(roomVentilationFanChecked == value)
                {
                    return;
                }
                roomVentilationFanChecked = value;
                // Stored inverted: checking the box (true) writes CoolingFanOff = false.
                scannerConfiguration.CoolingFanOff = !roomVentilationFanChecked;
                OnPropertyChanged("FanCooling");
                this.isChanged = true;
            }
        }

        public int MaxRangeMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Exposes the feature table's highest range mode as its underlying integer, for
                // bindings that need a number.
                return (int)Environment.FeatureTable.MaxRangeMode;
            }
        }

        public RangeScanMode OverviewRangeScanMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return overviewScanMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value == overviewScanMode)
                {
                    return;
                }
                overviewScanMode = value;

                // RangeModeIndex and OverviewScanRateText are both computed from overviewScanMode,
                // so their notifications must be raised here or bound views keep stale values.
                OnPropertyChanged("OverviewRangeScanMode");
                OnPropertyChanged("RangeModeIndex");
                OnPropertyChanged("OverviewScanRateText");

                // Both flags are needed. configurationChanged gets SaveAndRestart past its early
                // return, and overviewScanModeChanged selects the overview recalculation.
                this.overviewScanModeChanged = true;
                this.configurationChanged = true;
            }
        }

        public string OverviewScanRateText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The custom format groups digits in threes with spaces, so a rate of 1000000 is
                // shown as "1 000 000".
                string rate = string.Format("{0:## 000 000}", ScanParameterHelper.GetMaximalSamplingRate(overviewScanMode));
                // The template is translated first, then the formatted rate is put into its {0}
                // placeholder.
                return string.Format(StringTable.Translate("Up to {0} points per second"), rate);
            }
        }

        public RangeScanMode DetailRangeScanMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return detailScanMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(value == detailScanMode)
                {
                    return;
                }
                detailScanMode = value;

                // DetailScanRateText is derived from detailScanMode and is re-notified along with
                // it.
                OnPropertyChanged("DetailRangeScanMode");
                OnPropertyChanged("DetailScanRateText");
                
                this.detailScanModeChanged = true;
                this.configurationChanged = true;
            }
        }

        public string DetailScanRateText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string rate = string.Format("{0:## 000 000}", ScanParameterHelper.GetMaximalSamplingRate(detailScanMode));
                return string.Format(StringTable.Translate("Up to {0} points per second"), rate);
            }
        }

        public int Illumination
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                return illuminationLevel; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if(illuminationLevel == value)
                {
                    return;
                }
                illuminationLevel = value;
                // The value is kept in the local configuration copy so SaveAndRestart persists it,
                // and it is also pushed to the device immediately below.
                scannerConfiguration.DisplayBrightnessInPercent = new Nullable<int>(illuminationLevel);
                SetDisplayBrightness(illuminationLevel);

                OnPropertyChanged("Illumination");
                this.isChanged = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDisplayBrightness(int percentage)
        {
            // Fetches a fresh configuration from ScanControl and changes only the brightness
            // before writing it back, so pending edits in the local scannerConfiguration copy are
            // not sent early.
            var configuration = ScanControl.GetConfiguration();
            configuration.DisplayBrightnessInPercent = new Nullable<int>(percentage);
            ScanControl.SetConfiguration(configuration);
        }

        public bool CanAdjustIllumination
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public string CurrentIntensityMap
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            { 
                return currentIntensityMap; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set 
            {
                if(currentIntensityMap == value)
                {
                    return;
                }
                currentIntensityMap = value;
                // The selected intensity map is an application setting, so only
                // configurationChanged is marked.
                configurationChanged = true;
                OnPropertyChanged("CurrentIntensityMap");
            }
        }

        public override int RangeModeIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the numeric value of the overview mode, which is why the
                // OverviewRangeScanMode setter also notifies this property.
                return (int)OverviewRangeScanMode;
            }
        }

        public bool IsRangeExtensionSupported
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // True only when the feature table's maximum range mode is exactly Overview150.
                return Environment.FeatureTable.MaxRangeMode == RangeScanMode.Overview150;
            }
        }

        public string IsPinCodeActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A missing PIN configuration is shown as inactive rather than failing.
                if(scannerConfiguration.PinCodeConfiguration == null)
                {
                    return BooleanToActivation(false);
                }
                else
                {
                    return BooleanToActivation(scannerConfiguration.PinCodeConfiguration.Active);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnContinue()
        {
            // Changes are persisted before the panel is popped, while this view model's state is
            // still current.
            SaveAndRestart();
            PanelStack.Pop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanResetSettings()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnResetSettings()
        {
            if (OnCanResetSettings() == false)
            {
                return;
            }

            // The factory reset is saved first. The Configuration values read below therefore
            // already hold the factory defaults.
            Configuration.ResetToFactory();
            Context.SaveConfiguration();
            
            // Set initial settings page
            AutoRunEnabled = false;			
            // Each assignment goes through its property setter, so only values that actually
            // change raise notifications and set dirty flags. A later OnContinue then writes them
            // out again.
            GuidingBeamActive = false;
            FanCooling = true;
            CalibrateCompensatorBeforeFirstScan = true;
            InvertWindowWhenUpsideDown = true;
            CheckHandleBeforeScan = Configuration.CheckHandleBeforeScan;
            ActivateViewerAfterScan = Configuration.ActivateViewerAfterScan;
            OverviewRangeScanMode = DefaultScanParameters.OverviewRangeScanMode;
            DetailRangeScanMode = DefaultScanParameters.DetailRangeScanMode;
            CurrentIntensityMap = Configuration.CurrentIntensityMap;
            // If the level was not already 100, this also applies full brightness to the device
            // immediately through SetDisplayBrightness.
            Illumination = 100;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanCalibrateTouch()
        {
            // Touch calibration needs a scan control and must be running on the scanner itself.
            return ScanControl != null && Environment.RunsOnScanner;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanDeleteIntensityMap()
        {
            // With no map selected, nothing can be deleted. Otherwise only maps the manager
            // reports as user defined qualify.
            if(string.IsNullOrEmpty(CurrentIntensityMap))
            {
                return false;
            }
            return intensityMapManager.IsUserDefined(CurrentIntensityMap);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDeleteIntensityMap()
        {
            if (OnCanDeleteIntensityMap() == false)
            {
                return;
            }

            // The map named "English" is refused with an information box, even if it passed the
            // user-defined check above.
            if(CurrentIntensityMap == "English")
            {
                MessageBoxOk("Information", "The standard language English cannot be deleted!", MessageBoxImage.Information, null);
                return;
            }
            // The removal and the reselection are placed inside the lambda handed to
            // MessageBoxYesNo, and CurrentIntensityMap is passed as its final argument.
            MessageBoxYesNo("Confirmation", StringTable.Translate("Do you really want to delete the intensity map {0}?"), () =>
            {
                intensityMapManager.RemoveIntensityMap(CurrentIntensityMap);

                // The list is refreshed before reselection, so bindings see the remaining maps.
                // FirstOrDefault yields null when none remain, which clears the selection and
                // marks configurationChanged.
                OnPropertyChanged("InstalledIntensityMaps");
                CurrentIntensityMap = InstalledIntensityMaps.FirstOrDefault();
            }, null, CurrentIntensityMap);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanSetPinCode()
        {
            // Without a PIN configuration there is nothing to set, so the command is disabled.
            return this.scannerConfiguration.PinCodeConfiguration != null;   
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSetPinCode()
        {
            if (OnCanSetPinCode() == false)
            {
                return;
            }

            // When a PIN is already active, the old PIN must be accepted in a PinCodeViewModel
            // panel before the new-PIN panel is shown. The callback given to Push checks
            // PinCodeAccepted after that panel closes.
            if (this.scannerConfiguration.PinCodeConfiguration.Active)
            {
                // Pin Code Active, first read old code
                PinCodeViewModel pinCodeModel = new PinCodeViewModel(Context);

                PanelStack.Push(pinCodeModel, () =>
                    {
                        // Only if PIN code is correct
                        if (pinCodeModel.PinCodeAccepted)
                        {
                            // Now set new PIN code
                            SetPinCodeActivation();
                        }
                    });
            }
            else
            {
                // Pin code not active, new PIN code a direct
                SetPinCodeActivation();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPinCodeActivation()
        {
            // Set new PIN code
            PinCodeSettingViewModel pinCodeModel = new PinCodeSettingViewModel(Context);

            // The callback runs when the setting panel is closed, and SavePinConfiguration then
            // checks whether that panel saved.
            PanelStack.Push(pinCodeModel, () =>
                {
                    SavePinConfiguration(pinCodeModel);
                });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SavePinConfiguration(PinCodeSettingViewModel pinCodeModel)
        {
            // Only save if TRUE
            if(pinCodeModel.Saved == false)
            {
                return;
            }
            // Read new PIN code configuration
            ScannerConfiguration sc = this.ScanControl.GetConfiguration();
            // Save it
            this.scannerConfiguration.PinCodeConfiguration = sc.PinCodeConfiguration;
            OnPropertyChanged("IsPinCodeActive");
        }

        #endregion

        public IEnumerable<string> InstalledIntensityMaps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The names come straight from the manager each time, so raising PropertyChanged
                // for this property shows maps that were added or removed.
                return intensityMapManager.IntensityMapNames;
            }
        }

        #region --Misc Methods (Private)--

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveAndRestart()
        {
            // Device settings are sent on a separately started Task, in the order power options,
            // laser pointer, scanner configuration, so the calling thread does not wait for
            // ScanControl.
            if(isChanged)
            {
                var onContinue = new Task(() =>
                {
                    this.ScanControl.SetPowerOptionConfiguration(this.powerOptionConfiguration);
                    this.ScanControl.LaserPointer(GuidingBeamActive);
                    this.ScanControl.SetConfiguration(scannerConfiguration);
                });
                // The continuation runs only if the task faults, and it traces the failure instead
                // of leaving the exception unobserved.
                onContinue.ContinueWith(TaskAbortedCheck, TaskContinuationOptions.OnlyOnFaulted);
                // The continuation is attached before Start, so no fault can occur before it is
                // registered.
                onContinue.Start();

                // Updated on the calling thread without waiting for the task. As in the
                // constructor, a missing value counts as true.
                Environment.InvertWindowWhenUpsideDown = !scannerConfiguration.InvertWindowWhenUpsideDown.HasValue || scannerConfiguration.InvertWindowWhenUpsideDown.Value;
            }

            // Without application changes, the application configuration is neither written nor
            // saved.
            if (!configurationChanged)
            {
                return;
            }

            // The application settings are all copied together whenever any one of them changed,
            // and they are saved once at the end.
            Configuration.ActivateViewerAfterScan = activateViewerAfterScan;
            Configuration.CheckHandleBeforeScan = checkHandleBeforeScan;
            Configuration.CurrentIntensityMap = currentIntensityMap;

            if (overviewScanModeChanged)
            {
                // Both overview setting types, non-extended and extended, are recalculated with
                // the same overview mode.
                RecalculateScanSettingsCurrentRangeModeChanged(ScanSettingType.OverviewNonExtendedMode, overviewScanMode);
                RecalculateScanSettingsCurrentRangeModeChanged(ScanSettingType.OverviewExtendedMode, overviewScanMode);
            }
            if (detailScanModeChanged)
            {
                RecalculateScanSettingsCurrentRangeModeChanged(ScanSettingType.DetailScanSetting, detailScanMode);
            }
            Context.SaveConfiguration();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RecalculateScanSettingsCurrentRangeModeChanged(ScanSettingType scanSettingType, RangeScanMode scanMode)
        {
            DefaultScanParameters.GetScanSetting(scanSettingType); 
            // When the non-extended overview setting is recalculated with an extended mode, the
            // active setting is switched to OverviewNonExtendedMode before recalculation.
            if (scanSettingType == ScanSettingType.OverviewNonExtendedMode && scanMode.IsExtendedMode())
            {
                DefaultScanParameters.ActiveScanSetting = ScanSettingType.OverviewNonExtendedMode;
            }
            
            // The quality calculator is chosen by scanner type. The transformer combines it with
            // the default parameters, the setting type and the configured distance unit, then
            // recalculates that setting for scanMode.
            IQualityCalulations sqrCalculator = QualityCalulationsFactory.Create(Environment.ScannerType);
            ScanSettingsTransformation transformer = ScanSettingsTransformationFactory.Create(DefaultScanParameters, scanSettingType, sqrCalculator, Configuration.DistanceUnit);
            transformer.RecalculateScanParameters(scanMode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TaskAbortedCheck(Task task)
        {
            // Only runs as the OnlyOnFaulted continuation. It traces the inner exception, which is
            // the one raised inside the task body.
            if(task.Exception != null)
            {
                ViewModelBase.Tracer.TraceInformation("Task aborded because of {0}", task.Exception.InnerException);
            }
        }
        
        #endregion
    }
}
