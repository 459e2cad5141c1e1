using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
  /// <summary>
  /// View model base class for displaying the panel to create a new or edit a specified target.
  /// </summary>
  public class NewOrEditTargetVM : ViewModelBase
  {
    private TargetType _targetType;
    private string _name;
    private double _diameter;
    private TargetFitType _targetFitType;
    private double _targetHeight;
    private double _targetOffset;
    private IEnumerable<TargetType> _availableTargetTypes;

    /// <summary>
    /// Constuctor.
    /// </summary>
    public NewOrEditTargetVM(IViewContext context, TargetType targetType)
      : base(context)
    {
      _targetType = targetType;

      // set available target types
      IEnumerable<TargetType> targetTypes;
      if (!TargetType.FactoryDefaults.TryGetValue(Environment.ScannerType, out targetTypes))
      {
        targetTypes = TargetType.FactoryDefaults[ScannerType.ScanStationP40];
      }
      AvailableTargetTypes = targetTypes;
    }

    /// <summary>
    /// Target types available for selection from the Target Type combo box.
    /// </summary>
    public IEnumerable<TargetType> AvailableTargetTypes
    {
      get
      {
        return _availableTargetTypes;
      }
      private set
      {
        _availableTargetTypes = value;
      }
    }

    /// <summary>
    /// Updates the status flags used to determine whether command are enabled or not.
    /// </summary>
    public override void UpdateView()
    {
      if (string.IsNullOrEmpty(Name))
      {
        StatusText = StringTable.Translate("Please enter a target type name!@StatusBar");
        return;
      }

      if (TargetNameAlreadyUsed())
      {
        StatusText = StringTable.Translate("This target type name is already in use!@StatusBar");
        return;
      }

      StatusText = null;
    }

    /// <summary>
    /// Gets or sets the name of the target type.
    /// </summary>
    public string Name
    {
      get
      { return _name; }
      set
      {
        if (_name == value)
        {
          return;
        }
        _name = value;
        OnPropertyChanged("Name");
      }
    }

    /// <summary>
    /// Gets or sets the diameter of a spherical target type in meters.
    /// </summary>
    public double Diameter
    {
      get
      { return _diameter; }
      set
      {
        if (Math.Abs(_diameter - value) < 0.000001)
        {
          return;
        }
        _diameter = value;
        OnPropertyChanged("Diameter");
      }
    }

    /// <summary>
    /// Gets or sets the type of the target fit.
    /// </summary>
    public TargetFitType TargetFitType
    {
      get
      { return _targetFitType; }
      set
      {
        if (_targetFitType == value)
        {
          return;
        }
        _targetFitType = value;
        OnPropertyChanged("TargetFitType");

        if (TargetFitType != TargetFitType.Sphere)
        {
          Diameter = TargetFitType.GetDefaultDiameter();
        }
      }
    }

    /// <summary>
    /// Gets or sets the target height.
    /// </summary>
    public double TargetHeight
    {
      get
      { return _targetHeight; }
      set
      {
        if (Math.Abs(_targetHeight - value) < 0.000001)
        {
          return;
        }
        _targetHeight = value;
        OnPropertyChanged("TargetHeight");
      }
    }

    /// <summary>
    /// Gets or sets the distance between the target point and the target center
    /// </summary>
    public double TargetOffset
    {
      get
      { return _targetOffset; }
      set
      {
        if (Math.Abs(_targetOffset - value) < 0.000001)
        {
          return;
        }
        _targetOffset = value;
        OnPropertyChanged("TargetOffset");
      }
    }

    /// <summary>
    /// Command handler which stores the newly created target and closes the create target panel.
    /// </summary>
    public void OnStore()
    {
      if (!OnCanStore())
      {
        return;
      }

      if (_targetType != null)
      {
        _targetType.Name = Name;
        _targetType.Diameter = Diameter;
        _targetType.FitType = TargetFitType;
        _targetType.DefaultHeight = TargetHeight;
        _targetType.TargetOffset = TargetOffset;
      }
      else
      {
        _targetType = new TargetType(Name, TargetHeight, TargetOffset, TargetFitType, Diameter);
        Configuration.ShowTargetType(_targetType);
      }

      Context.SaveConfiguration();

      PanelStack.Pop();
    }

    /// <summary>
    /// Gets a indicator if the store command is enabled or not.
    /// </summary>
    /// <returns></returns>
    public bool OnCanStore()
    {
      if (string.IsNullOrEmpty(Name))
      {
        return false;
      }

      if ((_targetType != null) && (_targetType.Class == TargetClass.Permanent))
      {
        return false;
      }

      return (!TargetNameAlreadyUsed());
    }

    /// <summary>
    /// Checks if a other existing target has already the selected name
    /// </summary>
    /// <returns>True if a other target has already the name</returns>
    private bool TargetNameAlreadyUsed()
    {
      return Configuration.GetTargetTypes().Any(e => (e != _targetType) && (e.Name == Name));
    }

    /// <summary>
    /// Called when the cancel command is executed.
    /// </summary>
    public void OnCancel()
    {
      BackToMainMenu();
    }

    /// <summary>
    /// Initialize with the target definition with the data from the current selected target type
    /// </summary>
    public void Init()
    {
      if (_targetType != null)
      {
        // if any target type is selected, it is overtaken from the scan parameter class
        this.TargetFitType = _targetType.FitType;
        this.Diameter = _targetType.Diameter;
        this.Name = _targetType.Name;
        this.TargetHeight = _targetType.DefaultHeight;
        this.TargetOffset = _targetType.TargetOffset;
      }
      else
      {
        // no target type found so we use a newly created one
        this.TargetFitType = TargetFitType.Sphere;
        this.Diameter = TargetFitType.Sphere.GetDefaultDiameter();
        this.Name = "";
        this.TargetHeight = 0.0;
        this.TargetOffset = 0.0;

        Title = StringTable.Translate("New Target@TitleBar");
      }
    }
  }
}
