/*
 * Shows a panoramic image, supplied as bytes in Data, as the texture of a sphere seen from inside,
 * and turns mouse input into view changes, a rectangle selection or a picked direction. Property
 * changes go through the OnPropertyChanged override: a non-null Center rebuilds the mesh and
 * resets ViewDirection, ViewDirection refreshes the degree values and the cached elevation sine
 * and cosine, ZoomFactor and size changes recompute the field of view, and Data, mode or selection
 * changes redraw. UpdateImage copies Data into a working buffer, draws the selected windows, the
 * inverted fence rectangle and the picking cross, and publishes the result as ImageSource through
 * INotifyPropertyChanged. The mouse handlers map screen points to directions relative to the view,
 * then to texture pixels or world directions by adding the view and center azimuths. The
 * isImageUpdating flag is shared by redraw and input handling, and isDown tracks a left drag in
 * progress.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Infrastructure.Annotations;
using Point = System.Windows.Point;

namespace Alrinor.Scanning.View.Infrastructure
{
    public partial class BubbleViewCtrl : INotifyPropertyChanged
    {
        /// <summary>
        /// Name passed to the SelectedWindows registration below, so callers can refer to the
        /// property without repeating the string.
        /// </summary>
        public const string SelectedWindowsPropertyName = "SelectedWindows";


        #region Private fields
        /// <summary>
        /// True while the left button is held over the control; set on mouse down or on entering
        /// with the button pressed, and cleared on mouse up or leave, so MouseMove only pans or
        /// fences during a drag.
        /// </summary>
        private bool isDown;

        /// <summary>
        /// Horizontal field of view.
        /// </summary>
        private double viewOpeningHorizontal;

        /// <summary>
        /// Vertical field of view.
        /// </summary>
        private double viewOpeningVertical;

        
        /// <summary>
        /// Re-entrancy guard for UpdateImage; the mouse down, move and up handlers also return
        /// early while it is set.
        /// </summary>
        private bool isImageUpdating;
        /// <summary>
        /// Texture pixel positions of the fence corners; pickEnd may lie left of zero or right of
        /// the texture width after correctOutOfBoundsX, so that a fence crossing the image seam
        /// stays one rectangle.
        /// </summary>
        private Point? pickStart;
        private Point? pickEnd;

        /// <summary>
        /// Cosine and sine of ViewDirection.El, cached when ViewDirection changes and used by
        /// fromPosition for every screen-to-direction conversion.
        /// </summary>
        private double cosAngle;
        private double sinAngle;
        /// <summary>
        /// Screen position of the last mouse down, or of re-entry while panning; used to tell
        /// whether a fence is dragged to the right or to the left.
        /// </summary>
        private Point startPoint;

        /// <summary>
        /// Direction relative to the view at the last reference point; panning moves it forward on
        /// each move event, while fencing and centering keep the mouse-down value.
        /// </summary>
        private Direction oldStartDirection;

        /// <summary>
        /// width of the image in piixel
        /// </summary>
        private int textureImageWidth;
        /// <summary>
        /// heigth of the image
        /// </summary>
        private int textureImageHeigth;
        /// <summary>
        /// Backing field of ImageSource; set to null when the control is hidden or Data is empty.
        /// </summary>
        private BitmapSource imageSource;
        /// <summary>
        /// Used by UpdateImage to turn the edited byte buffer into a BitmapSource.
        /// </summary>
        private readonly ImageSourceConverter imageConverter = new ImageSourceConverter();
        /// <summary>
        /// Working copy of Data that receives the overlays; reallocated to Data.Length whenever
        /// Data changes, so Data itself is never drawn on.
        /// </summary>
        private byte[] overlayData;
        /// <summary>
        /// Elevation and azimuth of ViewDirection in degrees, exposed through the Elevation and
        /// Azimuth properties.
        /// </summary>
        private double elevation;
        private double azimuth;
        /// <summary>
        /// Backing field of SphericalMeshGeometry, rebuilt whenever a non-null Center is set.
        /// </summary>
        private MeshGeometry3D sphericalMeshGeometry;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the control and sets up the field of view from the default opening of 90
        /// degrees.
        /// </summary>
        public BubbleViewCtrl()
        {
            InitializeComponent();

            // At construction ActualWidth and ActualHeight are still zero, so this uses the
            // fallback aspect ratio of 0.75 until a size change recomputes it.
            setCameraFieldOfView(DEFAULT_VIEW_OPENING);
        }

        #endregion

        #region Dependency properties

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public byte[] Data
        {
            // Only the setter is public; the control reads Data internally to size its buffer and
            // redraw.
            private get { return (byte[])GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }
        /// <summary>
        /// Changing Data reallocates overlayData, reads the texture size, clears any selection and
        /// redraws, all in OnPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(byte[]), typeof(BubbleViewCtrl), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the center.
        /// </summary>
        /// <value>The center.</value>
        public Direction Center
        {
            get { return (Direction)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }
        public static readonly DependencyProperty CenterProperty =
            DependencyProperty.Register("Center", typeof(Direction), typeof(BubbleViewCtrl), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the zoom factor.
        /// </summary>
        /// <value>The zoom factor.</value>
        public double ZoomFactor
        {
            get { return (double)GetValue(ZoomFactorProperty); }
            set { SetValue(ZoomFactorProperty, value); }
        }
        /// <summary>
        /// Defaults to 1.0 (a 90 degree field of view) and binds two-way, so zooming with the wheel
        /// flows back to the bound source.
        /// </summary>
        public static readonly DependencyProperty ZoomFactorProperty =
            DependencyProperty.Register("ZoomFactor", typeof(double), typeof(BubbleViewCtrl), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Gets or sets a value indicating whether this instance is panning.
        /// </summary>
        /// <value><c>true</c> if this instance is panning; otherwise, <c>false</c>.</value>
        public bool IsPanning
        {
            get { return (bool)GetValue(IsPanningProperty); }
            set { SetValue(IsPanningProperty, value); }
        }
        public static readonly DependencyProperty IsPanningProperty =
            DependencyProperty.Register("IsPanning", typeof(bool), typeof(BubbleViewCtrl), new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether this instance is moving center.
        /// </summary>
        /// <value><c>true</c> if this instance is moving center; otherwise, <c>false</c>.</value>
        public bool IsMovingCenter
        {
            get { return (bool)GetValue(IsMovingCenterProperty); }
            set { SetValue(IsMovingCenterProperty, value); }
        }
        public static readonly DependencyProperty IsMovingCenterProperty =
            DependencyProperty.Register("IsMovingCenter", typeof(bool), typeof(BubbleViewCtrl), new PropertyMetadata(false));

        /// <summary>
        /// Gets a value indicating whether this instance is fencing.
        /// </summary>
        /// <value><c>true</c> if this instance is fencing; otherwise, <c>false</c>.</value>
        public bool IsFencing
        {
            get { return (bool)GetValue(IsFencingProperty); }
            set { SetValue(IsFencingProperty, value); }
        }
        public static readonly DependencyProperty IsFencingProperty =
            DependencyProperty.Register("IsFencing", typeof(bool), typeof(BubbleViewCtrl), new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether this instance is picking.
        /// </summary>
        /// <value><c>true</c> if this instance is picking; otherwise, <c>false</c>.</value>
        public bool IsPicking
        {
            get { return (bool)GetValue(IsPickingProperty); }
            set { SetValue(IsPickingProperty, value); }
        }
        public static readonly DependencyProperty IsPickingProperty =
            DependencyProperty.Register("IsPicking", typeof(bool), typeof(BubbleViewCtrl), new UIPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether [gray scale].
        /// </summary>
        /// <value><c>true</c> if [gray scale]; otherwise, <c>false</c>.</value>
        public bool GrayScale
        {
            get { return (bool)GetValue(GrayScaleProperty); }
            set { SetValue(GrayScaleProperty, value); }
        }
        public static readonly DependencyProperty GrayScaleProperty =
            DependencyProperty.Register("GrayScale", typeof(bool), typeof(BubbleViewCtrl), new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether this instance show cross.
        /// </summary>
        /// <value><c>true</c> if this instance show cross; otherwise, <c>false</c>.</value>
        public bool ShowCross
        {
            get { return (bool)GetValue(ShowCrossProperty); }
            set { SetValue(ShowCrossProperty, value); }
        }
        public static readonly DependencyProperty ShowCrossProperty =
            DependencyProperty.Register("ShowCross", typeof(bool), typeof(BubbleViewCtrl), new UIPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether this instance show square.
        /// </summary>
        /// <value><c>true</c> if this instance show square; otherwise, <c>false</c>.</value>
        public bool ShowSquare
        {
            get { return (bool)GetValue(ShowSquareProperty); }
            set { SetValue(ShowSquareProperty, value); }
        }
        public static readonly DependencyProperty ShowSquareProperty =
            DependencyProperty.Register("ShowSquare", typeof(bool), typeof(BubbleViewCtrl), new UIPropertyMetadata(false));

        /// <summary>
        /// Gets or sets the selected consumer.
        /// </summary>
        /// <value>The selected consumer.</value>
        public HxWindow SelectedWindow
        {
            get { return (HxWindow)GetValue(SelectedWindowProperty); }
            set { SetValue(SelectedWindowProperty, value); }
        }
        /// <summary>
        /// Two-way so that the rectangle built while fencing reaches the bound source; it is reset
        /// to null whenever Data, a mode flag or visibility changes.
        /// </summary>
        public static readonly DependencyProperty SelectedWindowProperty =
            DependencyProperty.Register("SelectedWindow", typeof(HxWindow), typeof(BubbleViewCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Gets or sets the picked direction.
        /// </summary>
        /// <value>The picked direction.</value>
        public Direction PickedDirection
        {
            get { return (Direction)GetValue(PickedDirectionProperty); }
            set { SetValue(PickedDirectionProperty, value); }
        }
        public static readonly DependencyProperty PickedDirectionProperty =
            DependencyProperty.Register("PickedDirection", typeof(Direction), typeof(BubbleViewCtrl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Gets or sets the view direction.
        /// </summary>
        /// <value>The view direction.</value>
        public Direction ViewDirection
        {
            get { return (Direction)GetValue(ViewDirectionProperty); }
            set { SetValue(ViewDirectionProperty, value); }
        }
        public static readonly DependencyProperty ViewDirectionProperty =
            DependencyProperty.Register("ViewDirection", typeof(Direction), typeof(BubbleViewCtrl), new PropertyMetadata(null));

        /// <summary>
        /// Gets the selected consumers. Must be an ObservableCollection.
        /// </summary>
        /// <value>The selected consumers.</value>
        public ObservableCollection<HxWindow> SelectedWindows
        {
            get { return (ObservableCollection<HxWindow>)GetValue(SelectedWindowsProperty); }
            set { SetValue(SelectedWindowsProperty, value); }
        }
        /// <summary>
        /// Only replacing the collection instance raises a property change here and triggers a
        /// redraw; adding or removing items in the existing collection does not reach
        /// OnPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty SelectedWindowsProperty =
            DependencyProperty.Register(SelectedWindowsPropertyName, typeof(ObservableCollection<HxWindow>), typeof(BubbleViewCtrl), new UIPropertyMetadata(new ObservableCollection<HxWindow>()));


        /// <summary>
        /// Gets the image source.
        /// </summary>
        /// <value>The image source.</value>
        public BitmapSource ImageSource
        {
            get { return imageSource; }
            private set
            {
                // Skips notification when Equals reports the same source, so rebinding only
                // happens on a real change.
                if (Equals(imageSource, value))
                {
                    return;
                }
                imageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }

        /// <summary>
        /// Elevation variable.
        /// private set elevation because it is used only in the View. 
        /// (Changes depends just on the value of the dependency property 'ViewDirection')
        /// </summary>
        public double Elevation
        {
            get { return elevation; }
            private set
            {
                if (value.Equals(elevation))
                {
                    return;
                }
                elevation = value;
                OnPropertyChanged("Elevation");
            }
        }

        /// <summary>
        /// Azimuth variable.
        /// private set azimuth because it is used only in the View. 
        /// (Changes depends just on the value of the dependency property 'ViewDirection')
        /// </summary>
        public double Azimuth
        {
            get { return azimuth; }
            private set
            {
                if (value.Equals(azimuth))
                {
                    return;
                }
                azimuth = value;
                OnPropertyChanged("Azimuth");
            }
        }

        /// <summary>
        /// Sets the spherical mesh geometry.
        /// </summary>
        /// <value>The spherical mesh geometry.</value>
        public MeshGeometry3D SphericalMeshGeometry
        {
            get { return sphericalMeshGeometry; }
            private set
            {
                if (Equals(value, sphericalMeshGeometry)) return;
                sphericalMeshGeometry = value;
                OnPropertyChanged("SphericalMeshGeometry");
            }
        }

        #endregion

        #region EvtHandler

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Center and ViewDirection share this override, so setting ViewDirection inside the
            // Center branch re-enters the method and runs the ViewDirection branch before
            // returning here.
            if (e.Property == CenterProperty)
            {
                if (Center != null)
                {
                    // The mesh spans a full turn of azimuth around Center.Az, so the seam of the
                    // texture lies opposite the center.
                    SphericalMeshGeometry = makeSphericalMeshGeometry(Center.Az);

                    // set view direction opposite to center direction
                    ViewDirection = new Direction(-Center.Az, Center.El);
                }
            }
            else if (e.Property == ViewDirectionProperty)
            {
                if (ViewDirection != null)
                {
                    // elevationToDEGREE is a plain radians-to-degrees conversion, so it serves the
                    // azimuth as well.
                    Elevation = elevationToDEGREE(ViewDirection.El);
                    Azimuth = elevationToDEGREE(ViewDirection.Az);

                    // Cached for fromPosition so each mouse conversion does not recompute them.
                    cosAngle = Math.Cos(ViewDirection.El);
                    sinAngle = Math.Sin(ViewDirection.El);
                }
            }
            else if (e.Property == DataProperty)
            {
                if (Data != null)
                {
                    // Sized to Data so that the Array.Copy in UpdateImage fits; this branch runs
                    // before the redraw in the second chain below.
                    overlayData = new byte[Data.Length];
                    textureImageWidth = ImageUtils.GetImageWidth(Data);
                    textureImageHeigth = ImageUtils.GetImageHeigth(Data);
                }
                else
                {
                    // With no data the texture size is zero and UpdateImage sets ImageSource to
                    // null.
                    overlayData = new byte[0];
                    textureImageWidth = 0;
                    textureImageHeigth = 0;
                }
            }

            // A separate chain from the one above, so a Data change is handled twice: first the
            // buffer and size, then the reset and redraw.
            if (e.Property == DataProperty
                || e.Property == IsFencingProperty
                || e.Property == IsPanningProperty
                || e.Property == IsPickingProperty)
            {
                // Changing the data or the mode drops the current selection and pick, since they
                // no longer belong to the shown image or action.
                SelectedWindow = null;
                pickStart = null;
                pickEnd = null;
                PickedDirection = null;
                UpdateImage();
            }
            else if (e.Property == GrayScaleProperty)
            {
                UpdateImage();
            }
            else if (e.Property == ZoomFactorProperty)
            {
                // Field of view shrinks with the square root of the zoom: 1 gives 90 degrees, 4
                // gives 45, 16 gives 22.5 and 0.5 gives about 127.3.
                double val = 90 / Math.Sqrt(ZoomFactor);
                Camera.FieldOfView = val;
                // Keeps viewOpeningHorizontal and viewOpeningVertical in step with the camera so
                // screenToDirection matches what is shown.
                setCameraFieldOfView(val);
            }
            else if (e.Property == ActualHeightProperty
                || e.Property == ActualWidthProperty)
            {
                // A resize changes the aspect ratio, so the vertical opening is recomputed for the
                // unchanged field of view.
                setCameraFieldOfView(Camera.FieldOfView);
            }
            else if (e.Property == VisibilityProperty)
            {
                // When hidden, the selection and the image are dropped and DebugHelper.GcAll is
                // called; becoming visible again rebuilds the image from Data.
                if ((Visibility)e.NewValue != Visibility.Visible)
                {
                    SelectedWindow = null;
                    pickStart = null;
                    pickEnd = null;
                    PickedDirection = null;
                    ImageSource = null;
                    DebugHelper.GcAll(100);
                }
                else
                {
                    UpdateImage();
                }
            }
            else if (e.Property == SelectedWindowsProperty)
            {
                // The windows are drawn into the image, so a new collection requires a redraw.
                UpdateImage();
            }

            // Passing the change on keeps the base class handling, such as the layout reactions of
            // FrameworkElement, for every property.
            base.OnPropertyChanged(e);
        }
        private void Container_MouseDown(object sender, MouseButtonEventArgs e)
        {

            // Input is ignored while a redraw is running, because the redraw reads the same pick
            // state.
            if (isImageUpdating) return;

            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            // All later conversions need ViewDirection; if neither it nor Center is set, the click
            // is ignored.
            if (!ensureViewDirectionExists())
            {
                return;
            }


            // A double click is handled on its own and does not start a drag.
            if (e.ChangedButton == MouseButton.Left && e.ClickCount == 2)
            {
                OnDoubleClick();
                return;
            }


            // Marks the drag start for MouseMove; in a mode other than the four below it has no
            // effect.
            isDown = true;

            // Remembers where the drag started, both on screen and as a direction relative to the
            // view.
            if (IsPanning || IsMovingCenter || IsPicking || IsFencing)
            {
                startPoint = Mouse.GetPosition(Viewport);
                oldStartDirection = screenToDirection(startPoint);
            }

            if (IsFencing)
            {
                // The fence starts at the texture pixel under the cursor; pickEnd is filled in by
                // MouseMove.
                pickStart = imageDirectionToLastImage(oldStartDirection);
            }

            if (IsPicking)
            {
                // Picking stores the world direction and redraws with the click point so the cross
                // is placed under the cursor.
                PickedDirection = imageDirectionToGlobalDirection(oldStartDirection);
                UpdateImage(startPoint);
            }

        }

        /// <summary>
        /// Ensures the view direction exists.
        /// </summary>
        /// <returns></returns>
        private bool ensureViewDirectionExists()
        {
            // Returns true when ViewDirection is set or can be derived from Center; false means
            // there is nothing to map mouse positions against yet.
            if (ViewDirection != null)
            {
                return true;
            }

            if (Center == null)
            {
                return false;
            }

            // Same default as the Center branch in OnPropertyChanged: looking along the negative
            // Center azimuth at Center elevation.
            ViewDirection = new Direction(-Center.Az, Center.El);
            return true;
        }

        private void Container_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without a held left button do nothing.
            if (!isDown)
            {
                return;
            }

            if (isImageUpdating) return;

            if (!ensureViewDirectionExists())
            {
                return;
            }

            if (IsPanning)
            {
                viewPanning();
                return;
            }

            if (IsFencing)
            {
                selectionFencing(e);
                return;
            }
        }

        private void Container_MouseUp(object sender, MouseButtonEventArgs e)
        {

            // Cleared before the updating check so a drag always ends, even when a redraw is
            // running.
            isDown = false;

            if (isImageUpdating) return;

            if (!ensureViewDirectionExists())
            {
                return;
            }

            if (IsMovingCenter)
            {
                // Centering happens on release, using the direction recorded at mouse down.
                updateViewDirection();
            }
        }

        private void Container_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving ends the drag; MouseEnter resumes it only if the left button is still
            // pressed.
            isDown = false;
        }

        private void Container_MouseEnter(object sender, MouseEventArgs e)
        {
            // Re-entering with the button held resumes the drag.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            isDown = true;

            if (!ensureViewDirectionExists())
            {
                return;
            }

            // Resets the panning reference to the re-entry point so the view does not jump by the
            // distance travelled outside the control.
            if (IsPanning)
            {
                startPoint = Mouse.GetPosition(Viewport);
                oldStartDirection = screenToDirection(startPoint);
            }
        }

        private void Container_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Each wheel notch doubles or halves the zoom, so only 0.5, 1, 2, 4, 8 and 16 are
            // reached from the default of 1.
            double delfac = e.Delta > 0 ? 2.0 : 1 / 2.0;
            double new_value = ZoomFactor * delfac;
            // A step that would leave the range 0.5 to 16 is dropped; for example, scrolling up at
            // 16 would give 32 and changes nothing.
            if (new_value > 16 || new_value < 0.5)
            {
                return;
            }
            ZoomFactor = new_value;

        }

        private void OnDoubleClick()
        {
            // The clicked point is converted twice: relative to the view for centering, and into
            // world coordinates for the command.
            Point mousePosition = Mouse.GetPosition(Viewport);
            Direction mouseDirection = screenToDirection(mousePosition);
            Direction mouseDirectionWithViewAzimuth = imageDirectionToGlobalDirection(mouseDirection);

            // If the DoubleClick command accepts the world direction it runs; otherwise the view
            // turns so the clicked point comes to the center.
            if (CanExecuteDoubleClickCommand(mouseDirectionWithViewAzimuth))
            {
                ExecuteDoubleClickCommand(mouseDirectionWithViewAzimuth);
            }
            else
            {
                // The relative direction is an offset from the current view, so adding it centers
                // the clicked point.
                updateViewDirectionWithDirection(mouseDirection.Az, mouseDirection.El);
            }
        }

        private void ExecuteDoubleClickCommand(Direction direction)
        {
            // A RoutedCommand needs this control as its target to route through the element tree;
            // any other ICommand is called directly.
            if (Commands.DoubleClick is RoutedCommand)
            {
                ((RoutedCommand)Commands.DoubleClick).Execute(direction, this);
            }
            else
            {
                Commands.DoubleClick.Execute(direction);
            }
        }

        private bool CanExecuteDoubleClickCommand(Direction direction)
        {
            // Uses the same target choice as ExecuteDoubleClickCommand so both checks see the same
            // command handling.
            if (Commands.DoubleClick is RoutedCommand)
            {
                return ((RoutedCommand)Commands.DoubleClick).CanExecute(direction, this);
            }
            return Commands.DoubleClick.CanExecute(direction);
        }
        #endregion

        #region Help function

        private void selectionFencing(MouseEventArgs e)
        {
            // Maps the cursor to a texture pixel and, during a drag with a fence started, updates
            // the fence end, redraws and builds the selected window.
            Point mousePosition = Mouse.GetPosition(Viewport);
            Direction mouseDirection = screenToDirection(mousePosition);

            Point tmp = imageDirectionToLastImage(mouseDirection);
            // Nothing happens until MouseDown has set pickStart and while the left button is up.
            if (pickStart != null && e.LeftButton == MouseButtonState.Pressed)
            {
                if (pickEnd != tmp)
                {
                    // Corrects for the seam so that a fence dragged across it keeps a continuous x
                    // range.
                    pickEnd = correctOutOfBoundsX(mousePosition, tmp);
                    UpdateImage();

                    Direction dir1 = imageDirectionToGlobalDirection(oldStartDirection);
                    Direction dir2 = imageDirectionToGlobalDirection(mouseDirection);
                    // The corner further left on screen is passed first: dragging right makes the
                    // start the left edge, dragging left makes the current point the left edge.
                    SelectedWindow = mousePosition.X > startPoint.X ? HxWindow.FromLTRB(dir1.Az, dir1.El, dir2.Az, dir2.El) : HxWindow.FromLTRB(dir2.Az, dir2.El, dir1.Az, dir1.El);
                }
            }
        }

        /// <summary>
        /// Returns mapPoint, shifted by one texture width when the drag crossed the seam. With a
        /// width of 2000 and a start at x 1900, dragging right to a point that maps to 50 gives
        /// 2050; with a start at 100, dragging left to a point that maps to 1950 gives -50.
        /// </summary>
        private Point correctOutOfBoundsX(Point currentMousePosition, Point mapPoint)
        {
            if (pickStart == null)
            {
                return mapPoint;
            }
            if (currentMousePosition.X > startPoint.X)
            {
                if (mapPoint.X < pickStart.Value.X)
                {
                    return new Point(mapPoint.X + textureImageWidth, mapPoint.Y);
                }
            }
            if (currentMousePosition.X < startPoint.X)
            {
                if (mapPoint.X > pickStart.Value.X)
                {
                    return new Point(mapPoint.X - textureImageWidth, mapPoint.Y);
                }
            }
            return mapPoint;
        }


        /// <summary>
        /// Turns the view by the angle the cursor moved since the last move event, then makes the
        /// current direction the new reference so each event applies only its own step.
        /// </summary>
        private void viewPanning()
        {
            Point currentPoint = Mouse.GetPosition(Viewport);
            Direction currentDirection = screenToDirection(currentPoint);
            // Both directions are relative to the view, so their difference is the rotation to
            // apply.
            updateViewDirectionWithDirection(oldStartDirection.Az - currentDirection.Az, oldStartDirection.El - currentDirection.El);
            oldStartDirection = currentDirection;
        }

        private void updateViewDirection()
        {
            // Adds the mouse-down offset to the view so the point clicked at mouse down becomes
            // the view center.
            updateViewDirectionWithDirection(oldStartDirection.Az, oldStartDirection.El);
        }

        private void UpdateImage(Point? toBePressedPoint=null)
        {

            // Setting properties inside the redraw re-enters OnPropertyChanged, which could call
            // UpdateImage again; the flag stops that recursion.
            if (isImageUpdating)
            {
                return;
            }

            try
            {
                isImageUpdating = true;

                // Null or empty data shows no image.
                if(Data == null || Data.Length ==0)
                {
                    ImageSource = null;
                }
                else
                {
                    // Each redraw starts from a fresh copy of Data so overlays from earlier
                    // redraws do not pile up.
                    Array.Copy(Data, overlayData, Data.Length);

                    // Convert to pseudocolors if needed
                    if (GrayScale)
                    {
                        // The grey lookup is applied to the copy only, so turning GrayScale off
                        // restores the original colours on the next redraw.
                        ImageUtils.PseudoColorsToScaleLookup(overlayData, IntensityColorMap.Grey);
                    }

                    // Window borders use green-yellow on the grey image and white on the colour
                    // image.
                    System.Drawing.Color color = GrayScale ? System.Drawing.Color.GreenYellow : System.Drawing.Color.White;

                    // Draw windows
                    foreach (HxWindow selectedWindow in SelectedWindows)
                    {
                        // Window corners are world directions and are mapped to texture pixels
                        // through DirectionToImage.
                        Point toppoint = DirectionToImage(new Direction(selectedWindow.Left, selectedWindow.Top));
                        Point bottompoint = DirectionToImage(new Direction(selectedWindow.Right, selectedWindow.Bottom));
                        int x = (int)toppoint.X;
                        int y = (int)toppoint.Y;
                        int x2 = (int)bottompoint.X;
                        int h = (int)Math.Abs(toppoint.Y - bottompoint.Y);
                        // A left edge right of the right edge means the window crosses the seam,
                        // so it is drawn as one part up to the right border and one from zero,
                        // each with a border width of 2.
                        if (x > x2) //Window is divided in two - so we need to draw two rectangles
                        {
                            ImageUtils.DrawRectangleBorder(overlayData, x, y, textureImageWidth - x, h, 2,
                                                           color);
                            ImageUtils.DrawRectangleBorder(overlayData, 0, y, x2, h, 2, color);
                        }
                        else
                        {
                            ImageUtils.DrawRectangleBorder(overlayData, x, y, x2 - x, h, 2, color);
                        }
                    }

                    // Invert "fence" rectangle
                    if (pickStart != null && pickEnd != null)
                    {
                        // x is sorted so the rectangle is valid whichever way the fence was
                        // dragged; after correctOutOfBoundsX, x1 may be negative or x2 beyond the
                        // width.
                        int x1 = (int) Math.Min(pickStart.Value.X, pickEnd.Value.X);
                        int x2 = (int) Math.Max(pickStart.Value.X, pickEnd.Value.X);
                        int y = (int) Math.Min(pickStart.Value.Y, pickEnd.Value.Y);
                        int h = (int) Math.Abs(pickStart.Value.Y - pickEnd.Value.Y);

                        // the rectangle is crossing 0 - draw it in two parts
                        if (x1 < 0)
                        {
                            // With a width of 2000 and x1 = -50, x2 = 100, this inverts 50 pixels
                            // from 1950 and then 100 pixels from zero.
                            ImageUtils.InvertRectangle(overlayData, x1 + textureImageWidth, y, -x1, h);
                            ImageUtils.InvertRectangle(overlayData, 0, y, x2, h);
                        }
                        else if (x2 > textureImageWidth)
                        {
                            // With a width of 2000 and x1 = 1900, x2 = 2050, this inverts 100
                            // pixels from 1900 and then 50 pixels from zero.
                            ImageUtils.InvertRectangle(overlayData, x1, y, textureImageWidth - x1, h);
                            ImageUtils.InvertRectangle(overlayData, 0, y, x2 - textureImageWidth, h);
                        }
                        else
                        {
                            ImageUtils.InvertRectangle(overlayData, x1, y, x2 - x1, h);
                        }
                    }

                    // Draw picking cross
                    if (PickedDirection != null)
                    {
                        // With no click point the cross keeps its earlier position and visibility.
                        updatePickingCross(toBePressedPoint);
                    }
                    else
                    {
                        // No picked direction hides the cross, for example after a mode change
                        // resets PickedDirection.
                        PickingCross.Visibility = Visibility.Hidden;
                    }

                    // Publishing a new ImageSource raises PropertyChanged so bindings pick up the
                    // redrawn image.
                    ImageSource = (BitmapSource) imageConverter.ConvertFrom(overlayData); 
                }
            }
            finally
            {
                // Runs in finally so the flag is cleared even when drawing throws; otherwise all
                // later redraws and mouse input would be ignored.
                DebugHelper.GcAll(100);
                DebugHelper.PrintMemInfo(true);
                isImageUpdating = false;
            }
        }
        
        /// <summary>
        /// Places the cross image centered on the click point by a render transform; does nothing
        /// without a point.
        /// </summary>
        private void updatePickingCross(Point? toBePressedPoint)
        {
            // no point, no drawing
            if (toBePressedPoint == null)
            {
                return;
            }

            Point position = new Point(toBePressedPoint.Value.X, toBePressedPoint.Value.Y);
            // Made visible before measuring, so on the first pick its ActualWidth may still be
            // zero.
            PickingCross.Visibility = Visibility.Visible;

            // centering picking cross
            if (Math.Abs(PickingCross.ActualWidth) > 0.1)
            {
                // Uses the rendered size when the cross has been laid out, otherwise the size of
                // its source image, to center it on the point.
                position.X -= PickingCross.ActualWidth / 2;
            }
            else if (PickingCross.Source != null)
            {
                position.X -= PickingCross.Source.Width / 2;
            }

            if (Math.Abs(PickingCross.ActualHeight) > 0.1)
            {
                position.Y -= PickingCross.ActualHeight / 2;
            }
            else if (PickingCross.Source != null)
            {
                position.Y -= PickingCross.Source.Height / 2;
            }

            // A translation only, so the cross moves without scaling or rotating.
            TranslateTransform transform = new TranslateTransform
                {
                    X = position.X,
		            Y = position.Y
                };

            TransformGroup group = new TransformGroup();
            group.Children.Add(transform);
            PickingCross.RenderTransform = group;
        }
        
        /// <summary>
        /// Builds a sphere of radius 10 covering azimuth clipAngle minus pi to plus pi and
        /// elevation from -pi/2 to pi/2, with faces meant to be seen from inside.
        /// </summary>
        private static MeshGeometry3D makeSphericalMeshGeometry(double clipAngle)
        {
            SphericalPatchMesh sphericalMesh = new SphericalPatchMesh
                                               {
                                                   Radius = 10,
                                                   StartHorizontalAngle = clipAngle - Math.PI, 
                                                   EndHorizontalAngle = clipAngle + Math.PI,
                                                   StartVerticalAngle = -Math.PI / 2,
						                           EndVerticalAngle = Math.PI / 2, 
                                                   ViewerLocation = ViewerLocation.Inside
                                               };
            return sphericalMesh.Create();
        }

        /// <summary>
        /// Shifts a direction relative to the center of the image by the current view direction.
        /// </summary>
        /// <param name="image"></param>
        /// <returns>the direction shifted by the view direction</returns>
        private Direction directionRelativeToImageCenterCoordSysToDirectionWithViewAzimuth(Direction image)
        {
            // ViewDirection starts at minus Center.Az, so this sum is zero in the default view and
            // the screen center maps to the image center.
            Angle a = Angle.FromRadian(ViewDirection.Az + Center.Az);
            double amar = a.SignedCircle.Radian;
            Angle b = Angle.FromRadian(ViewDirection.El);
            double bmar = b.SignedCircle.Radian;

            // Elevation is taken from ViewDirection directly, since fromPosition subtracts it from
            // its result.
            return new Direction(image.Az + amar, image.El + bmar);
        }

        /// <summary>
        /// Adds the azimuth of the center to a direction.
        /// </summary>
        /// <param name="image"></param>
        /// <returns>a direction relative to the world coordinate system</returns>
        private Direction directionRelativeToImageCenterCoordSysToDirectionWithCenterAzimuth(Direction image)
        {
            // Turns a direction relative to the image center into a world direction by adding back
            // the center azimuth.
            return new Direction(image.Az + Center.Az, image.El);
        }

        /// <summary>
        /// Converts a direction relative to the center of the image into the global coordinate system.
        /// </summary>
        private Direction imageDirectionToGlobalDirection(Direction image)
        {
            // First adds the view offset, then the center azimuth, giving the world direction
            // under a screen point.
            Direction withViewAzimuth = directionRelativeToImageCenterCoordSysToDirectionWithViewAzimuth(image);
            return directionRelativeToImageCenterCoordSysToDirectionWithCenterAzimuth(withViewAzimuth);
        }

        /// <summary>
        /// Converts a direction relative to the center of the image into a position in the image (x,y)
        /// </summary>
        private Point imageDirectionToLastImage(Direction image)
        {
            // Adds only the view offset, because texture pixels are measured from the image center
            // rather than from world north.
            Direction withViewAzimuth = directionRelativeToImageCenterCoordSysToDirectionWithViewAzimuth(image);
            return directionToLastImage(withViewAzimuth);
        }

        private Direction directionToCenterCoordSys(Direction direction)
        {
            // The inverse of the center shift above: subtracts the center azimuth so that Center
            // maps to the image center.
            return new Direction(direction.Az - Center.Az, direction.El);
        }

        /// <summary>
        /// Converts a direction into a position in the image (x,y)
        /// </summary>
        /// <param name="direction">direction in global coordinate system</param>
        /// <returns>position in the image</returns>
        private Point DirectionToImage(Direction direction)
        {
            // Used for world directions such as window corners; the view direction plays no part
            // since the texture does not move with the view.
            Direction tmp = directionToCenterCoordSys(direction);
            return directionToLastImage(tmp);
        }

        /// <summary>
        /// Map position.
        /// </summary>
        /// <param name="direction">The map direction.</param>
        /// <returns>Map position.</returns>
        private Point directionToLastImage(Direction direction)
        {
            // Azimuth -pi maps to x 0, 0 to the middle and pi to the full width; elevation pi/2
            // maps to y 0 and -pi/2 to the full height. With a 2000 by 1000 texture, azimuth pi/2
            // and elevation 0 give (1500, 500).
            double x = textureImageWidth * .5 * (direction.Az / (Math.PI) + 1);
            double y = textureImageHeigth * (.5 - direction.El / (Math.PI));
            return new Point(x, y);
        }

        /// <summary>
        /// Computes direction on a sphere intersected by a ray
        /// started in screen position perpendicular to it.
        /// </summary>
        private Direction screenToDirection(Point v)
        {
            // Normalizes the point to -0.5..0.5 with y pointing up, then scales it so the screen
            // edges lie at the tangent of half the field of view.
            Point p = new Point(v.X / ActualWidth - 0.5, 0.5 - v.Y / ActualHeight);
            double x = 2.0 * p.X * viewOpeningHorizontal;
            double y = 2.0 * p.Y * viewOpeningVertical;
            Direction d = fromPosition(x, y);
            return d;
        }

        //Computing the direction
        private Direction fromPosition(double x, double z)
        {
            // Treats (x, 1, z) as the ray through the screen point at unit distance; res is one
            // over its length.
            double zim = x * x + z * z;
            double og = Math.Sqrt(zim);
            double res = 1.0 / Math.Sqrt(1.0 + zim);
            double zzw = og * res;
            // Rotates the ray by the view elevation and takes its azimuth; the common factor
            // og*res cancels in Atan2, and at the screen center both arguments are zero and Atan2
            // returns zero.
            double azimuth = Math.Atan2(x * zzw, og * res * cosAngle - z * sinAngle * zzw);
            double elevation = Math.Asin(z * res * cosAngle + res * sinAngle);
            // Returns the elevation relative to the view, so the screen center, where x = z = 0
            // and asin gives ViewDirection.El, maps to (0, 0).
            Direction direction = new Direction(azimuth, elevation - ViewDirection.El);
            return direction;
        }

        /// <summary>
        /// Moves(without recalculating the image) the center of the view into the specified direction.
        /// </summary>
        /// <param name="azimuth">Azimuth offset in radians.</param>
        /// <param name="elevation">Elevation offset in radians.</param>
        private void updateViewDirectionWithDirection(double azimuth, double elevation)
        {
            // Wraps azimuth into (-pi, pi] with one correction: 3.0 plus 0.5 gives 3.5, which
            // becomes about -2.78.
            double az = ViewDirection.Az + azimuth;
            if (az > Math.PI)
            {
                az -= 2 * Math.PI;
            }
            if (az <= -Math.PI)
            {
                az += 2 * Math.PI;
            }

            double el = ViewDirection.El + elevation;
            // Elevation is clamped rather than wrapped, so the view cannot tilt past straight up
            // or down.
            if (el > Math.PI / 2)
            {
                el = Math.PI / 2;
            }
            if (el < -Math.PI / 2)
            {
                el = -Math.PI / 2;
            }
            
            // Setting ViewDirection runs its OnPropertyChanged branch, which refreshes the degree
            // values and the cached sine and cosine; the image is not redrawn.
            ViewDirection = new Direction(az, el);
        }

        /// <summary>
        /// Sets the variables viewOpeningVertical and viewOpeningHorizontal
        /// </summary>
        /// <param name="newFov"></param>
        private void setCameraFieldOfView(double newFov)
        {
            // The fallback of 0.75 is used until the control has a measured size.
            double aspectRatio = 0.75;
            if (Viewport != null)
            {
                if (ActualHeight > 0 && ActualWidth > 0)
                {
                    aspectRatio = ActualHeight / ActualWidth;
                }
            }
            // With the default 90 degrees, the horizontal opening is tan 45 degrees = 1, and with
            // the fallback aspect ratio the vertical one is 0.75.
            viewOpeningHorizontal = Math.Tan(degreesToRad(newFov) / 2);
            viewOpeningVertical = aspectRatio * viewOpeningHorizontal;
        }

        private static double elevationToDEGREE(double elevation)
        {
            // Converts radians to degrees; despite the name it is used for both angles.
            return elevation * (180.0 / Math.PI);
        }

        private static double degreesToRad(double x)
        {
            return x * (Math.PI / 180.0);
        }

        /// <summary>
        /// Initial field of view in degrees, the same value a ZoomFactor of 1 produces.
        /// </summary>
        private const double DEFAULT_VIEW_OPENING = 90;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null reference.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion


    }

}
