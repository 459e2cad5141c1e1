namespace Alrinor.Scanning.View.Infrastructure
{
    using global::Alrinor.Scanning.View.Infrastructure;
    using System.Windows.Input;

    /// <summary>
    /// Scanning Commands of Application
    /// </summary>
    public static class Commands
    {
        #region Navigation

        /// <summary>
        /// navigate back
        /// </summary>
        public static ICommand PopPanel = new RoutedCommand("PopPanel", typeof(Commands));

        /// <summary>
        /// Quit Application
        /// </summary>
        public static ICommand Quit = new RoutedCommand("Quit", typeof(Commands));

        /// <summary>
        /// Shut down instrument
        /// </summary>
        public static ICommand ShutDown = new RoutedCommand("ShutDown", typeof(Commands));

        /// <summary>
        /// print the screen
        /// </summary>
        public static ICommand Page = new RoutedCommand("Page", typeof(Commands));

        /// <summary>
        /// show battery information
        /// </summary>
        public static ICommand BatteryInfo = new RoutedCommand("BatteryInfo", typeof(Commands));

        /// <summary>
        /// confirm
        /// </summary>
        public static ICommand Yes = new RoutedCommand("Yes", typeof(Commands));

        /// <summary>
        /// decline
        /// </summary>
        public static ICommand No = new RoutedCommand("No", typeof(Commands));

        /// <summary>
        /// OK
        /// </summary>
        public static ICommand Ok = new RoutedCommand("OK", typeof(Commands));

        /// <summary>
        /// Cancel
        /// </summary>
        public static ICommand Cancel = new RoutedCommand("Cancel", typeof(Commands));

        #endregion Navigation

        #region Main

        /// <summary>
        /// Menu
        /// </summary>
        public static ICommand Manage = new RoutedCommand("Manage", typeof(Commands));

        /// <summary>
        /// Status Display
        /// </summary>
        public static ICommand Status = new RoutedCommand("Status", typeof(Commands));

        /// <summary>
        /// Tools
        /// </summary>
        public static ICommand Tools = new RoutedCommand("Tools", typeof(Commands));

        /// <summary>
        /// Scan Data Acquision
        /// </summary>
        public static ICommand Scan = new RoutedCommand("Scan", typeof(Commands));

        /// <summary>
        /// Traverse
        /// </summary>
        public static ICommand Traverse = new RoutedCommand("Traverse", typeof(Commands));

        /// <summary>
        /// Scan with reflectance
        /// </summary>
        public static ICommand ScanR = new RoutedCommand("ScanR", typeof(Commands));

        /// <summary>
        /// Scan with reflctance and image
        /// </summary>
        public static ICommand ScanRI = new RoutedCommand("ScanRI", typeof(Commands));

        /// <summary>
        /// Scan with image
        /// </summary>
        public static ICommand ScanI = new RoutedCommand("ScanI", typeof(Commands));

        #endregion Main

        #region Settings

        /// <summary>
        /// Navigate config panel
        /// </summary>
        public static ICommand Config = new RoutedCommand("Config", typeof(Commands));

        /// <summary>
        /// Simplified settings
        /// </summary>
        public static ICommand SimpelP20 = new RoutedCommand("SimpelP20", typeof(Commands));

        /// <summary>
        /// Standard settings
        /// </summary>
        public static ICommand FullP20 = new RoutedCommand("FullP20 ", typeof(Commands));

        /// <summary>
        /// Change Station ID
        /// </summary>
        public static ICommand StationIdConfg = new RoutedCommand("StationIdConfig", typeof(Commands));

        /// <summary>
        /// Distance correction
        /// </summary>
        public static ICommand DefineScaleFactor = new RoutedCommand("DefineScaleFactor", typeof(Commands));

        /// <summary>
        /// Activate/Deactivate Bluetooth Connection
        /// </summary>
        public static ICommand Connect = new RoutedCommand("Connect", typeof(Commands));

        /// <summary>
        /// Change units of measure
        /// </summary>
        public static ICommand ChangeUnits = new RoutedCommand("ChangeUnits", typeof(Commands));

        /// <summary>
        /// Change Date and Time
        /// </summary>
        public static ICommand ChangeDateTime = new RoutedCommand("ChangeDateTime", typeof(Commands));

        /// <summary>
        /// Change language and format settings
        /// </summary>
        public static ICommand ChangeCulture = new RoutedCommand("ChangeCulture", typeof(Commands));

        public static ICommand ChangeSettings = new RoutedCommand("ChangeSettings", typeof(Commands));

        /// <summary>
        /// Configure Fan Settings
        /// </summary>
        public static ICommand FanConfig = new RoutedCommand("FanConfig", typeof(Commands));

        /// <summary>
        /// Configure GuidingBeam
        /// </summary>
        public static ICommand GuidingBeamConfig = new RoutedCommand("GuidingBeamConfig", typeof(Commands));

        /// <summary>
        /// Reset all application settings
        /// </summary>
        public static ICommand ResetSettings = new RoutedCommand("ResetSettings", typeof(Commands));

        /// <summary>
        /// Configure instrument
        /// </summary>
        public static ICommand ChangeWakeUp = new RoutedCommand("ChangeWakeUp", typeof(Commands));

        /// <summary>
        /// Configure project names
        /// </summary>
        public static ICommand ProjectNameConfig = new RoutedCommand("ProjectNameConfig", typeof(Commands));

        /// <summary>
        /// Configure pin code
        /// </summary>
        public static ICommand SetPinCode = new RoutedCommand("SetPinCode", typeof(Commands));

        #endregion Settings

        #region Projects

        /// <summary>
        /// Show Projects
        /// </summary>
        public static ICommand Projects = new RoutedCommand("Projects", typeof(Commands));

        /// <summary>
        /// Targets
        /// </summary>
        public static ICommand Targets = new RoutedCommand("Targets", typeof(Commands));

        /// <summary>
        /// Select project to import control points
        /// </summary>
        public static ICommand ControlPointProjectSelection = new RoutedCommand("ControlPointProjectSelection", typeof(Commands));

        /// <summary>
        /// Show control points of current project
        /// </summary>
        public static ICommand ControlPoints = new RoutedCommand("ControlPoints", typeof(Commands));

        /// <summary>
        /// Continue project measurements
        /// </summary>
        public static ICommand Cont = new RoutedCommand("Cont", typeof(Commands));

        /// <summary>
        /// New Project
        /// </summary>
        public static ICommand New = new RoutedCommand("New", typeof(Commands));

        /// <summary>
        /// Delete data
        /// </summary>
        public static ICommand Delete = new RoutedCommand("Delete", typeof(Commands));

        /// <summary>
        /// Change settings
        /// </summary>
        public static ICommand Change = new RoutedCommand("Change", typeof(Commands));

        /// <summary>
        /// Edit targets
        /// </summary>
        public static ICommand Edit = new RoutedCommand("Edit", typeof(Commands));
        
        /// <summary>
        /// View
        /// </summary>
        public static ICommand View = new RoutedCommand("View", typeof(Commands));

        /// <summary>
        /// Set default scan group description
        /// </summary>
        public static ICommand Default = new RoutedCommand("Default", typeof(Commands));

        /// <summary>
        /// Change Scan Work Compensator Model
        /// </summary>
        public static ICommand More = new RoutedCommand("More", typeof(Commands));

        /// <summary>
        /// Store current data
        /// </summary>
        public static ICommand Store = new RoutedCommand("Store", typeof(Commands));

        /// <summary>
        /// Show camera
        /// </summary>
        public static ICommand Camera = new RoutedCommand("Camera", typeof(Commands));

        /// <summary>
        /// Switch resolution tab
        /// </summary>
        public static ICommand SwitchResTab = new RoutedCommand("SwitchResTab", typeof(Commands));

        /// <summary>
        /// Select/Create Project
        /// </summary>
        public static ICommand SelectScanWorld = new RoutedCommand("SelectScanWorld", typeof(Commands));

        /// <summary>
        /// Show Project Information
        /// </summary>
        public static ICommand ScanWorldInfo = new RoutedCommand("ScanWorldInfo", typeof(Commands));

        /// <summary>
        /// View Scan Data
        /// </summary>
        public static ICommand ViewData = new RoutedCommand("ViewData", typeof(Commands));

        /// <summary>
        /// Select Scan Data
        /// </summary>
        public static ICommand ViewScan = new RoutedCommand("ViewScan", typeof(Commands));

        /// <summary>
        /// View Target Information
        /// </summary>
        public static ICommand ViewTargetInfo = new RoutedCommand("ViewTargetInfo", typeof(Commands));

        /// <summary>
        /// View Target Scan
        /// </summary>
        public static ICommand ViewTargetScan = new RoutedCommand("ViewTargetScan", typeof(Commands));

        /// <summary>
        /// View images command
        /// </summary>
        public static ICommand ViewImage = new RoutedCommand("ViewImage", typeof(Commands));

        /// <summary>
        /// Add new control point
        /// </summary>
        public static ICommand NewControlPoint = new RoutedCommand("NewControlPoint", typeof(Commands));

        /// <summary>
        /// Edit control point
        /// </summary>
        public static ICommand EditControlPoint = new RoutedCommand("EditControlPoint", typeof(Commands));

        /// <summary>
        /// Delete selected control point
        /// </summary>
        public static ICommand DeleteControlPoint = new RoutedCommand("DeleteControlPoint", typeof(Commands));

        /// <summary>
        /// Delete all control points
        /// </summary>
        public static ICommand DeleteAllControlPoints = new RoutedCommand("DeleteAllControlPoints", typeof(Commands));

        /// <summary>
        /// Import control point
        /// </summary>
        public static ICommand ImportControlPoint = new RoutedCommand("ImportControlPoint", typeof(Commands));

        /// <summary>
        /// Export control point
        /// </summary>
        public static ICommand ExportControlPoints = new RoutedCommand("ExportControlPoints", typeof(Commands));

        /// <summary>
        /// Import control point
        /// </summary>
        public static ICommand DoImportControlPoint = new RoutedCommand("DoImportControlPoint", typeof(Commands));

        /// <summary>
        /// Load default control point import configuration
        /// </summary>
        public static ICommand DefaultImportControlPointConfiguration = new RoutedCommand("DefaultImportControlPointConfiguration", typeof(Commands));

        /// <summary>
        /// Save settings
        /// </summary>
        public static ICommand SetImportControlPointConfiguration = new RoutedCommand("SetImportControlPointConfiguration", typeof(Commands));

        /// <summary>
        /// Configure control point import
        /// </summary>
        public static ICommand ConfigureImportControlPoint = new RoutedCommand("ConfigureImportControlPoint", typeof(Commands));

        /// <summary>
        /// Configure control point export
        /// </summary>
        public static ICommand ConfigureExtportControlPoints = new RoutedCommand("ConfigureExtportControlPoints", typeof(Commands));

        #endregion Projects

        #region System

        /// <summary>
        /// Touch display calibration
        /// </summary>
        public static ICommand CalibrateTouch = new RoutedCommand("CalibrateTouch", typeof(Commands));

        /// <summary>
        /// Call check and adjust wizard
        /// </summary>
        public static ICommand CheckAndAdjust = new RoutedCommand("CheckAndAdjust", typeof(Commands));

        /// <summary>
        /// format command
        /// </summary>
        public static ICommand Format = new RoutedCommand("Format", typeof(Commands));

        /// <summary>
        /// backup look up table files
        /// </summary>
        public static ICommand BackupLUTs = new RoutedCommand("BackupLUTs", typeof(Commands));

        /// <summary>
        /// warm up process
        /// </summary>
        public static ICommand WarmUp = new RoutedCommand("WarmUp", typeof(Commands));

        #endregion System

        #region Transfer

        /// <summary>
        /// transfer
        /// </summary>
        public static ICommand TransferMenu = new RoutedCommand("TransferMenu", typeof(Commands));

        #endregion Transfer

        #region License

        /// <summary>
        /// license
        /// </summary>
        public static ICommand LicenseMenu = new RoutedCommand("LicenseMenu", typeof(Commands));

        /// <summary>
        /// transfer license key
        /// </summary>
        public static ICommand TransferLicenseKey = new RoutedCommand("TransferLicenseKey", typeof(Commands));

        /// <summary>
        /// transfer license file
        /// </summary>
        public static ICommand TransferLicenseFile = new RoutedCommand("TransferLicenseFile", typeof(Commands));

        #endregion License

        #region ManageCompensatorParameters

        /// <summary>
        /// check and adjust menu command
        /// </summary>
        public static ICommand CheckAndAdjustMenu = new RoutedCommand("CheckAndAdjust", typeof(Commands));

        /// <summary>
        /// check ang parameters command
        /// </summary>
        public static ICommand CheckAngParameters = new RoutedCommand("CheckAngParameters", typeof(Commands));

        /// <summary>
        /// set range parameters command
        /// </summary>
        public static ICommand SetRangeParameters = new RoutedCommand("SetRangeParameters", typeof(Commands));

        /// <summary>
        /// set tilt compensator command
        /// </summary>
        public static ICommand SetTiltCompensator = new RoutedCommand("SetTiltCompensator", typeof(Commands));

        /// <summary>
        /// show ctual parameters command
        /// </summary>
        public static ICommand ShowCurrParameters = new RoutedCommand("ShowCurrParameters", typeof(Commands));

        /// <summary>
        /// reset angle user parameters command
        /// </summary>
        public static ICommand ResetAngleUserParameters = new RoutedCommand("ResetAngleUserParameters", typeof(Commands));

        /// <summary>
        /// reset range user parameters command
        /// </summary>
        public static ICommand ResetRangeUserParameters = new RoutedCommand("ResetRangeUserParameters", typeof(Commands));

        /// <summary>
        /// reset compensator user parameters command
        /// </summary>
        public static ICommand ResetCompensatorUserParameters = new RoutedCommand("ResetCompensatorUserParameters", typeof(Commands));

        #endregion ManageCompensatorParameters

        #region File Transfer

        /// <summary>
        /// transfer logs
        /// </summary>
        public static ICommand TransferLogs = new RoutedCommand("TransferLogs", typeof(Commands));

        /// <summary>
        /// transfer projects will be inserted in transfer menu by code
        /// </summary>
        public static ICommand TransferProject = new RoutedCommand("TransferProject", typeof(Commands));

        /// <summary>
        /// transfer all projects
        /// </summary>
        public static ICommand TransferAllProjects = new RoutedCommand("TransferAllProjects", typeof(Commands));

        /// <summary>
        /// transfer system files
        /// </summary>
        public static ICommand TransferSystemFiles = new RoutedCommand("TransferSystemFiles", typeof(Commands));

        /// <summary>
        /// transfer language file
        /// </summary>
        public static ICommand TransferLanguageFile = new RoutedCommand("TransferLanguageFile", typeof(Commands));

        /// <summary>
        /// transfer firmware file
        /// </summary>
        public static ICommand TransferFirmwareFile = new RoutedCommand("TransferFirmwareFile", typeof(Commands));

        /// <summary>
        /// transfer intensity map file
        /// </summary>
        public static ICommand TransferIntensityMapFile = new RoutedCommand("TransferIntensityMapFile", typeof(Commands));

        /// <summary>
        /// transfer look up tables
        /// </summary>
        public static ICommand TransferLookupTables = new RoutedCommand("TransferLookupTables", typeof(Commands));

        #endregion File Transfer

        #region DiagnosticData

        /// <summary>
        /// Environment information
        /// </summary>
        public static ICommand ShowEnvironmentInfo = new RoutedCommand("ShowEnvironmentInfo", typeof(Commands));

        /// <summary>
        /// Memory information
        /// </summary>
        public static ICommand ShowMemoryInfo = new RoutedCommand("ShowMemoryInfo", typeof(Commands));

        /// <summary>
        /// System information
        /// </summary>
        public static ICommand ShowSystemInfo = new RoutedCommand("ShowSystemInfo", typeof(Commands));

        /// <summary>
        /// WiFi information
        /// </summary>
        public static ICommand ShowWiFiInfo = new RoutedCommand("ShowWiFiInfo", typeof(Commands));

        /// <summary>
        /// Bluetooth information
        /// </summary>
        public static ICommand ShowBluetoothInfo = new RoutedCommand("ShowBluetoothInfo", typeof(Commands));

        /// <summary>
        /// Tilt compensator information
        /// </summary>
        public static ICommand ShowLevel = new RoutedCommand("ShowLevel", typeof(Commands));

        /// <summary>
        /// Information about instrument options
        /// </summary>
        public static ICommand DeleteOptions = new RoutedCommand("DeleteOptions", typeof(Commands));

        /// <summary>
        /// Camera information
        /// </summary>
        public static ICommand ShowCameraInfo = new RoutedCommand("ShowCameraInfo", typeof(Commands));

        #endregion DiagnosticData

        #region Traverse

        /// <summary>
        /// Move Total Stations for traverse
        /// </summary>
        public static ICommand MoveTraverse = new RoutedCommand("MoveTraverse", typeof(Commands));

        /// <summary>
        /// Close the traverse
        /// </summary>
        public static ICommand CloseTraverse = new RoutedCommand("CloseTraverse", typeof(Commands));

        /// <summary>
        /// Cancel the traverse
        /// </summary>
        public static ICommand AbortTraverse = new RoutedCommand("AbortTraverse", typeof(Commands));

        /// <summary>
        /// Open a closed traverse
        /// </summary>
        public static ICommand OpenTraverese = new RoutedCommand("OpenTraverse", typeof(Commands));

        /// <summary>
        /// Adjust the traverse
        /// </summary>
        public static ICommand AdjustTraverse = new RoutedCommand("AdjustTraverse", typeof(Commands));

        /// <summary>
        /// Undo traverse adjustment
        /// </summary>
        public static ICommand UnadjustTraverse = new RoutedCommand("UnadjustTraverse", typeof(Commands));

        /// <summary>
        /// View traverse results
        /// </summary>
        public static ICommand ViewTraverseResults = new RoutedCommand("ViewTraverseResult", typeof(Commands));

        /// <summary>
        /// Next station of traverse
        /// </summary>
        public static ICommand NextStation = new RoutedCommand("NextStation", typeof(Commands));

        /// <summary>
        /// Previous station of traverse
        /// </summary>
        public static ICommand PrevStation = new RoutedCommand("PrevStation", typeof(Commands));

        /// <summary>
        /// Skip foresight setup
        /// </summary>
        public static ICommand SkipForesight = new RoutedCommand("SkipForesight", typeof(Commands));

        /// <summary>
        /// Define Foresight
        /// </summary>
        public static ICommand DefineForesight = new RoutedCommand("DefineForesight", typeof(Commands));

        /// <summary>
        /// Next backsight
        /// </summary>
        public static ICommand NextBacksight = new RoutedCommand("NextBacksight", typeof(Commands));

        /// <summary>
        /// Previous Backsight
        /// </summary>
        public static ICommand PrevBacksight = new RoutedCommand("PrevBacksight", typeof(Commands));

        /// <summary>
        /// Open
        /// </summary>
        public static ICommand Open = new RoutedCommand("Open", typeof(Commands));

        /// <summary>
        /// Open the traverse setup page
        /// </summary>
        public static ICommand Setup = new RoutedCommand("Setup", typeof(Commands));

        /// <summary>
        /// Back to setup page
        /// </summary>
        public static ICommand StandardSetup = new RoutedCommand("StandardSetup", typeof(Commands));

        /// <summary>
        /// Backsight check
        /// </summary>
        public static ICommand CheckBacksight = new RoutedCommand("CheckBacksight", typeof(Commands));

        /// <summary>
        /// Scan and simultaeouns image acquisition
        /// </summary>
        public static ICommand ScanAndImageScan = new RoutedCommand("ScanAndImageScan", typeof(Commands));

        #endregion Traverse

        #region Scan

        /// <summary>
        /// Take image preview
        /// </summary>
        public static ICommand TargetDefinition = new RoutedCommand("TargetDefinition", typeof(Commands));

        /// <summary>
        /// Select field of view
        /// </summary>
        public static ICommand SelectFieldOfView = new RoutedCommand("SelectFieldOfView", typeof(Commands));

        /// <summary>
        /// Check exposure
        /// </summary>
        public static ICommand CheckExposure = new RoutedCommand("CheckExposure", typeof(Commands));

        /// <summary>
        /// Set exposure auto
        /// </summary>
        public static ICommand SetExposureAuto = new RoutedCommand("SetExposureAuto", typeof(Commands));

        /// <summary>
        /// Set white balance
        /// </summary>
        public static ICommand SetWhiteBalance = new RoutedCommand("SetWhiteBalance", typeof(Commands));

        /// <summary>
        /// Define Polygons for Scanning
        /// </summary>
        public static ICommand PickTarget = new RoutedCommand("PickTarget", typeof(Commands));

        /// <summary>
        /// Suspend an ongoing scan
        /// </summary>
        public static ICommand Suspend = new RoutedCommand("Suspend", typeof(Commands));

        /// <summary>
        /// Resume scan
        /// </summary>
        public static ICommand Resume = new RoutedCommand("Resume", typeof(Commands));

        /// <summary>
        /// Measure distance
        /// </summary>
        public static ICommand MeasureDistance = new RoutedCommand("MeasureDistance", typeof(Commands));

        /// <summary>
        /// Perspective corrected image preview
        /// </summary>
        public static ICommand TurnPerspective = new RoutedCommand("TurnPerspective", typeof(Commands));

        /// <summary>
        /// Info
        /// </summary>
        public static ICommand ShowInfo = new RoutedCommand("ShowInfo", typeof(Commands));

        /// <summary>
        /// Pickpoints of Scanning Area
        /// </summary>
        public static ICommand Redo = new RoutedCommand("Redo", typeof(Commands));

        /// <summary>
        /// Initiate target scanning
        /// </summary>
        public static ICommand TargetScan = new RoutedCommand("TargetScan", typeof(Commands));

        /// <summary>
        /// Start the scan process
        /// </summary>
        public static ICommand StartScan = new RoutedCommand("StartScan", typeof(Commands));

        /// <summary>
        /// Switch between the 3D-image and the list
        /// </summary>
        public static ICommand ShowList = new RoutedCommand("ShowList", typeof(Commands));

        /// <summary>
        /// Select a corner point of scan area
        /// </summary>
        public static ICommand SelectCorner = new RoutedCommand("SelectCorner", typeof(Commands));

        /// <summary>
        /// Move live image to top right of screen
        /// </summary>
        public static ICommand MoveLiveWindow = new RoutedCommand("MoveLiveWindow", typeof(Commands));

        /// <summary>
        /// Click on image
        /// </summary>
        public static ICommand ViewClick = new RoutedCommand("ViewClick", typeof(Commands));

        /// <summary>
        /// Mouse wheel turn
        /// </summary>
        public static ICommand MouseWheel = new RoutedCommand("MouseWheel", typeof(Commands));

        /// <summary>
        /// Double click on image
        /// </summary>
        public static ICommand DoubleClick = new RoutedCommand("DoubleClick", typeof(Commands));

        /// <summary>
        /// Backsight target
        /// </summary>
        public static ICommand Backsight = new RoutedCommand("Backsight", typeof(Commands));

        #endregion Scan

        #region StandpointDetermination

        /// <summary>
        /// Create a new Measurement Entity
        /// </summary>
        public static ICommand NewPoint = new RoutedCommand("NewPoint", typeof(Commands));

        /// <summary>
        /// execute setup
        /// </summary>
        public static ICommand ExecuteSetup4P = new RoutedCommand("ExecuteSetup4P", typeof(Commands));

        /// <summary>
        /// execute setup
        /// </summary>
        public static ICommand ExecuteSetup6P = new RoutedCommand("ExecuteSetup6P", typeof(Commands));

        /// <summary>
        /// execute setup
        /// </summary>
        public static ICommand ExecuteSetup = new RoutedCommand("ExecuteSetup", typeof(Commands));

        /// <summary>
        /// Set Azimuth of a total station to zero
        /// </summary>
        public static ICommand SetAzToZero = new RoutedCommand("SetAzToZero", typeof(Commands));

        /// <summary>
        /// Directly measure a target as backsight
        /// </summary>
        public static ICommand AddTarget = new RoutedCommand("AddTarget", typeof(Commands));

        /// <summary>
        /// Store standpoint determination
        /// </summary>
        public static ICommand StoreSetup = new RoutedCommand("StoreSetup", typeof(Commands));

        /// <summary>
        /// Change between Coordinate View and List View
        /// </summary>
        public static ICommand ChangeResultView = new RoutedCommand("ChangeResultView", typeof(Commands));

        /// <summary>
        /// Use for calculations
        /// </summary>
        public static ICommand UseForCalculation = new RoutedCommand("UseForCalculation", typeof(Commands));

        #endregion StandpointDetermination

        #region CommunicationSettings

        /// <summary>
        /// save Wifi configuration command
        /// </summary>
        public static ICommand SaveWifiConfiguration = new RoutedCommand("SaveWifiConfiguration", typeof(Commands));

        /// <summary>
        /// save Bluetooth configuration command
        /// </summary>
        public static ICommand SaveBluetoothConfiguration = new RoutedCommand("SaveBluetoothConfiguration", typeof(Commands));

        #endregion CommunicationSettings

        #region Result

        /// <summary>
        /// The End
        /// </summary>
        public static ICommand End = new RoutedCommand("End", typeof(Commands));

        /// <summary>
        /// Open the transfer status view
        /// </summary>
        public static ICommand SynchStatus = new RoutedCommand("SynchStatus", typeof(Commands));

        /// <summary>
        /// Export slection of files
        /// </summary>
        public static ICommand Export = new RoutedCommand("Export", typeof(Commands));

        /// <summary>
        /// Export filtered files
        /// </summary>
        public static ICommand ExportFilt = new RoutedCommand("ExportFilt", typeof(Commands));

        /// <summary>
        /// Export all files since last time opening the page
        /// </summary>
        public static ICommand ExportFiltAll = new RoutedCommand("ExportFiltAll", typeof(Commands));

        /// <summary>
        /// Transfer selection of files
        /// </summary>
        public static ICommand Transfer = new RoutedCommand("Transfer", typeof(Commands));

        public static ICommand OpenFolder = new RoutedCommand("OpenFolder", typeof(Commands));

        /// <summary>
        /// Export Pdf scan report
        /// </summary>
        public static ICommand ExportPdfReport = new RoutedCommand("ExportPdfReport", typeof(Commands));

        /// <summary>
        /// Reset scan scale factor
        /// </summary>
        public static ICommand ResetScaleFactor = new RoutedCommand("ResetScaleFactor", typeof(Commands));

        /// <summary>
        /// Dumps all resources from current scan world
        /// </summary>
        public static ICommand DumpDb = new RoutedCommand("DumpDb", typeof(Commands));

        /// <summary>
        /// Export E57 scan world file
        /// </summary>
        public static ICommand ExportE57 = new RoutedCommand("ExportE57", typeof(Commands));

        /// <summary>
        /// Generate and transfer LUTs
        /// </summary>
        public static ICommand GenerateAndTransferLookupTables = new RoutedCommand("GenerateAndTransferLookupTables", typeof(Commands));

        /// <summary>
        /// Inspect Camera Orientation
        /// </summary>
        public static ICommand CamOri = new RoutedCommand("CamOri", typeof(Commands));

        /// <summary>
        /// Add current scan position to list
        /// </summary>
        public static ICommand AddScanToList = new RoutedCommand("AddScanToList", typeof(Commands));

        /// <summary>
        /// Add current reference target position to list
        /// </summary>
        public static ICommand AddTargetToList = new RoutedCommand("AddTargetToList", typeof(Commands));
        
        /// <summary>
        ///  add LFW data request to transfer
        /// </summary>
        public static ICommand LargeFenceWizzard = new RoutedCommand("LargeFenceWizzard", typeof(Commands));

        /// <summary>
        /// Define horizontal limits of scan area 
        /// </summary>
        public static ICommand DefineHorizontalFoV = new RoutedCommand("DefineHorizontalFoV", typeof(Commands));

        /// <summary>
        /// Show aditional project information
        /// </summary>
        public static ICommand Details = new RoutedCommand("Details", typeof(Commands));
        #endregion Result

        /// <summary>
        /// legal info
        /// </summary>
        public static ICommand SelectLegalInfo = new RoutedCommand("SelectLegalInfo", typeof(Commands));
        /// <summary>
        /// wake up parameter
        /// </summary>
        public static ICommand EditWakeUpParameters = new RoutedCommand("EditWakeUpParameters", typeof(Commands));
        /// <summary>
        /// set ppm to 0 command
        /// </summary>
        public static ICommand SetPpmToZero = new RoutedCommand("SetPPMToZero", typeof(Commands));

        /// <summary>
        /// Switch between tabs in geometric settings page
        /// </summary>
        public static ICommand SwitchGeometricPpmTab = new RoutedCommand("SwitchGeometricPpmTab", typeof(Commands));
    }
}
