namespace Alrinor.Scanning.View.Model
  {
  using System.Runtime.CompilerServices;
  using Alrinor.Scanning.View.Properties;

  //----------------------------------------------------------------
  /// <summary>
  /// The Trace Listener View Model 
  /// </summary>
  //----------------------------------------------------------------
  public class TraceListenerSettingsViewModel : DialogViewModelBase {
    private bool _showConsole;

    //----------------------------------------------------------------
    /// <summary>
    /// Initializes a new instance of the <see cref="TraceListenerSettingsViewModel"/> class.
    /// </summary>
    //----------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    public TraceListenerSettingsViewModel() {
      ShowConsole = Settings.Default.ShowTraceListenerConsole;
      }

    //----------------------------------------------------------------
    /// <summary>
    /// Gets or sets a value indicating whether [show console].
    /// </summary>
    /// <value> <c>true</c> if [show console]; otherwise, <c>false</c>.</value>
    //----------------------------------------------------------------
    public bool ShowConsole {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _showConsole;
        }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        if ( _showConsole == value )
          return;

        _showConsole = value;
        OnPropertyChanged("ShowConsole");
        }
      }

    //----------------------------------------------------------------
    /// <summary>
    /// Called when this view is approved.
    /// </summary>
    //----------------------------------------------------------------
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnOk() {
      CanClose = false;
      Settings.Default.ShowTraceListenerConsole = ShowConsole;
      Settings.Default.Save();
      CanClose = true;
      base.OnOk();
      }

    }
  }
