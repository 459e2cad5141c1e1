using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
  /// <summary>
  /// Represents the base view model for the results of a traverse.
  /// </summary>
  public abstract class TraverseResultsBaseVM : TraversePlotVM
  {
    #region Fields
    private bool showNandE;
    private PlotablePoint selectedPoint;
    private ObservableCollection<PlotablePoint> traversePoints;
    #endregion

    #region Constructor
    /// <summary>
    /// Creates a new instance of the TraverseResultsBaseVM.
    /// </summary>
    protected TraverseResultsBaseVM(IViewContext context, Guid traverseId) : base(context, traverseId)
    {
      this.ShowNandE = true;
      this.NextAction = TraverseResultAction.Continue;

      // initialize
      this.UpdateTraversePoints();
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// Gets whether the delta azimuth should be visible.
    /// </summary>
    public abstract bool ShowDeltaAzimuth { get; }

    /// <summary>
    /// Gets whether the traverse should be accepted or not.
    /// </summary>
    public TraverseResultAction NextAction { get; protected set; }

    /// <summary>
    /// Gets the traverse status.
    /// </summary>
    public TraverseState TraverseStatus 
    {
      get { return this.Traverse.State; }
    }

    /// <summary>
    /// The Name of the first station
    /// </summary>
    public string FirstStation
    {
      get { return TraverseItems.First().Station.Name; }
    }

    /// <summary>
    /// The Name of the last station
    /// </summary>
    public string CloseStation
    {
      get { return TraverseItems.Last().Station.Name; }
    }

    /// <summary>
    /// Gets the delta northing.
    /// </summary>
    public double DeltaNorthing
    {
      get { return this.TraverseCalculator.DeltaNorthing; }
    }

    /// <summary>
    /// Gets the delta easting.
    /// </summary>
    public double DeltaEasting
    {
      get { return this.TraverseCalculator.DeltaEasting; }
    }

    /// <summary>
    /// Gets the delta height.
    /// </summary>
    public double DeltaHeight
    {
      get { return this.TraverseCalculator.DeltaHeight; }
    }

    /// <summary>
    /// Gets the distance.
    /// </summary>
    public double TotalDistance
    {
      get { return this.TraverseCalculator.Distance; }
    }

    /// <summary>
    /// Gets the delta azimuth.
    /// </summary>
    public double DeltaAzimuth
    {
      get { return this.TraverseCalculator.DeltaAzimuth; }
    }

    /// <summary>
    /// Gets the LengthError.
    /// </summary>
    public double LengthError
    {
      get { return Math.Sqrt((this.DeltaEasting * this.DeltaEasting + this.DeltaNorthing * this.DeltaNorthing)); }
    }

    /// <summary>
    /// Gets the accuracy.
    /// </summary>
    public string Accuracy2D
    {
      get 
      {
        // division by zero
        if (double.IsNaN(this.LengthError) || Math.Abs(this.LengthError) < 0.000001)
        {
          return "------";
        }

        // calculate accuracy
        int accuracy = (int)(this.TotalDistance / this.LengthError);
        return string.Format("1 / {0:0}", accuracy);
      }
    }

    /// <summary>
    /// Gets the accuracy.
    /// </summary>
    public string Accuracy1D
    {
      get
      {
        // division by zero
        if (double.IsNaN(this.DeltaHeight))
        {
            return "-------";
        }
        if (Math.Abs(this.DeltaHeight) < 0.000001)
        {
            return "-------";
        }
        // calculate accuracy
        int accuracy = (int)Math.Abs((this.TotalDistance / this.DeltaHeight));
        return string.Format("1 / {0:0}", accuracy);
      }
    }

    /// <summary>
    /// Gets or sets whether to show within the closing error values northing and easting or in meter.
    /// </summary>
    public bool ShowNandE
    {
      get
      {
        return this.showNandE;
      }

      set
      {
        // check new value
        if (this.showNandE == value)
        {
          return;
        }

        // set new value
        this.showNandE = value;

        // notify listeners
        this.OnPropertyChanged("ShowNandE");

        // update tap name
        this.TabName = value ? "ClosingErrorNe" : "ClosingErrorLh";
      }
    }

    /// <summary>
    /// Gets the points of the traverse items.
    /// </summary>
    public ObservableCollection<PlotablePoint> TraversePoints
    {
      get { return this.traversePoints; }
      private set { this.traversePoints = value; }
    }

    /// <summary>
    /// Gets or sets the selected point.
    /// </summary>
    public PlotablePoint SelectedPoint
    {
      get
      {
        return this.selectedPoint;
      }

      set
      {
        // check new value
        if (this.selectedPoint != null && this.selectedPoint.Equals(value))
        {
          return;
        }

        // set new value
        this.selectedPoint = value;
        this.OnPropertyChanged("SelectedPoint");
      }
    }
    #endregion

    #region Over-ridden Methods
    /// <summary>
    /// Checks if the traverse is aborted.
    /// </summary>
    public bool IsAborted
    { 
      get { return this.Traverse.State == TraverseState.Aborted; }
    }
    #endregion

    #region Commands
    /// <summary>
    /// Checks if continue operation is possible.
    /// </summary>
    public bool OnCanCont()
    {
      return true;
    }

    /// <summary>
    /// Called when continue operation has been done.
    /// </summary>
    public void OnCont()
    {
      this.PanelStack.Pop();
    }

    /// <summary>
    /// Called if the user wants to change the view of the results.
    /// </summary>
    public void OnChangeResultView()
    {
      // abbreviate to ShowNandE & toggle
      bool show = this.ShowNandE;
      this.ShowNandE = !show;
    }

    /// <summary>
    /// Checks if the export operation is possible.
    /// </summary>
    /// <returns> true = export possible; else false.</returns>
    public bool OnCanExport()
    {
      if (!Environment.RunsOnScanner)
      {
        return true;
      }

      DiskInfo info = ScanStore.GetDiskInfo(StorageLocation.ExternalUsb);
      return info.Available && info.CanWrite;
    }

    /// <summary>
    /// Exports the traverse items to csv.
    /// </summary>
    public void OnExport()
    {
      // done?
      if (!this.OnCanExport())
      {
        return;
      }

      PointsExporter pointsExporter = new PointsExporter(this.Context);
      pointsExporter.Export(this.Traverse.Name, this.TraversePoints);
    }
    #endregion

    #region helpers
    /// <summary>
    /// Updates the traverse points.
    /// </summary>
    protected void UpdateTraversePoints()
    {
      var points = new System.Collections.Generic.List<PlotablePoint>();
      var sideshots = new System.Collections.Generic.List<PlotablePoint>();
      foreach (var traverseItem in TraverseItems)
      {
        points.Add(traverseItem.Station);
        sideshots.AddRange(traverseItem.Sideshots);
      }

      points.AddRange(sideshots);

      // initialize
      this.TraversePoints = new ObservableCollection<PlotablePoint>(points);
    }
    #endregion
  }
}
