/*
 * Browses a list of range scan results and shows the selected one either as a flat 2D preview or
 * as a 3D bubble image. Selecting a result clears the cached images and calls ReloadPreview, which
 * builds a PreviewRequest sized for the current environment and hands it to one AsyncFunc running
 * ScanStore.GetPreview. The completion callback stores the result in Preview or BubblePreview,
 * chosen by Preview3D at that moment. A PropertyChanged handler then turns each new BubblePreview
 * into the merged canvas in Data on the dispatcher. Most commands check IsRunning on that shared
 * worker before acting. Popping the panel releases the images and detaches the handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Infrastructure;
using Direction = Alrinor.Scanning.Data.Direction;
using Point = System.Windows.Point;

namespace Alrinor.Scanning.View.Model
{
    public class ScanViewerVM : ViewModelBase
    {
        /// <summary>
        /// Never null after construction, because the constructor falls back to default settings.
        /// </summary>
        private readonly ViewerSettings viewerSettings;
        /// <summary>
        /// Read directly by the navigation methods. It is written only through SelectedResult, so
        /// that the cached previews are reset on every change.
        /// </summary>
        private RangeScanResult selectedResult;
        private HxWindow selectedWindow;

        /// <summary>
        /// One worker is shared by the 2D and 3D paths. Its IsRunning state gates navigation, zoom
        /// and click commands.
        /// </summary>
        private AsyncFunc<PreviewRequest, Preview> asyncPreviewCreator;

        private Preview preview;
        private Preview bubblePreview;

        /// <summary>
        /// Backs Center, which is copied from the bubble preview's window center once the bubble
        /// image is built.
        /// </summary>
        private Direction lookingDirection;
        private ViewerMode viewerMode;
        private byte[] data;
        /// <summary>
        /// Starts at 0 and is then overwritten by the Zoom of each finished 2D preview.
        /// </summary>
        private double zoom2D;
        private double zoom3D;
        private List<RangeScanResult> m_Results;
        /// <summary>
        /// A vertical correction that ProcessViewClick derives, expressed as a fraction of the
        /// preview's elevation span.
        /// </summary>
        private Point panCorrection;
        private Point? pickedPoint;
        private Rect? fenceWindow;
        /// <summary>
        /// Always derived from pickedPoint by GetPickedDirection; it is never set on its own from
        /// inside this class.
        /// </summary>
        private Direction pickedDirection;
        private Direction viewDirection;
        private bool traverseMoved;

        /// <summary>
        /// Shows the previews of <paramref name="results"/>, starting with <paramref name="selectedResult"/> (else the last one).
        /// </summary>
        public ScanViewerVM(IViewContext context, IEnumerable<RangeScanResult> results, RangeScanResult selectedResult = null, ViewerSettings settings = null)
            : base(context)
        {
            // A null argument gives default settings, so no later member has to check
            // viewerSettings for null.
            viewerSettings = settings ?? new ViewerSettings();
            // ToList builds this viewer's own list, so the navigation indices stay stable even if
            // the caller's source changes later.
            m_Results = results == null ? new List<RangeScanResult>() : results.ToList();
            // Matches the value that OnZoomAll restores in 3D mode.
            zoom3D = 1.0;
            asyncPreviewCreator = new AsyncFunc<PreviewRequest, Preview>(ScanStore.GetPreview, OnAsyncPreviewFinished, OnAsyncPreviewFailed);
            // The handler is attached before the first selection, so the first bubble preview that
            // arrives already gets its image built.
            PropertyChanged += OnPropertyChanged;
            // An empty or null list leaves the selection null, and then no preview is requested.
            SelectedResult = selectedResult ?? m_Results.LastOrDefault();
        }

        /// <summary>
        /// The narrower of the screen width and a 4:3 box fitted to the screen height. For example,
        /// a 3840x1080 virtual screen gives min(3840, 1440) = 1440.
        /// </summary>
        private double MaxAllowedWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Math.Min(SystemParameters.VirtualScreenWidth, 4 * SystemParameters.VirtualScreenHeight / 3); }
        }

        /// <summary>
        /// Completion callback of the preview worker. On the scanner it first forces a collection
        /// and logs memory use before the large image is stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAsyncPreviewFinished(Preview result)
        {
            if (Environment.RunsOnScanner)
            {
                DebugHelper.GcAll(100);

                Tracer.TraceInformation(DebugHelper.GetMemUsageInfo());
            }

            // Preview3D is checked at completion, not at request time. A mode switch during a
            // request therefore routes the result to whichever slot the current mode uses.
            if (Preview3D)
            {
                BubblePreview = result;
            }
            else
            {
                // Zoom2D is set before Preview, so consumers that react to Preview already see the
                // matching zoom. Differences under 0.1 are ignored by the setter.
                Zoom2D = result.Zoom;
                Preview = result;
            }
        }

        /// <summary>
        /// A failed request clears the slot of the current mode, so the view shows nothing instead
        /// of a stale image. The exception is not used here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAsyncPreviewFailed(Exception ex)
        {
            if (Preview3D)
            {
                BubblePreview = null;
            }
            else
            {
                Preview = null;
            }
        }

        /// <summary>
        /// Hint that shows if 3D preview can be shown in the scan viewer.
        /// </summary>
        public bool CanShow3DPreview
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return viewerSettings.AllowBubbleView; }
        }

        /// <summary>
        /// The scan results that can be browsed in this viewer.
        /// </summary>
        public List<RangeScanResult> Results
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Results; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { m_Results = value; }
        }

        /// <summary>
        /// Every set is written to configuration and saved at once. The change is raised even when
        /// the value is the same.
        /// </summary>
        public bool IsMonochrome
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Configuration.MonochromePreview; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Configuration.MonochromePreview = value;
                Context.SaveConfiguration();
                OnPropertyChanged("IsMonochrome");
            }
        }

        /// <summary>
        /// The effective value needs both the viewer settings and the stored configuration. The
        /// setter compares and stores only the configuration flag, so when AllowBubbleView is false
        /// the getter still returns false.
        /// </summary>
        public virtual bool Preview3D
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return viewerSettings.AllowBubbleView && Configuration.Preview3D; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Configuration.Preview3D == value)
                {
                    return;
                }

                Configuration.Preview3D = value;
                Tracer.TraceInformation("3D Preview: {0}", value);
                Context.SaveConfiguration();

                // The reload runs before notification. It requests only when the slot of the
                // now-active mode is empty.
                ReloadPreview();
                OnPropertyChanged("Preview3D");
            }
        }

        public RangeScanResult SelectedResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selectedResult; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Reference comparison: setting the same result again does not reload.
                if (selectedResult == value)
                {
                    return;
                }

                selectedResult = value;
                OnPropertyChanged("SelectedResult");
                // ErrorText is computed from the selection, so it has to be re-announced with it.
                OnPropertyChanged("ErrorText");

                // reset cached displays
                Preview = null;
                BubblePreview = null;
                // Clearing ViewDirection lets the next bubble image apply the initial direction
                // afresh.
                ViewDirection = null;

                // A null selection leaves both previews cleared and sends no request.
                if (selectedResult != null)
                {
                    ReloadPreview();
                }
            }
        }

        /// <summary>
        /// Returns the stored error only when the settings allow error text and a result is
        /// selected whose state is neither Cancelled nor Success. Every other case gives null.
        /// </summary>
        public string ErrorText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!viewerSettings.DisplayErrorText)
                {
                    return null;
                }

                if (SelectedResult == null)
                {
                    return null;
                }

                if (SelectedResult.State == ResultState.Cancelled)
                {
                    return null;
                }

                if (SelectedResult.State == ResultState.Success)
                {
                    return null;
                }

                return SelectedResult == null ? null : SelectedResult.Error;
            }
        }

        public Preview Preview
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return preview; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (preview == value)
                {
                    return;
                }

                preview = value;
                OnPropertyChanged("Preview");
            }
        }

        public Preview BubblePreview
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return bubblePreview; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (bubblePreview == value)
                {
                    return;
                }

                bubblePreview = value;
                OnPropertyChanged("BubblePreview");
            }
        }

        public Direction Center
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return lookingDirection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (lookingDirection != value)
                {
                    lookingDirection = value;
                    OnPropertyChanged("Center");
                }
            }
        }

        /// <summary>
        /// The merged bubble canvas built by CreateBubbleImage. Arrays are compared by reference,
        /// so only a new array raises the change.
        /// </summary>
        public byte[] Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return data; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (data != value)
                {
                    data = value;
                    OnPropertyChanged("Data");
                }
            }
        }

        public Point PanCorrection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return panCorrection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (panCorrection == value)
                {
                    return;
                }
                panCorrection = value;
                OnPropertyChanged("PanCorrection");
            }
        }

        /// <summary>
        /// Each change also recomputes PickedDirection. GetPickedDirection reads Preview and
        /// SelectedResult, so a non-null point needs both of them present.
        /// </summary>
        public Point? PickedPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return pickedPoint; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (pickedPoint == value)
                {
                    return;
                }

                pickedPoint = value;
                OnPropertyChanged("PickedPoint");

                PickedDirection = GetPickedDirection(pickedPoint);
            }
        }

        public Rect? FenceWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return fenceWindow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (fenceWindow == value)
                {
                    return;
                }

                fenceWindow = value;
                OnPropertyChanged("FenceWindow");
            }
        }

        public HxWindow SelectedWindow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selectedWindow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (selectedWindow == value)
                {
                    return;
                }

                selectedWindow = value;
                OnPropertyChanged("SelectedWindow");
            }
        }

        public Direction PickedDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return pickedDirection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (pickedDirection == value)
                {
                    return;
                }

                pickedDirection = value;
                OnPropertyChanged("PickedDirection");
            }
        }

        /// <summary>
        /// Setting false returns to None whatever the current mode is. For example, FenceMode =
        /// false while in Pan mode also ends Pan mode.
        /// </summary>
        public bool PanMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ViewerMode == ViewerMode.Pan; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { ViewerMode = value ? ViewerMode.Pan : ViewerMode.None; }
        }

        public bool FenceMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ViewerMode == ViewerMode.Fence; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { ViewerMode = value ? ViewerMode.Fence : ViewerMode.None; }
        }

        public bool MoveCenterMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ViewerMode == ViewerMode.MoveCenter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { ViewerMode = value ? ViewerMode.MoveCenter : ViewerMode.None; }
        }

        public virtual bool PickTargetMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ViewerMode == ViewerMode.PickTarget; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { ViewerMode = value ? ViewerMode.PickTarget : ViewerMode.None; }
        }

        /// <summary>
        /// The bool mode properties are all views of this single value, so every one of them is
        /// re-announced on any change.
        /// </summary>
        public virtual ViewerMode ViewerMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return viewerMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (viewerMode == value)
                {
                    return;
                }

                viewerMode = value;
                OnPropertyChanged("ViewerMode");
                OnPropertyChanged("MoveCenterMode");
                OnPropertyChanged("FenceMode");
                OnPropertyChanged("PanMode");
                OnPropertyChanged("PickTargetMode");
            }
        }

        /// <summary>
        /// Set only by OnMoveTraverse, after the traverse was moved and stored.
        /// </summary>
        public bool TraverseMoved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return traverseMoved; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { traverseMoved = value; }
        }

        /// <summary>
        /// Changes smaller than 0.1 are dropped. For example, going from 1.0 to 1.05 is not stored
        /// or announced.
        /// </summary>
        public double Zoom2D
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return zoom2D; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Math.Abs(zoom2D - value) < 0.1)
                {
                    return;
                }

                zoom2D = value;
                OnPropertyChanged("Zoom2D");
            }
        }

        public double Zoom3D
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return zoom3D; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Math.Abs(zoom3D - value) < 0.1)
                {
                    return;
                }

                zoom3D = value;
                OnPropertyChanged("Zoom3D");
            }
        }

        public Direction ViewDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return viewDirection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (viewDirection == value)
                {
                    return;
                }
                viewDirection = value;
                OnPropertyChanged("ViewDirection");
            }
        }

        /// <summary>
        /// Steps forward with wrap-around. With 3 results and index 2, nextIndex becomes 3, which
        /// wraps to 0. A selection missing from the list gives IndexOf -1, so the first result is
        /// chosen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnNextScan()
        {
            if (!OnCanNextScan())
            {
                return;
            }

            var nextIndex = Results.IndexOf(selectedResult) + 1;
            if (nextIndex == Results.Count)
            {
                nextIndex = 0;
            }

            if ((nextIndex >= 0) && (nextIndex < Results.Count))
            {
                SelectedResult = Results[nextIndex];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanNextScan()
        {
            return (asyncPreviewCreator.IsRunning() == false) && (SelectedResult != null) && (Results.Count > 1);
        }

        /// <summary>
        /// Steps backward with wrap-around. Index 0 gives -1, which wraps to Count - 1. A selection
        /// missing from the list gives -2, so the last result is chosen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPreviousScan()
        {
            if (!OnCanPreviousScan())
            {
                return;
            }

            var previousIndex = Results.IndexOf(selectedResult) - 1;
            if (previousIndex < 0)
            {
                previousIndex = Results.Count - 1;
            }

            if ((previousIndex >= 0) && (previousIndex < Results.Count))
            {
                SelectedResult = Results[previousIndex];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanPreviousScan()
        {
            return (asyncPreviewCreator.IsRunning() == false) && (SelectedResult != null) && (Results.Count > 1);
        }

        /// <summary>
        /// Clicks act only in Pan or MoveCenter mode, where they recenter the 2D preview on the
        /// clicked point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnViewClick(Point info)
        {
            if (!OnCanViewClick())
            {
                return;
            }

            if ((ViewerMode != ViewerMode.Pan) && (ViewerMode != ViewerMode.MoveCenter))
            {
                return;
            }

            if (Preview == null)
            {
                return;
            }

            ProcessViewClick(info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanViewClick()
        {
            return (asyncPreviewCreator.IsRunning() == false) && (Preview != null);
        }

        /// <summary>
        /// Recenters on the given point just as a click does, and leaves the zoom unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnMouseWheel(Point info)
        {
            if (!OnCanMouseWheel())
            {
                return;
            }

            if (Preview == null)
            {
                return;
            }

            ProcessViewClick(info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanMouseWheel()
        {
            return (asyncPreviewCreator.IsRunning() == false) && (Preview != null);
        }

        /// <summary>
        /// Leaves fence mode first. In 3D only the bubble zoom is reset. In 2D, zoom 0 and a null
        /// center are requested, whereas the parameterless ReloadPreview uses the settings' initial
        /// direction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnZoomAll()
        {
            if (!OnCanZoomAll())
            {
                return;
            }

            if (ViewerMode == ViewerMode.Fence)
            {
                FenceMode = false;
            }

            if (Preview3D)
            {
                Zoom3D = 1.0;
                return;
            }

            Zoom2D = 1.0;
            PanCorrection = new Point(0, 0);
            ReloadPreview(null, 0);
        }

        /// <summary>
        /// True only when the active mode has a preview and no request is running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanZoomAll()
        {
            if (!Preview3D && (Preview == null))
            {
                return false;
            }

            if (Preview3D && (BubblePreview == null))
            {
                return false;
            }

            return !asyncPreviewCreator.IsRunning();
        }

        /// <summary>
        /// Zoom in 3D only scales the bubble. In 2D it doubles the zoom and requests a new preview
        /// around the current window center, and the finished preview then overwrites Zoom2D with
        /// its own zoom.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnZoomIn()
        {
            if (!OnCanZoomIn())
            {
                return;
            }

            if (ViewerMode == ViewerMode.Fence)
            {
                FenceMode = false;
            }

            if (Preview3D)
            {
                Zoom3D *= 2;
            }
            else
            {
                Zoom2D *= 2;
                ReloadPreview(Preview.Window.Center, Zoom2D);
            }
        }

        /// <summary>
        /// Only the 3D zoom is capped here. Starting at 1.0, it allows four doublings: 2, 4, 8, 16.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanZoomIn()
        {
            if (SelectedResult == null)
            {
                return false;
            }

            if (!Preview3D && (Preview == null))
            {
                return false;
            }

            if (Preview3D)
            {
                if ((BubblePreview == null) || (Zoom3D >= 16))
                {
                    return false;
                }
            }

            return !asyncPreviewCreator.IsRunning();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnZoomOut()
        {
            if (!OnCanZoomOut())
            {
                return;
            }

            if (ViewerMode == ViewerMode.Fence)
            {
                FenceMode = false;
            }

            if (Preview3D)
            {
                Zoom3D /= 2;
            }
            else
            {
                Zoom2D /= 2;
                ReloadPreview(Preview.Window.Center, Zoom2D);
            }
        }

        /// <summary>
        /// Starting at 1.0, the 3D floor of 0.5 allows a single halving. The 2D path has no lower
        /// bound here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanZoomOut()
        {
            if (SelectedResult == null)
            {
                return false;
            }

            if (!Preview3D && (Preview == null))
            {
                return false;
            }

            if (Preview3D)
            {
                if ((BubblePreview == null) || (Zoom3D <= 0.5))
                {
                    return false;
                }
            }

            return !asyncPreviewCreator.IsRunning();
        }

        /// <summary>
        /// IsInTraverse and CurrentTraverse come from the base class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanMoveTraverse()
        {
            return IsInTraverse && CurrentTraverse.CanMove();
        }

        /// <summary>
        /// Moves the traverse, stores it through ScanStore, records the move in TraverseMoved and
        /// then pops this panel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnMoveTraverse()
        {
            if (!OnCanMoveTraverse())
            {
                return;
            }

            CurrentTraverse.Move();
            ScanStore.Update(CurrentTraverse);

            TraverseMoved = true;
            PanelStack.Pop();
        }

        /// <summary>
        /// Double clicks act only when no tool mode is active, so they do not clash with Pan,
        /// Fence, MoveCenter or PickTarget handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool OnCanDoubleClick()
        {
            return (Preview != null) && (ViewerMode == ViewerMode.None);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDoubleClick(object parameter)
        {
            if (!OnCanDoubleClick())
            {
                return;
            }

            if (parameter is Point)
            {
                var point = (Point) parameter;
                ProcessViewClick(point);
            }
        }

        /// <summary>
        /// Clearing BubblePreview while the handler is still attached also clears Data through it.
        /// The handler is then detached so that this instance no longer reacts to its own changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            BubblePreview = null;
            Preview = null;
            Data = null;
            PropertyChanged -= OnPropertyChanged;
            base.OnPopPanel(ref refusePopping);
        }

        /// <summary>
        /// Each time the panel becomes visible, the mode is reset to the configured initial mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPanelTurnedVisible()
        {
            ViewerMode = viewerSettings.InitialViewerMode;

            base.OnPanelTurnedVisible();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPanelTurnedInvisible()
        {
            base.OnPanelTurnedInvisible();
        }

        /// <summary>
        /// Reacts only to BubblePreview changes. A null value clears Data at once, while a new
        /// preview defers the expensive image merge.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "BubblePreview")
            {
                if (BubblePreview == null)
                {
                    Data = null;
                    return;
                }

                // Background priority runs the merge after pending work on the current dispatcher.
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    // The preview may have been cleared between queuing and running, for example
                    // by a new selection.
                    if (BubblePreview == null)
                    {
                        return;
                    }

                    Center = BubblePreview.Window.Center;
                    Data = CreateBubbleImage();

                    if (viewerSettings.InitialDirection != null)
                    {
                        // The azimuth is the initial azimuth minus twice the center azimuth. For
                        // example, an initial azimuth of 0.5 and a center azimuth of 0.2 give 0.1.
                        // The elevation is taken unchanged.
                        ViewDirection = new Direction(viewerSettings.InitialDirection.Az - 2 * Center.Az, viewerSettings.InitialDirection.El);
                    }
                }));
            }
        }

        /// <summary>
        /// The point is a fraction of the preview window's span, so for example Left 1.0, DeltaAz
        /// 2.0 and X 0.25 give az 1.5. The elevation is counted downward from Top.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessViewClick(Point info)
        {
            var az = Preview.Window.Left + info.X * Preview.Window.DeltaAz;

            var el = Preview.Window.Top - info.Y * Preview.Window.DeltaEl;

            // An elevation past either pole is turned to the opposite azimuth by subtracting pi.
            if (Math.Abs(el) > (Math.PI / 2))
            {
                az -= Math.PI;
            }

            var newCenter = new Direction(az, el);

            // Stores any elevation difference that Direction's constructor introduced, as a
            // fraction of DeltaEl. It is zero when the elevation is kept as given.
            PanCorrection = new Point(0, (el - newCenter.El) / Preview.Window.DeltaEl);

            ReloadPreview(newCenter, Zoom2D);
        }

        /// <summary>
        /// Reload the preview content of the view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ReloadPreview()
        {
            if (Preview3D)
            {
                if (BubblePreview == null)
                {
                    RetrievePreview(null);
                }
                return;
            }

            if (Preview != null)
            {
                return;
            }

            PanCorrection = new Point(0, 0);
            ReloadPreview(viewerSettings.InitialDirection, 0);
        }

        /// <summary>
        /// Requests a 2D preview no larger than a fixed box. Off the scanner with remote storage,
        /// the box follows MaxAllowedWidth instead, so 1440 gives 1728 by 1296. Both sides are
        /// derived from the width.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReloadPreview(Direction center, double zoom)
        {
            if (SelectedResult == null)
            {
                return;
            }

            var maxWidth = 768;
            var maxHeight = 576;

            if (!Environment.RunsOnScanner && Environment.StoreOnRemoteComputer)
            {
                maxWidth = (int)(MaxAllowedWidth * 1.2);
                maxHeight = (int)(MaxAllowedWidth * 0.9);
            }

            var request = new PreviewRequest(SelectedResult, center, maxWidth, maxHeight) { Zoom = zoom };

            if (Environment.RunsOnScanner)
            {
                DebugHelper.GcAll(100);

                Tracer.TraceInformation(DebugHelper.GetMemUsageInfo());
            }

            asyncPreviewCreator.Call(request);
        }

        /// <summary>
        /// Sizes the 3D source image by its angular span. For example, with PixelsPerRadian 2880/pi
        /// and a 2pi span, the width is 5760 plus 20, which makes 5780.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RetrievePreview(Direction lookingDirection)
        {
            if (SelectedResult == null)
            {
                return;
            }

            // A double scan whose span exceeds a full circle uses half of that span.
            var lon = SelectedResult.DoubleScan && (SelectedResult.Window.DeltaAz > 2 * Math.PI)
                    ? SelectedResult.Window.DeltaAz / 2
                    : SelectedResult.Window.DeltaAz;

            var width = (int) Math.Round(PixelsPerRadian*lon);

            // Spans within 0.1 of a full circle get 20 extra pixels of width.
            if (Math.Abs(lon - 2.0*Math.PI) < 0.1)
            {
                width += 20;
            }

            var height = (int) Math.Round(PixelsPerRadian*SelectedResult.Window.DeltaEl);

            var request = new PreviewRequest(SelectedResult, lookingDirection, width, height);

            if (Environment.RunsOnScanner)
            {
                DebugHelper.GcAll(100);

                Tracer.TraceInformation(DebugHelper.GetMemUsageInfo());
            }
            asyncPreviewCreator.Call(request);
        }

        /// <summary>
        /// Off the scanner with remote storage, pi radians map to twice MaxAllowedWidth. For
        /// example, 1440 gives 2880/pi, about 916.7 per radian.
        /// </summary>
        private double PixelsPerRadian
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var ppr = 229.1831180523293;
                if (!Environment.RunsOnScanner && Environment.StoreOnRemoteComputer)
                {
                    ppr = 2 * MaxAllowedWidth / Math.PI;
                }

                return ppr;
            }
        }

        /// <summary>
        /// Maps a fractional preview point to a direction, then shifts it back by half a scan step.
        /// For example, an azimuth span of pi over 100 columns subtracts pi/200.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Direction GetPickedDirection(Point? point)
        {
            // return directly with invalid point
            if (point == null)
                return null;

            // init values
            var az = Preview.Window.Left + Preview.Window.DeltaAz * point.Value.X;
            var el = Preview.Window.Top - Preview.Window.DeltaEl * point.Value.Y;

            // compute point's azimuth and elevation offsets to scanning direction
            var azOffset = SelectedResult.Window.DeltaAz / (2 * SelectedResult.NumAz);
            var elOffset = SelectedResult.Window.DeltaEl / (2 * SelectedResult.NumEl);

            // use distances to offset picked direction
            az -= azOffset;
            el -= elOffset;

            // return result
            return new Direction(az, el);
        }

        /// <summary>
        /// Places the bubble preview into a full-sphere canvas. For example, Width 1000 over
        /// DeltaAz pi gives a width of 2000. Height 500 over DeltaEl pi/2 gives 1000, with a header
        /// of 56 rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] CreateBubbleImage()
        {
            var bubbleResX = (int)Math.Round(2 * Math.PI * BubblePreview.Width / BubblePreview.Window.DeltaAz);

            var bubbleResY = (int)Math.Round(Math.PI * BubblePreview.Height / BubblePreview.Window.DeltaEl);

            var headerHeight = (int)Math.Round(bubbleResY * 10 / 180.0);

            // horizontal start position of preview in the 360° view canvas
            var xPos = (bubbleResX - BubblePreview.Width) / 2;

            // position of scan preview in the canvas regarding its elevation and the canvas height
            var compensationElevation = BubblePreview.Window.Center.El / BubblePreview.Window.DeltaEl + 0.5;
            // Center elevation 0 gives compensation 0.5, so yPos = 500 - 250 = 250, and the
            // preview is centered vertically.
            var yPos = (int)Math.Round(bubbleResY * 0.5 - BubblePreview.Height * compensationElevation);

            return ImageUtils.MergeImageInCanvas(BubblePreview.Data, xPos, yPos, bubbleResX, bubbleResY,
                true, headerHeight, headerHeight);
        }

        /// <summary>
        /// Determines if the scanner has produced result points
        /// </summary>
        /// <param name="result">this scanner's result</param>
        /// <returns>true if number of scanned lines is greater than zero</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool HasScannedLines(RangeScanResult result)
        {
            // A null result counts as having no scanned lines.
            return result != null && result.NumScannedLines > 0;
        }
    }
}
