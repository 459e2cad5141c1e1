namespace Alrinor.Scanning.ScanControl
{
  using Alrinor.Scanning;
  using Alrinor.Scanning.Control;
  using Alrinor.Scanning.Data;
  using System;
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;

  /// <summary>
  /// Class describing the execution context
  /// </summary>
  public class ExecutionContext
  {
    /// <summary>
    /// Setup containing all scan activities
    /// </summary>
    public Setup Setup;

    /// <summary>
    /// Control scan storage
    /// </summary>
    public readonly IControlScanStore ControlScanStore;

    /// <summary>
    /// Context ID
    /// </summary>
    public readonly Guid Id;

    /// <summary>
    /// Activity group to execute
    /// </summary>
    public readonly ActivityGroup ActivityGroup;

    /// <summary>
    /// Cancellation token for scan control system.
    /// </summary>
    public readonly ICancellationTokenEx CancellationToken;

    /// <summary>
    /// Current execution state for scan control system and members.
    /// </summary>
    public readonly ActivityState ActivityState;

    /// <summary>
    /// Configuration parameters for the scanner.
    /// </summary>
    public readonly ScannerConfiguration Configuration;

    /// <summary>
    /// Progress object of the ScanControl (ScanControlProgess)
    /// </summary>
    public readonly ScanControlProgress Progress;

    /// <summary>
    /// The current results.
    /// </summary>
    public readonly Dictionary<Guid, Result> CurrentResults = new Dictionary<Guid, Result>();
    
    /// <summary>
    /// Initializes a new instance of the ExecutionContext class.
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="activityGroup">Activiy Group</param>
    /// <param name="setup">Scan setup</param>
    /// <param name="controlScanStore">Control scan storage</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <param name="activityState">Activity state</param>
    /// <param name="configuration">Scanner configuration</param>
    /// <param name="progress">Scan control system progress object</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ExecutionContext(
      Guid id,
      ActivityGroup activityGroup,
      Setup setup,
      IControlScanStore controlScanStore,
      ICancellationTokenEx cancellationToken,
      ActivityState activityState,
      ScannerConfiguration configuration,
      ScanControlProgress progress)
    {
      this.Setup = setup;
      this.ControlScanStore = controlScanStore;
      this.Id = id;
      this.CancellationToken = cancellationToken;
      this.ActivityState = activityState;
      this.Configuration = configuration;
      this.Progress = progress;
      this.ActivityGroup = activityGroup;
    }

    /// <summary>
    /// Gets or sets the activities to execute
    /// </summary>
    public List<ActivityGroupMember> ActivitiesToExecute
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }
  }
}
