/*
 * Hosts a station plot whose drawing is delegated to a pluggable plotter. Once a plotter is
 * assigned, it is given the inner plot canvas. Any change to stations, display flags, zoom or
 * control size then clears that canvas and asks the plotter to redraw with the current frame size
 * and options. Left-button drags made while IsPanning is set update Pan from the offset since the
 * press, and zoom changes rescale Pan so it stays proportional. Each press stores a position
 * normalized to the control's size, which a later double click passes to the double-click command,
 * and IsPicking decides whether mouse events are marked handled.
 */
namespace Alrinor.Scanning.View.Infrastructure
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Collections.Generic;

    public partial class StationsPlot2D
    {
        public static readonly DependencyProperty PlotterProperty = DependencyProperty.Register("Plotter", typeof(ICanvasStationPlotter), typeof(StationsPlot2D), new UIPropertyMetadata(null));
        
        public static readonly DependencyProperty StationsProperty = DependencyProperty.Register("Stations", typeof(IEnumerable<StationItem>), typeof(StationsPlot2D), new UIPropertyMetadata(null));
        
        public static readonly DependencyProperty ShowSideshotsProperty = DependencyProperty.Register("ShowSideshots", typeof(bool), typeof(StationsPlot2D), new UIPropertyMetadata(false));
        
        public static readonly DependencyProperty ShowStationLabelsProperty = DependencyProperty.Register("ShowStationLabels", typeof(bool), typeof(StationsPlot2D), new UIPropertyMetadata(true));

        public static readonly DependencyProperty ShowSideshotLabelsProperty = DependencyProperty.Register("ShowSideshotLabels", typeof(bool), typeof(StationsPlot2D), new UIPropertyMetadata(true));

        public static readonly DependencyProperty ShowStationsProperty = DependencyProperty.Register("ShowStations", typeof(bool), typeof(StationsPlot2D), new UIPropertyMetadata(true));

        public static readonly DependencyProperty ZoomFactorProperty = DependencyProperty.Register("ZoomFactor", typeof(double), typeof(StationsPlot2D), new UIPropertyMetadata(1d));
        
        public static readonly DependencyProperty IsPanningProperty = DependencyProperty.Register("IsPanning", typeof(bool), typeof(StationsPlot2D), new UIPropertyMetadata(false));
        
        /// <summary>
        /// Binds two way by default, so pan changes made by dragging or zooming flow back to a
        /// bound source.
        /// </summary>
        public static readonly DependencyProperty PanProperty = DependencyProperty.Register("Pan", typeof(Point), typeof(StationsPlot2D), new FrameworkPropertyMetadata(Point.Parse("0,0"), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty IsPickingProperty = DependencyProperty.Register("IsPicking", typeof(bool), typeof(StationsPlot2D), new UIPropertyMetadata(false));

        /// <summary>
        /// Press position as a fraction of the control's width and height, kept between presses so
        /// that a double click can report it.
        /// </summary>
        private Point? mouseDownPos = null;
        /// <summary>
        /// Press position in control coordinates, set only when the press began while panning;
        /// while it is null, drag panning does nothing.
        /// </summary>
        private Point? mouseDragPos = null;
        /// <summary>
        /// Pan value at the press; each move adds the total drag offset to it rather than
        /// accumulating per event.
        /// </summary>
        private Point mouseDownPan = new Point();

        public StationsPlot2D()
        {
            this.InitializeComponent(); 
            // Replots on resize because the plot options carry the frame canvas size.
            this.SizeChanged += new SizeChangedEventHandler(this.OnSizeChanged);
        }

        /// <summary>
        /// Gets or sets Plotter.
        /// </summary>
        public ICanvasStationPlotter Plotter
        {
            get { return (ICanvasStationPlotter)this.GetValue(PlotterProperty); }
            set { this.SetValue(PlotterProperty, value); }
        }

        /// <summary>
        /// Gets or sets Stations.
        /// </summary>
        public IEnumerable<StationItem> Stations
        {
            get { return (IEnumerable<StationItem>)this.GetValue(StationsProperty); }
            set { this.SetValue(StationsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ShowSideshots.
        /// </summary>
        public bool ShowSideshots
        {
            get { return (bool)this.GetValue(ShowSideshotsProperty); }
            set { this.SetValue(ShowSideshotsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ShowStationLabels.
        /// </summary>
        public bool ShowStationLabels
        {
            get { return (bool)this.GetValue(ShowStationLabelsProperty); }
            set { this.SetValue(ShowStationLabelsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ShowSideshotLabels.
        /// </summary>
        public bool ShowSideshotLabels
        {
            get { return (bool)this.GetValue(ShowSideshotLabelsProperty); }
            set { this.SetValue(ShowSideshotLabelsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ShowStations.
        /// </summary>
        public bool ShowStations
        {
            get { return (bool)this.GetValue(ShowStationsProperty); }
            set { this.SetValue(ShowStationsProperty, value); }
        }

        /// <summary>
        /// Gets or sets ZoomFactor.
        /// </summary>
        public double ZoomFactor
        {
            get { return (double)this.GetValue(ZoomFactorProperty); }
            set { this.SetValue(ZoomFactorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsPanning.
        /// </summary>
        public bool IsPanning
        {
            get { return (bool)this.GetValue(IsPanningProperty); }
            set { this.SetValue(IsPanningProperty, value); }
        }

        /// <summary>
        /// Gets or sets Pan.
        /// </summary>
        public Point Pan
        {
            get { return (Point)this.GetValue(PanProperty); }
            set { this.SetValue(PanProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsPicking.
        /// </summary>
        public bool IsPicking
        {
            get { return (bool)this.GetValue(IsPickingProperty); }
            set { this.SetValue(IsPickingProperty, value); }
        }

        /// <summary>
        /// DepndenceyProperty Change Events
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == PlotterProperty && this.Plotter != null)
            {
                // Hands the canvas to the plotter before drawing, since Replot passes only the
                // stations and options to Draw.
                this.Plotter.Canvas = this.PlotCanvas;
                this.Replot();
            }

            if (e.Property == StationsProperty ||
                e.Property == ShowSideshotsProperty ||
                e.Property == ShowSideshotLabelsProperty ||
                e.Property == ShowStationLabelsProperty ||
                e.Property == ShowStationsProperty)
            {
                this.Replot();
            }

            if (e.Property == ZoomFactorProperty)
            {
                this.Replot();

                // Scales Pan by the ratio of new to old zoom; going from zoom 1 to 2 turns a pan
                // of (10, -4) into (20, -8).
                double scaleFactor = (double)e.NewValue / (double)e.OldValue;
                this.Pan = new Point(this.Pan.X * scaleFactor, this.Pan.Y * scaleFactor);
            }

            base.OnPropertyChanged(e);
        }

        private void FrameCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The second press of a double click returns before saving its own position, so the
            // command receives the normalized position stored by the first press. Which Execute
            // overload runs depends on the RoutedCommand test; the routed form uses this control
            // as the command target.
            if (e.ChangedButton == MouseButton.Left &&
                e.ClickCount == 2)
            {
                if (Commands.ViewClick is RoutedCommand)
                {
                    ((RoutedCommand)Commands.DoubleClick).Execute(this.mouseDownPos, this);
                }
                else
                {
                    Commands.DoubleClick.Execute(this.mouseDownPos);
                }
                return;
            }

            // save mouse position
            Point pt = e.GetPosition(this);
            // Converts to fractions of the control size; for example, a press at (150, 50) on a
            // 300 by 200 control is stored as (0.5, 0.25).
            Point relativePos = this.GetRelativePositionPerNormalization(pt);

            this.mouseDownPos = relativePos;
            this.mouseDownPan = this.Pan;
            // Only a press made while panning starts a drag; any other press clears an earlier
            // drag origin.
            this.mouseDragPos = this.IsPanning ? new Point?(pt) : null;

            if (this.IsPanning)
            {
                // Capture keeps mouse events directed to the canvas while the pointer leaves it
                // during a drag.
                Mouse.Capture(this.PlotCanvas);
            }

            // When not picking, the press is marked handled so routed handlers further along do
            // not see it; while picking, it is left for them.
            if (this.IsPicking == false)
            {
                e.Handled = true;
            }
        }

        private void FrameCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.IsPanning)
            {
                // Ends the capture taken on the press and redraws once the drag is over.
                Mouse.Capture(null);
                this.Replot();
            }

            if (this.IsPicking == false)
            {
                e.Handled = true;
            }
        }

        private void FrameCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            Point pt = e.GetPosition(this);

            // Needs a drag origin, panning mode and the left button still held; moving the pointer
            // without that does nothing.
            if (this.mouseDragPos != null && this.IsPanning && e.LeftButton == MouseButtonState.Pressed)
            {
                double dX = pt.X - this.mouseDragPos.Value.X;
                double dY = pt.Y - this.mouseDragPos.Value.Y;

                // The offset is measured from the press, not from the last move. Pressing at (100,
                // 100) with Pan at (5, 5) and moving to (130, 90) sets Pan to (35, -5).
                this.Pan = new Point(dX + this.mouseDownPan.X, dY + this.mouseDownPan.Y);
            }
        }

        private void Replot()
        {
            // Clears first, so with no plotter or no stations the canvas is left empty.
            this.PlotCanvas.Children.Clear();

            if (this.Plotter == null)
            {
                return;
            }
            if (this.Stations == null || !this.Stations.Any())
            {
                return;
            }

            // Uses the frame canvas size, not this control's size, which the press normalization
            // uses instead.
            var canvasSize = new Size(this.FrameCanvas.ActualWidth,this.FrameCanvas.ActualHeight);

            StationPlotOptions opts = new StationPlotOptions(canvasSize, this.ZoomFactor, 
                this.ShowStations, this.ShowSideshots, this.ShowStationLabels, this.ShowSideshotLabels);

            this.Plotter.Draw(this.Stations, opts);
        }

        private Point GetRelativePositionPerNormalization(Point realpos)
        {
            double rX = realpos.X / this.ActualWidth;
            double rY = realpos.Y / this.ActualHeight;

            return new Point(rX, rY);
        }


        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.Replot();
        }
    }
}
