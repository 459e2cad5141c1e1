/*
 * Panel over a scan viewer where the user fences windows in a 2D or 3D preview and either collects
 * them as detail scans or picks one window as a field of view. OnAddScanToList turns the fenced
 * window into a DefinedScan and records the window in SelectedWindows. OnScanR and
 * OnSelectFieldOfView then pop the panel and leave their outcome in StartScanMode or
 * DefinedWindow. Popping is refused while unstarted scans remain until the user confirms the
 * discard. ShowNoOfScans and NoOfScans are computed from DefinedScans, so every change to the list
 * raises their change notifications by hand.
 */
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Model.Scan.TaskParameters;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Alrinor.Scanning.View.Model
{
  using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
  public class DefineScanWindowFromScanVM : ScanViewerVM, IDefinedScans, IViewModelBase, IReturnButton
  {
    /// <summary>
    /// Static, so it is shared by all instances: each push adds one and each OnPopPanel call
    /// subtracts one.
    /// </summary>
    private static int instanceCount = 0;
    private ScanParameter scanParameter;
    private readonly MmiMode mmiMode;
    private bool discardConfirmed;
    private bool isToolboxExpanded;
    private int toolboxWidth;
    private TaskType startScanMode;
    private HxWindow definedWindow;
    private ObservableCollection<DefinedScan> definedScans;
    private ObservableCollection<HxWindow> selectedWindows;

    public bool MmiMode_Simple
    {
      get
      {
        return mmiMode == MmiMode.Simple;
      }
    }

    public bool MmiMode_Full
    {
      get
      {
        return mmiMode == MmiMode.Full;
      }
    }

    public bool MmiMode_NO_P15
    {
      get
      {
        return mmiMode != MmiMode.Simple;
      }
    }

    public TaskType StartScanMode
    {
      get
      {
        return startScanMode;
      }
      protected set
      {
        startScanMode = value;
      }
    }

    public HxWindow DefinedWindow
    {
      get
      {
        return definedWindow;
      }
      protected set
      {
        definedWindow = value;
      }
    }

    public ObservableCollection<DefinedScan> DefinedScans
    {
      get
      {
        return definedScans;
      }
      private set
      {
        definedScans = value;
      }
    }

    public ObservableCollection<HxWindow> SelectedWindows
    {
      get
      {
        return selectedWindows;
      }
      private set
      {
        selectedWindows = value;
      }
    }

    private bool HasDefinedScans
    {
      get
      {
        if (DefinedScans != null)
          return DefinedScans.Count > 0;
        return false;
      }
    }

    public ScanSettingType ActiveScanSetting
    {
      get
      {
        return scanParameter.ActiveScanSetting;
      }
    }

    public bool IsToolboxExpanded
    {
      get
      {
        return isToolboxExpanded;
      }
      set
      {
        if (isToolboxExpanded == value)
          return;
        isToolboxExpanded = value;
        // Expanding gives a width of 88 and collapsing gives 44. The width setter raises its own
        // notification.
        ToolboxWidth = isToolboxExpanded ? 88 : 44;
        OnPropertyChanged("IsToolboxExpanded");
      }
    }

    public int ToolboxWidth
    {
      get
      {
        return toolboxWidth;
      }
      set
      {
        if (toolboxWidth == value)
          return;
        toolboxWidth = value;
        OnPropertyChanged("ToolboxWidth");
      }
    }

    public bool ShowNoOfScans
    {
      get
      {
        return DefinedScans.Any();
      }
    }

    public int NoOfScans
    {
      get
      {
        return DefinedScans.Count;
      }
    }

    public DefineScanWindowFromScanVM(IViewContext context, ScanParameter scanParameter, IEnumerable<RangeScanResult> results, RangeScanResult selectedResult, ViewerSettings viewerSettings = null)
      : base(context, results, selectedResult, viewerSettings)
    {
      DefinedScans = new ObservableCollection<DefinedScan>();
      SelectedWindows = new ObservableCollection<HxWindow>();
      StartScanMode = TaskType.None;
      // The field starts out false, so this assignment passes the equality check and sets the
      // width to 88.
      IsToolboxExpanded = true;
      this.scanParameter = scanParameter;
      mmiMode = context.Environment.CurrentMmiMode;
    }

    /// <summary>
    /// In 3D preview a selected window inside BubblePreview is needed; in 2D preview the fence
    /// rectangle itself must exist. Fence mode is required in both.
    /// </summary>
    public bool OnCanAddScanToList()
    {
      if (Preview3D)
        return BubblePreview != null && FenceMode && SelectedWindow != null;
      if (Preview != null && FenceMode)
        return FenceWindow.HasValue;
      return false;
    }

    public void OnAddScanToList()
    {
      if (!OnCanAddScanToList())
        return;
      HxWindow window = GetFencedWindow();
      // The detail setting is made active before the settings for the window are read.
      scanParameter.ActiveScanSetting = ScanSettingType.DetailScanSetting;
      ScanSetting detailScanSettings = GetDetailScanSettings(window);
      // Null means the median distance could not be found, and a warning has already been shown,
      // so nothing is added.
      if (detailScanSettings == null)
        return;
      // Line counts come from the scan distance, the resolution and the window's angular span:
      // azimuth for the first count, elevation for the second.
      int lineCount1 = RangeScan.GetLineCount(detailScanSettings.Distance, detailScanSettings.HorizontalResolution, window.DeltaAz);
      int lineCount2 = RangeScan.GetLineCount(detailScanSettings.Distance, detailScanSettings.VerticalResolution, window.DeltaEl);
      DefinedScans.Add(new DefinedScan(window, lineCount1, lineCount2, detailScanSettings, true));
      OnPropertyChanged("ShowNoOfScans");
      OnPropertyChanged("NoOfScans");
      SelectedWindows.Add(window);
      OnPropertyChanged("SelectedWindows");
      // Setting false and then true runs the FenceMode setter through both values; assigning true
      // alone would leave it unchanged.
      FenceMode = false;
      FenceMode = true;
    }

    public bool OnCanTargets()
    {
      return !MmiMode_Simple;
    }

    public void OnTargets()
    {
      if (!OnCanTargets())
        return;
      // Runs on a confirmed discard, or at once when there is nothing to discard. It empties both
      // lists before opening the target definition panel.
      Action leaveAction = () =>
      {
        DefinedScans.Clear();
        SelectedWindows.Clear();
        var panel = new TargetDefinitionVM(Context, scanParameter, ScanControl.GetCurrentSetup(), Results);
        PanelStack.Push(panel, null);
      };
      if (DefinedScans.Count > 0)
        MessageBoxYesNo("Confirmation", "Do you want to discard the defined scans and leave the scan list?", leaveAction, null);
      else
        leaveAction();
    }

    public bool OnCanScanR()
    {
      // With no defined scans, scanning falls back to the field of view rule, so a fenced window
      // that OnScanR can add is still needed.
      if (!HasDefinedScans)
        return OnCanSelectFieldOfView();
      return true;
    }

    public void OnScanR()
    {
      if (!OnCanScanR())
        return;
      // Adds the current fence first, if there is one, so a scan that has only been drawn is
      // included.
      OnAddScanToList();
      if (!HasDefinedScans)
        return;
      // Once StartScanMode is no longer None, OnPopPanel lets the pop through without the discard
      // question, provided the task type differs from None.
      StartScanMode = scanParameter.DetailScanSetting.TaskType;
      PanelStack.Pop();
    }

    public void OnOpenScPref()
    {
      var detailScanParametersVm = new DetailScanParametersVM(Context, scanParameter);
      PanelStack.Push(detailScanParametersVm, () =>
      {
        // Changes from the preferences panel are adopted only when it reports them saved;
        // otherwise the earlier parameters stay.
        if (!detailScanParametersVm.ParametersSaved)
          return;
        scanParameter = detailScanParametersVm.LocalScanParameter;
      });
    }

    public bool OnCanOpenScPref()
    {
      return true;
    }

    public void OnSelectFieldOfView()
    {
      if (!OnCanSelectFieldOfView())
        return;
      DefinedWindow = GetFencedWindow();
      PanelStack.Pop();
    }

    public bool OnCanSelectFieldOfView()
    {
      // A field of view can only be chosen while no scans are in the list; the fence rules match
      // OnCanAddScanToList.
      if (Preview3D)
        return BubblePreview != null && FenceMode && SelectedWindow != null && DefinedScans.Count == 0;
      if (Preview != null && FenceMode && FenceWindow.HasValue)
        return DefinedScans.Count == 0;
      return false;
    }

    public void OnViewScanList()
    {
      var definedScansVm = new DefinedScansVM(Context, DefinedScans);
      PanelStack.Push(definedScansVm, () =>
      {
        // Rebuilt from DefinedScans after the list panel closes, so the windows shown match the
        // scans that remain.
        SelectedWindows = new ObservableCollection<HxWindow>(DefinedScans.Select(e => e.Window));
        OnPropertyChanged("SelectedWindows");
        OnPropertyChanged("ShowNoOfScans");
        OnPropertyChanged("NoOfScans");
      });
    }

    public bool OnCanViewScanList()
    {
      return HasDefinedScans;
    }

    public override void OnPushPanel()
    {
      ++instanceCount;
      base.OnPushPanel();
    }

    public override void OnPopPanel(ref bool refusePopping)
    {
      --instanceCount;
      // Set only by the confirmation callback below. On that second pop the lists are emptied and
      // the base pop goes ahead.
      if (discardConfirmed)
      {
        DefinedScans.Clear();
        SelectedWindows.Clear();
      }
      // First pop with unstarted scans: the pop is refused and a Yes answer sets the flag and pops
      // again. A No answer leaves the panel open.
      if (!discardConfirmed && StartScanMode == TaskType.None && HasDefinedScans)
      {
        refusePopping = true;
        MessageBoxYesNo("Confirmation", "Do you want to discard the defined scans and leave the scan list?", () =>
        {
          discardConfirmed = true;
          PanelStack.Pop();
        }, null);
      }
      else
        base.OnPopPanel(ref refusePopping);
    }

    private ScanSetting GetDetailScanSettings(HxWindow window)
    {
      // With the median reference, settings are derived for the median distance to the window.
      // Otherwise the stored detail setting is used as it is.
      if (scanParameter.DetailScanSetting.ResolutionReferenceDistance == ResolutionReferenceDistance.Median)
      {
        double? windowMedianDistance = GetWindowMedianDistance(window);
        if (!windowMedianDistance.HasValue)
          return null;
        return DetailScanSettingTransformation.GetValidScanSettings(scanParameter.CloneT(), window, windowMedianDistance.Value);
      }
      return scanParameter.DetailScanSetting.CloneT();
    }

    private double? GetWindowMedianDistance(HxWindow window)
    {
      // Null when the median cannot be calculated; the warning is shown here and null is passed on
      // to the caller.
      double? medianDistanceToWindow = ScanStore.GetMedianDistanceToWindow(CurrentProject.Id, SelectedResult.Id, window);
      if (!medianDistanceToWindow.HasValue)
        MessageBoxOk("Warning", "Could not calculate mean distance to selected window.", MessageBoxImage.Warning, null, new object[0]);
      return medianDistanceToWindow;
    }

    protected HxWindow GetFencedWindow()
    {
      double left;
      double right;
      double top;
      double bottom1;
      // In 3D preview the selected window already holds angles. In 2D the fence rectangle is given
      // as fractions of the preview window and is mapped to angles.
      if (Preview3D)
      {
        left = SelectedWindow.Left;
        right = SelectedWindow.Right;
        top = SelectedWindow.Top;
        bottom1 = SelectedWindow.Bottom;
      }
      else
      {
        var rect = FenceWindow.Value;
        // Azimuth grows to the right: with Left 0, DeltaAz 2 and rect.Left 0.25, left is 0.5.
        left = Preview.Window.Left + Preview.Window.DeltaAz * rect.Left;
        right = Preview.Window.Left + Preview.Window.DeltaAz * rect.Right;
        // Elevation falls as the rectangle goes down: with Top 1.0, DeltaEl 0.5 and rect.Top 0.2,
        // top is 0.9.
        top = Preview.Window.Top - Preview.Window.DeltaEl * rect.Top;
        bottom1 = Preview.Window.Top - Preview.Window.DeltaEl * rect.Bottom;
      }
      // Half of one angular step of the selected scan. With DeltaAz 2 and NumAz 1000 it is 0.001,
      // and every edge is moved back by that amount.
      double halfAzStep = SelectedResult.Window.DeltaAz / (2 * SelectedResult.NumAz);
      double halfElStep = SelectedResult.Window.DeltaEl / (2 * SelectedResult.NumEl);
      double shiftedLeft = left - halfAzStep;
      double right1 = right - halfAzStep;
      double shiftedTop = top - halfElStep;
      double bottom2 = bottom1 - halfElStep;
      // Top is capped and bottom is floored at fixed elevation limits before the window is built.
      double top1 = Math.Min(shiftedTop, 1.5707963267948966);
      double bottom3 = Math.Max(bottom2, -0.9599310885968813);
      return HxWindow.FromLTRB(shiftedLeft, top1, right1, bottom3);
    }
  }
}
