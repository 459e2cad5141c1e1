/*
 * Pairs a target scan with its latest scan result for display in a target list, and notifies bound
 * views when the result changes. Target reads and writes through to the wrapped scan. State has no
 * field of its own: it is derived from the result, so replacing Result raises change events for
 * both Result and State.
 */
using System.ComponentModel;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
  public class TargetScanListItem : TargetListItem, INotifyPropertyChanged
  {
    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="TargetScanListItem"/> class.
    /// </summary>
    /// <param name="configuration">
    /// The configuration.
    /// </param>
    /// <param name="targetScan">The target scan</param>    
    public TargetScanListItem(ViewConfiguration configuration, TargetScan targetScan)
      : base(configuration)
    {
      Value = targetScan;
    }
    #endregion

    #region Fields

    private TargetScanResult _result;
    #endregion

    #region Public Events

    /// <summary>
    /// The property changed.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Public Properties

    public TargetScan Value { get; private set; }

    public override Target Target
    {
      get
      {
        return Value.Target;
      }

      set
      {
        Value.Target = value;
      }
    }

    public TargetScanResult Result
    {
      get
      {
        return _result;
      }

      set
      {
        // Results that are equal by the type's == operator raise no events, so assigning the same
        // result again is silent.
        if (_result == value)
        {
          return;
        }

        _result = value;
        OnPropertyChanged("Result");
        // State has no setter, so its change is announced here whenever the result it derives from
        // is replaced.
        OnPropertyChanged("State");
      }
    }

    public TargetScanResultState State
    {
      get
      {
        // Before any result is assigned, or after Result is set to null, the item reports
        // NotScanned.
        return _result != null ? _result.TargetScanResultState : TargetScanResultState.NotScanned;
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// The on property changed.
    /// </summary>
    /// <param name="propertyName">
    /// The property name.
    /// </param>
    protected virtual void OnPropertyChanged(string propertyName)
    {
      // The delegate is copied first, so a handler removed between the null check and the call
      // cannot cause a null invocation.
      var handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion
  }
}
