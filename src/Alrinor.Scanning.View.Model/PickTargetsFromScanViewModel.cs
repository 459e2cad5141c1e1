using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using System.Collections.ObjectModel;
using Point = System.Windows.Point;

namespace Alrinor.Scanning.View.Model
{
  using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
  /// <summary>
  /// ViewModel and business logic for defining targets from a scan result.
  /// </summary>
  public sealed class PickTargetsFromScanViewModel : PickVectorFromScanViewModel, IPickTargets
  {
    /// <summary>
    /// Defined target scans, based on one rough scan.
    /// </summary>
    private readonly DefinedTargetScanViewModel _definedTargetScans;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentVm">View-model for defining targets.</param>
    /// <param name="scanParameters">Scan Configuration.</param>
    /// <param name="results">Previous range scan results.</param>
    /// <param name="target">Selected target type.</param>
    /// <param name="selectedResult">Previous selected range scan.</param>
    public PickTargetsFromScanViewModel(
      TargetDefinitionVMBase parentVm,
      ScanParameter scanParameters,
      IEnumerable<RangeScanResult> results,
      Target target,
      RangeScanResult selectedResult = null,
      ViewerSettings settings = null)
      : base(parentVm.Context, results, selectedResult, settings)
    {
      // Defines the mode for the mouse interactions of the viewer.
      this.PickTargetMode = false;

      _definedTargetScans = new DefinedTargetScanViewModel(parentVm, scanParameters, target);
      _definedTargetScans.PropertyChanged += ScanParameterOnPropertyChanged;
      IsToolboxExpanded = true;
      this.PanMode = true;
    }

    /// <summary>
    /// Gets the target.
    /// </summary>
    public Target Target
    {
      get { return _definedTargetScans.Target; }
    }

    /// <summary>
    /// Overrides preview of the base class to store the setting in the configuration.
    /// </summary>
    public override bool Preview3D
    {
      get
      {
        return Configuration.Preview3D;
      }
      set
      {
        if (Configuration.Preview3D == value)
        {
          return;
        }

        Configuration.Preview3D = value;
        Context.SaveConfiguration();

        ReloadPreview();
        OnPropertyChanged("Preview3D");
      }
    }

    /// <summary>
    /// Gets or sets the defined target scans.
    /// </summary>
    public ObservableCollection<TargetScanListItem> DefinedTargetScans
    {
      get { return _definedTargetScans.DefinedTargetScans; }
      set { _definedTargetScans.DefinedTargetScans = value; }
    }

    /// <summary>
    /// Gets or sets number of targets.
    /// </summary>
    public int NoOfTargets
    {
      get { return _definedTargetScans.NoOfTargets; }
      set { _definedTargetScans.NoOfTargets = value; }
    }

    private bool _isToolboxExpanded;
    /// <summary>
    /// Gets or sets a flag that indicates if the toolbox is expanded or collapsed.
    /// </summary>
    public bool IsToolboxExpanded
    {
      get { return _isToolboxExpanded; }
      set
      {
        if (_isToolboxExpanded == value)
        {
          return;
        }

        _isToolboxExpanded = value;
        ToolboxWidth = _isToolboxExpanded ? 88 : 44;
        OnPropertyChanged("IsToolboxExpanded");
      }
    }

    private int _toolboxWidth;
    /// <summary>
    /// Gets or sets toolbox width in pixel.
    /// </summary>
    public int ToolboxWidth
    {
      get { return _toolboxWidth; }
      set
      {
        if (_toolboxWidth == value)
        {
          return;
        }

        _toolboxWidth = value;
        OnPropertyChanged("ToolboxWidth");
      }
    }

    /// <summary>
    /// Is computed if the command Continue is enabled.
    /// </summary>
    /// <returns>True, when command. Otherwise, false.</returns>
    public override bool OnCanContinue()
    {
      if (DefinedTargetScans.Any())
      {
        return true;
      }
      return base.OnCanContinue();
    }

    /// <summary>
    /// Confirm button for changes.
    /// </summary>
    public override void OnContinue()
    {
      if (!OnCanContinue())
      {
        return;
      }

      if (PickedDirectionAvailable)
      {
        AddTargetToList();
      }
      PanelStack.Pop();
    }

