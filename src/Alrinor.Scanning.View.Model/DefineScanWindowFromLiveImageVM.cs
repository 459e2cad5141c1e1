/*
 * View model that lets the user mark scan windows on a live camera image and collect them as a
 * list of defined detail scans. A window comes either from a fence rectangle drawn on the image,
 * which GetSelectedWindow converts to laser directions, or from one of two wizard panels pushed on
 * PanelStack. Each wizard's completion callback sets TopLeft and BottomRight and then adds the
 * scan. OnAddScanToList turns the window and a detail scan setting into a DefinedScan, with line
 * counts only when the setting references a known distance. Fence mode, the m_endSelectGeometry
 * flag and the corner directions together decide which commands are available. Leaving the panel
 * in detail-scan mode discards the list, and asks for confirmation first when more than one scan
 * is defined.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Model.Scan.TaskParameters;
using Point = System.Windows.Point;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public class DefineScanWindowFromLiveImageVM : LiveImageVM, IDefinedScans
    {
        #region member variables
        /// <summary>
        /// Set only by the Yes answer of the discard confirmation, so the next OnPopPanel clears
        /// the list and lets the pop go through instead of asking again.
        /// </summary>
        bool m_pop;
        /// <summary>
        /// True after a wizard has finished a geometry. It lets add and select commands run without
        /// a drawn fence rectangle. It is cleared when a wizard is canceled and on any ViewerMode
        /// change.
        /// </summary>
        bool m_endSelectGeometry;
        /// <summary>
        /// Replaced as a whole when the preferences panel reports saved parameters, so
        /// ActiveScanSetting and the settings used for new scans follow the latest saved values.
        /// </summary>
        ScanParameter m_scanParameter;
        #endregion

        #region constructor
        public DefineScanWindowFromLiveImageVM(IViewContext context, ScanParameter scanParameter, CameraSetting cameraSettingInternal, ImageWhiteBalance whiteBalance, ImageViewerSettings viewerSettings = null)
            : base(context, cameraSettingInternal, whiteBalance, viewerSettings)
        {
            DefinedScans = new ObservableCollection<DefinedScan>();
            m_scanParameter = scanParameter;
            // Multiple selection in the viewer settings is what enables defining more than one
            // detail scan.
            CanDefineDetailScans = ViewerSettings.AllowMultipleSelection;
            // Starting in DetailScan mode makes OnPopPanel discard the scan list when the panel is
            // left, until OnScan replaces this with the detail setting's task type.
            StartScanMode = TaskType.DetailScan;
        }
        #endregion

        #region properties

        /// <summary>
        /// Gets a value indicating whether a detail scan can be defined.
        /// </summary>
        public bool CanDefineDetailScans { get; private set; }

        /// <summary>
        /// Gets the top left corner direction.
        /// </summary>
        Direction TopLeft { get; set; }

        /// <summary>
        /// Gets the bottom right corner direction.
        /// </summary>
        Direction BottomRight { get; set; }

        /// <summary>
        /// Gets the ActiveScanSetting.
        /// </summary>
        public ScanSettingType ActiveScanSetting { get { return m_scanParameter.ActiveScanSetting; } }

        /// <summary>
        /// Gets the defined scans.
        /// </summary>
        public ObservableCollection<DefinedScan> DefinedScans { get; private set; }

        /// <summary>
        /// Derived from the collection, so it raises no change notification of its own;
        /// OnAddScanToList raises it by name after each addition.
        /// </summary>
        public bool ShowNoOfScans { get { return ViewerSettings.AllowMultipleSelection && DefinedScans.Any(); } }

        /// <summary>
        /// Gets the No of scans total.
        /// </summary>
        public int NoOfScans { get { return DefinedScans.Count; } }

        /// <summary>
        /// Gets a value indicating whether any scans have been defined.
        /// </summary>
        bool InScanList { get { return DefinedScans != null && DefinedScans.Count > 0; } }


        /// <summary>
        /// Gets the selected window.
        /// </summary>
        public HxWindow SelectedWindow { get; private set; } //Detail

        /// <summary>
        /// Gets the selected window.
        /// </summary>
        public HxWindow DefinedWindow //Range
        {
            // Reading this property runs GetSelectedWindow, which also recomputes TopLeft and
            // BottomRight when a fence rectangle exists.
            get { return GetSelectedWindow(); } 
        }

        /// <summary>
        /// Gets the start scan mode.
        /// </summary>
        public TaskType StartScanMode { get; private set; }
        #endregion

        #region public methods
        /// <summary>
        /// Handles the OnAddScanToList command.
        /// </summary>
        public void OnAddScanToList()
        {
            // Without fence mode, or with neither a fence rectangle nor finished wizard geometry,
            // nothing is added.
            if (!OnCanAddScanToList())
                return;
            HxWindow window = GetSelectedWindow();

            // The detail setting is taken through CloneT before its Distance may be overwritten in
            // the DistanceGood branch.
            ScanSetting setting = (ScanSetting)m_scanParameter.DetailScanSetting.CloneT();

            double hRes = setting.HorizontalResolution;
            double vRes = setting.VerticalResolution;

            m_scanParameter.ActiveScanSetting = ScanSettingType.DetailScanSetting;
            switch (setting.ResolutionReferenceDistance)
            {
                case ResolutionReferenceDistance.Distance:
                    double distance = setting.Distance;
                    // Line counts come from the reference distance, the resolution and the
                    // window's angular span: azimuth width for horizontal lines and elevation
                    // height for vertical lines.
                    int noOfHorLines = RangeScan.GetLineCount(distance, hRes, window.DeltaAz);
                    int noOfVerLines = RangeScan.GetLineCount(distance, vRes, window.DeltaEl);
                    DefinedScans.Add(new DefinedScan(window, noOfHorLines, noOfVerLines, setting, knownDistance: true));
                    break;
                case ResolutionReferenceDistance.DistanceGood:
                    // With no known distance, the scan is stored with zero line counts and
                    // knownDistance false. Any other ResolutionReferenceDistance value adds no
                    // scan at all.
                    setting.Distance = -10.0;
                    DefinedScans.Add(new DefinedScan(window, 0, 0, setting, knownDistance: false));
                    break;
            }
            OnPropertyChanged("ShowNoOfScans");
            OnPropertyChanged("NoOfScans");

            // Switching fence mode off and back on runs the FenceMode setter twice and leaves
            // fence mode enabled, ready for the next window.
            FenceMode = false;
            FenceMode = true;
        }

        /// <summary>
        /// Checks whether the OnAddScanToList command is available.
        /// </summary>

        public bool OnCanAddScanToList()
        {
            // Scans can only be added while fence mode is active.
            if (!FenceMode) return false;
            return FenceWindow != null || m_endSelectGeometry;
        }

        /// <summary>
        /// Handles the OnShowList command.
        /// </summary>
        public void OnShowList()
        {
            if (!OnCanShowList())
                return;
            // The list panel receives the same collection instance that this view model uses for
            // its counts.
            DefinedScansVM definedScansVm = new DefinedScansVM(Context, DefinedScans);
            PanelStack.Push(definedScansVm);
        }

        /// <summary>
        /// Checks whether the OnShowList command is available.
        /// </summary>
        public bool OnCanShowList()
        {
            return InScanList;
        }

        /// <summary>
        /// Handles the OnSelectFieldOfView command.
        /// </summary>
        public void OnSelectFieldOfView()
        {
            if (!OnCanSelectFieldOfView())
                return;
            // Prefers the current fence or corner window and falls back to the previously selected
            // window.
            SelectedWindow = GetSelectedWindow();
            OnPropertyChanged("SelectedWindow");
            if (SelectedWindow == null)
            {
                // With no current window, a single defined scan supplies the window. With zero or
                // several scans, the panel stays open.
                if (DefinedScans.Count == 1)
                {
                    SelectedWindow = DefinedScans.First().Window;
                    OnPropertyChanged("SelectedWindow");
                }
                else
                    return;
            }
            PanelStack.Pop();
        }

        /// <summary>
        /// Checks whether the OnSelectFieldOfView command is available.
        /// </summary>
        public bool OnCanSelectFieldOfView()
        {
            if (FenceMode || LargeFenceMode)
            {
                // In fence modes a lone defined scan also counts as a selection, matching the
                // fallback in OnSelectFieldOfView.
                return FenceWindow != null || m_endSelectGeometry || DefinedScans.Count == 1;
            }
            return TopLeft != null && BottomRight != null;
        }

        /// <summary>
        /// Handles the OnStartLargeFenceWizzard command.
        /// </summary>
        public void OnStartLargeFenceWizzard()
        {
            ImageViewerSettings viewerSettings = new ImageViewerSettings { ParkOnPop = false };
            // The wizard only starts while large fence mode is on; otherwise the command does
            // nothing.
            if (!LargeFenceMode)
            {
                return;
            }
            DefineFieldOfViewOfCameraVM vm = new DefineFieldOfViewOfCameraVM(Context, DefaultScanParameters, viewerSettings);

            // Live image updates stay off while the child panel is shown, and the callback turns
            // them back on for both outcomes.
            EnableUpdateLiveImage = false;
            PanelStack.Push(vm,
                new Action(() =>
                {
                    EnableUpdateLiveImage = true;

                    if (vm.State == DefineFieldOfViewOfCameraVM.EState.Finished)
                    {
                        // UpdateView runs before the corners are set, because in fence mode it
                        // clears TopLeft and BottomRight; calling it afterwards would erase the
                        // wizard's result.
                        UpdateView();
                        TopLeft = vm.SelectedVectorTopLeft.Direction;
                        BottomRight = vm.SelectedVectorButtomRight.Direction;
                        SelectedWindow = GetSelectedWindow();
                        LargeFenceMode = false;
                        // Fence mode and m_endSelectGeometry are set before OnAddScanToList, so
                        // its availability check passes even without a drawn rectangle.
                        FenceMode = true;
                        m_endSelectGeometry = true;
                        OnAddScanToList();
                    }
                    else
                    {
                        // A wizard that is not finished leaves both fence modes off and drops any
                        // earlier wizard geometry.
                        FenceMode = LargeFenceMode = false;
                        m_endSelectGeometry = false;
                    }
                }));
        }

        /// <summary>
        /// Checks whether the OnStartLargeFenceWizzard command is available.
        /// </summary>
        public bool OnCanStartLargeFenceWizzard()
        {
            return true;
        }

        /// <summary>
        /// Handles the OnScan command.
        /// </summary>
        public void OnScan()
        {
            if (!OnCanScan())
                return;
            // The task type is taken from the current detail setting. If it is not DetailScan, the
            // following pop keeps the defined list instead of clearing it.
            StartScanMode = m_scanParameter.DetailScanSetting.TaskType;
            // If adding is not possible, for example when scans exist but no window is selected,
            // nothing is added and the panel still pops.
            OnAddScanToList();
            PanelStack.Pop();
        }

        /// <summary>
        /// Checks whether the OnScan command is available.
        /// </summary>
        public bool OnCanScan()
        {
            return DefinedScans.Count > 0 || OnCanSelectFieldOfView();
        }

        /// <summary>
        /// Handles the OpenScPref command.
        /// </summary>
        public void OnOpenScPref()
        {
            DetailScanParametersVM scanPreferences = new DetailScanParametersVM(Context, m_scanParameter);
            PanelStack.Push(scanPreferences,
                new Action(() =>
                {
                    if (scanPreferences.ParametersSaved)
                    {
                        // A panel closed without saving leaves the current parameters in place.
                        m_scanParameter = scanPreferences.LocalScanParameter;
                    }
                }));
        }

        /// <summary>
        /// Checks whether the OpenScPref command is available.
        /// </summary>
        public bool OnCanOpenScPref()
        {
            return true;
        }
        #endregion

        #region view model overrides
        /// <summary>
        /// Updates the view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateView()
        {
            if (FenceMode)
            {
                // In fence mode the window comes from the fence rectangle, so stale corner
                // directions are discarded and their change is announced.
                if (TopLeft != null || BottomRight != null)
                {
                    TopLeft = null;
                    BottomRight = null;
                    OnPropertyChanged("TopLeft");
                    OnPropertyChanged("BottomRight");
                }
            }
            base.UpdateView();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Gets the selected window.
        /// </summary>
        /// <returns>The window.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        HxWindow GetSelectedWindow()
        {
            if (FenceWindow != null)      // free definition of fov
            {
                var fw = FenceWindow.Value;
                // Pixel corners of the fence rectangle are turned into laser directions using the
                // live image's center, face, rotation angle and zoom. This updates the stored
                // corners as a side effect.
                TopLeft = ScanControl.PixelToLaserDirection(LiveImage.Center,
                    LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom,
                    fw.Left, fw.Top);
                BottomRight = ScanControl.PixelToLaserDirection(LiveImage.Center,
                    LiveImage.Face, LiveImage.RotationAngle, LiveImage.Zoom,
                    fw.Right, fw.Bottom);
            }
            else if (TopLeft == null || BottomRight == null)
            {
                // With neither a rectangle nor both corners set, the last selected window is
                // returned, which may be null.
                return SelectedWindow;
            }
            return HxWindow.FromLTRB(TopLeft.Az, TopLeft.El, BottomRight.Az, BottomRight.El);
        }

        /// <summary>
        /// Handles the yes event of the MessageBoxYesNo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void MessageBoxYesNo_Yes()
        {
            // The flag has to be set before popping, because the pop calls OnPopPanel again, and
            // that call must clear the list rather than refuse.
            m_pop = true;
            PanelStack.Pop();
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            base.OnPopPanel(ref refusePopping);
            if (StartScanMode == TaskType.DetailScan)
            {
                // Example: with three scans, the first pop is refused and the question is shown.
                // Answering Yes sets m_pop and pops again, and that second call clears all three
                // scans. With one scan, the list is cleared without asking.
                if (m_pop || DefinedScans.Count <= 1)
                    DefinedScans.Clear();

                if (!m_pop && DefinedScans.Count > 1)
                {
                    refusePopping = true;
                    MessageBoxYesNo("Confirmation", "Do you want to discard the defined scans and leave the scan list?", MessageBoxYesNo_Yes);
                }
            }
        }

        public override void OnDoubleClick(Point info)
        {
            // A double click moves the camera toward the clicked image point.
            MoveCameraToPoint(info);
        }

        public void OnDefineHorizontalFoV()
        {
            if (!OnCanDefineHorizontalFoV())
                return;
            ImageViewerSettings viewerSettings = new ImageViewerSettings { ParkOnPop = false };
            // As with the large fence wizard, this only proceeds while large fence mode is on.
            if (!LargeFenceMode)
            {
                return;
            }
            DefineHorizontalFoVFromCameraVM vm = new DefineHorizontalFoVFromCameraVM(Context, CameraSetting, WhiteBalance, viewerSettings);

            EnableUpdateLiveImage = false;
            PanelStack.Push(vm,
                new Action(() =>
                {
                    EnableUpdateLiveImage = true;

                    if (vm.Canceled)
                    {
                        FenceMode = LargeFenceMode = false;
                        m_endSelectGeometry = false;
                        return;
                    }
                    else
                    {
                        UpdateView();
                        // Azimuth limits come from the wizard's Left and Right values. Elevation
                        // limits come from DefaultScanParameters.TargetAllTop and TargetAllBottom.
                        TopLeft = new Direction(vm.Left, DefaultScanParameters.TargetAllTop);
                        BottomRight = new Direction(vm.Right, DefaultScanParameters.TargetAllBottom);
                        SelectedWindow = GetSelectedWindow();
                        LargeFenceMode = false;
                        FenceMode = true;
                        m_endSelectGeometry = true;
                        OnAddScanToList();
                    }
                }));
            }

        public bool OnCanDefineHorizontalFoV()
        {
            return true;
        }

        public override ViewerMode ViewerMode
        {
            get
            {
                return base.ViewerMode;
            }
            set
            {
                // Any viewer mode change invalidates wizard geometry, so add and select again need
                // a fence rectangle or a new wizard run.
                if(m_endSelectGeometry)
                    m_endSelectGeometry = false;
                base.ViewerMode = value;
            }
        }
    }
}
