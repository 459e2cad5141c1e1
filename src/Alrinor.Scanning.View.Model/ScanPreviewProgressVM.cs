/*
 * Polls the scanner on a timer for a live preview image and scan progress, and exposes them as
 * bindable properties for the scan progress page. Each 500 ms tick starts one asynchronous fetch
 * for each. The preview and progress callbacks store the results, raise change notifications and
 * refresh the command states. Preview_Data holds the image back for the first 5 s unless the scan
 * reports no time left, and after 60 s the polling slows to every 2 s. While the scan is
 * unfinished, popping the page cancels the scan and is refused instead. Complet marks completion
 * and pops the page, and the timer is disposed only once a pop is accepted.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
  public class ScanPreviewProgressVM : ViewModelBase
  {
    #region -|- fields

    /// <summary>
    /// Its Activities are searched by the progress ActivityId in OnProgressUpdate to find the scan
    /// that is running.
    /// </summary>
    private readonly ActivityGroup _activityGroup;
    /// <summary>
    /// MinValue means Preview_Data has not been read yet, and the first read sets both deadlines.
    /// </summary>
    private DateTime _overdrawTime = DateTime.MinValue;
    /// <summary>
    /// Deadline after which OnPreviewUpdate switches the timer to the slower interval.
    /// </summary>
    private DateTime _allowedOverdrawTime = DateTime.MinValue;
    /// <summary>
    /// Latches to true once a preview with zero TimeLeft is seen, so the 5 s hold-back no longer
    /// applies.
    /// </summary>
    private bool _lastPreviewImage = false;
    /// <summary>
    /// Stops the same preview buffer from being converted to grey twice, and OnPreviewUpdate resets
    /// it for each new preview.
    /// </summary>
    private bool _monoDone;
    private Guid _currentTargetId;
    private int _rangeModeIndex;
    private Timer _timer;
    /// <summary>
    /// Makes the timer interval change happen only once.
    /// </summary>
    private bool _stopTimer;
    private readonly AsyncFunc<LivePreview> _previewUpdateFunc;
    private readonly AsyncFunc<ScanControlProgress> _progressUpdateFunc;
    private ScanControlProgress _progress;
    private bool _popAlwaysPage;
    /// <summary>
    /// Set by Complet and read by OnPushPanel, OnPopPanel and OnQuit to decide between popping and
    /// cancelling.
    /// </summary>
    private volatile bool _doComplet;
    private volatile bool _doQuit;
    private bool _doCancel;
    private DateTime _timeStartOfScanPattern;
    private LivePreview _preview;

    #endregion

    /// <summary>
    /// Polls the scanner's live preview and progress while <paramref name="activityGroup"/> runs.
    /// </summary>
    public ScanPreviewProgressVM(IViewContext context, ActivityGroup activityGroup)
      : base(context)
    {
      _activityGroup = activityGroup;
      _previewUpdateFunc = new AsyncFunc<LivePreview>(ScanControl.GetLivePreview, OnPreviewUpdate);
      _progressUpdateFunc = new AsyncFunc<ScanControlProgress>(ScanControl.GetProgress, OnProgressUpdate);
      // The first tick comes after 500 ms and then repeats every 500 ms until OnPreviewUpdate
      // changes the interval.
      _timer = new Timer(OnTimer, null, TimeSpan.FromMilliseconds(500), TimeSpan.FromMilliseconds(500));
    }

    #region -|- properties

    public LivePreview Preview
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return _preview; }
      [MethodImpl(MethodImplOptions.NoInlining)] set { _preview = value; }
    }

    public bool LimitZoom
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _limitZoom;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        _limitZoom = value;
      }
    }
    private bool _limitZoom = false;

    public byte[] Preview_Data
    {
      // The getter has side effects: it updates LimitZoom, starts the hold-back deadlines and may
      // recolour the buffer in place.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        var pv = Preview;

        if (pv != null && pv.Data != null)
        {
          var tmp = LimitZoom;
          // LimitZoom mirrors the preview's CoarseScan flag and raises a notification only when
          // the value actually changes.
          LimitZoom = pv.CoarseScan;
          if (tmp != LimitZoom)
            OnPropertyChanged("LimitZoom");
        }

        if (_overdrawTime == DateTime.MinValue)
        {
          // For example, a first read at t=0 hides the image until t=5 s and lets the timer slow
          // down after t=60 s.
          _overdrawTime = DateTime.Now + TimeSpan.FromSeconds(5);
          _allowedOverdrawTime=DateTime.Now + TimeSpan.FromSeconds(60);
        }
        // Because && binds tighter than ||, this reads as old value || (pv != null && TimeLeft is
        // zero).
        _lastPreviewImage = _lastPreviewImage || pv!=null && pv.TimeLeft.Ticks == 0;

        if (_overdrawTime < DateTime.Now || _lastPreviewImage)
          if (pv != null)
          {
            var data = pv.Data;
            // The conversion works on the returned array itself, at most once per preview, and
            // only for buffers longer than 10 bytes.
            if (!_monoDone && Configuration.MonochromePreview && data != null && data.Length > 10)
            {
              _monoDone = true;
              ImageUtils.PseudoColorsToScaleLookup(data, IntensityColorMap.Grey);
            }
            return data;
          }
        return null;
      }
    }
    

    public override Guid CurrentTargetTypeId
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return _currentTargetId; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        if (_currentTargetId == value)
          return;
        _currentTargetId = value;
        OnPropertyChanged("CurrentTargetTypeId");
        // CurrentTargetFitTypeId is derived from this id, so its notification is raised as well.
        OnPropertyChanged("CurrentTargetFitTypeId");
      }
    }

    public override Guid CurrentTargetFitTypeId
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        var trgType = Configuration.GetTargetTypes().FirstOrDefault(e => e.Id == CurrentTargetTypeId);
        if (trgType == null)
          return Guid.Empty;
        // A type whose class is not Auto maps its FitType to a target id, an Auto type returns its
        // own id, and an unknown id gives Guid.Empty.
        return trgType.Class != Data.TargetClass.Auto ? TargetType.TargetFitTypeToTargetId(trgType.FitType) : CurrentTargetTypeId;
      }
    }

    public bool ApplyRangeFilter
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _applyRangeFilter;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set {
        if (_applyRangeFilter == value)
          return;
        _applyRangeFilter = value;
        OnPropertyChanged("ApplyRangeFilter");
      }
    }
    private bool _applyRangeFilter;

    public override int RangeModeIndex
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return _rangeModeIndex;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (_rangeModeIndex == value)
          return;
        _rangeModeIndex = value;
        OnPropertyChanged("RangeModeIndex");
      }
    }
    #endregion

    #region -|- ViewModelBase overrides

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnPushPanel()
    {
      // Marks the start time that CanShowTimespan measures against.
      _timeStartOfScanPattern = DateTime.Now;
      base.OnPushPanel();

      // If the scan finished before the page was shown, the page pops itself at once; otherwise
      // the flag lets Complet pop it later.
      if (_doComplet)
        PanelStack.Pop(); // can't call RemovePanel directly, because we're called from OnPushPanel()
      else
        _popAlwaysPage = true;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnPopPanel(ref bool refusePopping)
    {
      // While the scan has not completed, a pop request cancels the scan and is refused, so the
      // page stays until Complet runs.
      if (!_doComplet)
        OnCancel();

      refusePopping |= !_doComplet;

      base.OnPopPanel(ref refusePopping);
      if (!refusePopping)
      {
        _timer.Dispose();
        _timer = null;
      }
    }

    #endregion

    #region -|- commands for progress bar

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnCancel()
    {
      // Cancelling only happens while the scanner is scanning without error and the latest
      // progress allows it.
      if (!OnCanCancel())
        return;
      _doCancel = true;
      ScanControl.Cancel();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool OnCanCancel()
    {
      return ScannerState.CheckFlagAndNoError(ScanControlState.Scanning) &&
        _progress != null && _progress.CanCancel;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnQuit()
    {
      if (!OnCanCancel())
        return;
      _doQuit = true;
      ScanControl.Cancel();
      // If completion already happened, nothing navigates here; otherwise the page leaves at once,
      // and a later Complet also goes back because _doQuit is set.
      if (!_doComplet)
        BackToMainMenu();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool OnCanQuit()
    {
      return OnCanCancel();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnSuspend()
    {
      if (!OnCanSuspend())
        return;
      ScanControl.Suspend();
      // ToolBarNr switches to 1 here, and OnResume sets it back to 0.
      ToolBarNr = 1;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool OnCanSuspend()
    {
      return ScannerState.CheckFlagAndNoError(ScanControlState.Scanning) &&
        _progress != null && _progress.CanSuspend;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnResume()
    {
      ScanControl.Resume();
      ToolBarNr = 0;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool OnCanResume()
    {
      return ScannerState.CheckFlagAndNoError(ScanControlState.Scanning) &&
        _progress != null && _progress.CanResume;
    }

    public bool CanShowTimespan
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        var passed = (DateTime.Now - _timeStartOfScanPattern);
        // Zero Ticks means OnPushPanel has not run yet, so there is no start time to measure from.
        if (Preview != null && _timeStartOfScanPattern.Ticks!=0)
        {          
          // For example, at 7 s with 4% done this returns true, while 2% at 7 s stays false until
          // 10 s have passed.
          if (passed > TimeSpan.FromSeconds(5) && Preview.Percent0To1 > 0.03 ||
            passed > TimeSpan.FromSeconds(10) && Preview.Percent0To1 > 0.01 ||
            passed > TimeSpan.FromSeconds(30) && Preview.Percent0To1 > 0.001)
          {
            return true;
          }
        }
        return false;
      }
    }
    #endregion

    #region Completion
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Complet(ActivityGroup g)
    {
      _doComplet = true;
      // A requested quit takes priority over popping the page.
      if (_doQuit)
      {
        BackToMainMenu();
        return;
      }
      // The pop happens only after a normal push, and never while one of the listed warm-up or
      // error screens is on top, so those screens stay visible.
      if (_popAlwaysPage && !(PanelStack.CurrentPanel is WarmUpScreenMessageVM)
        && !(PanelStack.CurrentPanel is FaultedVM)
        && !(PanelStack.CurrentPanel is SystemOverheatedVM)
        && !(PanelStack.CurrentPanel is ExtCamConnectionLostVM)
        && !(PanelStack.CurrentPanel is InitializationFailedViewModel)
        )
          PanelStack.Pop();
    }

    public bool QuitOrCancelAsked
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return _doQuit || _doCancel; }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnPreviewUpdate(LivePreview preview)
    {
      try
      {
        Preview = preview;
        // The new buffer has not been converted yet, so Preview_Data may apply the monochrome
        // lookup again.
        _monoDone = false;
        if (preview == null)
          return;
        if (ScannerState.CheckFlag(ScanControlState.Faulted))
          return;
        // Once the 60 s deadline set by Preview_Data passes, polling drops from every 500 ms to
        // every 2 s, and only once.
        if (!_stopTimer && _allowedOverdrawTime != DateTime.MinValue && _allowedOverdrawTime < DateTime.Now)
        {
          _stopTimer = true;
          _timer.Change(TimeSpan.FromSeconds(2),TimeSpan.FromSeconds(2));
        }

        OnPropertyChanged("Preview");
        OnPropertyChanged("Preview_Data");
        OnPropertyChanged("CanShowTimespan");
      }
      catch (Exception e)
      {
        ViewModelBase.Tracer.TraceEvent(TraceEventType.Warning, 1, "OnGetPreview exception {0}", e);
      }
      finally
      {
        // This also runs after the early returns for a null or faulted preview.
        DebugHelper.GetMemUsageInfo();
        DebugHelper.GcAll(100);
      }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnProgressUpdate(ScanControlProgress progress)
    {
      _progress = progress;

      // If no activity matches, neither cast below succeeds and the defaults from the scan
      // parameters and configuration are used.
      var activeScan = _activityGroup.Activities.FirstOrDefault(e => e.Id == _progress.ActivityId);

      var rangeScan = activeScan as RangeScan;
      if (rangeScan != null)
      {
        
        RangeModeIndex = (int)rangeScan.RangeScanMode;
        ApplyRangeFilter = rangeScan.ApplyRangeLimiterFilter;
      }
      else
      {
        var targetScan = activeScan as TargetScan;
        if (targetScan != null)
        {
          // A null RangeScanMode falls back to the enum's default value.
          RangeModeIndex = (int)(targetScan.RangeScanMode ?? default(RangeScanMode));
          CurrentTargetTypeId = GetTargetTypeIdFromTypeName(targetScan.Target.TypeName);
          StatusText = string.Format("{0}: '{1}' ", StringTable.Translate("Target Scan@StatusBar"), targetScan.Target.Id);
        }
        else
        {
          var scanParams = DefaultScanParameters;
          RangeModeIndex = (int)scanParams.OverviewRangeScanMode;
          ApplyRangeFilter = scanParams.MinMaxFilter.ApplyRangeFilter;
          CurrentTargetTypeId = Configuration.CurrentTargetTypeId;
        }
      }

      // The OnCan* checks read _progress, so command availability is re-evaluated after every
      // progress update.
      PanelStack.CommandConditionsChanged();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Guid GetTargetTypeIdFromTypeName(string typeName)
    {
      // The first type whose name matches wins, and no match gives Guid.Empty.
      var r = Configuration.GetTargetTypes().FirstOrDefault(e => e.Name == typeName);
      if (r == null)
        return Guid.Empty;
      return r.Id;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTimer(object state)
    {
      // Each tick asks for the preview first, then the progress.
      _previewUpdateFunc.Call();
      _progressUpdateFunc.Call();
    }
    #endregion

  }
}
