using System;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
  public abstract class MainMenuBaseVM : PluginMenuViewModel
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="MainMenuBaseVM"/> class.
    /// </summary>
    /// <param name="context">
    /// The context.
    /// </param>
    protected MainMenuBaseVM(IViewContext context) : base(context, "Main")
    {
    }

    public static MainMenuBaseVM Create(IViewContext context)
    {
      switch (context.Environment.CurrentMmiMode)
      {
        case MmiMode.Full:
          return new MainMenuVM(context);

        case MmiMode.Simple:
        case MmiMode.SimpleOnP20:
          return new MainMenuSimpleModeVM(context);

        case MmiMode.Profiler:
          return new MainMenuProfilerVM(context);
      }

      return new MainMenuSimpleModeVM(context);
    }

    /// <summary>
    /// Gets a value indicating whether the current mode is not the simple mode.
    /// </summary>
    public bool SimpleComplexChange
    {
      get
      {
        return Environment.CurrentMmiMode != MmiMode.Simple;
      }
    }

    private void ChangeMmiMode(MmiMode mode)
    {
      switch (mode)
      {
          case MmiMode.Full:
          Configuration.Simple20 = false;
          break;
          case MmiMode.SimpleOnP20:
          Configuration.Simple20 = true;
          Configuration.SelectedResTab = Alrinor.Scanning.Measurement.ScanSettingType.Default;
          break;
          case MmiMode.Simple:
          default:
          Configuration.Simple20 = false;
          break;
      }

      Environment.CurrentMmiMode = mode;
      Configuration = Context.ReplaceNoConsistentEnvironment(Configuration);
      PanelStack.Pop();

      Context.SaveConfiguration();

      PanelStack.Push(Create(Context));
    }

    /// <summary>
    /// The can SimpelP20.
    /// </summary>
    /// <returns>
    /// The can SimpelP20.
    /// </returns>
    public bool OnCanSimpelP20()
    {
      return Environment.CurrentMmiMode == MmiMode.Full;
    }

    /// <summary>
    /// The SimpelP20.
    /// </summary>
    public void OnSimpelP20()
    {
      if (Environment.CurrentMmiMode == MmiMode.Full)
      {
        ChangeMmiMode(MmiMode.SimpleOnP20);
      }
    }

    /// <summary>
    /// The can FullP20.
    /// </summary>
    /// <returns>
    /// The can FullP20.
    /// </returns>
    public bool OnCanFullP20()
    {
      return Environment.CurrentMmiMode == MmiMode.SimpleOnP20;
    }

    /// <summary>
    /// The FullP20.
    /// </summary>
    public void OnFullP20()
    {
      if (Environment.CurrentMmiMode == MmiMode.SimpleOnP20)
      {
        ChangeMmiMode(MmiMode.Full);
      }
    }

    /// <summary>
    /// The on push panel.
    /// </summary>
    public override void OnPushPanel()
    {
      base.OnPushPanel();

      Configuration.CurrentProjectIdChanged += OnConfigurationCurrentProjectIdChanged;

      Environment.MeasurementControlInitMeasurementEvent += OnMeasurementControlInitMeasurementEvent;
      Environment.MeasurementControlSetMeasurementParametersEvent += OnMeasurementControlSetMeasurementParameters;
    }

    /// <summary>
    /// The on pop panel.
    /// </summary>
    /// <param name="refusePopping">
    /// The refuse popping.
    /// </param>
    public override void OnPopPanel(ref bool refusePopping)
    {
      Environment.MeasurementControlSetMeasurementParametersEvent -= OnMeasurementControlSetMeasurementParameters;
      Environment.MeasurementControlInitMeasurementEvent -= OnMeasurementControlInitMeasurementEvent;

      Configuration.CurrentProjectIdChanged -= OnConfigurationCurrentProjectIdChanged;

      base.OnPopPanel(ref refusePopping);
    }

    /// <summary>
    /// The on measurement control init measurement event.
    /// </summary>
    /// <param name="e">
    /// The e.
    /// </param>
    private void OnMeasurementControlInitMeasurementEvent(InitMeasurementEventArgs e)
    {
      var project = ScanStore.GetProject(e.ProjectId);
      Tracer.TraceInformation(
        "MainMenuBaseVM: OnMeasurementControlInitMeasurementEvent => ProjectId: {0}, Project: {1}", e.ProjectId,
        project.Name);

      CurrentProject = project;

      // Signal others to adapt to new project name
      Configuration.CurrentProjectId = CurrentProject.Id;
        
      // Save Configuration
      Context.SaveConfiguration();
    }

    /// <summary>
    /// The on measurement control set measurement parameters event.
    /// </summary>
    /// <param name="e">
    /// The e.
    /// </param>
    private void OnMeasurementControlSetMeasurementParameters(SetMeasurementParametersEventArgs e)
    {
      OnPropertyChanged("RangeModeIndex");
    }
  }
}
