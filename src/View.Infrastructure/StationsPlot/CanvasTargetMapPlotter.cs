using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Infrastructure.StationsPlot
{
  /// <summary>
  /// Station plotter for target map component.
  /// </summary>
  public class CanvasTargetMapPlotter : StationsPlotterBase, ICanvasStationPlotter
  {
    /// <summary>
    /// Dictionary that binds <see cref="PlotablePoint"/> with a button.
    /// Key is name of button
    /// </summary>
    private readonly Dictionary<string, PlotablePoint> _buttonPlotablePointPairs;

    /// <summary>
    /// Dictionary of buttons for plotted points.
    /// Key is name of button
    /// </summary>
    private readonly Dictionary<string, ToggleButton> _buttons;

    /// <summary>
    /// Gets input points to generate target map. Value will be set after the first call of <see cref="Draw"/>.
    /// </summary>
    private PlotablePoint[] _points;

    /// <summary>
    /// Constructor for <see cref="CanvasTargetMapPlotter"/>.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CanvasTargetMapPlotter()
    {
      this._buttonPlotablePointPairs = new Dictionary<string, PlotablePoint>();
      this._buttons = new Dictionary<string, ToggleButton>();
    }

    /// <summary>
    /// Occurs when [point buttons changed].
    /// </summary>
    public event EventHandler PointButtonsChanged;

    /// <summary>
    /// Gets canvas target map with drawn stations and sideshots.
    /// </summary>
    public Canvas Canvas { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Gets dictionary of buttons which contains buttons for plotted points.
    /// </summary>
    public Dictionary<string, ToggleButton> Buttons
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this._buttons;
      }
    }
    
    /// <summary>
    /// Gets actual shape size for plotting.
    /// </summary>
    protected override double ShapeSize
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return 24;
      }
    }

    /// <summary>
    /// Gets checked points.
    /// </summary>
    /// <returns>The checked points.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerable<PlotablePoint> GetCheckedPoints()
    {
      var result =
        this._buttons.Where(x => x.Value.IsChecked ?? false).Select(
          checkbutton => this._buttonPlotablePointPairs[checkbutton.Key]);
      return result;
    }

    /// <summary>
    /// Enables all button in specified button's buttonGroup.
    /// </summary>
    /// <param name="enable">if set to <c>true</c> [scan enable].</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EnableButtons(bool enable)
    {
      if (this._points == null)
      {
        return;
      }

      foreach (var buttonName in this._buttonPlotablePointPairs.Keys)
      {
        EnableButton(enable, buttonName);
      }
    }

    /// <summary>
    /// Updates the selections.
    /// </summary>
    /// <param name="pickedNames">The picked names.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetPickedPoints(IEnumerable<string> pickedNames)
    {
      var names = pickedNames as string[] ?? pickedNames.ToArray();
      foreach (var key in this._buttonPlotablePointPairs.Keys)
      {
        this._buttonPlotablePointPairs[key].IsPicked = names.Contains(this._buttonPlotablePointPairs[key].Name);
      }
    }

    /// <summary>
    /// Gets the point from button.
    /// </summary>
    /// <param name="toggleButton">The toggle button.</param>
    /// <returns>The point</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public PlotablePoint GetPointFromButton(ToggleButton toggleButton)
    {
      if (toggleButton == null)
      {
        return null;
      }

      var tag = toggleButton.GetValue(FrameworkElement.NameProperty);
      string buttonName = (string)tag;
      return this._buttonPlotablePointPairs[buttonName];
    }

    /// <summary>
    /// Determines whether this instance has new checked targets.
    /// </summary>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool HasNewCheckedTargets()
    {
      var checkButtons =
        this._buttons.Where(x => x.Value.IsChecked ?? false).Select(x => x.Key);
      return checkButtons.Any(x => !this._buttonPlotablePointPairs[x].IsPicked);
    }

    /// <summary>
    /// Draws the specified data.
    /// </summary>
    /// <param name="stations">Visible stations and sideshots.</param>
    /// <param name="options">The option's configuration.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="stations"/> is <see langword="null"/>.</exception>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Draw(IEnumerable<StationItem> stations, StationPlotOptions options)
    {
      this.ZoomFactor = options.ZoomFactor;
      var stationItems = stations as StationItem[] ?? stations.ToArray();
      if (this._points == null)
      {
        this._points = GetPoints(stationItems, options).ToArray();
      }

      this.Canvas.Margin = new Thickness
      {
        Left = 20 + (this.ShapeSize / 2.0),
        Top = 28, 
        Bottom = 28, 
        Right = 20 + (this.ShapeSize / 2.0) + 60
      };
      
      this.PlotWidth = options.Size.Width - this.Canvas.Margin.Left - this.Canvas.Margin.Right;
      this.PlotHeight = options.Size.Height - this.Canvas.Margin.Top - this.Canvas.Margin.Bottom;

      if (this.PlotWidth < 1.0 || this.PlotHeight < 1.0)
      {
        return;
      }

      this.Canvas.Width = this.PlotWidth;
      this.Canvas.Height = this.PlotHeight;

      // Set center position
      this.Center = new Point(this.PlotWidth / 2.0, this.PlotHeight / 2.0);
      var points = CalculateCorners(this._points).ToArray();
      this.Scale = CalculateScale(points.ToArray());
      this.Origin = SetOrigin(points.ToArray());
      var buttonCount = 0;
      foreach (var point in this._points.Distinct())
      {
        if (!point.IsVisible)
        {
          continue;
        }

        var pos = ToCanvasPosition(point);
        if (point.IsValid)
        {
          if (point.IsStationPoint)
          {
            if (options.ShowStationLabels)
            {
              this.Canvas.PlotLabel(pos, point.Name, this.ShapeSize, 16);
            }
          }
          else if (options.ShowSideshotsLabels)
          {
            this.Canvas.PlotLabel(pos, point.Name, this.ShapeSize, 16);
          }
        }

        var button = this.Canvas.PlotShape(
          pos, point.IsStationPoint ? ShapeType.Diamond : ShapeType.OutlinedCircle, this.ShapeSize);
        if (button is ToggleButton)
        {
          var name = string.Format("Target_{0:000}", ++buttonCount);
          button.SetValue(FrameworkElement.NameProperty, name);
          if (this._buttons.ContainsKey(name))
          {
            ((ToggleButton)button).IsChecked = this._buttons[name].IsChecked;
            this._buttons[name] = (ToggleButton)button;
            this._buttonPlotablePointPairs[name] = point;
          }
          else
          {
            this._buttons.Add(name, (ToggleButton)button);
            this._buttonPlotablePointPairs.Add(name, point);
          }

          if (point.IsPicked)
          {
            DisableButton((ToggleButton)button);
          }
        }
      }

      this.OnPointButtonsChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Gets the lines to draw.
    /// </summary>
    /// <param name="stations">Visible stations and sideshots.</param>
    /// <param name="options">The option's configuration.</param>
    /// <returns>
    /// Collections of pairs of points that represents line end points.
    /// </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override IEnumerable<Tuple<PlotablePoint, PlotablePoint>> GetPlotLines(IEnumerable<StationItem> stations, StationPlotOptions options)
    {
      return null;
    }

    
    /// <summary>
    /// Enables the specified button.
    /// </summary>
    /// <param name="enable">if set to <c>true</c> [enable].</param>
    /// <param name="buttonName">Name of the button.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void EnableButton(bool enable, string buttonName)
    {
      var button = this._buttons[buttonName];
      var plotablePoint = this._buttonPlotablePointPairs[buttonName];
      if (plotablePoint.IsPicked)
      {
        DisableButton(button);
        return;
      }
      button.IsEnabled = enable;
    }

    /// <summary>
    /// Disables the button.
    /// </summary>
    /// <param name="button">The button.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void DisableButton(ToggleButton button)
    {
      if (button == null)
      {
        return;
      }

      button.IsEnabled = false;
      button.BorderBrush = System.Windows.Media.Brushes.Red;
    }

    /// <summary>
    /// Raises the <see cref="PointButtonsChanged" /> event.
    /// </summary>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void OnPointButtonsChanged(EventArgs e)
    {
      if (this.PointButtonsChanged != null)
      {
        PointButtonsChanged(this, e);
      }
    }
  }
}
