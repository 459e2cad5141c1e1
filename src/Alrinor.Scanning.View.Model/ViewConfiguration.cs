/*
 * Holds the view settings for scanning work: setup, resection and traverse flags, limits and ID
 * prefixes, plot toggles, the default scan parameter, and the visible target types. Most setters
 * store a value only when it differs and then call OnPropertyChanged with the property name;
 * several plain setters store silently, and CurrentProjectId raises CurrentProjectIdChanged
 * instead. The instance listens to its DefaultScanParameter and turns camera and scan-setting
 * changes into its own CameraSettingsChanged and ApplyRangeFilter notifications. The target-type
 * list combines a factory list picked by RefreshTargetTypes, minus HiddenSystemTypes, with
 * UserTypes. Clone rebuilds an instance property by property and can carry over the event
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    /// <summary>
    /// Settings object with change notification; the base class supplies the unit properties,
    /// CurrentCulture and OnPropertyChanged used here.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public class ViewConfiguration : ViewConfigurationBase
    {
        public event EventHandler ReplaceInstanceEvt;

        /// <summary>
        /// The constructor assigns DefaultScanParameter through its property, so every new instance
        /// is already listening to that parameter's PropertyChanged.
        /// </summary>
        public ViewConfiguration()
        {
            CurrentTargetTypeId = Guid.Empty;
            DefaultScanParameter = new ScanParameter();
            UserTypes = new HashSet<TargetType>();
            HiddenSystemTypes = new HashSet<Guid>();
            ResectionMethodLastUsed = PreSelectedSetup.KnownBacksightsDefinition;
            EnvironmentalCorrection = EnvironmentalCorrection.LsaCorrection;
        }

        /// <summary>
        /// On finalization the PropertyChanged subscriber list is dropped.
        /// </summary>
        ~ViewConfiguration()
        {
            PropertyChanged = null;
        }

        /// <summary>
        /// Resets only the target-type, scan-parameter, resection-method, correction and
        /// intensity-map state; flags, limits and prefixes keep their current values. The
        /// target-type sets are replaced with new ones, so a caller still holding the old set keeps
        /// the old contents, and assigning DefaultScanParameter through the property detaches the
        /// handler from the previous parameter first.
        /// </summary>
        public void DefaultConfiguration()
        {
            CurrentTargetTypeId = Guid.Empty;
            DefaultScanParameter = new ScanParameter();
            UserTypes = new HashSet<TargetType>();
            HiddenSystemTypes = new HashSet<Guid>();
            ResectionMethodLastUsed = PreSelectedSetup.KnownBacksightsDefinition;
            EnvironmentalCorrection = EnvironmentalCorrection.LsaCorrection;
            CurrentIntensityMap = "Default";
        }

        /// <summary>
        /// Factory reset is exactly DefaultConfiguration; any extra reset steps belong there so
        /// both calls stay the same.
        /// </summary>
        public void ResetToFactory()
        {
            DefaultConfiguration();
        }


        #region settings

        /// <summary>
        /// Trace source named "VIEW", created once and shared by all instances.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Required by Data Access.")]
        private static readonly TraceSource TraceSource = new TraceSource("VIEW");

        private bool m_CheckHandleBeforeScan;

        /// <summary>
        ///     Gets or sets a flag whether to check the compatibility of the measured handle
        ///     with the selected TargetType before scanning.
        /// </summary>
        public bool CheckHandleBeforeScan
        {
            get { return m_CheckHandleBeforeScan; }
            set
            {
                if(m_CheckHandleBeforeScan == value)
                {
                    return;
                }

                m_CheckHandleBeforeScan = value;
                OnPropertyChanged("CheckHandleBeforeScan");
            }
        }


        private bool _activateViewerAfterScan = true;

        /// <summary>
        ///     Flag for activating viewer after scan or not.
        /// </summary>
        public bool ActivateViewerAfterScan
        {
            get { return _activateViewerAfterScan; }
            set
            {
                // Same compare-store-notify pattern as the other notifying setters: setting the
                // current value raises no PropertyChanged.
                if (_activateViewerAfterScan == value) return;
                _activateViewerAfterScan = value;
                OnPropertyChanged("ActivateViewerAfterScan");
            }
        }


        /// <summary>
        ///     Flag if reminder before scan.
        /// </summary>
        private bool _setupReminder = true;

        public bool SetupReminder
        {
            get { return _setupReminder; }
            set
            {
                if (_setupReminder != value)
                {
                    _setupReminder = value;
                    OnPropertyChanged("SetupReminder");
                }
            }
        }

        private StdSetupConfigType m_StdSetupConfig;
        public StdSetupConfigType StdSetupConfig
        {
            get { return m_StdSetupConfig; }
            set
            {
                if (m_StdSetupConfig != value)
                {
                    m_StdSetupConfig = value;
                    OnPropertyChanged("StdSetupConfig");
                }
            }
        }


        private string m_StationIdPrefix = "Station-";

        public string StationIdPrefix
        {
            get { return m_StationIdPrefix; }
            set
            {
                if (m_StationIdPrefix != value)
                {
                    m_StationIdPrefix = value;
                    OnPropertyChanged("StationIdPrefix");
                }
            }
        }


        /// <summary>
        ///     Flag for setup two faces or not.
        /// </summary>
        private bool m_SetupTwoFaces;

        public bool SetupTwoFaces
        {
            get { return m_SetupTwoFaces; }
            set
            {
                if (m_SetupTwoFaces != value)
                {
                    m_SetupTwoFaces = value;
                    OnPropertyChanged("SetupTwoFaces");
                }
            }
        }

        /// <summary>
        /// Azimuth tolerance for resection; it starts at 0.001 and is compared with a tolerance
        /// rather than exactly.
        /// </summary>
        private double m_ResectionAzLimit = 0.001;

        public double ResectionAzLimit
        {
            get { return m_ResectionAzLimit; }
            set
            {
                // Values within 1e-9 of the stored one count as unchanged: with 0.001 stored,
                // setting 0.0010000000001 differs by 1e-13, so neither the field nor any listener
                // sees a change. The other limits below use exact equality.
                if (Math.Abs(m_ResectionAzLimit - value) < 1.0e-9)
                {
                    return;
                }

                m_ResectionAzLimit = value;
                OnPropertyChanged("ResectionAzLimit");
            }
        }

        /// <summary>
        /// Horizontal and height limits for resection and known backsights all default to 0.015,
        /// with the unit noted on each field.
        /// </summary>
        private double m_ResectionXYLimit = 0.015; //m

        public double ResectionXYLimit
        {
            get { return m_ResectionXYLimit; }
            set
            {
                if (m_ResectionXYLimit == value)
                    return;
                m_ResectionXYLimit = value;
                OnPropertyChanged("ResectionXYLimit");
            }
        }

        private double m_ResectionZLimit = 0.015; //m

        public double ResectionZLimit
        {
            get { return m_ResectionZLimit; }
            set
            {
                if (m_ResectionZLimit != value)
                {
                    m_ResectionZLimit = value;
                    OnPropertyChanged("ResectionZLimit");
                }
            }
        }

        private bool m_KnonwBSXYCheck = true;

        public bool KnonwBSXYCheck
        {
            get { return m_KnonwBSXYCheck; }
            set
            {
                if (m_KnonwBSXYCheck != value)
                {
                    m_KnonwBSXYCheck = value;
                    OnPropertyChanged("KnonwBSXYCheck");
                }
            }
        }

        private double m_KnownBSXYLimit = 0.015; //m

        public double KnownBSXYLimit
        {
            get { return m_KnownBSXYLimit; }
            set
            {
                if (m_KnownBSXYLimit == value)
                    return;
                m_KnownBSXYLimit = value;
                OnPropertyChanged("KnownBSXYLimit");
            }
        }

        private bool m_KnownBSZCheck = true;

        public bool KnownBSZCheck
        {
            get { return m_KnownBSZCheck; }
            set
            {
                if (m_KnownBSZCheck != value)
                {
                    m_KnownBSZCheck = value;
                    OnPropertyChanged("KnownBSZCheck");
                }
            }
        }


        private double m_KnownBSZLimit = 0.015; //m

        public double KnownBSZLimit
        {
            get { return m_KnownBSZLimit; }
            set
            {
                if (m_KnownBSZLimit != value)
                {
                    m_KnownBSZLimit = value;
                    OnPropertyChanged("KnownBSZLimit");
                }
            }
        }

        /// <summary>
        /// Plain property: storing a new method raises no change notification, unlike the limits
        /// above. The constructor and DefaultConfiguration set it to KnownBacksightsDefinition.
        /// </summary>
        private PreSelectedSetup m_ResectionMethodLastUsed;
        public PreSelectedSetup ResectionMethodLastUsed
        {
            get { return m_ResectionMethodLastUsed; }
            set { m_ResectionMethodLastUsed = value; }
        }

        private Guid m_ResectionLastUsedReferenceProject;
        public Guid ResectionLastUsedReferenceProject
        {
            get { return m_ResectionLastUsedReferenceProject; }
            set { m_ResectionLastUsedReferenceProject = value; }
        }
        
        private bool m_TraverseTwoFaces;

        /// <summary>
        ///     Flag for traverse two faces or not.
        /// </summary>
        public bool TraverseTwoFaces
        {
            get { return m_TraverseTwoFaces; }
            set
            {
                if (m_TraverseTwoFaces != value)
                {
                    m_TraverseTwoFaces = value;
                    OnPropertyChanged("TraverseTwoFaces");
                }
            }
        }

        private bool m_TraversePosCheck = true;

        /// <summary>
        ///     Flag for check position in traverse.
        /// </summary>
        public bool TraversePosCheck
        {
            get { return m_TraversePosCheck; }
            set
            {
                if (m_TraversePosCheck != value)
                {
                    m_TraversePosCheck = value;
                    OnPropertyChanged("TraversePosCheck");
                }
            }
        }

        private double m_TraversePosLimit = 0.015; //m

        /// <summary>
        ///     Limit for position check.
        /// </summary>
        public double TraversePosLimit
        {
            get { return m_TraversePosLimit; }
            set
            {
                if (m_TraversePosLimit != value)
                {
                    m_TraversePosLimit = value;
                    OnPropertyChanged("TraversePosLimit");
                }
            }
        }

        private bool m_TraverseHtCheck = true;

        /// <summary>
        ///     Flag for check height in traverse.
        /// </summary>
        public bool TraverseHtCheck
        {
            get { return m_TraverseHtCheck; }
            set
            {
                if (m_TraverseHtCheck != value)
                {
                    m_TraverseHtCheck = value;
                    OnPropertyChanged("TraverseHtCheck");
                }
            }
        }

        private double m_TraverseHtLimit = 0.015; //m

        public double TraverseHtLimit
        {
            get { return m_TraverseHtLimit; }
            set
            {
                if (m_TraverseHtLimit != value)
                {
                    m_TraverseHtLimit = value;
                    OnPropertyChanged("TraverseHtLimit");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the last used traverse ID prefix.
        /// </summary>
        private string m_TraverseIdPrefix = "Traverse-";

        public string TraverseIdPrefix
        {
            get { return m_TraverseIdPrefix; }
            set
            {
                if (m_TraverseIdPrefix != value)
                {
                    m_TraverseIdPrefix = value;
                    OnPropertyChanged("TraverseIdPrefix");
                }
            }
        }

        /// <summary>
        ///     Last instrumentheight to default traverse dialog.
        /// </summary>
        private double m_TraverseLastInstrumentHeight;

        public double TraverseLastInstrumentHeight
        {
            get { return m_TraverseLastInstrumentHeight; }
            set
            {
                if (m_TraverseLastInstrumentHeight != value)
                {
                    m_TraverseLastInstrumentHeight = value;
                    OnPropertyChanged("TraverseLastInstrumentHeight");
                }
            }
        }

        /// <summary>
        ///     Last targethight to default traverse dialog.
        /// </summary>
        private double m_TraverseLastTargetHeight;

        public double TraverseLastTargetHeight
        {
            get { return m_TraverseLastTargetHeight; }
            set
            {
                if (m_TraverseLastTargetHeight != value)
                {
                    m_TraverseLastTargetHeight = value;
                    OnPropertyChanged("TraverseLastTargetHeight");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the last used foresight ID prefix.
        /// </summary>
        private String m_ForesightIdPrefix = String.Empty;

        public string ForesightIdPrefix
        {
            get { return m_ForesightIdPrefix; }
            set
            {
                if (m_ForesightIdPrefix != value)
                {
                    m_ForesightIdPrefix = value;
                    OnPropertyChanged("ForesightIdPrefix");
                }
            }
        }

        private bool m_TraversePlotShowStationId = true;

        public bool TraversePlotShowStationId
        {
            get { return m_TraversePlotShowStationId; }
            set
            {
                if (m_TraversePlotShowStationId != value)
                {
                    m_TraversePlotShowStationId = value;
                    OnPropertyChanged("TraversePlotShowStationId");
                }
            }
        }

        private bool m_TraversePlotShowSideShot = true;

        public bool TraversePlotShowSideShot
        {
            get { return m_TraversePlotShowSideShot; }
            set
            {
                if (m_TraversePlotShowSideShot != value)
                {
                    m_TraversePlotShowSideShot = value;
                    OnPropertyChanged("TraversePlotShowSideShot");
                }
            }
        }


        /// <summary>
        ///     Gets or sets the last measurement mode used in traverse measurement.
        /// </summary>
        private TraverseMeasSequence m_TraverseMeasSequence;

        public TraverseMeasSequence TraverseMeasSequence
        {
            get { return m_TraverseMeasSequence; }
            set
            {
                if (m_TraverseMeasSequence != value)
                {
                    m_TraverseMeasSequence = value;
                    OnPropertyChanged("TraverseMeasSequence");
                }
            }
        }


        /// <summary>
        ///     Flag for projection plot show stations.
        /// </summary>
        private bool m_ProjectPlotShowStations = true;

        /// <summary>
        /// The four project-plot flags below are plain properties that store without notifying, so
        /// a bound view only picks up a change when it rereads them.
        /// </summary>
        public bool ProjectPlotShowStations
        {
            get { return m_ProjectPlotShowStations; }
            set { m_ProjectPlotShowStations = value; }
        }

        /// <summary>
        ///     Flag for projection plot show station ids.
        /// </summary>
        private bool m_ProjectPlotShowStationIds = true;

        public bool ProjectPlotShowStationIds
        {
            get { return m_ProjectPlotShowStationIds; }
            set { m_ProjectPlotShowStationIds = value; }
        }

        /// <summary>
        ///     Flag for projection plot show targets.
        /// </summary>
        private bool m_ProjectPlotShowTargets = true;

        public bool ProjectPlotShowTargets
        {
            get { return m_ProjectPlotShowTargets; }
            set { m_ProjectPlotShowTargets = value; }
        }

        /// <summary>
        ///     Flag for projection plot show target ids.
        /// </summary>
        private bool m_ProjectPlotShowTargetIds = true;

        public bool ProjectPlotShowTargetIds
        {
            get { return m_ProjectPlotShowTargetIds; }
            set { m_ProjectPlotShowTargetIds = value; }
        }

        private Guid m_CurrentProjectId = Guid.Empty;

        /// <summary>
        /// Changes here are reported through CurrentProjectIdChanged, carrying the new id, not
        /// through PropertyChanged; an unchanged id raises nothing.
        /// </summary>
        public Guid CurrentProjectId
        {
            get { return m_CurrentProjectId; }
            set
            {
                if (m_CurrentProjectId == value)
                {
                    return;
                }

                m_CurrentProjectId = value;
                RaiseCurrentProjectIdChangedEvent();
            }
        }

        private Guid m_CurrentTraverseId = Guid.Empty;

        public Guid CurrentTraverseId
        {
            get { return m_CurrentTraverseId; }
            set { m_CurrentTraverseId = value; }
        }

        private Guid m_CurrentTargetTypeId = Guid.Empty;

        /// <summary>
        ///     Gets or sets the guid of the last used target type. See: SCN-808
        /// </summary>
        public Guid CurrentTargetTypeId
        {
            get { return m_CurrentTargetTypeId; }
            set
            {
                if (m_CurrentTargetTypeId == value)
                {
                    return;
                }

                m_CurrentTargetTypeId = value;
                OnPropertyChanged("CurrentTargetTypeId");
            }
        }

        /// <summary>
        /// The instance subscribes to this object's PropertyChanged; see RegisterEventHandling.
        /// </summary>
        private ScanParameter m_DefaultScanParameter;

        /// <summary>
        ///     Configuration for the currently selected scan dialog.
        /// </summary>
        public ScanParameter DefaultScanParameter
        {
            get { return m_DefaultScanParameter; }
            set
            {
                // Order matters: detaching from the old parameter before the swap keeps it from
                // forwarding events once replaced, and attaching after makes the new one forward.
                // A null value is allowed, since both helpers skip null.
                UnregisterEventHandling();
                m_DefaultScanParameter = value;
                RegisterEventHandling();
            }
        }


        private ScanSettingType m_SelectedResTab;

        /// <summary>
        ///     gets or sets the last tab (Low/High/Medium) in the scan dialog.
        /// </summary>
        public ScanSettingType SelectedResTab
        {
            get { return m_SelectedResTab; }
            // Requires DefaultScanParameter to be non-null, because the new tab is written into
            // its ActiveScanSetting. No PropertyChanged is raised here for SelectedResTab; if the
            // parameter then reports ActiveScanSetting, the handler below raises ApplyRangeFilter.
            set
            {
                if (m_SelectedResTab != value)
                {
                    m_SelectedResTab = value;
                    DefaultScanParameter.ActiveScanSetting = value;
                }
            }
        }

        private ProjectNameTemplateType m_ProjectNameTemplateType;

        /// <summary>
        ///     Gets or sets project name template type. See: SCN-808
        /// </summary>
        public ProjectNameTemplateType ProjectNameTemplateType
        {
            get { return m_ProjectNameTemplateType; }
            set
            {
                if (m_ProjectNameTemplateType != value)
                {
                    m_ProjectNameTemplateType = value;
                    OnPropertyChanged("ProjectNameTemplateType");
                }
            }
        }

        private string m_ProjectNameTemplate;

        /// <summary>
        ///     Gets or sets the last used project name template.
        /// </summary>
        public string ProjectNameTemplate
        {
            get { return m_ProjectNameTemplate; }
            set
            {
                if (m_ProjectNameTemplate != value)
                {
                    m_ProjectNameTemplate = value;
                    OnPropertyChanged("ProjectNameTemplate");
                }
            }
        }

        /// <summary>
        /// Public mutable fields: GetTargetTypes and the hide and show helpers dereference them
        /// without null checks, so they must stay non-null.
        /// </summary>
        public HashSet<Guid> HiddenSystemTypes;

        public HashSet<TargetType> UserTypes;

        private TargetPickSource m_LastTargetPickSource;
        public TargetPickSource LastTargetPickSource
        {
            get { return m_LastTargetPickSource; }
            set { m_LastTargetPickSource = value; }
        }

        private TargetPickSource m_SetupTargetPickSource;
        public TargetPickSource SetupTargetPickSource
        {
            get { return m_SetupTargetPickSource; }
            set { m_SetupTargetPickSource = value; }
        }

        /// <summary>
        /// Factory target types for the current scanner, default first; replaced as a whole by
        /// RefreshTargetTypes.
        /// </summary>
        private List<TargetType> m_FactoryTargetTypes = new List<TargetType>();

        /// <summary>
        /// Builds the visible list fresh on each call: factory types not hidden, in factory order,
        /// then user types sorted by name. For example, factory [A, B, C] with B hidden and user
        /// types [Zeta, Alpha] gives [A, C, Alpha, Zeta].
        /// </summary>
        public List<TargetType> GetTargetTypes()
        {
            return m_FactoryTargetTypes.Where(e => !(HiddenSystemTypes.Contains(e.Id)))
                    .Concat(UserTypes.OrderBy(e => e.Name)).ToList();
        }

        /// <summary>
        ///     Initializes the available target types for given scanner model and default target type for this particular selection.
        /// </summary>
        /// <param name="scannerType">the scanner model.</param>
        /// <param name="defaulTargetType">the default target type.</param>
        public void RefreshTargetTypes(ScannerType scannerType, TargetType defaulTargetType)
        {
            IEnumerable<TargetType> factoryTargetTypes;
            // A scanner type without its own entry falls back to the HDS7000 list; if that key is
            // absent too, the indexer throws KeyNotFoundException.
            if (!TargetType.FactoryDefaults.TryGetValue(scannerType, out factoryTargetTypes))
            {
                factoryTargetTypes = TargetType.FactoryDefaults[ScannerType.HDS7000];
            }

            // Sorting on the boolean puts matching entries first, and OrderByDescending is stable,
            // so the rest keep their order: [A, B, C] with default B becomes [B, A, C].
            m_FactoryTargetTypes = factoryTargetTypes.OrderByDescending(e => e.Equals(defaulTargetType)).ToList();
        }

        /// <summary>
        ///     Gets or sets the last used target ID prefix.
        /// </summary>
        private string m_TargetIdPrefix = string.Empty;

        public string TargetIdPrefix
        {
            get { return m_TargetIdPrefix; }
            set
            {
                if (m_TargetIdPrefix != value)
                {
                    m_TargetIdPrefix = value;
                    OnPropertyChanged("TargetIdPrefix");
                }
            }
        }

        /// <summary>
        ///     Flag whether to show monochrome preview images.
        /// </summary>
        private bool m_MonochromePreview;

        public bool MonochromePreview
        {
            get { return m_MonochromePreview; }
            set { m_MonochromePreview = value; }
        }

        private bool m_Simple20 = false;
        public bool Simple20
        {
            get { return m_Simple20; }
            set { m_Simple20 = value; }
        }

          private bool m_Preview3D = false;
        public bool Preview3D
        {
            get { return m_Preview3D; }
            set { m_Preview3D = value; }
        }

        /// <summary>
        ///     Gets or sets the active environmental correction method (Dry, LSA + IT300, TM30). In addition to the LsaCorrection
        ///     property that is globally set the SI's offer an "action"-based way of temporarily selecting another correction
        ///     method which is why here the object-oriented/OCP approach here is used.
        /// </summary>
        private EnvironmentalCorrection m_EnvironmentalCorrection = EnvironmentalCorrection.LsaCorrection;
        public EnvironmentalCorrection EnvironmentalCorrection
        {
            get { return m_EnvironmentalCorrection; }
            set
            {
                // A null value is replaced by LsaCorrection, so the getter does not return null.
                // No change notification is raised.
                m_EnvironmentalCorrection = value ?? EnvironmentalCorrection.LsaCorrection;
            }
        }

        /// <summary>
        /// Overrides the base event; Clone copies its subscribers and the finalizer clears them.
        /// </summary>
        public override event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Path where this viewconfiguration got loaded from.
        /// </summary>
        private String _configFilePath;

        /// <summary>
        /// Plain property for the path this configuration was loaded from; it is carried over by
        /// Clone.
        /// </summary>
        public string ConfigFilePath
        {
            get { return _configFilePath; }
            set { _configFilePath = value; }
        }

        private bool m_IncludeTargetsInCtrlPointExport = true;

        public bool IncludeTargetsInCtrlPointExport
        {
            get { return m_IncludeTargetsInCtrlPointExport; }
            set { m_IncludeTargetsInCtrlPointExport = value; }
        }

        private string m_CurrentIntensityMap = "Default";

        public string CurrentIntensityMap
        {
            get { return m_CurrentIntensityMap; }
            set
            {
                if (m_CurrentIntensityMap != value)
                {
                    m_CurrentIntensityMap = value;
                    OnPropertyChanged("CurrentIntensityMap");
                }
            }
        }

        /// <summary>
        /// Attaches and detaches the same handler instance, so a register/unregister pair around a
        /// swap leaves exactly one subscription on the current parameter.
        /// </summary>
        private void RegisterEventHandling()
        {
            if (m_DefaultScanParameter != null)
            {
                m_DefaultScanParameter.PropertyChanged += ScanParameter_OnPropertyChanged;
            }
        }

        private void UnregisterEventHandling()
        {
            if (m_DefaultScanParameter != null)
            {
                m_DefaultScanParameter.PropertyChanged -= ScanParameter_OnPropertyChanged;
            }
        }

        public event Action<CameraType, CameraSetting> CameraSettingsChanged;

        /// <summary>
        /// Camera cases read the setting from DefaultScanParameter rather than from the sender, and
        /// pass it on with the camera type. ActiveScanSetting is reported under the name
        /// ApplyRangeFilter; every other property name is ignored.
        /// </summary>
        internal void ScanParameter_OnPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "CameraSettingExternal":

                    if (CameraSettingsChanged != null)
                    {
                        CameraSettingsChanged(CameraType.External, DefaultScanParameter.CameraSettingExternal);
                    }

                    break;
                case "CameraSettingInternal":

                    if (CameraSettingsChanged != null)
                    {
                        CameraSettingsChanged(CameraType.Internal, DefaultScanParameter.CameraSettingInternal);
                    }

                    break;
                case "ActiveScanSetting":
                    OnPropertyChanged("ApplyRangeFilter");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Raised by OnUnitsChanged with a UnitChangedEventArgs that carries the units and
        /// decimals.
        /// </summary>
        public event EventHandler UnitsChanged;

        public event EventHandler<ProjectIdChangedEventArgs> CurrentProjectIdChanged;

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "value")]
        private void RaiseCurrentProjectIdChangedEvent()
        {
            if (CurrentProjectIdChanged != null)
            {
                // The event argument carries the id that was just stored, read back through the
                // property.
                CurrentProjectIdChanged(this, new ProjectIdChangedEventArgs(CurrentProjectId));
            }
        }

        #endregion
        #region specific fcns of interest for target types.

        /// <summary>
        /// Built-in types are hidden by adding their id to HiddenSystemTypes, so the factory list
        /// stays intact and adding the same id twice changes nothing. User types are removed from
        /// UserTypes outright, matched by TargetType equality.
        /// </summary>
        internal void HideTargetType(TargetType type)
        {
            if (type.Class == TargetClass.BuiltIn)
            {
                HiddenSystemTypes.Add(type.Id);
            }

            else
            {
                UserTypes.Remove(type);
            }
        }

        /// <summary>
        /// Built-in types cannot be re-shown one at a time; they come back only through
        /// ShowEnabledSystemTargetTypes, which clears every hidden id.
        /// </summary>
        internal void ShowTargetType(TargetType type)
        {
            if (type.Class == TargetClass.BuiltIn)
            {
                return;
            }

            UserTypes.Add(type);
        }

        /// <summary>
        /// Show all built in target types.
        /// </summary>
        internal bool ShowEnabledSystemTargetTypes()
        {
            // Determine if anything was shown (so calling code doesn't need to check list).
            bool changed = (HiddenSystemTypes != null) && (HiddenSystemTypes.Count > 0);

            // Replaces the set instead of clearing it, so a caller still holding the old set keeps
            // its contents. The result is true only when a non-null set had at least one entry.
            HiddenSystemTypes = new HashSet<Guid>();
            return changed;
        }

        #endregion

        internal String GetTranslatedTargetTypeName(Target target)
        {
            if (target == null)
            {
                return null;
            }

            TargetType factoryTargetType = GetTargetTypes().FirstOrDefault(type => type.Name == target.TypeName);
            if (factoryTargetType == null)
            {
                return target.TypeName;
            }

            String targetTypeName = (factoryTargetType.Class == TargetClass.BuiltIn) ?
                StringTable.Translate(factoryTargetType.Name + "@TargetType")
                : factoryTargetType.Name;

            return targetTypeName;
        }

        /// <summary>
        ///     Gets the id of the best match for the target type denoted by the CurrentTargetTypeId property.
        /// </summary>
        public Guid GetCurrentTargetFitTypeId()
        {
            // Only visible types are searched, so a hidden built-in or a removed user type gives
            // Guid.Empty.
            TargetType targetType = GetTargetTypes().FirstOrDefault(e => e.Id == CurrentTargetTypeId);

            if (targetType == null)
            {
                return (Guid.Empty);
            }

            // Built-in types return their own id; a user type returns the id that
            // TargetType.TargetFitTypeToTargetId maps its FitType to.
            return ((targetType.Class == TargetClass.BuiltIn) ? CurrentTargetTypeId : TargetType.TargetFitTypeToTargetId(targetType.FitType));
        }

        /// <summary>
        /// When units change the dialogs are informed of this.
        /// </summary>
        public override void OnUnitsChanged()
        {
            if (UnitsChanged != null)
            {
                // Passes the angle, distance, temperature and pressure units with their decimal
                // counts from the base class in a single argument object.
                UnitsChanged(this, new UnitChangedEventArgs(this.AngleUnit, AngleDecimals, this.DistanceUnit, DistanceDecimals, this.TemperatureUnit, TemperatureDecimals, this.PressureUnit, PressureDecimals));
            }
        }

        #region serialization and other copying might want to base on XmlObjectSerializer

        /// <summary>
        /// One serializer for the ViewConfiguration type, created once and shared by all instances.
        /// </summary>
        internal static readonly DataContractSerializer DataContractSerializer = new DataContractSerializer(typeof(ViewConfiguration));

        /// <summary>
        /// The copy starts from the constructor defaults and then overwrites the properties listed
        /// below through their setters. Event subscribers are attached only at the end, so the
        /// CurrentProjectId assignment raises CurrentProjectIdChanged for no one during the copy.
        /// </summary>
        internal ViewConfiguration Clone(bool bWithEventHandling = true)
        {
            ViewConfiguration clonedInstance = new ViewConfiguration();
            clonedInstance.CheckHandleBeforeScan = this.CheckHandleBeforeScan;
            clonedInstance.ActivateViewerAfterScan = this.ActivateViewerAfterScan;

            clonedInstance.DistanceUnit = this.DistanceUnit;
            clonedInstance.DistanceDecimals = this.DistanceDecimals;
            clonedInstance.AngleUnit = this.AngleUnit;
            clonedInstance.AngleDecimals = this.AngleDecimals;
            clonedInstance.StationIdPrefix = this.StationIdPrefix;
            clonedInstance.SetupTwoFaces = this.SetupTwoFaces;
            clonedInstance.ResectionAzLimit = this.ResectionAzLimit;
            clonedInstance.ResectionXYLimit = this.ResectionXYLimit;
            clonedInstance.ResectionZLimit = this.ResectionZLimit;
            clonedInstance.TraverseTwoFaces = this.TraverseTwoFaces;
            clonedInstance.TraversePosCheck = this.TraversePosCheck;
            clonedInstance.TraversePosLimit = this.TraversePosLimit;
            clonedInstance.TraverseHtCheck = this.TraverseHtCheck;
            clonedInstance.TraverseHtLimit = this.TraverseHtLimit;
            clonedInstance.TraverseIdPrefix = this.TraverseIdPrefix;
            clonedInstance.TraverseLastInstrumentHeight = this.TraverseLastInstrumentHeight;
            clonedInstance.TraverseLastTargetHeight = this.TraverseLastTargetHeight;
            clonedInstance.ForesightIdPrefix = this.ForesightIdPrefix;
            clonedInstance.TraversePlotShowStationId = this.TraversePlotShowStationId;
            clonedInstance.TraversePlotShowSideShot = this.TraversePlotShowSideShot;

            clonedInstance.ProjectPlotShowStations = this.ProjectPlotShowStations;
            clonedInstance.ProjectPlotShowStationIds = this.ProjectPlotShowStationIds;
            clonedInstance.ProjectPlotShowTargets = this.ProjectPlotShowTargets;
            clonedInstance.ProjectPlotShowTargetIds = this.ProjectPlotShowTargetIds;

            clonedInstance.CurrentProjectId = this.CurrentProjectId;
            clonedInstance.CurrentTraverseId = this.CurrentTraverseId;
            clonedInstance.CurrentCulture = this.CurrentCulture;

            // Requires a non-null DefaultScanParameter. The clone's setter subscribes the clone to
            // the object returned by CloneT.
            clonedInstance.DefaultScanParameter = this.DefaultScanParameter.CloneT();

            // New sets are built from the source's elements, so hiding or showing types on one
            // instance does not change the other's sets, though the TargetType objects inside are
            // shared.
            clonedInstance.HiddenSystemTypes = new HashSet<Guid>(this.HiddenSystemTypes);

            // Assigned after DefaultScanParameter because this setter writes into the parameter;
            // done earlier, it would write into the constructor's parameter, which the line above
            // replaces.
            clonedInstance.SelectedResTab = this.SelectedResTab;

            clonedInstance.UserTypes = new HashSet<TargetType>(this.UserTypes);
            clonedInstance.TargetIdPrefix = this.TargetIdPrefix;

            clonedInstance.TemperatureUnit = this.TemperatureUnit;
            clonedInstance.TemperatureDecimals = this.TemperatureDecimals;

            clonedInstance.PressureUnit = this.PressureUnit;
            clonedInstance.PressureDecimals = this.PressureDecimals;

            clonedInstance.ConfigFilePath = this.ConfigFilePath;
            clonedInstance.CurrentTargetTypeId = this.CurrentTargetTypeId;
            clonedInstance.EnvironmentalCorrection = this.EnvironmentalCorrection;
            clonedInstance.CurrentIntensityMap = this.CurrentIntensityMap;
            // The field is assigned directly, so both instances refer to the same factory list
            // until either one calls RefreshTargetTypes.
            clonedInstance.m_FactoryTargetTypes = this.m_FactoryTargetTypes;

            // Copy the event handlers only when requested.
            if (bWithEventHandling)
            {
                // Delegate lists are copied as they stand, so listeners on the original are also
                // notified by the clone, and a later subscription on either one does not reach the
                // other.
                clonedInstance.UnitsChanged = this.UnitsChanged;
                clonedInstance.PropertyChanged = this.PropertyChanged;
                clonedInstance.ReplaceInstanceEvt = this.ReplaceInstanceEvt;
                clonedInstance.CurrentProjectIdChanged = this.CurrentProjectIdChanged;
            }
            return clonedInstance;
        }

        #region ICloneable Members

        /// <summary>
        /// Untyped clone that always includes the event subscribers.
        /// </summary>
        public Object Clone()
        {
            return Clone(true);
        }

        #endregion

        #endregion
    }
}
