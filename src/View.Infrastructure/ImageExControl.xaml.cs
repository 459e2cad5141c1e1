/*
 * Shows the encoded image bytes held in Data as the Source of an Image, and rebuilds them through
 * RedrawBitmap whenever a relevant property changes. RedrawBitmap copies the bytes, can rotate and
 * gray-scale them, outlines the SelectedWindows in azimuth/elevation terms, inverts a dragged
 * rectangle and places the picking cross. The mouse handlers feed it: a press records a point
 * according to the active mode (pan, fence or pick), moves update Pan or FenceWindow, and a
 * release either waits briefly on a worker task to tell a single click from a double click or goes
 * straight to the ViewClick command. Wheel turns scale ZoomFactorInternal and restart a 100 ms
 * timer, so a burst of turns ends in a single MouseWheel command. Press points live in nullable
 * fields that mode, data, angle, zoom and visibility changes clear, and the _isCtrl flag makes a
 * nested redraw return at once.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Drawing = System.Drawing;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Infrastructure.Annotations;
using BitmapImage = System.Windows.Media.Imaging.BitmapImage;

#endregion

namespace Alrinor.Scanning.View.Infrastructure
{
    public partial class ImageExControl : INotifyPropertyChanged
    {
        #region Dependency Properties

        #region ScanZoomFactor

        /// <summary>
        /// Defaults to 1.0 and binds two-way. A change clears every press point and selection and
        /// resets ZoomFactorInternal to 1.0 (see OnPropertyChanged). MouseWheelInternal and
        /// MouseWheelCommandInternal multiply it by ZoomFactorInternal, and BorderWidth grows with
        /// it.
        /// </summary>
        public static readonly DependencyProperty ScanZoomFactorProperty = DependencyProperty.Register("ScanZoomFactor", typeof(double), typeof(ImageExControl),new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public double ScanZoomFactor
        {
            get { return (double)GetValue(ScanZoomFactorProperty); }
            set
            {
                // Bindings call SetValue directly and skip this wrapper, so any reaction to a
                // change belongs in OnPropertyChanged and not here.
                SetValue(ScanZoomFactorProperty, value);
            }
        }

        #endregion 

        /// <summary>
        /// RedrawBitmap accepts a Stream (a MemoryStream is read with ToArray, any other stream is
        /// copied from its start when it can seek) or a byte[] (cloned). A value of any other type yields
        /// no image and Source becomes null.
        /// </summary>
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(ImageExControl), new UIPropertyMetadata(null));

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        /// <summary>
        /// Given in degrees. RedrawBitmap truncates it to an int before rotating, so 12.7 rotates
        /// by 12 degrees, while CalcScaledPoint uses the full value.
        /// </summary>
        public static readonly DependencyProperty RenderAngleProperty = DependencyProperty.Register("RenderAngle",typeof(double),typeof(ImageExControl),new UIPropertyMetadata(0.0));

        public double RenderAngle
        {
            get { return (double)GetValue(RenderAngleProperty); }
            set { SetValue(RenderAngleProperty, value); }
        }

        public static readonly DependencyProperty RotDegProperty = DependencyProperty.Register("RotDeg",typeof(double),typeof(ImageExControl),new UIPropertyMetadata(0.0));

        public double RotDeg
        {
            get { return (double)GetValue(RotDegProperty); }
            set { SetValue(RotDegProperty, value); }
        }

        public static readonly DependencyProperty ShowCrossProperty = DependencyProperty.Register("ShowCross", typeof(bool), typeof(ImageExControl), new UIPropertyMetadata(false));

        public bool ShowCross
        {
            get { return (bool)GetValue(ShowCrossProperty); }
            set { SetValue(ShowCrossProperty, value); }
        }

        public static readonly DependencyProperty ShowSquareProperty = DependencyProperty.Register("ShowSquare", typeof(bool), typeof(ImageExControl), new UIPropertyMetadata(false));

        public bool ShowSquare
        {
            get { return (bool)GetValue(ShowSquareProperty); }
            set { SetValue(ShowSquareProperty, value); }
        }

        /// <summary>
        /// IsPanning, IsFencing, IsLargeFencing and IsPicking select what a left press does.
        /// Changing any of them clears the fence, the picked point and the press anchors. All
        /// except IsLargeFencing also reset Pan and redraw.
        /// </summary>
        public static readonly DependencyProperty IsPanningProperty = DependencyProperty.Register("IsPanning", typeof(bool), typeof(ImageExControl), new UIPropertyMetadata(false));

        public bool IsPanning
        {
            get { return (bool)GetValue(IsPanningProperty); }
            set { SetValue(IsPanningProperty, value); }
        }

        public static readonly DependencyProperty IsFencingProperty = DependencyProperty.Register("IsFencing", typeof(bool), typeof(ImageExControl), new UIPropertyMetadata(false));

        public bool IsFencing
        {
            get { return (bool)GetValue(IsFencingProperty); }
            set { SetValue(IsFencingProperty, value); }
        }

        public static readonly DependencyProperty IsLargeFencingProperty = DependencyProperty.Register("IsLargeFencing", typeof(bool), typeof(ImageExControl), new UIPropertyMetadata(false));

        public bool IsLargeFencing
        {
            get { return (bool)GetValue(IsLargeFencingProperty); }
            set { SetValue(IsLargeFencingProperty, value); }
        }

        public static readonly DependencyProperty IsPickingProperty = DependencyProperty.Register("IsPicking", typeof(bool), typeof(ImageExControl),new UIPropertyMetadata(false));

        public bool IsPicking
        {
            get { return (bool)GetValue(IsPickingProperty); }
            set { SetValue(IsPickingProperty, value); }
        }

        /// <summary>
        /// Only cleared in this class. While it holds a value, RedrawBitmap makes an extra copy of
        /// the byte buffer before editing it.
        /// </summary>
        public static readonly DependencyProperty LargeFenceWindowProperty =DependencyProperty.Register("LargeFenceWindow", typeof(Rect?), typeof(ImageExControl),new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Rect? LargeFenceWindow
        {
            get { return (Rect?)GetValue(LargeFenceWindowProperty); }
            set { SetValue(LargeFenceWindowProperty, value); }
        }

        /// <summary>
        /// Written by imgMouseMove as a normalized Rect in view fractions (0 to 1 on each axis,
        /// with rotation undone by CalcScaledPoint). It is not the rectangle that gets drawn,
        /// because RedrawBitmap inverts the pixel rectangle between _point1 and _point2.
        /// </summary>
        public static readonly DependencyProperty FenceWindowProperty = DependencyProperty.Register("FenceWindow",typeof(Rect?),typeof(ImageExControl),new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Rect? FenceWindow
        {
            get { return (Rect?)GetValue(FenceWindowProperty); }
            set { SetValue(FenceWindowProperty, value); }
        }

        /// <summary>
        /// Set on a press in picking mode to the CalcScaledPoint fractions. DisplayPoint below
        /// holds the same press in control pixels.
        /// </summary>
        public static readonly DependencyProperty PickedPointProperty = DependencyProperty.Register("PickedPoint",typeof(Point?),typeof(ImageExControl),new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Point? PickedPoint
        {
            get { return (Point?)GetValue(PickedPointProperty); }
            set { SetValue(PickedPointProperty, value); }
        }

        public static readonly DependencyProperty DisplayPointProperty = DependencyProperty.Register("DisplayPoint",typeof(Point?),typeof(ImageExControl),new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Point? DisplayPoint
        {
            get { return (Point?)GetValue(DisplayPointProperty); }
            set { SetValue(DisplayPointProperty, value); }
        }

        /// <summary>
        /// A pixel offset. It is reset to PixelSize(InitialPan) and, while dragging in panning
        /// mode, equals that value plus the drag distance. TimerTick subtracts it from the image
        /// centre.
        /// </summary>
        public static readonly DependencyProperty PanProperty = DependencyProperty.Register("Pan",typeof(Point),typeof(ImageExControl),new UIPropertyMetadata(Point.Parse("0,0")));

        public Point Pan
        {
            get { return (Point)GetValue(PanProperty); }
            set { SetValue(PanProperty, value); }
        }

        public static readonly DependencyProperty GrayScaleProperty = DependencyProperty.Register("GrayScale", typeof(bool), typeof(ImageExControl), new UIPropertyMetadata(false));

        public bool GrayScale
        {
            get { return (bool)GetValue(GrayScaleProperty); }
            set { SetValue(GrayScaleProperty, value); }
        }

        /// <summary>
        /// Its Left, Right, Top, DeltaAz and DeltaEl define the azimuth/elevation span that the
        /// whole image covers. While it is null, no SelectedWindows are outlined, and the
        /// conversion helpers must not be called.
        /// </summary>
        public static readonly DependencyProperty ShownWindowProperty = DependencyProperty.Register("ShownWindow",typeof(HxWindow),typeof(ImageExControl),new UIPropertyMetadata(null));

        public HxWindow ShownWindow
        {
            get { return (HxWindow)GetValue(ShownWindowProperty); }
            set { SetValue(ShownWindowProperty, value); }
        }

        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(BitmapSource), typeof(ImageExControl), new UIPropertyMetadata(null));

        public BitmapSource Source
        {
            get { return (BitmapSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public const string ShownWindowPropertyName = "ShownWindow";
        public const string SelectedWindowsPropertyName = "SelectedWindows";

        public static readonly DependencyProperty ShowViewPointProperty = DependencyProperty.Register("ShowViewPoint", typeof(bool), typeof(ImageExControl), new UIPropertyMetadata(false));

        public bool ShowViewPoint
        {
            get { return (bool)GetValue(ShowViewPointProperty); }
            set {
                // Redraws before storing the value, passing the last saved _viewPoint or null.
                // RedrawBitmap itself writes ShowViewPointProperty from whether it got a point, so
                // the stored value follows the redraw.
                RedrawBitmap(value ? _viewPoint : (Point?)null);
                SetValue(ShowViewPointProperty, value);
            }
        }

        /// <summary>
        /// Given as fractions of the view size and turned into pixels by PixelSize. For example,
        /// (0.1, 0.2) on a 640x480 control gives Pan (64, 96).
        /// </summary>
        public static readonly DependencyProperty InitialPanProperty = DependencyProperty.Register("InitialPan",typeof(Point),typeof(ImageExControl),new FrameworkPropertyMetadata(Point.Parse("0,0"), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Point InitialPan
        {
            get { return (Point)GetValue(InitialPanProperty); }
            set { SetValue(InitialPanProperty, value); }
        }

        /// <summary>
        /// imgMouseWheel steps this by one per notch and keeps it within 1 to 16.
        /// </summary>
        public static readonly DependencyProperty CameraZoomFactorProperty = DependencyProperty.Register("CameraZoomFactor",typeof(int),typeof(ImageExControl),new FrameworkPropertyMetadata(1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public int CameraZoomFactor
        {
            get { return (int)GetValue(CameraZoomFactorProperty); }
            set
            {
                SetValue(CameraZoomFactorProperty, value);
            }
        }

        /// <summary>
        /// Replacing the collection triggers a redraw in OnPropertyChanged. Adding or removing
        /// items in place does not, because only the property change is watched here.
        /// </summary>
        public static readonly DependencyProperty SelectedWindowsProperty = DependencyProperty.Register("SelectedWindows",typeof(ObservableCollection<HxWindow>),typeof(ImageExControl),new UIPropertyMetadata(new ObservableCollection<HxWindow>()));

        public ObservableCollection<HxWindow> SelectedWindows
        {
            get { return (ObservableCollection<HxWindow>)GetValue(SelectedWindowsProperty); }
            set { SetValue(SelectedWindowsProperty, value); }
        }

        #endregion

        #region Other Properties

        #region ZFI

        /// <summary>
        /// A pending zoom multiplier. Each wheel notch doubles or halves it, and it is applied to
        /// ScanZoomFactor later. Three notches up from 1.0 give 8.0. Once ScanZoomFactor is
        /// multiplied and actually changes, OnPropertyChanged sets it back to 1.0.
        /// </summary>
        double _zoomFactorInternal = 1.0;
        public double ZoomFactorInternal
        {
            get { return _zoomFactorInternal; }
            set {
                // Returning early on an equal value keeps repeated writes from raising
                // PropertyChanged again.
                if (value.Equals(_zoomFactorInternal)) return;
                _zoomFactorInternal = value;
                Console.WriteLine("ZFI = {0}", _zoomFactorInternal);
                OnPropertyChanged("ZoomFactorInternal");
            }
        }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// A wheel timer that runs one tick at a time. Each wheel event restarts it, and TimerTick
        /// stops it, so only the last turn in a burst leads to a command.
        /// </summary>
        private readonly DispatcherTimer _timer;


        /// <summary>
        /// Set for the whole of RedrawBitmap so that a call arriving while a redraw is running
        /// returns without doing anything.
        /// </summary>
        bool _isCtrl;
        /// <summary>
        /// The last point given to RedrawBitmap. The ShowViewPoint setter reuses it.
        /// </summary>
        Point _viewPoint;

        /// <summary>
        /// True when the latest redraw got a point. It is written to ShowViewPointProperty.
        /// </summary>
        bool _isPanningInternal;

        /// <summary>
        /// Read from the byte data's header on each redraw. The height may be negative:
        /// CalcScaledPoint then flips y, and the scale factors use its absolute value.
        /// </summary>
        int _imageWidth;
        int _imageHeigth;
        /// <summary>
        /// Held in control pixels: the fence anchor set on the press.
        /// </summary>
        Point? _point1;
        /// <summary>
        /// The latest drag point while fencing. Together with _point1 it selects the rectangle that
        /// gets inverted.
        /// </summary>
        Point? _point2;
        /// <summary>
        /// The press point in picking mode. While it is set, RedrawBitmap handles the picking cross
        /// instead of hiding it.
        /// </summary>
        Point? _point3;
        /// <summary>
        /// The press point in panning mode. imgMouseMove measures the drag from it.
        /// </summary>
        Point? _point4;
        /// <summary>
        /// The latest single press in CalcScaledPoint fractions. A double click sends it to the
        /// DoubleClick command.
        /// </summary>
        Point? _point7;
        /// <summary>
        /// Shared between the UI thread and the worker running WaitForDoubleClick. A press that
        /// arrives while _isDoubleClickWaiting is set raises _ignoreDoubleClick, which cancels the
        /// pending single-click action.
        /// </summary>
        bool _ignoreDoubleClick;
        bool _isDoubleClickWaiting;

        #endregion

        #region Constructors

        public ImageExControl()
        {
            InitializeComponent();

            // The 640x480 minimum also serves as the fallback size in PixelSize and as a lower
            // bound in the redraw scale factors.
            RenderOptions.SetBitmapScalingMode(img, BitmapScalingMode.HighQuality);
            MinWidth = 640;
            MinHeight = 480;
            // Equal to the default, so this raises no change; ZoomFactorInternal starts at 1.0 itself.
            ScanZoomFactor = 1.0f;

            // Created but not started. Only imgMouseWheel starts it.
            _timer = new DispatcherTimer();
            _timer.Tick += TimerTick;
            _timer.Interval = TimeSpan.FromMilliseconds(100);
        }

        #endregion

        #region Methods

        #region Dependency Properties

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Switching modes discards any fence, pick or anchor from the previous mode. _point4
            // is left as it is here, but the next press overwrites it.
            if (e.Property == IsFencingProperty || e.Property == IsLargeFencingProperty || e.Property == IsPanningProperty  || e.Property == IsPickingProperty )
            {
                this.FenceWindow = null;
                this.LargeFenceWindow = null;
                _point1 = null;
                _point2 = null;
                this.PickedPoint = null;
                this.DisplayPoint = null;
                _point3 = null;
            }
            // New data, a new angle or a new scan zoom makes stored points meaningless, so they
            // are dropped and the pending wheel zoom is cancelled.
            if (e.Property == DataProperty || e.Property == RenderAngleProperty || e.Property == ScanZoomFactorProperty)
            {
                _point1 = null;
                _point2 = null;
                this.FenceWindow = null;
                this.LargeFenceWindow = null;
                this.DisplayPoint = null;
                this.PickedPoint = null;
                _point3 = null;
                _point4 = null;
                ZoomFactorInternal = 1.0;
            }
            // Resizing is included, so a layout change also resets Pan to the initial pan and
            // rebuilds the image at the new size.
            if (e.Property == DataProperty || e.Property == RenderAngleProperty || e.Property == GrayScaleProperty || e.Property == ActualWidthProperty || e.Property == ActualHeightProperty || e.Property == IsFencingProperty || e.Property == IsPanningProperty || e.Property == IsPickingProperty)
            {
                Pan = PixelSize(InitialPan); 
                RedrawBitmap(null);
            }
            if (e.Property == VisibilityProperty)
            {
                var visibility = (Visibility)e.NewValue;
                // When hidden, the control drops the decoded image and every point. When shown
                // again, it rebuilds them from Data.
                if (visibility != Visibility.Visible)
                {
                    _point1 = null;
                    _point2 = null;
                    this.FenceWindow = null;
                    this.LargeFenceWindow = null;
                    this.DisplayPoint = null;
                    this.PickedPoint = null;
                    _point3 = null;
                    _point4 = null;
                    this.Source = null;
                    DebugHelper.GcAll(100);
                }
                else
                {
                    Pan = PixelSize(InitialPan); 
                    RedrawBitmap(null); 
                }
            }
            if (e.Property == SelectedWindowsProperty)
            {
                RedrawBitmap(null);
            }
            // Called last so normal dependency-property handling still runs after the reactions
            // above.
            base.OnPropertyChanged(e);
        }

        #endregion

        #region RelayCommands

        void imgMouseDown(object sender, MouseButtonEventArgs e)
        {
            // On a double click the second press does not record a new point. _point7 from the
            // first press is sent. A RoutedCommand is given this control as target, and any other
            // command gets only the parameter. The press also drops the single-click action that
            // the first release may still be waiting to run.
            if (e.ChangedButton == MouseButton.Left && e.ClickCount == 2)
            {
                if (_isDoubleClickWaiting)
                {
                    _ignoreDoubleClick = true;
                }
                if (Commands.DoubleClick is RoutedCommand)
                {
                    (Commands.DoubleClick as RoutedCommand).Execute(_point7, this);
                }
                else
                {
                    Commands.DoubleClick.Execute(_point7);
                }
            }
            else
            {
                // A release in panning or fencing mode may still be waiting to see whether a
                // second click follows. This press marks it, so that the waiting single-click
                // action is dropped.
                if (_isDoubleClickWaiting)
                {
                    _ignoreDoubleClick = true;
                }
                else
                {
                    // actualPoint and p come from the same call and hold the same position.
                    Point actualPoint = e.GetPosition(this);
                    Point p = e.GetPosition(this);
                    Point scaled = CalcScaledPoint(actualPoint);
                    _point7 = scaled;
                    // Only the field for the active mode keeps a value, so a stale anchor from
                    // another mode cannot take part in a later move or redraw.
                    _point4 = IsPanning ? (Point?)actualPoint : null;
                    _point1 = IsFencing ? (Point?)actualPoint : null;
                    DisplayPoint = IsPicking ? (Point?)actualPoint : null;
                    PickedPoint = IsPicking ? (Point?)scaled : null;
                    _point3 = IsPicking ? (Point?)p : null;
                    if (IsPicking)
                    {
                        RedrawBitmap(actualPoint);
                    }
                    if (IsPanning)
                    {
                        // Capturing the mouse on the image keeps move events arriving while
                        // dragging outside it. The delayed release handler frees the capture.
                        Mouse.Capture(img);
                    }
                }
            }
        }

        void imgPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The release of a double click has ClickCount 2 and is ignored, because imgMouseDown
            // already sent DoubleClick for it.
            if (e.ClickCount != 1)
            {
                return;
            }

            if (IsPanning || IsFencing)
            {
                // WaitForDoubleClick blocks for up to about 300 ms, so it runs on a worker thread.
                // The continuation is scheduled on the UI synchronization context so it can touch
                // WPF objects.
                Task<bool> check = Task.Factory.StartNew<bool>(() => WaitForDoubleClick());

                check.ContinueWith((c) =>
                {
                    // Cleared before anything else so that the next press is treated as new and
                    // not as a second click.
                    _isDoubleClickWaiting = false;
                    if (!c.Result)
                    {
                        _ignoreDoubleClick = false;
                        img.ReleaseMouseCapture();
                        return;
                    }

                    if (IsPanning)
                    {
                        Mouse.Capture(null);
                        // The round trip through screen coordinates maps the control's centre into
                        // the image element's coordinate space.
                        Point uiCenter = this.PointToScreen(new Point(this.ActualWidth / 2D, this.ActualHeight / 2D));
                        Point imgCenter = img.PointFromScreen(uiCenter);
                        Point scaled = CalcScaledPoint(imgCenter);
                        if (Commands.ViewClick is RoutedCommand)
                        {
                            (Commands.ViewClick as RoutedCommand).Execute(scaled, this);
                        }
                        else
                        {
                            Commands.ViewClick.Execute(scaled);
                        }
                    }
                    else
                    {
                        MouseWheelInternal(e.GetPosition(img));
                    }
                }, 
                TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                // Outside panning and fencing no double click is expected, so a release applies
                // the pending zoom and sends ViewClick at once.
                MouseWheelInternal(e.GetPosition(img));
            }
        }

        void imgMouseMove(object sender, MouseEventArgs e)
        {
            Point p = e.GetPosition(this);
            if (IsFencing && _point1.HasValue && e.LeftButton == MouseButtonState.Pressed)
            {
                // Only a real change of position redraws, so repeated move events at the same
                // pixel cost nothing.
                if (!_point2.HasValue || _point2.GetValueOrDefault() != p) 
                {
                    _point2 = p;
                    // The redraw inverts the pixel rectangle from _point1 to _point2. FenceWindow
                    // then receives the same corners as fractions. For example, on an unrotated
                    // 640x480 control, pressing at (100, 50) and dragging to (40, 150) gives left
                    // 0.0625, top about 0.104, width 0.09375 and height about 0.208.
                    RedrawBitmap(null);

                    Point point1Scaled = CalcScaledPoint(_point1.Value);
                    Point point2Scaled = CalcScaledPoint(p);
                    double left = Math.Min(point1Scaled.X, point2Scaled.X);
                    double right = Math.Max(point1Scaled.X, point2Scaled.X);
                    double top = Math.Min(point1Scaled.Y, point2Scaled.Y);
                    double bottom = Math.Max(point1Scaled.Y, point2Scaled.Y);

                    FenceWindow = new Rect(left, top, right - left, bottom - top);
                }
            }
            if (_point4.HasValue && IsPanning && e.LeftButton == MouseButtonState.Pressed)
            {
                double dX = p.X - _point4.Value.X;
                double dY = p.Y - _point4.Value.Y;

                // Pan is worked out from the anchor on every move, so it never accumulates. With
                // InitialPan (0, 0), an anchor at (200, 100) and the mouse at (230, 90), Pan
                // becomes (30, -10).
                Pan = new Point(dX + PixelSize(InitialPan).X, dY + PixelSize(InitialPan).Y);
            }
        }

        void imgMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A Delta of zero counts as a turn down. At the limits of 1 and 16 the camera factor
            // stays unchanged, but ZoomFactorInternal still doubles or halves.
            int value = e.Delta > 0 ? this.CameraZoomFactor + 1 : this.CameraZoomFactor - 1;
            if (value <= 16 && value >= 1)
            {
                this.CameraZoomFactor = value;
            }

            double zfi = e.Delta > 0 ? 2.0 : 0.5;
            double newZoomFactorInternalValue = ZoomFactorInternal * zfi;
            ZoomFactorInternal = newZoomFactorInternalValue;

            // Stopping and starting again resets the 100 ms countdown, so the tick fires only
            // after the wheel has been quiet.
            _timer.Stop();
            _timer.Start();

            // Marked handled so the wheel event does not go on to scroll a parent.
            e.Handled = true;
        }

        #endregion

        /// <summary>
        /// Turns a control-pixel position into fractions of the control and undoes RenderAngle by
        /// rotating about the centre (0.5, 0.5). Unrotated on 640x480, (320, 120) gives (0.5,
        /// 0.25). With RenderAngle 90 the same point becomes (0.25, 0.5). Results are not clamped
        /// to 0 to 1. A control of size zero yields infinite or NaN fractions, because there is no
        /// MinWidth fallback here.
        /// </summary>
        Point CalcScaledPoint(Point p)
        {
            double x = p.X / ActualWidth;
            double y = p.Y / ActualHeight;
            x -= 0.5;
            y -= 0.5;
            if (Math.Abs(RenderAngle) > 0.00000001)
            {
                double rads = -RenderAngle * Math.PI / 180.0;
                double cos = Math.Cos(rads);
                double sin = Math.Sin(rads);
                double xtemp = x;
                double ytemp = y;
                x = cos * xtemp - sin * ytemp;
                y = sin * xtemp + cos * ytemp;
            }
            x += 0.5;
            y += 0.5;

            // A negative stored image height turns the vertical fraction over, so 0.25 becomes
            // 0.75.
            if (_imageHeigth < 0)
            {
                y = 1.0 - y;
            }

            return new Point(x, y);
        }

        /// <summary>
        /// Converts a position given as fractions of the view into pixels.
        /// p between 0.0 and 1.0 for each of the coordinates
        /// </summary>
        Point PixelSize(System.Windows.Point p)
        {
            // A size under 1 pixel means layout has not run yet, so the minimum size is used.
            // Before layout, (0.5, 0.5) gives (320, 240).
            double actualWidth = Math.Abs(this.ActualWidth) < 1.0 ? this.MinWidth : this.ActualWidth;
            double actualHeigth = Math.Abs(this.ActualHeight) < 1.0 ? this.MinHeight : this.ActualHeight;

            double x = p.X * actualWidth;
            double y = p.Y * actualHeigth;
            return new Point(x, y);
        }

        private void TimerTick(object sender, EventArgs e)
        {
            DispatcherTimer dt = sender as DispatcherTimer;
            if (dt != null)
            {
                // Stopping here makes each burst of wheel turns produce exactly one command.
                dt.Stop();
            }

            // The point is the image centre less the current Pan, measured in the image element's
            // own size. CalcScaledPoint then divides it by the control's size.
            Point p = new Point((img.ActualWidth / 2) - Pan.X, (img.ActualHeight / 2) - Pan.Y);

            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, 
                new System.Action(() => MouseWheelCommandInternal(p))
                );
        }

        /// <summary>
        /// Outline thickness in pixels for the window borders. It is 2 up to zoom 1, and 2 * (1 +
        /// floor(log2 zoom)) above that: zoom 3 gives 4, and zoom 4 gives 6.
        /// </summary>
        int BorderWidth
        {
            get
            {
                if (ScanZoomFactor > 1)
                {
                    return 2*(1 + (int) Math.Log(ScanZoomFactor, 2.0));
                }
                return 2;
            }
        }

        /// <summary>
        /// Rebuilds Source from Data on each call. It copies the bytes, may rotate and gray-scale
        /// them, draws the window outlines, inverts the fence rectangle, handles the cross and
        /// decodes the result. Passing a point also records it in _viewPoint and sets
        /// ShowViewPoint. Passing null sets ShowViewPoint false.
        /// </summary>
        void RedrawBitmap(Point? viewPoint)
        {
            if (_isCtrl)
            {
                return;
            }

            try
            {
                _isCtrl = true;

                byte[] dataX = null;
                _isPanningInternal = viewPoint.HasValue;
                if (viewPoint.HasValue)
                {
                    _viewPoint = viewPoint.Value;
                }

                SetValue(ShowViewPointProperty, _isPanningInternal);

                var data = this.Data;
                if (data != null)
                {
                    #region Input data
                    Stream srcStream = data as Stream;
                    if (srcStream != null)
                    {
                        MemoryStream ms = data as MemoryStream;
                        if (ms != null)
                        {
                            dataX = ms.ToArray();
                        }
                        else
                        {
                            MemoryStream dest = new MemoryStream();
                            // Rewound, so a redraw does not read only the rest the last copy left.
                            if (srcStream.CanSeek)
                            {
                                srcStream.Position = 0;
                            }
                            srcStream.CopyTo(dest);
                            dataX = dest.ToArray();
                        }
                    }
                    else
                    {
                        byte[] imageBytes = data as byte[];
                        if (imageBytes != null)
                        {
                            // Cloned so the edits below never reach the caller's array.
                            dataX = (byte[]) imageBytes.Clone(); // we don't want to change the source data; so we clone it!
                        }
                    }
                    #endregion
                }

                if (dataX != null && dataX.Length > 0)
                {
                    _imageWidth = ImageUtils.GetImageWidth(dataX);
                    _imageHeigth = ImageUtils.GetImageHeigth(dataX);
                    // Makes one more copy of the buffer whenever any in-place edit below will
                    // happen.
                    if (Math.Abs(this.RenderAngle) > 0.000001 || Math.Abs(ScanZoomFactor - 1.0) > 0.1 || GrayScale || 
                        (_point1.HasValue && _point2.HasValue) || 
                        (_point3.HasValue || LargeFenceWindow.HasValue))
                    {
                        byte[] xx = new byte[dataX.Length];
                        Array.Copy(dataX, xx, dataX.Length);
                        dataX = xx;
                    }
                }

                if (Math.Abs(this.RenderAngle) > 0.000001)
                {
                    int angle = (int)this.RenderAngle;
                    // The rotation is given the current control size and ScanZoomFactor as well as
                    // the angle, truncated to whole degrees and converted to radians.
                    dataX = ImageUtils.RotateBitmap(dataX, (int)this.ActualWidth, (int)this.ActualHeight, angle * Math.PI / 180.0, this.ScanZoomFactor);
                }
                if (this.GrayScale)
                {
                    // Called on the buffer and no result is assigned back, so it works on dataX in
                    // place.
                    ImageUtils.PseudoColorsToScaleLookup(dataX);
                }

                if (ShownWindow != null)
                {
                    foreach (var window in SelectedWindows)
                    {
                        // Draws each selected window once per 2π shift that can fall inside the
                        // shown span. With ShownWindow Left 0 and Right 4π, a window at Left π
                        // gives start 0 and end 2, so i is 0 and 1 and it is drawn at π and 3π.
                        int start = (int) Math.Floor((window.Left - ShownWindow.Left)/(2*Math.PI));
                        int end = (int) Math.Ceiling((ShownWindow.Right - window.Left)/(2*Math.PI));
                        for (int i = -start; i < end; i++)
                        {
                            DrawWindow(dataX, window, i);
                        }
                    }
                }

                if (_point1.HasValue && _point2.HasValue)
                {
                    // Converts control pixels to image pixels. For a 1280x960 control over a
                    // 640x480 image both scales are 2, so a drag from (100, 50) to (300, 250)
                    // inverts the image rectangle (50, 25, 100, 100).
                    double scaleX = Math.Max(this.ActualWidth, this.MinWidth) / _imageWidth;
                    double scaleY = Math.Max(this.ActualHeight, this.MinHeight) / Math.Abs(_imageHeigth);
                    double left = Math.Min(_point1.Value.X, _point2.Value.X);
                    double right = Math.Max(_point1.Value.X, _point2.Value.X);
                    double top = Math.Min(_point1.Value.Y, _point2.Value.Y);
                    double bottom = Math.Max(_point1.Value.Y, _point2.Value.Y);

                    Rect r = new Rect(left / scaleX, top / scaleY, (right - left) / scaleX, (bottom - top) / scaleY);
                    ImageUtils.InvertRectangle(dataX, (int)r.Left, (int)r.Top, (int)r.Width, (int)r.Height);
                }

                if (_point3.HasValue)
                {
                    // Receives viewPoint and not _point3. After a redraw with no point,
                    // DrawPickingCross returns at once and the cross keeps its earlier visibility
                    // and place.
                    DrawPickingCross(viewPoint);
                }
                else
                {
                    this.PickingCross.Visibility = Visibility.Collapsed;
                }

                #region Data Output

                if (dataX != null && dataX.Length > 0)
                {
                    // Decodes the edited bytes into a new BitmapImage. An empty or missing buffer
                    // clears Source instead.
                    BitmapImage image3 = new BitmapImage();
                    image3.BeginInit();
                    image3.StreamSource = new MemoryStream(dataX);
                    image3.EndInit();
                    Source = image3;
                }
                else
                {
                    Source = null;
                }

                #endregion
            }
            finally
            {
                // Runs even when a step above throws, so _isCtrl is always released and later
                // redraws are not blocked.
                DebugHelper.GcAll(100);
                _isCtrl = false;
            }
        }

        /// <summary>
        /// Outlines one window shifted by moveAz full turns of azimuth. Its corners pass through
        /// GetPixelFromData into control pixels and are then divided by the control-to-image scale.
        /// Outlines wholly outside the image are skipped, and vertical overhang is clamped.
        /// </summary>
        private void DrawWindow(byte[] dataX, HxWindow window, int moveAz = 0)
        {
            var color = GrayScale ? Drawing.Color.GreenYellow : Drawing.Color.White;

            double scaleX = Math.Max(this.ActualWidth, this.MinWidth)/_imageWidth;
            double scaleY = Math.Max(this.ActualHeight, this.MinHeight)/Math.Abs(_imageHeigth);

            double left = window.Left + moveAz*2*Math.PI;
            double right = window.Right + moveAz*2*Math.PI;
            Point pp1 = GetPixelFromData(left, window.Top);
            Point pp2 = GetPixelFromData(right, window.Bottom);
            int targetX1 = (int) (pp1.X/scaleX);
            int targetY1 = (int) (pp1.Y/scaleY);
            int targetX2 = (int) (pp2.X/scaleX);
            int targetY2 = (int) (pp2.Y/scaleY);

            // Returns when the window lies entirely left, right, above or below the image.
            if (targetX2 < 0 || targetX1 > _imageWidth || targetY2 < 0 || targetY1 > Math.Abs(_imageHeigth))
            {
                return;
            }

            if (targetY1 < 0)
            {
                targetY1 = 0;
            }
            if (targetY2 > Math.Abs(_imageHeigth))
            {
                targetY2 = Math.Abs(_imageHeigth);
            }
            int h = Math.Abs(targetY1 - targetY2);

            // The number of full turns in the shown azimuth span. A DeltaAz of 2π gives 1, a whole
            // number, which means the image wraps around in azimuth.
            double x = ShownWindow.DeltaAz / (2 * Math.PI);

            // A window that crosses the left edge is drawn from 0. With width 640, targetX1 of -30
            // and targetX2 of 50, the part from 0 to 50 is drawn. When the span wraps, the
            // remaining 30 pixels are also drawn starting at 610.
            if (targetX1 < 0)
            {
                ImageUtils.DrawRectangleBorder(dataX, 0, targetY1, targetX2, h, BorderWidth, color);
                if (Math.Abs(x - Math.Round(x)) < 0.000001)
                {
                    ImageUtils.DrawRectangleBorder(dataX, _imageWidth + targetX1, targetY1, -targetX1, h, BorderWidth, color);
                }
            }
            else if (targetX2 > _imageWidth)
            {
                ImageUtils.DrawRectangleBorder(dataX, targetX1, targetY1, _imageWidth - targetX1, h, BorderWidth, color);
                if (Math.Abs(x - Math.Round(x)) < 0.000001)
                {
                    ImageUtils.DrawRectangleBorder(dataX, 0, targetY1, targetX2 - _imageWidth, h, BorderWidth, color);
                }
            }
            else
            {
                ImageUtils.DrawRectangleBorder(dataX, targetX1, targetY1, targetX2 - targetX1, h, BorderWidth, color);

            }
        }

        /// <summary>
        /// Chains the two conversions: azimuth/elevation to view fractions, then fractions to
        /// control pixels using PixelSize.
        /// </summary>
        private Point GetPixelFromData(double az, double el)
        {
            Point p = GetAzElPercentageFromData(az, el);
            return PixelSize(p);
        }

        private Point GetAzElPercentageFromData(double az, double el)
        {
            // x grows with azimuth from ShownWindow.Left, and y grows as elevation falls below
            // Top. With Left 0 and DeltaAz 2π, an azimuth of π gives x = 0.5. A DeltaAz or DeltaEl
            // of zero gives infinite values.
            double x = (az - ShownWindow.Left) / ShownWindow.DeltaAz;
            double y = (ShownWindow.Top - el) / ShownWindow.DeltaEl;
            return new Point(x, y);
        }

        /// <summary>
        /// The scaled point is computed before the zoom changes. Multiplying ScanZoomFactor applies
        /// the pending wheel zoom and, if the value changes, clears the selections and sets
        /// ZoomFactorInternal back to 1.0. ViewClick then receives the point.
        /// </summary>
        void MouseWheelInternal(Point p)
        {
            Point scaled = CalcScaledPoint(p);
            this.ScanZoomFactor *= ZoomFactorInternal;
            if (Commands.ViewClick is RoutedCommand)
            {
                (Commands.ViewClick as RoutedCommand).Execute(scaled, this);
            }
            else
            {
                Commands.ViewClick.Execute(scaled);
            }
        }

        /// <summary>
        /// Follows the same steps as MouseWheelInternal but executes the MouseWheel command.
        /// TimerTick calls it through the dispatcher.
        /// </summary>
        void MouseWheelCommandInternal(Point p)
        {
            Point scaled = CalcScaledPoint(p);
            this.ScanZoomFactor *= ZoomFactorInternal;
            if (Commands.MouseWheel is RoutedCommand)
            {
                (Commands.MouseWheel as RoutedCommand).Execute(scaled, this);
            }
            else
            {
                Commands.MouseWheel.Execute(scaled);
            }
        }

        /// <summary>
        /// Runs on a worker thread and polls every 20 ms for about 300 ms. It returns true when no
        /// press raised _ignoreDoubleClick in that time, meaning the click counts as single, and
        /// false when a second press arrived.
        /// </summary>
        bool WaitForDoubleClick()
        {
            _ignoreDoubleClick = false;
            _isDoubleClickWaiting = true;

            TimeSpan duration = TimeSpan.FromMilliseconds(300);
            DateTime start = DateTime.Now;
            bool timer = false;
            while (!_ignoreDoubleClick && !timer)
            {
                Thread.Sleep(TimeSpan.FromMilliseconds(20));

                TimeSpan diff = DateTime.Now - start;
                timer = diff > duration;
            }
            return !_ignoreDoubleClick;
        }

        private void DrawPickingCross(Point? _point3)
        {
            // The parameter hides the _point3 field. A null point leaves the cross as it is.
            if (!_point3.HasValue) return;

            Point adjustedPoint = new Point(_point3.Value.X, _point3.Value.Y);

            this.PickingCross.Visibility = Visibility.Visible;
            // Moves the cross so its centre lies on the point. Its size comes from ActualWidth and
            // ActualHeight after layout, or from the Source size before layout. A 20x20 cross at
            // (100, 60) is translated to (90, 50), measured from the top-left corner where the
            // XAML aligns it.
            if (Math.Abs(PickingCross.ActualWidth) > 1.0)
            {
                adjustedPoint.X -= PickingCross.ActualWidth / 2;
            }
            else if (PickingCross.Source != null)
            {
                adjustedPoint.X -= PickingCross.Source.Width / 2;
            }

            if (Math.Abs(PickingCross.ActualHeight) > 1.0)
            {
                adjustedPoint.Y -= PickingCross.ActualHeight / 2;
            }
            else if (PickingCross.Source != null)
            {
                adjustedPoint.Y -= PickingCross.Source.Height / 2;
            }

            TranslateTransform translateTransform = new TranslateTransform
            {
                X = adjustedPoint.X,
                Y = adjustedPoint.Y
            };

            TransformGroup transformGroup = new TransformGroup();
            transformGroup.Children.Add(translateTransform);

            PickingCross.RenderTransform = transformGroup;

        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Raises this object's <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        [NotifyPropertyChangedInvocator]
        // ReSharper disable once MemberCanBeProtected.Global
        // ReSharper disable once VirtualMemberNeverOverriden.Global
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null reference.
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
