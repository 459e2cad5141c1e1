/*
 * Holds the view's shared environment and configuration, and repairs loaded scan parameters and
 * view configurations so they fit the connected scanner. Derived classes must call Init first: it
 * creates the ViewEnvironment and an IntensityMapManager and subscribes to the environment's
 * property, scanner-state and feature events, and every other member reads Environment. When the
 * scanner type changes, the handler sets the MMI mode and reloads intensity maps. When the
 * environment reports a connection, it repairs Configuration and then loads or creates the current
 * project. Scanner-state and feature changes both re-run the external camera check, which shows
 * each licence or calibration message once until the camera disconnects.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization.Json;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using System.Diagnostics;
using System.Windows;
using Alrinor.Scanning.Measurement;
using System.Linq;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    /// <summary>
    /// Subclasses supply the default scan parameters and persistence through the abstract members,
    /// while this base handles events, consistency repairs and project setup.
    /// </summary>
    public abstract class ContextBase : IViewContext, IConfigEnvironmentProvider
    {
        protected static readonly TraceSource Tracer = new TraceSource("VIEW");

        #region Interface Member Methods...

        public abstract ScanParameter DefaultScanParameters { get; set; }
        public abstract void SaveConfiguration();
        public abstract void SaveDefaultScanParameters();

        #endregion Interface Member Methods...

        #region member variables...

        /// <summary>
        /// Latches that stop the licence or calibration message from reappearing on every state or
        /// feature event; both are cleared when the camera is no longer ready or features are
        /// unknown.
        /// </summary>
        private bool externalCameraErrortHandled;
        private bool externalCalibrationErrorHandled;

        public event EventHandler ConfigurationSaved;

        #endregion member variables...

        /// <summary>
        /// Must run before any member that touches Environment or IntensityMapManager. The handlers
        /// are attached after Environment.Init, so property changes raised during Init itself do
        /// not reach OnEnvironmentPropertyChanged.
        /// </summary>
        protected void Init(bool scannerLocal, bool enableTouchKeyboard, string scannerAddress, bool isPhaseBased)
        {
            Environment = new ViewEnvironment();
            Environment.Init(scannerLocal, enableTouchKeyboard, scannerAddress, isPhaseBased);
            Environment.PropertyChanged += OnEnvironmentPropertyChanged;
            Environment.ScannerStateChanged += Environment_ScannerStateChanged;
            Environment.FeaturesChanged += Environment_FeaturesChanged;

            // Starts with only the default map; the scanner-specific and file-based maps are added
            // later, when the ScannerType property change calls IntensityMapManager.Init.
            IntensityMapManager = new IntensityMapManager();
        }

        public ViewEnvironment Environment { get; protected set; }
        public virtual ViewConfiguration Configuration { get; set; }

        /// <summary>
        /// Runs a chain of checkers, each correcting the parameters only when its own check fails,
        /// and then applies fixed repairs. Order matters: each checker sees the output of the
        /// previous one, and the repairs at the end override whatever the checkers left for face,
        /// vertical range and scan setting. Callers should use the return value, since a checker
        /// may hand back a different instance.
        /// </summary>
        public ScanParameter ReplaceNonConsistentScanParameter(ScanParameter localScanParameters)
        {
            if (Environment.CurrentMmiMode == MmiMode.Simple)
            {
                // Simple Mode
                SimpleModeConsistencyCheck simpleConsistencyChecker = new SimpleModeConsistencyCheck();
                if (!simpleConsistencyChecker.CheckScanParameters(localScanParameters))
                {
                    localScanParameters = simpleConsistencyChecker.CorrectScanParameters(localScanParameters);
                }
            }

            // Null Features means the scanner's capabilities are not known yet, so this check is
            // skipped. The range-mode capability itself comes from the static feature table for
            // the scanner type.
            if (Environment.Features != null && !FeatureTableHelper.Get(Environment.ScannerType).HasRangeMode)  
            {
                // no range mode
                NonRangeScanModeConsistencyCheck consistencyChecker = new NonRangeScanModeConsistencyCheck();
                if (!consistencyChecker.CheckScanParameters(localScanParameters))
                {
                    localScanParameters = consistencyChecker.CorrectScanParameters(localScanParameters);
                }

            }
            
            if(Environment.ScannerType != ScannerType.GenericScannerType)
            {
                // specific scanner
                ViewConfigurationChecker specificConsistencyChecker = new ViewConfigurationChecker(this);
                if(!specificConsistencyChecker.CheckScanParameters(localScanParameters))
                {
                    localScanParameters = specificConsistencyChecker.CorrectScanParameters(localScanParameters);
                }
            }

            if (localScanParameters.CameraSettingInternal.Face == Face.Face2)
            {
                // this may happen if eg. a IB session was open for face two during shutdown
                Control.CameraSetting cameraSetting = localScanParameters.CameraSettingInternal;
                // A new CameraSetting is built instead of changing the existing one; exposure
                // time, exposure type and imaging mode are carried over, and only the face becomes
                // Face1.
                localScanParameters.CameraSettingInternal = new Control.CameraSetting(cameraSetting.ExposureTime, 
                    cameraSetting.ExposureType, cameraSetting.ImagingMode, Face.Face1);
            }

            // A span under 0.0001 counts as invalid, including a top below the bottom. For
            // example, top 0.5 and bottom 0.5 give 0, so both are reset; top 0.5 and bottom 0.4
            // give 0.1, so they are kept.
            if (localScanParameters.TargetAllTop - localScanParameters.TargetAllBottom < 0.0001)
            {
                // invalid range, set standard range
                localScanParameters.TargetAllTop = Math.PI / 2;
                localScanParameters.TargetAllBottom = -0.9599310885968813;
            }

            if (localScanParameters.ActiveScanSetting == ScanSettingType.ProfileSettingScanMode)
            {
                // profiling not yet supported, use range mode instead
                localScanParameters.ActiveScanSetting = ScanSettingType.RangeScanMode;
            }

            return localScanParameters;
        }

        /// <summary>
        /// Raises ConfigurationSaved synchronously on the calling thread; with no subscribers
        /// nothing happens.
        /// </summary>
        public void OnConfigurationSaved()
        {
            if (ConfigurationSaved != null)
                ConfigurationSaved(this, new EventArgs());
        }

        /// <summary>
        /// Repeats the repair sequence of ReplaceNonConsistentScanParameter for a whole
        /// ViewConfiguration. The checkers use their view-configuration methods, and the face,
        /// range and scan-setting repairs change its DefaultScanParameter in place. It adds two
        /// repairs: an invalid environmental correction falls back to LSA correction, and an empty
        /// intensity map name falls back to the default map name.
        /// </summary>
        public ViewConfiguration ReplaceNoConsistentEnvironment(ViewConfiguration locInstance)
        {
            if (Environment.CurrentMmiMode == MmiMode.Simple)
            {
                // Simple Mode
                SimpleModeConsistencyCheck simpleConsistencyChecker = new SimpleModeConsistencyCheck();
                if (!simpleConsistencyChecker.CheckViewConfiguration(locInstance))
                {
                    locInstance = simpleConsistencyChecker.CorrectViewConfiguration(locInstance);
                }
            }
            if (Environment.Features != null && !FeatureTableHelper.Get(Environment.ScannerType).HasRangeMode)  // no range mode
            {
                NonRangeScanModeConsistencyCheck consistencyChecker = new NonRangeScanModeConsistencyCheck();
                if (!consistencyChecker.CheckViewConfiguration(locInstance))
                {
                    locInstance = consistencyChecker.CorrectViewConfiguration(locInstance);
                }
            }
            if(Environment.ScannerType != ScannerType.GenericScannerType)
            {
                // specific scanner
                ViewConfigurationChecker specificConsistencyChecker = new ViewConfigurationChecker(this);
                if(!specificConsistencyChecker.CheckViewConfiguration(locInstance))
                {
                    locInstance = specificConsistencyChecker.CorrectViewConfiguration(locInstance);
                }
            }

            if (locInstance.DefaultScanParameter.CameraSettingInternal.Face == Face.Face2)
            {
                // this may happen if eg. a IB session was open for face two during shutdown
                Control.CameraSetting cameraSetting = locInstance.DefaultScanParameter.CameraSettingInternal;
                locInstance.DefaultScanParameter.CameraSettingInternal = new Control.CameraSetting(cameraSetting.ExposureTime,
                    cameraSetting.ExposureType, cameraSetting.ImagingMode, Face.Face1);
            }

            if (locInstance.DefaultScanParameter.TargetAllTop - locInstance.DefaultScanParameter.TargetAllBottom < 0.0001)
            {
                // invalid range, set standard range
                locInstance.DefaultScanParameter.TargetAllTop = Math.PI / 2;
                locInstance.DefaultScanParameter.TargetAllBottom = -0.9599310885968813;
            }

            if (locInstance.DefaultScanParameter.ActiveScanSetting == ScanSettingType.ProfileSettingScanMode)
            {
                // profiling not yet supported, use range mode instead
                locInstance.DefaultScanParameter.ActiveScanSetting = ScanSettingType.RangeScanMode;
            }

            if (!locInstance.EnvironmentalCorrection.IsValid()) 
            {
                locInstance.EnvironmentalCorrection = EnvironmentalCorrection.LsaCorrection;
            }

            // Only a null or empty name is replaced. A name that matches no loaded map is kept,
            // and GetCurrentIntensityMap then returns null for it.
            if (String.IsNullOrEmpty(locInstance.CurrentIntensityMap))
            {
                locInstance.CurrentIntensityMap = IntensityMapManager.DefaultIntensityMapName;
            }
            
            return locInstance;
        }

        /// <summary>
        /// Decides whether the environment exposes a connected external camera. If the scanner does
        /// not report a ready camera, or features are unknown, it clears the camera and resets both
        /// latches so a later connection can warn again. Without the licence feature, or with an
        /// uncalibrated camera, it clears the camera and shows the matching message once per
        /// connection. Otherwise it applies the camera's exposure to the default scan parameters
        /// and publishes the camera parameters.
        /// </summary>
        public void UpdateExternalCameraConnection()
        {
            bool externalCameraConnected = Environment.ScannerState.CheckFlag(ScanControlState.ExtCameraReady);
            Features features = Environment.Features;

            if (!externalCameraConnected || features == null)
            {
                Tracer.TraceEvent(TraceEventType.Warning, 0, "UpdateExternalCameraConnection -> externalCamerConnected: {0}", externalCameraConnected);
                Environment.ConnectedExternalCamera = null;
                externalCameraErrortHandled = false;
                externalCalibrationErrorHandled = false;
                return;
            }

            if(!features.IsExtCameraSupported)
            {
                if(!externalCameraErrortHandled)
                {
                    externalCameraErrortHandled = true;
                    Environment.PanelStack.SetOverlayPanel(MessageBoxVM.CreateOk(StringTable.Translate("No license for external camera installed"), 
                                                                                 StringTable.Translate("Please upload the license or contact your local Alrinor dealer to order a license for the external camera."), 
                                                                                 this), null);
                }

                Environment.ConnectedExternalCamera = null;
                return;
            }

            var cameraParams = Environment.ScanControl.GetConnectedExtCameraParams();
            // Null parameters pass this check; the camera is then published as null and manual
            // exposure is treated as false.
            if (cameraParams != null && !cameraParams.Calibrated)
            {
                if (!externalCalibrationErrorHandled)
                {
                    externalCalibrationErrorHandled = true;
                    Environment.PanelStack.SetOverlayPanel(MessageBoxVM.CreateOk(StringTable.Translate("The connected external camera has not been calibrated yet for this instrument"),
                                                                                 StringTable.Translate("Please run the \"External Camera Wizard\" in order to initially determine the camera's calibration parameters"),
                                                                                 this),
                                                                                 null);
                }

                Environment.ConnectedExternalCamera = null;
                return;
            }

            var manualExposure = (cameraParams != null && cameraParams.ManualExposure);
            // The exposure setting is applied before ConnectedExternalCamera is set, so listeners
            // on the camera see parameters that already carry it.
            Environment.SetExternalCameraSettingForCurrentScanParameters(DefaultScanParameters, manualExposure);
            Environment.ConnectedExternalCamera = cameraParams;
        }

        public IntensityMapManager IntensityMapManager { get; private set; }
        /// <summary>
        /// Looks up Configuration.CurrentIntensityMap and returns null for an unknown name; a null
        /// name throws ArgumentNullException from the dictionary lookup.
        /// </summary>
        public NamedIntensityMap GetCurrentIntensityMap()
        {
            return IntensityMapManager.GetIntensityMap(Configuration.CurrentIntensityMap);
        }

        #region handle Environment events

        /// <summary>
        /// Ignores events whose sender is not a ViewEnvironment. Properties are matched by string,
        /// so an event for a property name not listed here is ignored.
        /// </summary>
        protected virtual void OnEnvironmentPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            ViewEnvironment environment = sender as ViewEnvironment;
            if (environment == null)
                return;

            switch (args.PropertyName)
            {
                case "ScannerType":
                    {
                        // GetMmiMode reads Configuration.Simple20, so Configuration must already
                        // be set when the scanner type is reported.
                        Environment.CurrentMmiMode = GetMmiMode(environment.ScannerType);
                        
                        Configuration.RefreshTargetTypes(environment.ScannerType, environment.DefaulTargetType);
                        IntensityMapManager.Init(environment.ScannerType, environment.IntensityMapFolder);
                        break;
                    }
                case "DefaultTargetType":
                    {
                        // Fills only an unset target type id, taking the generic scanner type's
                        // factory default that equals the environment's default target type. First
                        // throws InvalidOperationException if no factory default matches.
                        if (Configuration.CurrentTargetTypeId == Guid.Empty)
                        {
                            Configuration.CurrentTargetTypeId = TargetType.FactoryDefaults[ScannerType.GenericScannerType]
                                .First(targetType => targetType.Equals(environment.DefaulTargetType)).Id;
                        }
                        Configuration.RefreshTargetTypes(environment.ScannerType, environment.DefaulTargetType);
                        break;
                    }
                case "IsConnected":
                    {
                        // Only on connect. The configuration is repaired against the now-known
                        // scanner and stored back before the project is loaded, so
                        // CreateProjectName reads the repaired template settings.
                        if (environment.IsConnected)
                        {
                            Configuration = ReplaceNoConsistentEnvironment(Configuration);
                            LoadOrCreateCurrentProject();
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Both handlers re-evaluate the camera, since a change in either state or features can
        /// change whether the camera is usable.
        /// </summary>
        private void Environment_ScannerStateChanged(ScanControlState state)
        {
            UpdateExternalCameraConnection();
        }

        private void Environment_FeaturesChanged(Features features)
        {
            UpdateExternalCameraConnection();
        }
        #endregion handle Environment events

        #region determine MmiMode

        /// <summary>
        /// Maps a scanner type to the UI mode. The listed time-of-flight types give Full when
        /// Configuration.Simple20 is false and SimpleOnP20 otherwise. The two profiler types give
        /// Profiler. The generic type and any unlisted type give Simple.
        /// </summary>
        private MmiMode GetMmiMode(ScannerType mScannerType)
        {
            switch (mScannerType)
            {
                // C time of flight scanners
                case ScannerType.ScanStationBC2:
                case ScannerType.ScanStationC2:
                case ScannerType.ScanStationC5:
                case ScannerType.ScanStationC10:
                case ScannerType.ScanStationP16:
                case ScannerType.ScanStationP30:
                case ScannerType.ScanStationP40:
                    // return Simple mode for P20 or Full for other
                    return Configuration.Simple20 == false ? MmiMode.Full : MmiMode.SimpleOnP20;

                // P Scanners
                case ScannerType.GaMax:
                case ScannerType.Pme:
                    return MmiMode.Profiler;

                case ScannerType.GenericScannerType:
                    // this is for the development only for every other system
                    return MmiMode.Simple;

                default:
                    return MmiMode.Simple;
            }
        }

        #endregion determine MmiMode

        #region handle latest project
        /// <summary>
        /// Keeps whatever project the environment loads. Only when none is loaded does it create
        /// one, store it through ScanStore.Update and make it current. The instrument type is
        /// parsed case-sensitively; if it does not parse, TryParse leaves the default ScannerType
        /// value, and that value becomes the project's scanner type.
        /// </summary>
        public void LoadOrCreateCurrentProject()
        {
            Environment.LoadCurrentProject();
            if (Environment.CurrentProject != null)
                return;

            Project project = new Project();
            ScannerType scannerType;
            Enum.TryParse(Environment.SystemInfo.InstrumentType, false, out scannerType);
            project.ScannerType = scannerType;
            project.Name = CreateProjectName();
            project.Date = DateTime.Today;
            Environment.ScanStore.Update(project);
            Environment.SetCurrentProject(project);
        }

        /// <summary>
        /// Builds the name from the configured template type. None gives the translated "Default".
        /// DateTime gives the current local time in the shared project-name format. Custom gives a
        /// unique name from the template, checked against an empty set of existing names. Any other
        /// enum value throws.
        /// </summary>
        private string CreateProjectName()
        {
            switch (Configuration.ProjectNameTemplateType)
            {
                case ProjectNameTemplateType.None:
                    return StringTable.Translate("Default");
                case ProjectNameTemplateType.DateTime:
                    return DateTime.Now.ToString(ViewModelBase.DateTimeProjectNameFormat);
                case ProjectNameTemplateType.Custom:
                    return Naming.GenerateUniqueName(Configuration.ProjectNameTemplate, Enumerable.Empty<string>());
                default:
                    throw new InvalidEnumArgumentException("ProjectNameTemplateType");
            }
        }
        #endregion handle latest project
        
    }
}
