using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
  using System.Runtime.CompilerServices;

  /// <summary> Standard Station Setup </summary>
  public sealed class StandardStationSetupVM : ViewModelBase
  {
    private const double Epsilon = 1e-05;

    private ObservableCollection<string> stationNames;

    private ProjectInfo stationProject;

    private string selectedStationName;

    /// <summary>
    /// Initializes a new instance of the <see cref="StandardStationSetupVM" /> class.
    /// </summary>
    /// <param name="context">The context in which this view model is used.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public StandardStationSetupVM(IViewContext context)
      : base(context)
    {
      try
      {
        this.SetupSaved = false;

        this.CurrentProject = this.ScanStore.GetProject(this.CurrentProject.Id);
        this.StationProject = this.ScanStore.GetProjects().First(e => e.Id == this.CurrentProject.Id);

        this.StationNames = this.GetPointNames();
        this.RandomPointName();
      }
      catch (Exception x)
      {
        TraceException(x);
        throw;
      }
    }

    /// <summary> Is setup saved? </summary>
    public bool SetupSaved { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary> Station names</summary>
    public ObservableCollection<string> StationNames
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.stationNames;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (this.stationNames == value)
        {
          return;
        }

        this.stationNames = value;
        this.OnPropertyChanged("StationNames");
      }
    }

    /// <summary> Station project </summary>
    public ProjectInfo StationProject
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.stationProject;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // set only if it has changed
        if (this.stationProject == value)
        {
          return;
        }

        this.stationProject = value;
        this.OnPropertyChanged("StationProject");
      }
    }

    /// <summary> Station id prefix </summary>
    public string StationIdPrefix
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return Configuration.StationIdPrefix;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (Configuration.StationIdPrefix == value)
        {
          return;
        }

        Configuration.StationIdPrefix = value;
        this.Context.SaveConfiguration();

        this.OnPropertyChanged("StationIdPrefix");

        this.StationNames = this.GetPointNames();
        this.RandomPointName();
      }
    }

    /// <summary> Selected station name</summary>
    public string SelectedStationName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.selectedStationName;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (this.selectedStationName == value)
        {
          return;
        }

        this.selectedStationName = value;
        this.OnPropertyChanged("SelectedStationName");
      }
    }

    /// <summary> New station name</summary>
    public string NewStationName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        var stationName = string.IsNullOrEmpty(value) ? this.ScanStore.CreateUniquePointName(this.CurrentProject.Id, this.StationIdPrefix) : value;
        if (!this.StationNames.Contains(stationName))
        {
          this.StationNames.Add(stationName);
          this.OnPropertyChanged("StationNames");
        }

        this.SelectedStationName = stationName;
      }
    }

    /// <summary> Called when [can set]</summary>
    /// <returns> True if it succeeds, false if it fails.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool OnCanSet()
    {
      this.StatusText = string.IsNullOrEmpty(this.SelectedStationName) ? StringTable.Translate("Please specify a station!@StatusBar") : null;
      return this.ScannerState.CheckFlagAndNoError(ScanControlState.SensorReady) && !string.IsNullOrEmpty(this.SelectedStationName);
    }

    /// <summary> Called when [set]</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSet()
    {
      try
      {
        // check if Setup already exists
        Setup actSetup = this.ScanControl.GetCurrentSetup();
        if ((actSetup != null) && (actSetup.ProjectId == this.CurrentProject.Id) && (actSetup.StationPoint.Name == this.SelectedStationName))
        {
          this.SetupSaved = true;

          // import successful, restore screen to previous page
          this.PanelStack.Pop();
          return;
        }

        this.AddStdSetup(
          this.SelectedStationName,
          point =>
          {
            try
            {
              // station setup in local coordinates
              Setup setup = this.CurrentProject.AddStdSetup(
                point,
                this.Environment.SystemInfo.SerialNr,
                this.Environment.SystemInfo.InstrumentType,
                this.Environment.SystemInfo.FirmwareNr,
                this.Environment.ScanControl.GetLastGpsPosition(),
                0,
                0,
                0,
                0);

              this.ScanControl.SetCurrentSetup(setup);
              this.ScanStore.Update(setup);

              this.SetupSaved = true;

              // import successful, restore screen to previous page
              this.PanelStack.Pop();
            }
            catch (Exception x)
            {
              TraceException(x);
              throw;
            }
          });
      }
      catch (Exception x)
      {
        TraceException(x);
        throw;
      }
    }

    /// <summary>
    /// Gets the point names.
    /// </summary>
    /// <returns> Gets all point names for the actual project. </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private ObservableCollection<string> GetPointNames()
    {
      if (this.StationProject == null)
      {
        return new ObservableCollection<string>();
      }

      var manualPoints = from p in this.ScanStore.GetPoints(this.StationProject.Id) where !p.IsDeleted orderby p.Name select p.Name;
      return new ObservableCollection<string>(manualPoints);
    }

    /// <summary>
    /// Random the point name.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RandomPointName()
    {
      string pointName = this.ScanStore.CreateUniquePointName(this.CurrentProject.Id, this.StationIdPrefix);

      if (!this.StationNames.Contains(pointName))
      {
        this.StationNames.Add(pointName);
        this.OnPropertyChanged("StationNames");
      }

      this.SelectedStationName = this.StationNames.First(e => e.Equals(pointName));
    }

    /// <summary>
    /// Adds the std setup.
    /// </summary>
    /// <param name="stationName">
    /// The station name is needed to add a new station in the database.
    /// </param>
    /// <param name="completedCallback">
    /// The callback method to complete the role step.
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddStdSetup(string stationName, Action<Data.Point> completedCallback)
    {
      // create a new point object to use at station point in a new set up
      var points = this.ScanStore.GetPoints(this.CurrentProject.Id);
      var p = points.FirstOrDefault(e => e.Name == stationName);
      if (p == null)
      {
        // create new point object
        p = new Data.Point(stationName, this.CurrentProject.Id, CoordinateType.Determined, 0, 0, 0, "", "");
        this.AddControlPoint(p, completedCallback);
        return;
      }

      // existing point object. if it is empty we use silently
      var hasNoCoord = HasNoCoordinate(p);
      if (hasNoCoord)
      {
        // no changes necessary at this point object - we use it as station point
        this.AddControlPoint(p, completedCallback);
        return;
      }

      // ask the user to enter a different name for the station point
      var question = string.Format(StringTable.Translate("A point with the point ID {0} already exists in {1}!\n\nPlease enter a different point ID."), stationName, this.CurrentProject.Name);
      var next = new RenameImportPointVM(this.Context, stationName, points);
      this.MessageBoxOk("Information", question, null, MessageBoxImage.Information, () => this.PanelStack.Push(next, () => this.RenameStationName(next, completedCallback)));
    }

    /// <summary>
    /// Renames the name of the station.
    /// </summary>
    /// <param name="next">
    /// The next step.
    /// </param>
    /// <param name="completedCallback">
    /// The callback method to complete the role step.
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RenameStationName(RenameImportPointVM next, Action<Data.Point> completedCallback)
    {
      // check if point object with new name already exist
      var points = this.ScanStore.GetPoints(this.CurrentProject.Id);
      if (points.Any(e => e.Name == next.Name))
      {
        return;
      }

      var p = new Data.Point(next.Name, this.CurrentProject.Id, CoordinateType.Determined, 0, 0, 0, "", "");
      this.AddControlPoint(p, completedCallback);
    }

    /// <summary>
    /// Determines whether this instance has no coordinate [the specified point].
    /// </summary>
    /// <param name="point">The point.</param>
    /// <returns>
    /// <c>true</c> if this instance has no coordinate [the specified point]; otherwise, <c>false</c>.
    /// </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool HasNoCoordinate(Data.Point point)
    {
      var coord = (Vector)point.CurrentCoordinate;
      var hasNoCoord = Math.Abs(coord.X) <= Epsilon &&
        Math.Abs(coord.Y) <= Epsilon &&
        Math.Abs(coord.Z) <= Epsilon;
      return hasNoCoord;
    }

    /// <summary>
    /// Adds the control point.
    /// </summary>
    /// <param name="point">The point.</param>
    /// <param name="completedCallback">The callback method to complete the role step.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddControlPoint(Data.Point point, Action<Data.Point> completedCallback)
    {
      point.ChangeToControlPoint();
      this.ScanStore.Update(point);
      completedCallback(point);
    }
  }
}
