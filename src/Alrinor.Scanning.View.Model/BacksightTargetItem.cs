namespace Alrinor.Scanning.View.Model
{
  using System;
  using System.Linq;
  using Alrinor.Scanning.Data;

  /// <summary>
  /// Represents a visible Backsight Target Item in the model.
  /// </summary>
  public class BacksightTargetItem : TargetScanListItem, ITargetScanView, ITargetScanViewVM, ITargetScanViewXml
  {
    /// <summary>The ControlPoint.</summary>
    public Point ControlPoint;

    private bool _hideName;
    #region _firstName

    /// <summary>Initializes a new instance of the <see cref="BacksightTargetItem"/> class.</summary>
    /// <param name="configuration">The configuration.</param>
    /// <param name="targetScan">The TargetScan.</param>
    /// <param name="controlPoint">The ContrallPoint.</param>
    /// <exception cref="System.NullReferenceException">Null not alloud for targetScan</exception>
    public BacksightTargetItem(ViewConfiguration configuration, TargetScan targetScan, Point controlPoint, bool useConstantName) 
        : base(configuration, targetScan)
    {
      if (targetScan == null)
      {
        throw new NullReferenceException("targetScan");
      }

      HideName = useConstantName;
      ControlPoint = controlPoint;
      FirstName = Name;
    }

    /// <summary>Gets or sets the first name.</summary>
    /// <value>The first name.</value>
    public string FirstName { get; private set; }
    #endregion

    public override Target Target
    {
      get { return Value.Target; }
      set { }
    }

    /// <summary>Gets or sets a value indicating whether [hide name].</summary>
    /// <value><c>true</c> if [hide name]; otherwise, <c>false</c>.</value>
    public bool HideName
    {
      get
      { return _hideName; }
      set
      {
        if (_hideName != value)
        {
          _hideName = value;
          OnPropertyChanged("NameXaml");
        }
      }
    }

    private Guid NullId { get { return Guid.Empty; } }

    /// <summary>Gets the PickId.</summary>
    /// <value>The value.</value>
    public Guid PickId
    {
      get { if (Value == null) { return NullId; } else { return Value.Id; } }
    }

    /// <summary>Gets the ScannedId.</summary>
    /// <value>The value.</value>
    public Guid ScannedId
    {
      get { if (Result == null) { return NullId; } else { return Result.Id; } }
    }

    /// <summary>Gets or sets the name.</summary>
    /// <value>The name.</value>
    public string Name
    {
      get
      {
        if (Value == null)
        {
          return null;
        }

        return Value.Target.Id;
      }
      set
      {
        SetId(value);
        HideName = false;
      }
    }

    private void SetId(string e)
    {
      Value.Target.Id = e;
      if (Result != null)
      {
        Result.Target.Id = e;
        Result.Name = e;
      }
    }

    #region BackToHidden
    /// <summary>Backs to hidden.</summary>
    public void BackToHidden()
    {
      SetId(FirstName);
      HideName = true;
    }

    #endregion

    internal void UnScan(IScanStore scanStore)
    {
      if (Result != null)
      {
        if (scanStore != null)
        {
          scanStore.DeleteResult(Result);
        }

        Result = null;
      }
    }

    /// <summary>Reloads the scan result of this target from the store, as stored now.</summary>
    internal void LoadScan(IScanStore scanStore)
    {
      if (Result == null)
      {
        return;
      }

      var stored = scanStore.GetResults(Result.ProjectId, Result.SetupId).FirstOrDefault(e => e.Id == Result.Id) as TargetScanResult;
      if (stored != null)
      {
        Result = stored;
      }
    }

    /// <summary>Sets the scaned.</summary>
    /// <value>The set scaned.</value>
    public TargetScanResult SetScaned
    {
      set
      {
        if (Result != null && Result.ActivityId != value.ActivityId)
        {
          throw new NullReferenceException();
        }

        Result = value; 
      }
    }

    /// <summary>Gets or sets the existing backsights.</summary>
    /// <value>The existing backsights.</value>
    public BacksightDefinition BacksightDefinition
    {
      get
      {
        return SetupDefinitonVM.AddBacksightDefinitions(ControlPoint, PickId);
      }

      set
      {
        ControlPoint = value.BacksightPoint;
      }
    }

    /// <summary>Gets the name xaml.</summary>
    /// <value>The name xaml.</value>
    public string NameXaml
    {
      get
      {
        if (!_hideName)
        {
          return Name;
        }

        return "----";
      }
    }

    /// <summary>Gets the type of the target.</summary>
    /// <value>The type of the target.</value>
    public string TypeName
    {
      get { return Target.TypeName; }
    }

    /// <summary>Gets the height of the target.</summary>
    /// <value>The height of the target.</value>
    public double TargetHeight
    {
      get { return Target.Height; }
    }

    /// <summary>Gets the scanned center.</summary>
    /// <value>The scanned center.</value>
    public TargetScanResultState MeasuredCenter
    {
      get
      {
        if (Result != null)
        {
          return Result.MeasuredCenter != null ? 
            TargetScanResultState.MeasurementSucceeded :
            TargetScanResultState.MeasuredCenterMissing;
        }

        return TargetScanResultState.NotScanned;
      }
    }

    /// <summary>Gets the get target selected.</summary>
    /// <value>The get target selected.</value>
    public BacksightTargetItem GetTargetSelected
    {
      get { return this; }
    }

    /// <summary>Gets the get target scan result.</summary>
    /// <value>The get target scan result.</value>
    public TargetScanResult GetTargetScanResult
    {
      get { return Result; }
    }

    #region Rename
    /// <summary>Renames the specified name.</summary>
    /// <param name="name">The name.</param>
    public void Rename(string name)
    {
      FirstName = name;
    }
    #endregion
  }
}
