namespace Alrinor.Scanning.View.Model
{
  /// <summary>
  /// View model class for project plot configuration
  /// </summary>
  public class ProjectPlotConfigVM : ViewModelBase
  {
    private bool _showStations;
    private bool _showStationIds;
    private bool _showTargets;
    private bool _showTargetIds;

    /// <summary>
    /// Constructor
    /// </summary>
    public ProjectPlotConfigVM(IViewContext context)
      : base(context)
    {
      ShowStations = Configuration.ProjectPlotShowStations;
      ShowStationIds = Configuration.ProjectPlotShowStationIds;
      ShowTargets = Configuration.ProjectPlotShowTargets;
      ShowTargetIds = Configuration.ProjectPlotShowTargetIds;
    }


    /// <summary>
    /// Gets or sets wether stations should be shown in project plot
    /// </summary>
    public bool ShowStations
    {
      get
      { return _showStations; }
      set
      {
        if (_showStations == value)
        {
          return;
        }
        _showStations = value;
        OnPropertyChanged("ShowStations");
      }
    }

    /// <summary>
    /// Gets or sets wether stations ids should be shown in project plot
    /// </summary>
    public bool ShowStationIds
    {
      get
      { return _showStationIds; }
      set
      {
        if (_showStationIds == value)
        {
          return;
        }
        _showStationIds = value;
        OnPropertyChanged("ShowStationIds");
      }
    }

    /// <summary>
    /// Gets or sets wether targets should be shown in project plot
    /// </summary>
    public bool ShowTargets
    {
      get
      { return _showTargets; }
      set
      {
        if (_showTargets == value)
        {
          return;
        }
        _showTargets = value;
        OnPropertyChanged("ShowTargets");
      }
    }

    /// <summary>
    /// Gets or sets wether targets ids should be shown in project plot
    /// </summary>
    public bool ShowTargetIds
    {
      get
      { return _showTargetIds; }
      set
      {
        if (_showTargetIds == value)
        {
          return;
        }
        _showTargetIds = value;
        OnPropertyChanged("ShowTargetIds");
      }
    }


    /// <summary>
    /// Accepts the settings
    /// </summary>
    public void OnCont()
    {
      Configuration.ProjectPlotShowStations = ShowStations;
      Configuration.ProjectPlotShowStationIds = ShowStationIds;
      Configuration.ProjectPlotShowTargets = ShowTargets;
      Configuration.ProjectPlotShowTargetIds = ShowTargetIds;
      Context.SaveConfiguration();
      PanelStack.Pop();
    }
  }
}
