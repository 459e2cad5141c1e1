/*
 * Runs a scanner warm-up and shows a wait panel while it runs. RunWarmUp hands Warmup to
 * SetProjectAndSetup under the warm-up task type. Warmup starts a group holding one warm-up
 * activity through ScanControl. Only if that start succeeds does it push a wait panel, with pause
 * and resume disabled, whose completion calls CloseWarmup. CloseWarmup reads the last results and
 * notifies a tools-menu view model only when the run was cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Model;

namespace Alrinor.Scanning.View.Model
{
  public class DoWarmUpWork : DoWorkAbs
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DoWarmUpWork(ViewModelBase viewModelBase)
      : base(viewModelBase)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RunWarmUp()
    {
      this.SetProjectAndSetup(TaskType.WarmUp, new Action(Warmup));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Warmup()
    {
      ActivityGroup activityGroup = new ActivityGroup((string) null, new Activity[1]
      {
        new WarmUpActivity()
      });
      if (!this.ViewModelInterface.Environment.ScanControl.Run(activityGroup))
        return;
      Action complete = new Action(this.CloseWarmup);
      this.ViewModelInterface.PanelStack.Push(new WaitForTaskVM(this.Context, StringTable.Translate("WarmingUp@TitleBar"), activityGroup)
      {
        DisablePauseResume = true
      }, complete);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CloseWarmup()
    {
      // Single throws unless the last results hold exactly one entry, which matches the
      // one-activity group started in Warmup; if the view model is not a ToolsMenuBaseVM, nothing
      // is notified.
      if (Enumerable.Single<Result>((IEnumerable<Result>) this.ViewModelInterface.Environment.ScanControl.GetLastResults().Values).State != ResultState.Cancelled)
        return;
      (this.ViewModelInterface as ToolsMenuBaseVM)?.OnWarmUpCancelled();
    }
  }
}