    /// <summary>
    /// Is computed if the command DoubleClick is enabled.
    /// </summary>
    /// <returns>True, when command. Otherwise, false.</returns>
    public override bool OnCanDoubleClick()
    {
      if (Preview3D)
      {
        if (BubblePreview == null)
        {
          return false;
        }
      }
      else
      {
        if (Preview == null)
        {
          return false;
        }
      }

      if (Environment.RunsOnScanner)
      {
        return ViewerMode == ViewerMode.None;
      }

      return ViewerMode == ViewerMode.None || ViewerMode == ViewerMode.Pan;
    }

    /// <summary>
    /// Clicked on the pick point.
    /// </summary>
    public override void OnDoubleClick(object parameter)
    {
      if (parameter is Point)
      {
        PickedPoint = (Point)parameter;
      }
      else if (parameter is Direction)
      {
        PickedDirection = (Direction)parameter;
      }
      else
      {
        return;
      }

      AddTargetToList();

      if (string.IsNullOrWhiteSpace(Configuration.TargetIdPrefix))
      {
        // No target id input is required.
        PanelStack.Pop();
      }
    }

    private bool _discard;
    /// <summary>
    /// Asks the user whether defined targets should be discarded before the panel is popped.
    /// </summary>
    /// <param name="refusePopping"></param>
    public override void OnPopPanel(ref bool refusePopping)
    {
      if (!ReturnButton)
      {
        return;
      }

      if (_discard)
      {
        return;
      }

      // Ask if user wants to discard
      bool hasData = (NoOfTargets > 0);
      if (!hasData)
      {
        return;
      }

      Action onDiscard = () =>
      {
        _discard = true;
        DefinedTargetScans.Clear();
        PanelStack.Pop();
      };

      MessageBoxYesNo("Changes will be discarded.", "Do you really want to continue?", onDiscard);
      refusePopping = true;
      ReturnButton = false;
    }

    /// <summary>
    /// Is computed if the command ShowList is enabled.
    /// </summary>
    public bool OnCanShowList()
    {
      return _definedTargetScans.OnCanShowList();
    }

    /// <summary>
    /// Command handler which open the list view.
    /// </summary>
    public void OnShowList()
    {
      _definedTargetScans.OnShowList();
    }

    /// <summary>
    /// Is computed if the command AddPickToList is enabled.
    /// </summary>
    /// <returns>True, when the command is enabled. Otherwise, false.</returns>
    public bool OnCanAddTargetToList()
    {
      if (string.IsNullOrEmpty(Configuration.TargetIdPrefix))
      {
        return false;
      }

      return PickedDirectionAvailable;
    }

    /// <summary>
    /// Add picked target to target list.
    /// </summary>
    public void OnAddTargetToList()
    {
      if (!OnCanAddTargetToList())
      {
        return;
      }

      AddTargetToList();
    }

    private void ScanParameterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      OnPropertyChanged(e.PropertyName);
    }


    /// <summary>
    /// Adds a target scan for the vector of the picked direction to the target list.
    /// </summary>
    private void AddTargetToList()
    {
      Vector vector = GetVectorFromPickedDirection();

      if (vector == null)
      {
        return;
      }

      AddDefinedTargetScan(vector);
    }

    /// <summary>
    /// Adds a new defined target scan according to the 
    /// picked vector.
    /// </summary>
    /// <param name="pickedVector"></param>
    public void AddDefinedTargetScan(Vector pickedVector)
    {
      _definedTargetScans.AddDefinedTargetScan(pickedVector);
      GenerateNewTarget();
      PickedDirection = null;
    }

    /// <summary>
    /// Resolves range scan mode based on the target type and number of targets.
    /// </summary>
    /// <returns>The range scan mode in dependency of target type and number of targets.</returns>
    public RangeScanMode GetRangeScanMode()
    {
      return _definedTargetScans.GetRangeScanMode();
    }

    /// <summary>
    /// Generates a new target.
    /// </summary>
    public void GenerateNewTarget()
    {
      _definedTargetScans.GenerateNewTarget();
    }
  }
}
