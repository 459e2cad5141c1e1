/*
 * A WPF control that shows an image decoded from the bytes or stream held in Data, and turns mouse
 * input into either panning or click commands. When Data, the control's actual size or its
 * visibility changes, OnPropertyChanged resets Pan and calls LoadImage, which decodes the bytes
 * into a BitmapImage and assigns it to Source. With IsPanning set, a left-button drag sets Pan
 * from the press point, and a release starts a background wait that tells a single click from a
 * second press before Commands.ViewClick runs on the UI thread. Without panning, a release runs
 * Command with a position scaled by the control's size. The _singleClick and _cancelSingleClick
 * flags are shared between the UI thread and the waiting task.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Alrinor.Scanning.View.Infrastructure.Annotations;
using Alrinor.Scanning.Measurement;
using BitmapImage = System.Windows.Media.Imaging.BitmapImage;

namespace Alrinor.Scanning.View.Infrastructure
{
  public partial class SimplePanView : UserControl
  {
    #region public

    public static readonly DependencyProperty CommandProperty =
        DependencyProperty.Register("Command", typeof(ICommand), typeof(SimplePanView));

    public static readonly DependencyProperty IsPanningProperty =
        DependencyProperty.Register("IsPanning", typeof(bool), typeof(SimplePanView));

    public static readonly DependencyProperty DataProperty =
        DependencyProperty.Register("Data", typeof(object), typeof(SimplePanView));

    public static readonly DependencyProperty PanYProperty =
        DependencyProperty.Register("PanY", typeof(bool), typeof(SimplePanView));

    public static readonly DependencyProperty PanXProperty =
        DependencyProperty.Register("PanX", typeof(bool), typeof(SimplePanView));

    public static readonly DependencyProperty StretchProperty =
        DependencyProperty.Register("Stretch", typeof(Stretch), typeof(SimplePanView));

    /// <summary>
    /// Pan starts at the origin until a drag or a reload sets it.
    /// </summary>
    public static readonly DependencyProperty PanProperty =
        DependencyProperty.Register("Pan", typeof(Point), typeof(SimplePanView),
        new UIPropertyMetadata(Point.Parse("0,0")));

    public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register("Source", typeof(BitmapSource), typeof(SimplePanView));

    public ICommand Command
    {
      get { return (ICommand)GetValue(CommandProperty); }
      set { SetValue(CommandProperty, value); }
    }

    public bool IsPanning
    {
      get { return (bool)GetValue(IsPanningProperty); }
      set { SetValue(IsPanningProperty, value); }
    }

    public object Data
    {
      get { return GetValue(DataProperty); }
      set { SetValue(DataProperty, value); }
    }

    public bool PanY
    {
      get { return (bool)GetValue(PanYProperty); }
      set { SetValue(PanYProperty, value); }
    }

    public bool PanX
    {
      get { return (bool)GetValue(PanXProperty); }
      set { SetValue(PanXProperty, value); }
    }

    public Stretch Stretch
    {
      get { return (Stretch)GetValue(StretchProperty); }
      set { SetValue(StretchProperty, value); }
    }

    public Point Pan
    {
      get { return (Point)GetValue(PanProperty); }
      set { SetValue(PanProperty, value); }
    }

    public BitmapSource Source
    {
      get { return (BitmapSource)GetValue(SourceProperty); }
      set { SetValue(SourceProperty, value); }
    }

    /// <summary>
    /// A negative value is read as a vertically flipped image by GetRelativeImagePosition;
    /// LoadImage overwrites it whenever it has bytes.
    /// </summary>
    public double ImageHeight { get; set; }

    public double ImageWidth { get; private set; }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SimplePanView()
    {
      InitializeComponent();

      RenderOptions.SetBitmapScalingMode(Img, BitmapScalingMode.HighQuality);

      MinWidth = 640;
      MinHeight = 480;
      Stretch = Stretch.Uniform;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MouseDownEvent(object sender, MouseButtonEventArgs e)
    {
      // A press while a single click is still pending marks that click as cancelled and records no
      // new drag start.
      if (_singleClick)
      {
        _cancelSingleClick = true;
        return;
      }

      _ptStart = e.GetPosition(this);

      // Capture sends later mouse input to Img until OnMouseUp releases it.
      if (IsPanning)
        Mouse.Capture(Img);
    }
    private Point? _ptStart;
    private bool _cancelSingleClick;
    private bool _singleClick;
    private bool _loading;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MouseMoveEvent(object sender, MouseEventArgs e)
    {
      var currentPosition = e.GetPosition(this);

      if (_ptStart != null && IsPanning && e.LeftButton == MouseButtonState.Pressed)
      {
        // Pan is the offset from the press point, not a running total: a press at (100,50) and a
        // move to (130,40) gives (30,-10), and an axis whose PanX or PanY is false stays 0.
        var x = PanX ? currentPosition.X - _ptStart.Value.X : 0;
        var y = PanY ? currentPosition.Y - _ptStart.Value.Y : 0;
        Pan = new Point(x, y);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PreviewMouseUpEvent(object sender, MouseButtonEventArgs e)
    {
      if (IsPanning)
      {
        // The wait runs on a pool thread, and the continuation is scheduled on the captured
        // context so OnMouseUp can touch the control and the mouse capture.
        Task.Factory.StartNew(() => WaitForDoubleClick()).ContinueWith(c => OnMouseUp(c, e), TaskScheduler.FromCurrentSynchronizationContext());
      }
      else
      {
        // The release point is taken relative to Img, then scaled by this control's size.
        if (Command != null)
          Command.Execute(GetRelativeImagePosition(e.GetPosition(Img)));
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool WaitForDoubleClick()
    {
      // Polls every 20 ms for up to 300 ms. A second press at 150 ms sets _cancelSingleClick, the
      // loop ends on its next check and false is returned; with no press it times out and returns
      // true.
      _cancelSingleClick = false;
      _singleClick = true;

      var timeout = TimeSpan.FromMilliseconds(300);
      var done = DateTime.Now;
      var timedOut = false;
      while (!_cancelSingleClick && !timedOut)
      {
        Thread.Sleep(TimeSpan.FromMilliseconds(20));
        var prec = DateTime.Now - done;
        timedOut = prec > timeout;
      }

      return !_cancelSingleClick;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnMouseUp(Task<bool> task, MouseButtonEventArgs e)
    {
      // Clearing the flag lets the next press start a new drag instead of cancelling.
      _singleClick = false;

      // Only a release with ClickCount 1 can raise ViewClick; any other count returns here,
      // leaving the mouse capture in place.
      if (e.ClickCount != 1)
        return;

      // A cancelled click resets the flag and releases capture without running any command.
      if (!task.Result)
      {
        _cancelSingleClick = false;
        Mouse.Capture(null);
        return;
      }

      Mouse.Capture(null);
      // The control's top-left corner is mapped into Img coordinates through screen space, so the
      // position sent is that corner, not the pointer.
      Point ptScreen = PointToScreen(new Point(0, 0));
      Point ptImg = Img.PointFromScreen(ptScreen);

      var viewPosition = GetRelativeImagePosition(ptImg);
      // A RoutedCommand is run with this control as its target so routing starts here; any other
      // command is run directly.
      var command = Commands.ViewClick as RoutedCommand;
      if (command != null)
        command.Execute(viewPosition, this);
      else
        Commands.ViewClick.Execute(viewPosition);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Point GetRelativeImagePosition(Point position)
    {
      // Divides by the control's actual size: (320,120) in a 640x480 control gives (0.5,0.25), or
      // (0.5,0.75) when ImageHeight is negative. A zero size gives an infinite or NaN coordinate.
      var newPositionX = position.X / ActualWidth;
      var newPositionY = position.Y / ActualHeight;

      if (ImageHeight < 0)
      {
        //Image is flipped.
        newPositionY = 1.0 - newPositionY;
      }

      return new Point(newPositionX, newPositionY);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Point GetAbsoluteImagePosition(Point position)
    {
      // Both callers pass (0,0), so the result is (0,0) whatever the size.
      var newPositionX = position.X * ActualWidth;
      var newPositionY = position.Y * ActualHeight;

      return new Point(newPositionX, newPositionY);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LoadImage()
    {
      // Guards against a second call starting while a load is in progress.
      if (_loading)
        return;

      try
      {
        _loading = true;

        byte[] image = null;

        if (Data != null)
        {
          if (Data is Stream)
          {
            // ToArray copies the whole MemoryStream whatever its Position; any other stream is
            // rewound only if seekable and is otherwise copied from its current position.
            var mStream = Data as MemoryStream;
            if (mStream != null)
              image = mStream.ToArray();
            else
            {
              var stream = new MemoryStream();
              if (((Stream)(Data)).CanSeek)
                ((Stream)(Data)).Position = 0;
              ((Stream)(Data)).CopyTo(stream);

              image = stream.ToArray();
            }
          }
          else if (Data is Byte[])
          {
            image = Data as byte[];
          }
        }

        // Get original width & height
        if ((image != null) && (image.Length > 0))
        {
          // Null or empty data keeps the previous width and height even though Source is cleared
          // below.
          ImageWidth = ImageUtils.GetImageWidth(image);
          ImageHeight = ImageUtils.GetImageHeigth(image);
        }

        if ((image != null) && (image.Length > 0))
        {
          var oBitmapImage = new BitmapImage();
          oBitmapImage.BeginInit();
          oBitmapImage.StreamSource = new MemoryStream(image);
          oBitmapImage.EndInit();

          Source = oBitmapImage;
        }
        else
        {
          Source = null;
        }
      }
      finally
      {
        // Runs even if decoding throws, so _loading is always reset and later loads are not
        // blocked.
        DebugHelper.GcAll(100);
        _loading = false;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      // Every size change re-decodes the whole image as well as resetting Pan.
      if (e.Property == DataProperty || e.Property == ActualWidthProperty || e.Property == ActualHeightProperty)
      {
        Pan = GetAbsoluteImagePosition(new Point(0, 0));
        LoadImage();
      }
      else
      {
        if (e.Property == VisibilityProperty)
        {
          var visibility = (Visibility)e.NewValue;
          // Hidden or collapsed drops the drag start and the bitmap; becoming visible again
          // reloads from Data.
          if (visibility != Visibility.Visible)
          {
            _ptStart = null;
            Source = null;
            DebugHelper.GcAll(100);
          }
          else
          {
            Pan = GetAbsoluteImagePosition(new Point(0, 0));
            LoadImage();
          }
        }
      }

      // The base call runs after the handling above so WPF's own change processing still takes
      // place.
      base.OnPropertyChanged(e);
    }

    #region PropertyChanged

    /// <summary>
    /// Raised only through OnPropertyChanged(string), an overload apart from the
    /// dependency-property override above.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Notifies subscribers of the property change.
    /// </summary>
    /// <param name="propertyName">Name of the property used to notify listeners.</param>
    [NotifyPropertyChangedInvocator, MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnPropertyChanged(string propertyName)
    {
      // The local copy keeps an unsubscribe between the null check and the call from causing a
      // null reference.
      var handler = PropertyChanged;
      if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion
  }
}
